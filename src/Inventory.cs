using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the inventories share: one entry per item type, each a view in the first empty
/// InventorySlot under slotParent.
/// Scene: slotParent = the object whose children are the InventorySlots; itemPrefab = one object
/// with InventoryItemParent (part = its InventoryItemPart), InventoryItemPart (itemImage = an
/// Image), InventoryDragHandler, and children "Count" (Text) and "Bar" (Image). slotPrefab (an
/// InventorySlot object) only where the slot count follows a size.
/// </summary>
public class Inventory : MonoBehaviour
{
    public Dictionary<string, InventoryItemParent> itemsDictionary = new Dictionary<string, InventoryItemParent>();
    public InventoryItemParent itemPrefab;
    public InventorySlot slotPrefab;
    public Transform slotParent;

    protected virtual int SlotCount()
    {
        return slotParent.childCount;
    }

    protected virtual ItemUsingType UsingType(GeneralItem stats)
    {
        return stats.usingType;
    }

    public bool HaveItem(string type)
    {
        return itemsDictionary.ContainsKey(type);
    }

    public int GetItemCount(string type)
    {
        return HaveItem(type) ? itemsDictionary[type].part.count : 0;
    }

    public virtual void UpdateItemCount(string type, int count)
    {
        if (HaveItem(type))
        {
            itemsDictionary[type].part.count += count;
            return;
        }
        InventorySlot slot = FreeSlot();
        if (slot == null)
        {
            return;
        }
        InventoryItemParent entry = Instantiate(itemPrefab);
        entry.gameObject.name = gameObject.name + "_" + type;
        entry.transform.SetParent(slot.transform, false);
        InventoryItemPart part = entry.part;
        part.parent = entry;
        part.type = type;
        part.itemStats = ItemsSetup.Instance.GetStats(type);
        part.usingType = UsingType(part.itemStats);
        part.itemImage.sprite = part.itemStats.inventoryItemSprite;
        part.count = count;
        part.UpdateInterface();
        part.CheckCrystal();
        itemsDictionary.Add(type, entry);
    }

    /// <summary>
    /// The emptied view leaves its slot at once, so the slot is free again within this frame.
    /// </summary>
    public void RemoveItem(string type, int count)
    {
        if (!HaveItem(type))
        {
            return;
        }
        InventoryItemParent entry = itemsDictionary[type];
        entry.part.count -= count;
        if (entry.part.count <= 0)
        {
            itemsDictionary.Remove(type);
            entry.transform.SetParent(null);
            Destroy(entry.gameObject);
        }
    }

    public void RemoveAll()
    {
        foreach (string type in new List<string>(itemsDictionary.Keys))
        {
            RemoveItem(type, GetItemCount(type));
        }
    }

    /// <summary>
    /// A view left in a slot that is now off moves to a free slot, when there is one.
    /// </summary>
    public void UpdateUI()
    {
        MakeSlots();
        foreach (InventoryItemParent entry in itemsDictionary.Values)
        {
            InventorySlot slot;
            if (!entry.transform.parent.gameObject.activeSelf && (slot = FreeSlot()) != null)
            {
                entry.transform.SetParent(slot.transform, false);
            }
            entry.part.UpdateInterface();
        }
    }

    /// <summary>
    /// Keeps exactly SlotCount() slots active, adding slots from slotPrefab when there are fewer.
    /// </summary>
    protected void MakeSlots()
    {
        int size = SlotCount();
        for (int i = slotParent.childCount; i < size; i++)
        {
            Instantiate(slotPrefab).transform.SetParent(slotParent, false);
        }
        for (int i = 0; i < slotParent.childCount; i++)
        {
            slotParent.GetChild(i).gameObject.SetActive(i < size);
        }
    }

    protected InventorySlot FreeSlot()
    {
        MakeSlots();
        for (int i = 0; i < slotParent.childCount; i++)
        {
            InventorySlot slot = slotParent.GetChild(i).GetComponent<InventorySlot>();
            if (slot != null && slot.gameObject.activeSelf && slot.item == null)
            {
                return slot;
            }
        }
        return null;
    }
}
