using UnityEngine;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// Heals the player when they pick the item.
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Stimpack")]
	public class Stimpack : PickableItem
	{
		public int HealthToGive;

		/// <summary>
		/// On Pick, gives the player some health
		/// </summary>
		protected override void Pick()
		{			
			// Health must be on the collider's own GameObject; this pickup is passed as the source
			// of the healing.
			Health characterHealth=_collider.GetComponent<Health>();
			characterHealth.GetHealth(HealthToGive, this.gameObject);
		}
	}
}
