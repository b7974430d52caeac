/*
 * Power-up pickup that, on any trigger contact, grants its configured power-up, advances active
 * collect-power-up missions and removes itself. Start finds the shared PowerUp component through
 * the object named ScriptCollection, which has to exist in the scene.
 */
using UnityEngine;

public class FlyPickup : MonoBehaviour
{
    Collider2D _collider2d;
    PowerUp _powerup;
    [Tooltip("Reference of ScriptCollection GameObject")]
    public GameObject ScriptCollection;
    [Tooltip("Type of curretn power-up")]
    public PowerUp.CurrentPowerupType powerup;



    // Use this for initialization
    void Start()
    {
        // Looking the object up by name replaces whatever was assigned in the inspector.
        ScriptCollection = GameObject.Find("ScriptCollection");
        _collider2d = gameObject.GetComponent<Collider2D>();
        _powerup = ScriptCollection.GetComponent<PowerUp>();

    }

    /// <summary>
    /// No collider check is made, so any 2D trigger contact collects the pickup.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {

        AddPickup();
        if (gameObject != null)
        Destroy(gameObject);

    }
     void AddPickup()
    {
        _powerup.SetPowerup(powerup);


        var collectPowerupTrackers = GameMissionManager.Instance.GetActiveMissionTrackersByType<CollectPowerupTracker>();
        if (collectPowerupTrackers != null && collectPowerupTrackers.Count > 0)
        {
            foreach (var tracker in collectPowerupTrackers)
            {
                // Each active tracker gets one unit of progress for this power-up type.
                tracker.UpdateTracker(1, powerup);
            }
        }
        Debug.LogError("Picked Up");
    }
}
