using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A custom Inventory Engine item class to add health to the player 
	/// </summary>
	[System.Serializable]
	[CreateAssetMenu(fileName = "InventoryEngineHealth", menuName = "MoreMountains/CorgiEngine/InventoryEngineHealth", order = 1)]
	public class InventoryEngineHealth : MoreMountains.InventoryEngine.InventoryItem 
	{
		[Information("Here you need specify the amount of health gained when using this item.",InformationAttribute.InformationType.Info,false)]
		[Header("Health")]
		public int HealthBonus;

		/// <summary>
		/// Use item to restore player's health
		/// </summary>
		public override void Use()
		{
			// base.Use() runs before the owner check, so it still happens when no health is given.
			base.Use();
			// An inventory with no owner has no character to heal, so nothing else is done.
			if (TargetInventory.Owner == null) { return; }
			// GetComponent only looks on the owner's own GameObject, so Health on a child or
			// parent is not found.
			Health playerHealth = TargetInventory.Owner.GetComponent<Health>();
			if (playerHealth!=null)
			{
				playerHealth.GetHealth(HealthBonus, TargetInventory.gameObject);
			}
		}		
	}

	/// <summary>
	/// A custom Inventory Engine item class to add points to the player's score
	/// </summary>
	[System.Serializable]
	[CreateAssetMenu(fileName = "InventoryEnginePoints", menuName = "MoreMountains/CorgiEngine/InventoryEnginePoints", order = 2)]
	public class InventoryEnginePoints : MoreMountains.InventoryEngine.InventoryItem 
	{
		[Information("Here you need to specify the amount of points that need to be gained when picking this item.",InformationAttribute.InformationType.Info,false)]
		[Header("Points")]
		public int PointsToAdd=10;

		/// <summary>
		/// Add points to the player's score
		/// </summary>
		public override void Pick()
		{
			// Points are granted on Pick rather than Use, so the score rises as soon as the item
			// enters the inventory.
			base.Pick();
			// we add points
			MMEventManager.TriggerEvent(new CorgiEnginePointsEvent(PointsMethods.Add, PointsToAdd));
		}
	}

	/// <summary>
	/// A custom Inventory Engine item class used to change timescale (make time go faster or slower)
	/// </summary>
	[System.Serializable]
	[CreateAssetMenu(fileName = "InventoryEngineTimeModifier", menuName = "MoreMountains/CorgiEngine/InventoryEngineTimeModifier", order = 2)]
	public class InventoryEngineTimeModifier : MoreMountains.InventoryEngine.InventoryItem 
	{
		[Information("Here you need to specify the new time speed and the duration for which the timescale will be changed.",InformationAttribute.InformationType.Info,false)]
		[Header("Time Modifier")]
		public float TimeSpeed = 0.5f;
		public float Duration = 1f;

		protected WaitForSeconds _changeTimeWFS;

		/// <summary>
		/// Modifies the game speed for as long as necessary
		/// </summary>
		public override void Use()
		{
			base.Use();
			// we request the close of the inventory
			MMEventManager.TriggerEvent(new MoreMountains.InventoryEngine.MMInventoryEvent(MoreMountains.InventoryEngine.MMInventoryEventType.InventoryCloseRequest, null, name,null,0,0));
			// A single For event carries both TimeSpeed and Duration, unlike TimeModifier, which
			// sends a Set and then a Reset.
			MMEventManager.TriggerEvent(new CorgiEngineTimeScaleEvent(TimeScaleMethods.For, TimeSpeed, Duration));
		}
	}

	/// <summary>
	/// A custom Inventory Engine item class used to give a new weapon to a player
	/// </summary>
	[System.Serializable]
	[CreateAssetMenu(fileName = "InventoryEngineWeapon", menuName = "MoreMountains/CorgiEngine/InventoryEngineWeapon", order = 2)]
	public class InventoryEngineWeapon : MoreMountains.InventoryEngine.InventoryItem 
	{
		[Information("Here you need to bind the weapon you want to equip when picking that item.",InformationAttribute.InformationType.Info,false)]
		[Header("Weapon")]
		public Weapon EquippableWeapon;

		/// <summary>
		/// When equipped, teh item equips itself on the chracter's CharacterHandleWeapon component
		/// </summary>
		public override void Equip()
		{
			// Equipping with no bound weapon or no owner does nothing.
			if (EquippableWeapon==null) { return; }
			if (TargetInventory.Owner == null) { return; }
			// Characters without CharacterHandleWeapon silently keep their current weapon.
			CharacterHandleWeapon characterHandleWeapon = TargetInventory.Owner.GetComponent<CharacterHandleWeapon>();
			if (characterHandleWeapon!=null)
			{
				characterHandleWeapon.ChangeWeapon(EquippableWeapon);
			}
		}		
	}
}
