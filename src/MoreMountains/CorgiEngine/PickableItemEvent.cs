using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// An event fired when a PickableItem is picked.
	/// </summary>
	public struct PickableItemEvent
	{
		/// <summary>
		/// This tells listeners which pickup fired the event.
		/// </summary>
		public PickableItem PickedItem;

		/// <summary>
		/// An event used to pick a pickable item
		/// </summary>
		/// <param name="pickedItem">The pickable item being picked</param>
		public PickableItemEvent (PickableItem pickedItem) 
		{
			PickedItem = pickedItem;
		}
	}
}
