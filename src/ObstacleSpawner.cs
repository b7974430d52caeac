/*
 * Spawns a random obstacle prefab under parent on a pause-aware timer, at the spawner's local x
 * and local y -22, and attaches LevelMover. It reads SpawnerParent.enemyfrequency, the same value
 * EnemySpawner uses, so tuning that one value changes both spawn rates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleSpawner : MonoBehaviour
{

    [SerializeField]
    GameObject[] Obstacle;

    [SerializeField]
    GameObject parent;

    IEnumerator Start()
    {

        while (true)
        {
            if (LevelHandler.IsGamePaused == false)
            {
                yield return new WaitForSeconds(SpawnerParent.enemyfrequency);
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
        int index = Random.Range(0, Obstacle.Length);

        GameObject newObj = Instantiate(Obstacle[index], gameObject.transform.localPosition, Quaternion.identity, parent.transform);
        newObj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -22, 0f);
        newObj.AddComponent<LevelMover>();
    }
}
