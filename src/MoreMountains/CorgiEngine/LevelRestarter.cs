/*
 * Reloads a fixed level on contact: when a 2D collider enters this trigger and belongs to a
 * player-type Character, LoadingSceneManager loads the scene named Mesa3.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    [AddComponentMenu("Corgi Engine/Spawn/Level Restarter")]

    public class LevelRestarter : MonoBehaviour
    {
        
        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {
            //if the collider isn't a character, we exit
            Character character = collider.GetComponent<Character>();
            if (character == null)
            {
                return;
            }

            // Characters of any other type leave here, so only the player starts the scene load.
            if (character.CharacterType != Character.CharacterTypes.Player)
            {
                return;
            }

            Debug.LogError("asdw");
            LoadingSceneManager.LoadScene("Mesa3");
            
        }

    }

}
