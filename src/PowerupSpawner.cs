/*
 * Spawns powerups under parent on a pause-aware timer after SpawnerParent.initialdelay, at local y
 * -18 with LevelMover attached. Two gates decide what appears: the static shouldspawn can skip
 * whole cycles, and the SpawnOnly flags can pin one fixed array index. Spawning index 0 also
 * raises CarrotSpawner.spawntopcarrots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerupSpawner : MonoBehaviour
{
    [SerializeField]
    GameObject[] Powerup;

    [SerializeField]
    GameObject parent;

    public static bool shouldspawn;


    IEnumerator Start()
    {
        yield return new WaitForSeconds(SpawnerParent.initialdelay);
        // Set to true once the delay ends, overwriting any false that other code set earlier.
        shouldspawn = true;
        while (true)
        {
            if (LevelHandler.IsGamePaused == false)
            {
                yield return new WaitForSeconds(SpawnerParent.powerupfrequency);
                // This is checked after the wait, so clearing shouldspawn skips spawns while the
                // timer keeps cycling.
                if (shouldspawn)
                {
                    SpawnPowerup();
                }
            }
            else
            {
                yield return null;
            }
           
        }
    }

    public void DeactivatePowerup()
    {
        // FindGameObjectsWithTag returns only active objects, so this hides powerups now in the
        // scene, not ones spawned later.
        GameObject[] powerups = GameObject.FindGameObjectsWithTag("Powerup");
        foreach(GameObject powerup in powerups)
        {
            if(powerup != null)
                powerup.SetActive(false);
        }
    }

    /// <summary>
    /// When more than one flag is set, SpawnOnly1Power gives carrot priority over dash, then fly.
    /// </summary>
    public bool SpawnOnlyFly;
    public bool SpawnOnlyDash;
    public bool SpawnOnlyCarrot;


    void SpawnPowerup()
    {
        if (SpawnOnlyCarrot == false && SpawnOnlyDash == false && SpawnOnlyFly == false)
        {
            int index = Random.Range(0, Powerup.Length);
            this.Spawner(index);
        }
        else
        {
            SpawnOnly1Power();
        }
    }

    public void Spawner(int index)
    {
        GameObject newObj = Instantiate(Powerup[index], gameObject.transform.localPosition, Quaternion.identity, parent.transform);
        newObj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -18f, 0f);
        newObj.AddComponent<LevelMover>();
        // Only index 0 raises the carrot flag, whether that index came from a random roll or from
        // SpawnOnlyDash.
        if (index == 0)
            CarrotSpawner.spawntopcarrots = true;
    }

    void SpawnOnly1Power()
    {
        if (SpawnOnlyCarrot == true)
        {
            // The flags map to fixed indices: carrot to 2, dash to 0, fly to 1, so Powerup needs
            // at least three entries when any flag is set.
            this.Spawner(2);
      
        }
        else if (SpawnOnlyDash == true)
        {
            this.Spawner(0);
            
        }
        else if (SpawnOnlyFly == true)
        {
            this.Spawner(1);
       

        }
    }
}
