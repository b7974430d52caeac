/*
 * Trigger zone behind an obstacle that credits every active jump-over mission tracker with one
 * jump of this obstacle's type whenever a player passes through.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;

public class JumpOverDetector : MonoBehaviour
{
    public EnemyType obstacleType;

    public virtual void OnTriggerEnter2D(Collider2D collider)
    {

        // Contains matches any tag holding the substring "Player", not only the exact tag.
        if (collider.tag.Contains("Player"))
        {
            var jumpOverObstacleTrackers = GameMissionManager.Instance.GetActiveMissionTrackersByType<JumpOverObstaclesTracker>();
            if (jumpOverObstacleTrackers != null && jumpOverObstacleTrackers.Count > 0)
            {
                foreach (var tracker in jumpOverObstacleTrackers)
                {
                    tracker.UpdateTracker(1, obstacleType);
                }
            }
        }

    }
}
