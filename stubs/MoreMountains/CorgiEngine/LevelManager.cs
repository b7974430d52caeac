// Stand-in for the Corgi Engine's LevelManager (MoreMountains.CorgiEngine): the level's players (the active
// objects tagged "Player" whose Character is a player), level changes, pausing the players, and the game's
// trapdeath flag.
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class LevelManager : Singleton<LevelManager>
    {
        public bool trapdeath;

        protected List<Character> _players = new List<Character>();

        public List<Character> Players
        {
            get
            {
                if (_players.Count == 0)
                {
                    foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
                    {
                        Character character = player.GetComponent<Character>();
                        if (character != null && character.CharacterType == Character.CharacterTypes.Player)
                        {
                            _players.Add(character);
                        }
                    }
                }
                return _players;
            }
        }

        public virtual void GotoLevel(string levelName)
        {
            LoadingSceneManager.LoadScene(levelName);
        }

        /// <summary>
        /// Pauses the players, or resumes them when paused: their Character is disabled while paused.
        /// </summary>
        public virtual void ToggleCharacterPause()
        {
            foreach (Character player in Players)
            {
                player.enabled = !player.enabled;
            }
        }
    }
}
