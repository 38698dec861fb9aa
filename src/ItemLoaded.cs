[System.Serializable]
public class ItemLoaded
{
    public string itemName = "";
    public string itemClass = "";
    public string usingType = "";
    public string buildMode = "";
    public int countInStack;
    public string Grade = "";
}
