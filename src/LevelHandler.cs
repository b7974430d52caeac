/*
 * Runs the endless-run pacing loop. Start resets the counters and calls SetDistanceMeter once a
 * second; each call feeds the current distance to active distance missions, adds one fifth of
 * LevelMover.factor to the distance and starts a coroutine that counts the on-screen meter up one
 * metre at a time. Each time the distance passes the next 50-metre mark, SetFactor raises the
 * shared movement factor in stages and rescales the spawn intervals in SpawnerParent, the
 * background speed and an animator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;

public class LevelHandler : MonoBehaviour
{

    [Tooltip("The text representing the distance covered")]
    [SerializeField]
    Text DistanceCoveredText;
    [Tooltip("The text representing the current factor. For Debug Purposes Only")]
    [SerializeField]
    Text FactorText;
    [Tooltip("The text representing the Lower Limit. For Debug Purposes Only")]
    [SerializeField]
    Text lowerText;
    [Tooltip("The text representing the Upper Limit. For Debug Purposes Only")]
    [SerializeField]
    Text higherText;
    /// <summary>
    /// Static, so LevelMover and other code can read the pause state and distance directly.
    /// </summary>
    public static bool IsGamePaused;
    public static float DistanceCovered;
    int currentlowerindex;
    int currentupperindex;
    /// <summary>
    /// The width in metres of each speed-up window.
    /// </summary>
    int distancedifference=50;

    // Use this for initialization
    void Start()
    {
        Init();
		// A one-second repeat means the distance grows by factor/5 metres per second, e.g. factor
		// 5 gives 1 metre per second.
		InvokeRepeating("SetDistanceMeter", 0f, 1f);
    }

    void Init()
    {
        FactorText.text = LevelMover.factor.ToString();
        currentlowerindex = 0;
        currentupperindex = currentlowerindex + distancedifference;
        DistanceCovered = 0f;
        lowerText.text = currentlowerindex.ToString();
        higherText.text = currentupperindex.ToString();
        IsGamePaused = false;
    }

	void SetDistanceMeter()
    {
        if(!IsGamePaused)
        {
                      
                    var DistanceTrackers = GameMissionManager.Instance.GetActiveMissionTrackersByType<RunDisatnceTracker>();
                    if (DistanceTrackers != null && DistanceTrackers.Count > 0)
                    {
                        foreach (var tracker in DistanceTrackers)
                        {
                            // Trackers get the distance from before this tick's increase.
                            tracker.UpdateTracker((long) DistanceCovered);
                        }
                    }
                    var CrossDistanceTrackers = GameMissionManager.Instance.GetActiveMissionTrackersByType<CrossDistanceTracker>();
                    if (CrossDistanceTrackers != null && CrossDistanceTrackers.Count > 0)
                    {
                        foreach (var tracker in CrossDistanceTrackers)
                        {
                            tracker.UpdateTracker((long) DistanceCovered);
                        }
            }
			
			float previousDistance = DistanceCovered;
			DistanceCovered += LevelMover.factor/5;

            StartCoroutine(SetDistanceMeterAccording(previousDistance, DistanceCovered));

			// The lower debug label is overwritten with the current points here.
			lowerText.text= MoreMountains.Tools.PersistentSingleton<GameManager>.Instance.Points.ToString();
            SetFactor();
        }
    }

	IEnumerator SetDistanceMeterAccording(float init, float final)
	{
		// Only whole metres crossed are counted: init 3 and final 5 gives 2 steps showing 4m and
		// 5m, while init 3.4 and final 4.6 gives one step showing 4m.
		float diff = (float)(Math.Floor(final) - init);
		for (int i = 0; i < diff; i++)
		{
			init++;
			DistanceCoveredText.text = Math.Floor(init).ToString() + "m";

            // Each displayed metre adds one metre to the distance achievements.
            Achievements.UpdateDistanceOverall(1);
            Achievements.UpdateDistanceinOneRun(1);
            Achievements.UpdateDistanceinOneRunObstacle(1);
            // Steps are 0.2 s apart, so up to five fit within the one-second tick.
            yield return new WaitForSeconds(.2f);
		}
	}

    void SetFactor()
    {
        // Passing the upper mark slides the window up by 50, e.g. from 0 to 50 into 50 to 100.
        if (DistanceCovered > currentupperindex)
        {

            currentlowerindex = currentupperindex;
            currentupperindex = currentlowerindex + distancedifference;
            lowerText.text = SpawnerParent.enemyfrequency.ToString();
            higherText.text = currentupperindex.ToString();
            SetFactorDistance();
            FactorText.text = LevelMover.factor.ToString();

            if (SpawnerParent.bgspawnfrequency > .1f)
            {
                // These intervals are inversely proportional to the factor, so raising the factor
                // shortens them; each is recomputed only while above its floor.
                SpawnerParent.bgspawnfrequency = 29.05f / LevelMover.factor;
            }

            if (SpawnerParent.carrotpawnfrequency > 1f)
            {
                SpawnerParent.carrotpawnfrequency = 28f / LevelMover.factor;
            }

            if (SpawnerParent.topcarrotpawnfrequency > 1f)
            {
                SpawnerParent.topcarrotpawnfrequency = 64.4f / LevelMover.factor;
            }

            if (SpawnerParent.enemyfrequency > 1.2f)
            {
                // The enemy interval drops by 0.1 each window until it is no longer above 1.2.
                SpawnerParent.enemyfrequency -= .1f;
            }

            if (SpawnerParent.platformspawnfrequency > .3f)
            {
                SpawnerParent.platformspawnfrequency = 7f / LevelMover.factor;
            }
            BgMover.factor = LevelMover.factor * 1.42f;

            // The object named "tik" has to exist with an Animator, or this lookup fails.
            GameObject.Find("tik").GetComponent<Animator>().speed += .025f;
        }
    }

    void SetFactorDistance()
    {
        // The factor grows by less at each distance stage: +1 under 300 m, +0.3 to 1000 m, +0.2 to
        // 2000 m, then +0.1.
        if (DistanceCovered < 300)
        {
            LevelMover.factor+=1;
        }

        else if (DistanceCovered >= 300 && DistanceCovered < 1000)
        {
            LevelMover.factor += .3f;
        }

        else if (DistanceCovered >= 1000 && DistanceCovered < 2000)
        {
            LevelMover.factor += .2f;
        }

        else if (DistanceCovered >= 2000)
        {
            LevelMover.factor+=.1f;
        }
    }
		
}
