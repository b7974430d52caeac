/*
 * Spawns a random enemy prefab under parent on a pause-aware timer and attaches LevelMover. The
 * first wait starts only after SpawnerParent.initialdelay. Each enemy gets a local height chosen
 * by its index in the array, and wait times are reread from SpawnerParent on every cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{

    [SerializeField]
    GameObject[] Enemy;

    [SerializeField]
    GameObject parent;


    IEnumerator Start()
    {
        // This delay runs once, before the loop, and does not check the pause flag.
        yield return new WaitForSeconds(SpawnerParent.initialdelay);
        while (true)
        {
            if (LevelHandler.IsGamePaused == false)
            {
                yield return new WaitForSeconds(SpawnerParent.enemyfrequency);
                EnemySpawnerfunction();
            }
            else
            {
                yield return null;
            }
            
        }
       

        
    }

    void EnemySpawnerfunction()
    {
        int index = Random.Range(0, Enemy.Length);

        GameObject newObj = Instantiate(Enemy[index], gameObject.transform.localPosition, Quaternion.identity, parent.transform);

        // Heights are tied to array positions 0 to 3, so reordering Enemy in the inspector changes
        // which prefab gets which height. Any index of 4 or more falls to the default; for
        // example, a fifth prefab at index 4 is placed at -23.8.
        switch (index)
        {
            case 0:
                {
                    newObj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -23.58f, 0f);
                    break;
                }
            case 1:
                {
                    newObj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -24.21f, 0f);
                    break;
                }
            case 2:
                {
                    newObj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -23.9f, 0f);
                    break;
                }
            case 3:
                {
                    newObj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -24.47f, 0f);
                    break;
                }

            default:
                {
                    newObj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -23.8f, 0f);
                    break;
                }
        }


        newObj.AddComponent<LevelMover>();
    }
}
