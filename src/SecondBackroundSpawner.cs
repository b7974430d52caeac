/*
 * Spawns a random background prefab under parent at local y -23.42 on a pause-aware timer using
 * SpawnerParent.secondbgspawnfrequency, with the first wait delayed by SpawnerParent.initialdelay.
 * It attaches no mover component, so a copy moves only if the prefab itself carries movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SecondBackroundSpawner : MonoBehaviour
{
    [SerializeField]
    GameObject[] bgTobeSpawned;

    [SerializeField]
    GameObject parent;

    public float localfactor;


    IEnumerator Start()
    {
        // This runs once before the loop and does not check the pause flag.
        yield return new WaitForSeconds(SpawnerParent.initialdelay);
        while (true)
        {
            if (LevelHandler.IsGamePaused == false)
            {
                yield return new WaitForSeconds(SpawnerParent.secondbgspawnfrequency);
                BackgroundSpawnerfuntion();
            }
            else
            {
                yield return null;
            }
            
        }
    }

    void BackgroundSpawnerfuntion()
    {
        int bgindex = Random.Range(0, bgTobeSpawned.Length);
        GameObject newobj = Instantiate(bgTobeSpawned[bgindex], gameObject.transform.localPosition, Quaternion.identity, parent.transform);
        newobj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -23.42f, 0);


    }
}
