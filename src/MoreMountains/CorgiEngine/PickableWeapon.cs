using UnityEngine;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// Add this class to an object and it'll be turned into a weapon pickable from the ground
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Pickable Weapon")]
	public class PickableWeapon : PickableItem 
	{
		/// the weapon to give when the item is picked
		public Weapon WeaponToGive;
		
		/// <summary>
		/// When the character gets this item, we change its weapon to the one stored in this object
		/// </summary>
		protected override void Pick()
		{
			// CheckIfPickable rejects colliders without CharacterHandleWeapon, so no null check is
			// made here.
			CharacterHandleWeapon characterHandleWeapon=_collider.GetComponent<CharacterHandleWeapon>();
			characterHandleWeapon.ChangeWeapon(WeaponToGive);
		}
		/// <summary>
		/// Pickable weapons can be picked as long as the player has a CharacterHandleWeapon component
		/// </summary>
		protected override bool CheckIfPickable ()
		{
			_character=_collider.GetComponent<Character>();
			// Both components must sit on the collider's own GameObject, because components on
			// parents or children are not found.
			if ((_character==null)||(_collider.GetComponent<CharacterHandleWeapon>()==null))
			{
				return false;
			}
			// if what's colliding with the weapon is not a Player, we do nothing and exit
			if (_character.CharacterType!= Character.CharacterTypes.Player )
			{
				return false;
			}
			return true;
			
		}
	}
}
