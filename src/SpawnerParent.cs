/*
 * Keeps spawn timings in static fields that other scripts share, and resets them when the
 * component wakes, along with the pause flags and the speed factors of other movers.
 */
using UnityEngine;

public class SpawnerParent : MonoBehaviour
{
    
   
	public static float initialdelay;
    public static float bgspawnfrequency;
    public static float grassspawnfrequency;
    public static float secondbgspawnfrequency;
    public static float platformspawnfrequency;
    public static float fgspawnfrequency;
    public static float carrotpawnfrequency;
    public static float topcarrotpawnfrequency;
    public static float enemyfrequency;
    public static float fencefrequency;
    public static float powerupfrequency;

    public static bool isPaused;

    /// <summary>
    /// Statics outlive a scene reload, and Awake runs before Start, so scripts reading these values
    /// in Start see fresh defaults rather than those left by an earlier run.
    /// </summary>
    void Awake()
    {
        initialize();
    }

    void initialize()
    {
        initialdelay = 3;
        LevelHandler.IsGamePaused = false;
        LevelMover.factor = 7;
        secondbgspawnfrequency = 20;
        bgspawnfrequency = 4.15f;
        carrotpawnfrequency = 4f;
        enemyfrequency = 4f;
        platformspawnfrequency = 1;
        powerupfrequency = 20f;
        topcarrotpawnfrequency = 9.2f;
        isPaused = false;
        BgMover.factor = 10;
        CarrotScript.carrotfactor = 10;
    }

    void Spawn()
    {
        
    }

	
}
