using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On the item view object that sits in a slot: InventorySlot.OnDrop moves itemBeingDragged. A
/// backpack item dropped on a fast-access slot goes into fast access, and its view goes back.
/// </summary>
public class InventoryDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public static GameObject itemBeingDragged;
    Transform startParent;

    public void OnBeginDrag(PointerEventData eventData)
    {
        itemBeingDragged = gameObject;
        startParent = transform.parent;
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        itemBeingDragged = null;
        if (startParent.parent == InventoryBackpack.Instance.slotParent && transform.parent.parent == InventoryHotPanel.Instance.slotParent)
        {
            transform.SetParent(startParent, false);
            InventoryHotPanel.Instance.AddItem(GetComponent<InventoryItemParent>());
        }
    }
}
