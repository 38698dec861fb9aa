/*
 * Holds imported table rows and copies them onto existing item assets, recipe assets and weapons
 * in the scene. Item and recipe assets are found by name through ItemsSetup.Instance, and rows
 * with no match are skipped. Parse refreshes items first and recipes second, and InitRecipe looks
 * up the result, the ingredients and the needed items by name. Cells with several values are
 * slash-separated strings, split into parallel arrays that are paired by index. ParseLootTable
 * returns new objects rather than changing assets, and ParceWeapon writes stats onto the Weapon
 * components found in the loaded scene.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class Parser : ScriptableObject {
    public RecipeLoaded[] loadedData;
    public ItemLoaded[] itemData;
    public ShopItemBalance[] shopData;
    public LootTable[] lootTable;
    public WeapinInfo[] weaponInfo;

    public void ParseItem() {
        if (ItemsSetup.Instance) {
            for (int i = 0; i < itemData.Length; i++) {
                // Rows with an empty name, or with no matching item, are skipped without error.
                if (itemData[i].itemName != string.Empty && ItemsSetup.Instance.GetStatsByName(itemData[i].itemName) != null) {
                    var item = ItemsSetup.Instance.GetStatsByName(itemData[i].itemName);
                    // The class string must be an exact ItemClass name, otherwise Enum.Parse
                    // throws and the remaining rows are not processed; the chosen case decides
                    // which subclass the found item is cast to.
                    switch ((ItemClass)Enum.Parse(typeof(ItemClass), itemData[i].itemClass)) {
                        case ItemClass.Clothes:
                            InitItem<ClothesItem>(item as ClothesItem, itemData[i]);
                            break;
                        case ItemClass.Food:
                            InitItem<FoodItem>(item as FoodItem, itemData[i]);
                            break;
                        case ItemClass.Weapon:
                            InitItem<WeaponItem>(item as WeaponItem, itemData[i]);
                            break;
                        case ItemClass.Others:
                            InitItem<OtherItem>(item as OtherItem, itemData[i]);
                            break;
                    }
                }
            }
        }
    }

    public void ParseItem(string itemName, ItemClass itemClass) {
        // Same lookup rules as the table pass, but the item is filled from an otherwise empty
        // ItemLoaded row that keeps its name and class.
        if (ItemsSetup.Instance && itemName != string.Empty && ItemsSetup.Instance.GetStatsByName(itemName) != null) {
            var item = ItemsSetup.Instance.GetStatsByName(itemName);
            var row = new ItemLoaded { itemName = itemName, itemClass = itemClass.ToString() };
            switch (itemClass) {
                case ItemClass.Clothes:
                    InitItem<ClothesItem>(item as ClothesItem, row);
                    break;
                case ItemClass.Food:
                    InitItem<FoodItem>(item as FoodItem, row);
                    break;
                case ItemClass.Weapon:
                    InitItem<WeaponItem>(item as WeaponItem, row);
                    break;
                case ItemClass.Others:
                    InitItem<OtherItem>(item as OtherItem, row);
                    break;
            }
        }
    }

    public void CreateAsset<T>(T asset, ItemLoaded data) where T : UnityEngine.Object {
    }

    public void CreateAsset<T>(T asset, string itemName, string itemClass) where T : UnityEngine.Object {
    }

    /// <summary>
    /// Items are refreshed before recipes, because recipes resolve their result and ingredients by
    /// item name.
    /// </summary>
    public void Parse() {
        ParseItem();
        ParceRecipe();
    }

    public void ParceRecipe() {
        if (ItemsSetup.Instance) {
            for (int i = 0; i < loadedData.Length; i++) {
                // A row needs a matching item of the same name as well as a matching recipe; a
                // recipe with no item of the same name is skipped.
                if (ItemsSetup.Instance.GetStatsByName(loadedData[i].name) != null) {
                    var recipe = ItemsSetup.Instance.GetRecipeByName(loadedData[i].name);
                    if (recipe != null) {
                        InitRecipe(recipe, loadedData[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Overwrites only these six fields, so subclass fields such as food amounts or clothing stats
    /// keep their asset values; every enum column goes through Enum.Parse, so a blank or unknown
    /// value throws.
    /// </summary>
    public void InitItem<T>(T item, ItemLoaded data) where T : GeneralItem {
        item.itemName = data.itemName;
        item.itemClass = (ItemClass)Enum.Parse(typeof(ItemClass), data.itemClass);
        item.usingType = (ItemUsingType)Enum.Parse(typeof(ItemUsingType), data.usingType);
        item.buildMode = (buildMode)Enum.Parse(typeof(buildMode), data.buildMode);
        item.countInStack = data.countInStack;
        item.Grade = (itemsGrade)Enum.Parse(typeof(itemsGrade), data.Grade);
    }

    public void InitRecipe(Recipe recipe, RecipeLoaded data) {
        recipe.name = data.name;
        // The crafted result is the item whose name equals the recipe name.
        recipe.result = ItemsSetup.Instance.GetStatsByName(data.name);
        recipe.craftTime = data.craftTime;
        recipe.LvlNeed = data.lvlNeed;
        recipe.recList = (RecipeList)Enum.Parse(typeof(RecipeList), data.screen);

        // Trim applies only to the whole cell, so spaces next to an individual slash stay in the
        // piece and become part of the name that is looked up.
        String[] ingridients = data.ingridients.Trim().Split('/');
        String[] counts = data.counts.Trim().Split('/');
        String[] needs = data.needs.Trim().Split('/');

        // Entries pair by index: ingredients "Wood/Stone" with counts "3/1" give Wood x3 and Stone
        // x1, so counts needs at least as many entries as ingredients.
        recipe.ingredients = new CraftingIngredient[ingridients.Length];
        for (int i = 0; i < ingridients.Length; i++) {
            recipe.ingredients[i] = new CraftingIngredient();
            recipe.ingredients[i].type = ItemsSetup.Instance.GetStatsByName(ingridients[i]);
            recipe.ingredients[i].count = Convert.ToInt32(counts[i]);
        }


        // An empty needs cell splits into a single empty string, which this test treats as no
        // needed items, so needItems keeps its asset value.
        if (needs[0] != string.Empty) {
            recipe.needItems = new GeneralItem[needs.Length];
            for (int i = 0; i < needs.Length; i++) {
                // A lookup that throws is logged and leaves that slot null, and the needed items
                // after it are still filled.
                try {
                    recipe.needItems[i] = ItemsSetup.Instance.GetStatsByName(needs[i]);
                } catch {
                    Debug.Log("miss object" + needs[i]);
                }
            }
        }
    }

    /// <summary>
    /// Builds new ParseLootElement objects on every call and changes no assets; the four
    /// slash-separated columns are paired by index.
    /// </summary>
    public List<ParseLootElement> ParseLootTable() {
        List<ParseLootElement> returnData = new List<ParseLootElement>();

        for (int i = 0; i < lootTable.Length; i++) {
            ParseLootElement element = new ParseLootElement();

            element.tableTag = lootTable[i].tableTag;
            element.armorS = lootTable[i].armorS;
            element.armorW = lootTable[i].armorW;
            element.health = lootTable[i].health;
            //заполняем массивы

            String[] lootList = lootTable[i].lootList.Split('/');
            String[] minCount = lootTable[i].minCount.Split('/');
            String[] maxCount = lootTable[i].maxCount.Split('/');
            String[] probability = lootTable[i].probability.Split('/');
            element.lootList = new List<Loot>();
            for (int j = 0; j < lootList.Length; j++) {
                Loot loot = new Loot();

                // Example: lootList "Wood/Stone", probability "50/20", minCount "1/2" and maxCount
                // "3/4" give Wood with chance 50, min 1 and max 3, and Stone with chance 20, min 2
                // and max 4; the counts are 16-bit, so a number outside that range throws.
                loot.chance = Convert.ToInt32(probability[j]);
                loot.itemObj = ItemsSetup.Instance.GetStatsByName(lootList[j]);
                loot.minCount = Convert.ToInt16(minCount[j]);
                loot.maxCount = Convert.ToInt16(maxCount[j]);
                element.lootList.Add(loot);
            }
            returnData.Add(element);
        }
        return returnData;
    }

    public void ParceWeapon() {
        // FindObjectsOfType returns only active objects in loaded scenes, so any weapon not
        // present at this moment keeps its current stats.
        var weaponList = FindObjectsOfType<Weapon>();
        for (int i = 0; i < weaponInfo.Length; i++) {
            for (int j = 0; j < weaponList.Length; j++) {

                // Every weapon whose item name matches takes this row's values, and if two rows
                // share a name the later row wins.
                if (weaponList[j].item != null && weaponInfo[i].weaponName == weaponList[j].item.itemName) {
                    weaponList[j].baseDamage = weaponInfo[i].baseDamage;
                    weaponList[j].damageCoefA = weaponInfo[i].healthDamage;
                    weaponList[j].damageCoefS = weaponInfo[i].stoneDamage;
                    weaponList[j].damageCoefW = weaponInfo[i].woodDamage;
                    weaponList[j].actionTime = weaponInfo[i].attackSpeed;
                    weaponList[j].actionDistance = weaponInfo[i].attackRange;
                }
            }
        }
    }
}
