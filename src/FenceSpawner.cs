/*
 * Spawns a random fence prefab under parent every SpawnerParent.fencefrequency seconds while the
 * game is not paused. It places each fence at the spawner's local x on a fixed line and attaches
 * LevelMover.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FenceSpawner : MonoBehaviour
{

    [SerializeField]
    GameObject[] Fences;

    [SerializeField]
    GameObject parent;

    public float localfactor;

    IEnumerator Start()
    {
        
        while (true)
        {
            // While paused, the loop yields one frame at a time and polls again, so after
            // unpausing it starts a full new wait before the next fence.
            if (LevelHandler.IsGamePaused == false)
            {
                yield return new WaitForSeconds(SpawnerParent.fencefrequency);
                SpawnObstacles();
            }
            else
            {
                yield return null;
            }
        }
    }

    void SpawnObstacles()
    {
        int index = Random.Range(0, Fences.Length);

        GameObject newObj = Instantiate(Fences[index], gameObject.transform.localPosition, Quaternion.identity, parent.transform);
        
        newObj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -23.68f, 0f);
        newObj.AddComponent<LevelMover>();
    }
}
