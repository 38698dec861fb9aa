using UnityEngine;

[System.Serializable]
public class Loot
{
    public string name;
    public string item;
    [SerializeField]
    private GeneralItem _itemObj;

    /// <summary>
    /// Setting the item also sets its id.
    /// </summary>
    public GeneralItem itemObj
    {
        get { return _itemObj; }
        set
        {
            _itemObj = value;
            item = value.itemID;
        }
    }

    public int minCount;
    public int maxCount;
    public int chance;
}
