/*
 * Builds the game's item, recipe and balance assets in memory from compact space-separated rows
 * and installs them into an ItemsSetup. Fill creates one ScriptableObject per item row and sorts
 * it into the list for its class. Each item gets a sprite cut from one shared 4x4 texture, and
 * rows whose using type is "Use" get a build prefab from the caller's factory. Fill then sets food
 * and clothes stats and recipes, loads the same rows into a Parser, and only then calls Parse and
 * ParseLootTable. Loot builds fixed-count loot entries by looking names up through
 * ItemsSetup.Instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example;

/// <summary>
/// The game's assets as the project holds them: items, recipes and the balance book, imported
/// through Parser as the editor's import does.
/// </summary>
public static class Items
{
    // class, name (display and asset), using type, build mode, stack, grade: the balance's item rows.
    // Others: floor, roof and wall sit at 9, 12 and 17, so their ids are floorfloor9, roofroof12, wallwall17.
    static readonly string[] ItemRows =
    {
        "Weapon hand Equip free 1 Map", "Weapon axe Equip free 1 Normal", "Weapon pickaxe Equip free 1 Rare",
        "Food apple Eat free 20 Low", "Food meat Eat free 10 Normal", "Food steak Eat free 10 Normal",
        "Clothes cap Wear free 1 Normal", "Clothes jacket Wear free 1 Rare", "Clothes bag Wear free 1 Normal",
        "Clothes backpack Wear free 1 Rare",
        "Others wood None free 50 Low", "Others stone None free 50 Low", "Others fiber None free 50 Low",
        "Others crystal Enchant free 5 Rare", "Others rope None free 20 Normal", "Others plank None free 30 Normal",
        "Others box Use free 1 Map", "Others clay None free 50 Low", "Others leaves None free 50 Low",
        "Others floor Use floor 5 Map", "Others bone None free 30 Low", "Others leather None free 20 Normal",
        "Others roof Use roof 5 Map", "Others resin None free 30 Normal", "Others coal None free 30 Low",
        "Others iron None free 30 Normal", "Others feather None free 30 Low", "Others wall Use wall 5 Map",
    };

    // name, craft time, level, screen, ingredients, counts
    static readonly string[] RecipeRows =
    {
        "floor 2 0 Buildings wood/stone 4/2", "wall 2 0 Buildings wood 3", "roof 2 0 Buildings wood/leaves 2/4",
        "box 2 0 Buildings wood 5", "axe 3 0 Tools wood/stone/rope 2/2/1", "rope 1 0 Tools fiber 3", "steak 2 0 Food meat 1",
    };

    // tag, health, armorW, armorS, items, min, max, chance
    static readonly string[] LootRows =
    {
        "tree 50 0 0 wood/resin/leaves 2/0/1 4/1/3 100/30/60", "rock 80 0.2 0.5 stone/coal/iron 2/0/0 4/1/1 100/40/10",
    };

    // weapon, base damage, health, stone, wood, attack speed, range
    static readonly string[] WeaponRows = { "hand 2 1 0.2 0.2 1 1.5", "axe 8 1 0.5 2 1.2 2", "pickaxe 7 1 2 0.5 1.4 2" };

    // name, price, value
    static readonly string[] ShopRows = { "wood 20 10", "apple 15 3", "rope 40 2", "crystal 250 1" };

    /// <summary>
    /// Invariant culture so that "0.2" parses the same under any machine locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// The asset name is what recipe lookups and Describe in Commands see.
    /// </summary>
    static T Asset<T>(string name) where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    /// <summary>Creates the assets into setup, with the build prefabs made by prefab(name).</summary>
    public static void Fill(ItemsSetup setup, Func<string, GameObject> prefab)
    {
        // A single texture shared by every item sprite below.
        var icon = new Texture2D(4, 4);
        setup.weapons = new List<WeaponItem>();
        setup.foods = new List<FoodItem>();
        setup.clothes = new List<ClothesItem>();
        setup.others = new List<OtherItem>();
        var rows = new List<ItemLoaded>();
        // For example, "Others floor Use floor 5 Map" gives class Others, name floor, using type
        // Use, build mode floor, stack 5 and grade Map.
        foreach (string[] r in ItemRows.Select(r => r.Split(' ')))
        {
            GeneralItem item;
            switch (r[0])
            {
                case "Weapon": setup.weapons.Add((WeaponItem)(item = Asset<WeaponItem>(r[1]))); break;
                case "Food": setup.foods.Add((FoodItem)(item = Asset<FoodItem>(r[1]))); break;
                case "Clothes": setup.clothes.Add((ClothesItem)(item = Asset<ClothesItem>(r[1]))); break;
                // Any class other than Weapon, Food or Clothes becomes an OtherItem.
                default: setup.others.Add((OtherItem)(item = Asset<OtherItem>(r[1]))); break;
            }
            item.itemName = item.objectName = r[1];
            item.inventoryItemSprite = Sprite.Create(icon, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f), 100f);
            item.inventoryItemSprite.name = r[1];
            // Only the box, floor, roof and wall rows use "Use", so only they get a prefab from
            // the factory.
            if (r[2] == "Use")
                item.prefab = prefab(r[1]);
            // The parser's copy of the same row, kept in ItemRows order.
            rows.Add(new ItemLoaded { itemName = r[1], itemClass = r[0], usingType = r[2], buildMode = r[3], countInStack = int.Parse(r[4]), Grade = r[5] });
        }
        // Arguments are health, energy, fulness, oxygen, water and warm; meat's warm value is -30.
        Food(setup, "apple", 2, 5, 15, 0, 10, 0);
        Food(setup, "meat", 0, 0, 10, 0, 0, -30);
        Food(setup, "steak", 10, 10, 35, 0, 5, 5);
        // Bag and backpack share the bag slot and differ only in the 5 or 10 extra bag slots.
        Cloth(setup, "cap", Slot.head, 10, 0, 0, 0.1f, 0.2f, 0.1f);
        Cloth(setup, "jacket", Slot.body, 20, 10, 0, 0.2f, 0.5f, 0.25f);
        Cloth(setup, "bag", Slot.bag, 0, 0, 5, 0, 0, 0);
        Cloth(setup, "backpack", Slot.bag, 0, 0, 10, 0, 0, 0);
        // The first Weapon row, "hand".
        setup.defaultWeapon = setup.weapons[0];
        // First throws if no row is named "crystal", so removing that row breaks Fill.
        setup.magicCrystal = setup.others.First(i => i.itemName == "crystal");

        var all = setup.itemsDictionary.Values.ToList();
        // Each recipe's result is the first item in itemsDictionary with the recipe's name; First
        // throws if none matches.
        setup.recipes = RecipeRows.Select(r => r.Split(' ')[0]).Select(n =>
        {
            Recipe recipe = Asset<Recipe>(n);
            recipe.result = all.First(i => i.itemName == n);
            return recipe;
        }).ToList();

        // Also stored on setup, where Scenes.Game later calls ParceWeapon on it.
        Parser parser = setup.parser = Asset<Parser>("Balance");
        parser.itemData = rows.ToArray();
        // Ingredient lists and counts keep their slash-separated form, and the parser receives
        // them as strings.
        parser.loadedData = RecipeRows.Select(r => r.Split(' ')).Select(r => new RecipeLoaded
        { name = r[0], craftTime = F(r[1]), lvlNeed = int.Parse(r[2]), screen = r[3], ingridients = r[4], counts = r[5] }).ToArray();
        parser.lootTable = LootRows.Select(r => r.Split(' ')).Select(r => new LootTable
        { tableTag = r[0], health = int.Parse(r[1]), armorW = F(r[2]), armorS = F(r[3]), lootList = r[4], minCount = r[5], maxCount = r[6], probability = r[7] }).ToArray();
        parser.weaponInfo = WeaponRows.Select(r => r.Split(' ')).Select(r => new WeapinInfo
        { weaponName = r[0], baseDamage = F(r[1]), healthDamage = F(r[2]), stoneDamage = F(r[3]), woodDamage = F(r[4]), attackSpeed = F(r[5]), attackRange = F(r[6]) }).ToArray();
        parser.shopData = ShopRows.Select(r => r.Split(' ')).Select(r => new ShopItemBalance { name = r[0], price = int.Parse(r[1]), value = int.Parse(r[2]) }).ToArray();
        // Runs only after all five arrays are set; the loot table is read from the parser
        // afterwards.
        parser.Parse();
        setup.lootTable = parser.ParseLootTable();
    }

    static void Food(ItemsSetup setup, string name, int health, int energy, int fulness, int oxygen, int water, int warm)
    {
        FoodItem f = setup.foods.First(i => i.itemName == name);
        f.healingAmount = health; f.energyAmount = energy; f.fulnessAmount = fulness;
        f.oxygenAmount = oxygen; f.waterAmount = water; f.warmAmount = warm;
    }

    static void Cloth(ItemsSetup setup, string name, Slot slot, int health, int warm, int bagSlots, float warmRes, float coldRes, float damageRes)
    {
        ClothesItem c = setup.clothes.First(i => i.itemName == name);
        c.slot = slot; c.AddHealth = health; c.AddWarm = warm; c.BagSlotAdd = bagSlots; c.DurabilityMax = 1f;
        c.warmResistance = warmRes; c.coldResistance = coldRes; c.damageResistance = damageRes;
    }

    /// <summary>A loot entry of count units of the item named name.</summary>
    public static Loot Loot(string name, int count)
    {
        // Min and max are equal and the chance is 100, so the entry always yields exactly count
        // units.
        return new Loot { itemObj = ItemsSetup.Instance.GetStatsByName(name), minCount = count, maxCount = count, chance = 100, name = name };
    }
}
