/*
 * Scrolls its object left in local space at LevelMover.factor units per second, a static speed
 * shared by every mover and raised by LevelHandler.
 */
using UnityEngine;

public class LevelMover : MonoBehaviour
{

    public static float factor;
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject != null)
        {
            // While not paused, the object moves until its x falls below -200 and is then
            // destroyed; while paused it neither moves nor gets destroyed.
            if (gameObject.transform.localPosition.x >= -200f && LevelHandler.IsGamePaused == false)
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - Time.deltaTime*factor, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
            else if (LevelHandler.IsGamePaused == false)
                Destroy(gameObject);
        }
    }
}
