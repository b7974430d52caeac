/*
 * Spawns a random foreground prefab under parent on a pause-aware timer using
 * SpawnerParent.fgspawnfrequency. Each copy sits at the spawner's local x and local y -23 with
 * LevelMover attached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ForegroundSpawner : MonoBehaviour
{
    [SerializeField]
    GameObject[] fgTobeSpawned;
 

    [SerializeField]
    GameObject parent;

    IEnumerator Start()
    {
        // A fixed half-second head start runs once before the loop, which shifts this spawner's
        // cycle against any spawner that begins waiting at once.
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            if (LevelHandler.IsGamePaused == false)
            {
                yield return new WaitForSeconds(SpawnerParent.fgspawnfrequency);
                ForegroundSpawnerfuntion();
            }
            else
            {
                yield return null;
            }
            
        }
    }


    void ForegroundSpawnerfuntion()
    {
        
        int fgindex = Random.Range(0, fgTobeSpawned.Length);
        GameObject newobj = Instantiate(fgTobeSpawned[fgindex], gameObject.transform.localPosition, Quaternion.identity, parent.transform);
        newobj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -23, 0);
        newobj.AddComponent<LevelMover>();
    }
}
