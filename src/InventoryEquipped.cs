using UnityEngine;

/// <summary>
/// The weapon in hand. WeaponController.ChangeWeaponTo empties it and adds the new weapon.
/// Scene: on an active object; slotParent with one InventorySlot, itemPrefab (see Inventory).
/// </summary>
public class InventoryEquipped : Inventory
{
    private static InventoryEquipped _instance;

    public static InventoryEquipped Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryEquipped>();
            }
            return _instance;
        }
    }

    protected override ItemUsingType UsingType(GeneralItem stats)
    {
        return ItemUsingType.None;
    }
}
