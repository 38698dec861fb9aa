using UnityEngine;

/// <summary>
/// Fast access: holds the types added to it and follows only their counts.
/// Scene: on an active object; slotParent with its InventorySlots, itemPrefab (see Inventory).
/// </summary>
public class InventoryHotPanel : Inventory
{
    private static InventoryHotPanel _instance;

    public static InventoryHotPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryHotPanel>();
            }
            return _instance;
        }
    }

    public void AddItem(InventoryItemParent entry)
    {
        if (!HaveItem(entry.part.type))
        {
            base.UpdateItemCount(entry.part.type, entry.part.count);
        }
    }

    public override void UpdateItemCount(string type, int count)
    {
        if (HaveItem(type))
        {
            base.UpdateItemCount(type, count);
        }
    }
}
