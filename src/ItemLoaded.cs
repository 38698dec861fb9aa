/// <summary>
/// An item row held as plain text plus a stack count; the defaults name ItemUsingType.None,
/// buildMode.free and itemsGrade.Map.
/// </summary>
[System.Serializable]
public class ItemLoaded
{
    public string itemName = "";
    public string itemClass = "";
    public string usingType = "None";
    public string buildMode = "free";
    public int countInStack;
    public string Grade = "Map";
}
