/*
 * Obstacle trigger: on contact with a Player-tagged collider it advances every active
 * collide-with-obstacles mission, then, depending on its own tag, either hurts the player through
 * Tak or flags a trap death on the LevelManager.
 */
using System.Linq;
using UnityEngine;
using MoreMountains.CorgiEngine;

public class MyEnemy : MonoBehaviour
{
    /// <summary>
    /// Static, so one flag turns the hurt reaction on or off for every obstacle at once.
    /// </summary>
    public static bool shouldcalltak = false;
    public Tak TakRef;
    public GameObject Tik;
    public EnemyType EnemyType;
    // Start is called before the first frame update
    void Start()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Looked up on every trigger contact, from any collider, before the player tag is checked.
        TakRef = GameObject.Find("Tak").GetComponent<Tak>();
        if (collision.tag.Contains("Player"))
        {
			var collideMissions = GameMissionManager.Instance.GetActiveMissionTrackersByType<CollideWithObstaclesTracker> ();
			if (collideMissions != null && collideMissions.Count > 0) {
				foreach (var collideMission in collideMissions) {
					collideMission.UpdateTracker (1, EnemyType);
				}
			}
		}
		// Only the player is hurt. Other obstacles hurt only while shouldcalltak is set. Beartraps
		// kill unless the player is Invulnerable.
		if (!collision.tag.Contains("Player"))
			return;
		if (this.gameObject.tag != "Beartrap")
		{
			if (shouldcalltak)
			{
				GameObject.Find("tik").GetComponent<Animator>().SetTrigger("Hurt");
				Debug.LogWarning("ZoomChangedobstacle");
				TakRef.StopAllCoroutines();
				TakRef.CallComeAhead();
				TakRef.CallGoAway(10);
				Tak.hurt = true;

                Achievements.ResetCarrotsCollectedObstacle();
                Achievements.ResetDistanceinOneRunObstacle();
                Debug.Log("Hit");
			}
		}
		else {
			if (!MoreMountains.CorgiEngine.LevelManager.Instance.Players[0].GetComponent<MoreMountains.CorgiEngine.Health>().Invulnerable) {
                GameObject.Find("LevelManager").GetComponent<MoreMountains.CorgiEngine.LevelManager>().trapdeath = true;
                Debug.Log("Trap");

                Achievements.ResetCarrotsCollectedObstacle();
                Achievements.ResetDistanceinOneRunObstacle();

                // The Animator is enabled only on this path, so a beartrap animates only after a
                // hit on a non-invulnerable player.
                this.gameObject.GetComponent<Animator>().enabled = true;
            }
		}

		
	}
}
