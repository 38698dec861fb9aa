using UnityEngine;

/// <summary>
/// Base of an item view: the item type, its stats, and a count that views may show.
/// </summary>
public class InventoryItem : MonoBehaviour
{
    public string type;
    public GeneralItem itemStats;

    protected int _count;
    protected bool _showCount;

    public virtual int count
    {
        get { return _count; }
        set { _count = value; }
    }

    public virtual bool showCount
    {
        get { return _showCount; }
        set { _showCount = value; }
    }
}
