/*
 * Spawns a carrot group high above this spawner, at a local y of 16.7, each time
 * TopCarrotSpawnerFunction is called, as long as the static spawntopcarrots flag allows it. Awake
 * sets that flag to true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TopCarrotSpawner : MonoBehaviour
{
    [SerializeField]
    private GameObject carrot;
    [SerializeField]
    private GameObject[] carrotCollection;
    public static bool spawntopcarrots;
    [SerializeField]
    private GameObject parent;
    private int current;
    public void Awake()
    {
        spawntopcarrots = true;
    }
    IEnumerator Start()
    {
        Debug.Log(PlayerPrefs.GetInt("Fly"));
        yield return null;
    }
    public void TopCarrotSpawnerFunction()
    {
        Debug.Log(PlayerPrefs.GetInt("Fly"));
        if (spawntopcarrots)
        {
                Vector3 pos = new Vector3(gameObject.transform.localPosition.x, 16.7f, gameObject.transform.localPosition.z);
                // The stored Fly preference picks the prefab, offset by 10: a value of 10 picks
                // the first entry and 12 picks the third.
                var go = Instantiate(carrotCollection[PlayerPrefs.GetInt("Fly") - 10], pos, Quaternion.identity, parent.transform);
                go.transform.localPosition = pos;
                go.AddComponent<CarrotScript>();
        }

    }
}
