/*
 * Spawns a random background prefab under parent on a repeating timer and attaches LevelMover to
 * each copy. The interval is read from SpawnerParent.bgspawnfrequency on every cycle, so changes
 * to it apply from the next wait, and no new waits start while LevelHandler.IsGamePaused is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundSpawner : MonoBehaviour
{
    [SerializeField]
    GameObject[] bgTobeSpawned;
    [SerializeField]
    GameObject  parent;

    // Start is called before the first frame update
    IEnumerator Start()
    {

        while (true)
        {
            // The pause flag is checked only before the wait, so a pause that begins during a wait
            // still lets one spawn happen when that wait ends.
            if (LevelHandler.IsGamePaused == false)
            {
                yield return new WaitForSeconds(SpawnerParent.bgspawnfrequency);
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
        // The int overload of Random.Range excludes its upper bound, so any index of the array can
        // be picked; the array needs at least one prefab.
        int bgindex = Random.Range(0, bgTobeSpawned.Length);
        GameObject newobj = Instantiate(bgTobeSpawned[bgindex], gameObject.transform.localPosition, Quaternion.identity, parent.transform);
        newobj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -16.44f, 0);
        newobj.AddComponent<LevelMover>();
    }
}
