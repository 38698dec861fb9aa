using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The backpack shown beside the open chest; a click on a view puts it into the chest.
/// Scene: on an active object; slotParent, slotPrefab, itemPrefab (see Inventory).
/// </summary>
public class InventoryBackpackBox : Inventory
{
    private static InventoryBackpackBox _instance;

    public static InventoryBackpackBox Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryBackpackBox>();
            }
            return _instance;
        }
    }

    protected override int SlotCount()
    {
        return InventoryBackpack.Instance.maxSize;
    }

    protected override ItemUsingType UsingType(GeneralItem stats)
    {
        return ItemUsingType.Poot;
    }

    public void GatherAllitem()
    {
        RemoveAll();
        foreach (KeyValuePair<string, InventoryItemParent> kvp in InventoryBackpack.Instance.itemsDictionary)
        {
            UpdateItemCount(kvp.Key, kvp.Value.part.count);
        }
    }

    /// <summary>
    /// The items go into the real backpack; only when they fit are they shown here too.
    /// </summary>
    public void UpdateItemCount(string type, int count, out int moved)
    {
        moved = 0;
        GameController.Instance.LootTheItem(type, count);
        if (GameController.Instance.canloot)
        {
            UpdateItemCount(type, count);
            moved = count;
        }
    }
}
