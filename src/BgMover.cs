/*
 * Moves its object left in local space by factor units per second while the spawner is not paused,
 * and destroys it once x drops below -200. The factor is static, so one value drives every mover
 * and is changed by speed code such as the dash boost.
 */
using UnityEngine;

public class BgMover : MonoBehaviour
{
    public static float factor;
	// Use this for initialization
	void Start () {

	}


	// Update is called once per frame
	void Update () {
        if (factor != 0 && gameObject != null && SpawnerParent.isPaused==false)
        {
            if (gameObject.transform.localPosition.x >= -200 && !SpawnerParent.isPaused)
            {
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - Time.deltaTime * factor, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
            }
            else
            {
                Destroy(gameObject);
            }

        }

    }
}
