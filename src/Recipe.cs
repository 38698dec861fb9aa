/*
 * Crafting recipe asset holding the result item, the ingredients with their counts, the extra
 * needed items, the craft time and the required level; Parser sets the other fields from its rows
 * but never resultCount.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class Recipe : ScriptableObject {
    public RecipeList recList;
    public GeneralItem result;
    public int resultCount = 1;
    public float craftTime = 2.0f;
    public CraftingIngredient[] ingredients;
    public GeneralItem[] needItems;
    public int LvlNeed;
}
