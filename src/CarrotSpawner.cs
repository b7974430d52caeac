/*
 * Spawns carrot prefabs under parent on a pause-aware timer driven by
 * SpawnerParent.carrotpawnfrequency, each at the spawner's local x and a fixed height with
 * LevelMover attached. It can also lay out a square grid of single carrots. It owns the static
 * spawntopcarrots flag, which PowerupSpawner.Spawner raises.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarrotSpawner : MonoBehaviour
{

    [SerializeField]
    private GameObject carrot;
    [SerializeField]
    private GameObject[] carrotCollection;
    public static bool spawntopcarrots;
    [SerializeField]
    GameObject  parent;


    public void Awake()
    {
        // A static field outlives scene reloads, so it is cleared here; a value raised in one run
        // would otherwise carry into the next.
        spawntopcarrots = false;
    }

    IEnumerator Start()
    {
        while (true)
        {
            if (LevelHandler.IsGamePaused == false)
            {
                yield return new WaitForSeconds(SpawnerParent.carrotpawnfrequency);
                CarrotSpawnerfuntion();
            }
            else
            {
                yield return null;
            }
           
        }
    }

    void CarrotSpawnerfuntion()
    {
        int carrotindex = Random.Range(0, carrotCollection.Length);
        GameObject newobj = Instantiate(carrotCollection[carrotindex], gameObject.transform.localPosition, Quaternion.identity,parent.transform);
        newobj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -21f, 0);
        newobj.AddComponent<LevelMover>();

    }

   void SpawnCarrots()
    {
        int X, Y;
        // Both sides share one roll of 3 to 5, because the upper bound is exclusive, so the grid
        // is square: a roll of 4 gives 16 carrots.
        X = Y = Random.Range(3, 6);
        float localY;
        for (int x = 0; x < X; x++)
        {
            for (int y = 0; y < Y; y++)
            {
                // Offsets start at 1, so the grid begins one unit right of and above the spawner.
                // Cell x=0, y=0 lands at +1, +1, and a 3x3 grid fills +1 to +3 on both axes.
                localY = gameObject.transform.localPosition.y + y + 1;
                Vector3 spawnlocation = new Vector3(gameObject.transform.localPosition.x + x + 1, localY, gameObject.transform.localPosition.z);

                GameObject newobj = Instantiate(carrot, spawnlocation, Quaternion.identity, parent.transform);
                newobj.transform.localPosition = spawnlocation;
                newobj.AddComponent<LevelMover>();
            }

        }



    }
}
