/*
 * Spawns a random background prefab under parent at local y -22.5 on a pause-aware timer, starting
 * at once. It reads the same SpawnerParent.secondbgspawnfrequency as SecondBackroundSpawner, so
 * one value sets the rate of both. It attaches no mover component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SecondBgSpawner : MonoBehaviour
{
    [SerializeField]
    GameObject[] bgTobeSpawned;

    [SerializeField]
    GameObject parent;

    public float localfactor;

    IEnumerator Start()
    {

        while (true)
        {
            if (LevelHandler.IsGamePaused == false)
            {
                yield return new WaitForSeconds(SpawnerParent.secondbgspawnfrequency);
                SecondBgSpawnerfuntion();
            }
            else
            {
                yield return null;
            }
            
        }
    }

   

    void SecondBgSpawnerfuntion()
    {
        int bgindex = Random.Range(0, bgTobeSpawned.Length);
        GameObject newobj = Instantiate(bgTobeSpawned[bgindex], gameObject.transform.localPosition, Quaternion.identity, parent.transform);
        newobj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -22.5f, 0);


    }
}
