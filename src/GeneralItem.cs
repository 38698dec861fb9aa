/*
 * Base item asset for the clothes, food, weapon and other item types, holding the name, ID, class,
 * grade, stack size, prefab and sprite.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class GeneralItem : ScriptableObject {
    public string itemName;
    public string itemID;
    public string objectName = "new Item";
    public ItemClass itemClass;
    public itemsGrade Grade;
    public ItemUsingType usingType;

    private int count = 0;
    public int countInStack = 0;
    public bool showCount = true;

    public GameObject prefab;
    public buildMode buildMode;

    public GeneralItem(ItemClass it) {
        itemClass = it;
    }
    public GeneralItem() { }

    public Sprite inventoryItemSprite;

    public void SetID(int i) {
        // Joins the display name, the asset object name and the number with no separator; for
        // example, itemName "Axe", asset name "Axe1" and i 2 give "AxeAxe12".
        itemID = itemName + name + i;
    }
}
