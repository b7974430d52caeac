/*
 * Moves the first player's jetpack hover band between a high range (9 to 10) and a low range (5 to
 * 6) by setting its upper and lower position limits.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class FlyUpDown : MonoBehaviour
{
    public void SetUP()
    {
        LevelManager.Instance.Players[0].GetComponent<CharacterJetpack>().upperposition = 10f;
        LevelManager.Instance.Players[0].GetComponent<CharacterJetpack>().lowerposition = 9f;
    }

    public void Setdown()
    {
        LevelManager.Instance.Players[0].GetComponent<CharacterJetpack>().upperposition = 6f;
        LevelManager.Instance.Players[0].GetComponent<CharacterJetpack>().lowerposition = 5f;
    }
}
