/*
 * Spawns random grass prefabs under parent on a pause-aware timer using
 * SpawnerParent.grassspawnfrequency, at local y -21.1. It attaches BgMover rather than LevelMover,
 * so grass moves by BgMover's rules.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrassSpawner : MonoBehaviour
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
                
                // Logs the current interval on the error channel on every cycle, before the wait.
                Debug.LogError(SpawnerParent.grassspawnfrequency);
                yield return new WaitForSeconds(SpawnerParent.grassspawnfrequency);
                GrassSpawnerfuntion();
            }
            else
            {
                yield return null;
            }


        }
    }

    void GrassSpawnerfuntion()
    {
        int bgindex = Random.Range(0, bgTobeSpawned.Length);
        GameObject newobj = Instantiate(bgTobeSpawned[bgindex], gameObject.transform.localPosition, Quaternion.identity, parent.transform);
        newobj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -21.1f, 0);
        newobj.AddComponent<BgMover>();
    }
}
