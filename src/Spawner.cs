/*
 * Spawns a random platform prefab under parent at local y -24.65 every
 * SpawnerParent.platformspawnfrequency seconds and attaches LevelMover. It also has helpers for
 * coins, backgrounds, foregrounds, a single enemy and a random roll. Each helper places its copies
 * relative to the spawner's local position and attaches LevelMover, except the roll helper, which
 * returns an int in 0 to factor-1.
 */
using System.Collections;
using UnityEngine;

public class Spawner : MonoBehaviour
{

	[SerializeField]
	GameObject SpawnObject, parent, ControlManager, Invention, coins;
	[SerializeField]
	GameObject[] ObjectTobeSpawned, bgTobeSpawned, fgTobeSpawned;
	[SerializeField]
	GameObject Enemy;

	private float spawnfreq, coinfreq, bgfreq, fgfreq, enemyfreq;

	IEnumerator Start()
	{
		while (true)
		{
            // This loop has no pause check, so it keeps spawning platforms whatever
            // LevelHandler.IsGamePaused holds.
            yield return new WaitForSeconds(SpawnerParent.platformspawnfrequency);
            SpawnThings();

        }
		 
	}

	void SpawnThings()
	{
        // ObjectTobeSpawned must hold at least one prefab, since Random.Range(0, 0) gives 0 and
        // indexing an empty array fails.
        int spawnIndex = Random.Range(0, ObjectTobeSpawned.Length);

        GameObject newPlatform = Instantiate(ObjectTobeSpawned[spawnIndex], gameObject.transform.localPosition, Quaternion.identity, parent.transform);
        newPlatform.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -24.65f, 0);
        newPlatform.AddComponent<LevelMover>();
    }

	void CoinSpawner()
	{
		// The int bound is exclusive, so 1 to 4 coins are made. Each coin's height uses the float
		// overload, 1 to 6 above the spawner inclusive, so coins can overlap.
		int coincount = Random.Range (1, 5);
		float[] coin_location = new float[coincount];
		for (int i = 0; i < coincount; i++) {
			coin_location [i] = gameObject.transform.localPosition.y + Random.Range (1f, 6f);
			Vector3 spawn_location = new Vector3 (gameObject.transform.localPosition.x, coin_location [i], gameObject.transform.localPosition.z);
			GameObject newcoin = Instantiate (coins, spawn_location, Quaternion.identity, parent.transform);
			newcoin.transform.localPosition = spawn_location;
			newcoin.AddComponent<LevelMover>();
		}



	}

	void BackgroundSpawner()
	{
        int bgindex = Random.Range(0, bgTobeSpawned.Length);
        GameObject newobj = Instantiate(bgTobeSpawned[bgindex], gameObject.transform.localPosition, Quaternion.identity, parent.transform);
        newobj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -20f, 0);
        newobj.AddComponent<LevelMover>();

	}

	void ForegroundSpawner()
	{
        int fgindex = Random.Range(0, fgTobeSpawned.Length);
        GameObject newobj = Instantiate(fgTobeSpawned[fgindex], gameObject.transform.localPosition, Quaternion.identity, parent.transform);
        newobj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -23, 0);
        newobj.AddComponent<LevelMover>();

	}

	void EnemySpawner()
	{
		GameObject newenemy = Instantiate (Enemy, gameObject.transform.localPosition, Quaternion.identity, parent.transform);
		// The enemy keeps the spawner's x and z and sits 5 units above it.
		newenemy.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 5, gameObject.transform.localPosition.z);
		newenemy.AddComponent<LevelMover>();
	}

	int shouldispawn(int factor)
	{
		int i = Random.Range (0, factor);
		return i;


	}

	public void SpawnInvention()
	{



	}
}
