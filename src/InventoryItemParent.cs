using UnityEngine;

/// <summary>
/// The entry an inventory keeps per item type. Its object sits in an InventorySlot and holds the
/// view (part).
/// </summary>
public class InventoryItemParent : MonoBehaviour
{
    public InventoryItemPart part;
}
