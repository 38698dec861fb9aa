using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On the item view object that sits in a slot: InventorySlot.OnDrop moves itemBeingDragged.
/// </summary>
public class InventoryDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public static GameObject itemBeingDragged;

    public void OnBeginDrag(PointerEventData eventData)
    {
        itemBeingDragged = gameObject;
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        itemBeingDragged = null;
    }
}
