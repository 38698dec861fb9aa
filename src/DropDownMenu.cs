using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu an item click opens: the item's name and its action.
/// Scene: on an active object; window (the menu panel), itemName and action Texts; the use button
/// calls Use, the close button Close.
/// </summary>
public class DropDownMenu : MonoBehaviour
{
    private static DropDownMenu _instance;

    public static DropDownMenu Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<DropDownMenu>();
            }
            return _instance;
        }
    }

    public GameObject window;
    public Text itemName;
    public Text action;
    public InventoryItemPart part;

    public void OpenWindow(InventoryItemPart item)
    {
        part = item;
        itemName.text = item.itemStats.itemName;
        action.text = item.usingType.ToString();
        window.SetActive(true);
    }

    public void Use()
    {
        Close();
        part.UseItem();
    }

    public void Close()
    {
        window.SetActive(false);
    }
}
