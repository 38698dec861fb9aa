using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's backpack: maxSize slots under the grid, views with each item's own usingType.
/// Scene: on an active object; slotParent = gridLayoutGroup's object, slotPrefab, itemPrefab (see
/// Inventory).
/// </summary>
public class InventoryBackpack : Inventory
{
    private static InventoryBackpack _instance;

    public static InventoryBackpack Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryBackpack>();
            }
            return _instance;
        }
    }

    public int maxSize = 20;
    public GridLayoutGroup gridLayoutGroup;

    protected override int SlotCount()
    {
        return maxSize;
    }

    public int FreeSpaceForItem(string type)
    {
        return (maxSize - itemsDictionary.Count) * ItemsSetup.Instance.GetStats(type).countInStack;
    }

    public void UpdateEmptyButtons()
    {
        UpdateUI();
    }

    public void CheckAllCrystals()
    {
        foreach (InventoryItemParent entry in itemsDictionary.Values)
        {
            entry.part.CheckCrystal();
        }
    }
}
