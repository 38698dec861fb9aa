// Stand-in for Unity's UnityEngine.EventSystems drop and drag handler interfaces (Host.Drag calls them).
namespace UnityEngine.EventSystems
{
    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
