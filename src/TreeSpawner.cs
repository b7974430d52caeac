/*
 * Keeps spawning random background pieces under a parent, at this object's x and a fixed y of
 * -21.1, and gives each one a BgMover. The interval is read from
 * SpawnerParent.secondbgspawnfrequency.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreeSpawner : MonoBehaviour
{
    [SerializeField]
    private GameObject[] bgTobeSpawned;
    [SerializeField]
    private GameObject parent;
    public float localfactor;

    IEnumerator Start() {
        yield return new WaitForSeconds(SpawnerParent.secondbgspawnfrequency);
        while (true) {
            // While the game is paused the loop waits one frame and checks again, so nothing
            // spawns. The interval is read again on every pass, so a change takes effect on the
            // next spawn.
            if (!LevelHandler.IsGamePaused) {
                Debug.LogError(SpawnerParent.secondbgspawnfrequency);
                yield return new WaitForSeconds(SpawnerParent.secondbgspawnfrequency);
                SecondBgSpawnerfuntion();
            }
            else {
                yield return null;
            }
        }
    }
    void SecondBgSpawnerfuntion()
    {
        int bgidx = Random.Range(0, bgTobeSpawned.Length);
        var obj = Instantiate(bgTobeSpawned[bgidx], gameObject.transform.localPosition, Quaternion.identity, parent.transform);
        obj.transform.localPosition= new Vector3(gameObject.transform.localPosition.x, -21.1f, 0);
        obj.AddComponent<BgMover>();
    }
}
