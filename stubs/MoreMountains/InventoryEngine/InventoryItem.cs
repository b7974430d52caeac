// Stand-in for the Corgi Engine's Inventory Engine (MoreMountains.InventoryEngine): InventoryItem (an item asset
// that is picked, used and equipped for the inventory it targets; the base item reports each with a line, the
// game's items add their effect), Inventory (whose Owner holds it) and the MMInventoryEvent the items send.
using System;
using UnityEngine;

namespace MoreMountains.InventoryEngine
{
    public class Inventory : MonoBehaviour
    {
        public GameObject Owner;
    }

    [Serializable]
    public class InventoryItem : ScriptableObject
    {
        public Inventory TargetInventory;

        public virtual void Pick()
        {
            Debug.Log(name + " picked");
        }

        public virtual void Use()
        {
            Debug.Log(name + " used");
        }

        public virtual void Equip()
        {
            Debug.Log(name + " equipped");
        }
    }

    public enum MMInventoryEventType
    {
        InventoryCloseRequest
    }

    public struct MMInventoryEvent
    {
        public MMInventoryEventType InventoryEventType;
        public GameObject Slot;
        public string TargetInventoryName;
        public InventoryItem EventItem;
        public int Quantity;
        public int Index;

        public MMInventoryEvent(MMInventoryEventType eventType, GameObject slot, string targetInventoryName, InventoryItem eventItem, int quantity, int index)
        {
            InventoryEventType = eventType;
            Slot = slot;
            TargetInventoryName = targetInventoryName;
            EventItem = eventItem;
            Quantity = quantity;
            Index = index;
        }
    }
}
