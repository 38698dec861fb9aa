// Stand-in for Unity's UnityEngine.EventSystems.EventTriggerType (the pointer kinds, Unity's values).
namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4
    }
}
