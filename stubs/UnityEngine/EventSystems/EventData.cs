// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData and PointerEventData (no fields used;
// the parameterless constructors are the stand-in's own).
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }
}
