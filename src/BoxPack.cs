using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The open chest: maxSize slots under the grid; a click on a view loots it into the backpack.
/// Scene: on an active object; slotParent = gridLayoutGroup's object, slotPrefab, itemPrefab (see
/// Inventory).
/// </summary>
public class BoxPack : Inventory
{
    private static BoxPack _instance;

    public static BoxPack Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BoxPack>();
            }
            return _instance;
        }
    }

    public Chest loot;
    public int maxSize;
    public GridLayoutGroup gridLayoutGroup;

    protected override int SlotCount()
    {
        return maxSize;
    }

    protected override ItemUsingType UsingType(GeneralItem stats)
    {
        return ItemUsingType.Loot;
    }

    public void UpdateItemCount(string[] types, int[] counts)
    {
        for (int i = 0; i < types.Length; i++)
        {
            if (counts[i] > 0)
            {
                UpdateItemCount(types[i], counts[i]);
            }
        }
    }

    /// <summary>
    /// The box takes all or nothing: it does when it holds the type or has a free slot.
    /// </summary>
    public bool UpdateItemCount(string type, int count, out int moved)
    {
        moved = 0;
        if (!HaveItem(type) && FreeSlot() == null)
        {
            return false;
        }
        UpdateItemCount(type, count);
        moved = count;
        return true;
    }
}
