using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.InventoryEngine;
using System.Collections.Generic;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// Used to describe a Coin pickable item. When picked, it adds points to the player score.
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Coin")]	
	public class Coin : PickableItem
	{
		public int PointsToAdd = 1;
		
		/// <summary>
		/// When we pick the object, we send a PointsEvent (positive) and destroy the object
		/// </summary>
		protected override void Pick()
		{
            MMEventManager.TriggerEvent ( new CorgiEnginePointsEvent (PointsMethods.Add,PointsToAdd) );
            // Achievements count the same amount as the score, so carrots collected equal points
            // added.
            Achievements.UpdateCarrotsCollectedOverall(PointsToAdd);
            Achievements.UpdateCarrotsCollectedinOneRun(PointsToAdd);
            Achievements.UpdateCarrotsCollectedObstacle(PointsToAdd);
            // Unity defers Destroy to the end of the frame, so the mission updates below still
            // run.
            if (this.gameObject != null)
                Destroy(this.gameObject);
            List<CollectCarrotsTracker> collectCarrotsTrackers = GameMissionManager.Instance.GetActiveMissionTrackersByType<CollectCarrotsTracker>();
            // A null or empty list means no active mission of that type.
            if(collectCarrotsTrackers != null && collectCarrotsTrackers.Count > 0)
            {
                foreach (var item in collectCarrotsTrackers)
                {
                    item.UpdateTracker(PointsToAdd);
                }
            }
            List<CollectCarrotsWhilePowerupTracker> carrotsWhilePowerupTrackers = GameMissionManager.Instance.GetActiveMissionTrackersByType<CollectCarrotsWhilePowerupTracker>();
            if (carrotsWhilePowerupTrackers != null && carrotsWhilePowerupTrackers.Count > 0)
            {
                foreach (var item in carrotsWhilePowerupTrackers)
                {
                    // The current power-up is passed so the tracker can tell whether the coin was
                    // taken under one.
                    item.UpdateTracker(PointsToAdd,PowerUp.currentpowerup);
                }
            }
        }
	}
}
