/*
 * Exercises the game end to end with one xUnit fact per feature: each fact loads a scene, drives
 * it through button presses, trigger contacts, drags, axis input and simulated frames or seconds,
 * then checks scene objects, player data, PlayerPrefs, Time.timeScale and save files. The facts
 * share static singletons such as ItemsSetup.Instance, SkillController.Instance and
 * WeaponController.Instance, along with PlayerPrefs and Time.timeScale. A fact that needs a
 * non-default start passes a lambda that presets PlayerPrefs. GameStart, SaveAndLoad, Missions and
 * Build save, reload and assert again, so they tie the save path to the load path. Console output,
 * the quiet flag and static listeners are always restored in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using Analytics;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

/// <summary>One test per job the game offers, driven as a player would.</summary>
public class Jobs
{
    /// <summary>
    /// Follows the menu from its loading panel through to the game scene. The loading panel is
    /// expected to stay up until one frame has run.
    /// </summary>
    [Fact]
    public void MainMenu()
    {
        G.Load("menu", 1);
        Assert.True(G.On("LoadingMenu"));
        Assert.False(G.On("MainMenu"));
        Host.RunFrames(1);
        Assert.False(G.On("LoadingMenu"));
        Assert.True(G.On("ButtonPlay"));
        // Console output is swapped for a StringWriter so the line printed by the more-games
        // button can be read back. The finally block restores the original writer even if the
        // press throws, so later facts still write to the real console.
        var output = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try { G.Press("ButtonMoreGames"); }
        finally { Console.SetOut(output); }
        // The button is expected to print a tagged URL line rather than open anything, and the
        // captured text is searched for it.
        Assert.Contains("[url] https://example.com/more-games", w.ToString());
        G.Press("ButtonPlay");
        // A scene change is expected to land only after a frame has run, not during the press.
        Host.RunFrames(1);
        Assert.Equal("game", G.Scene);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<GameController>());
    }

    /// <summary>
    /// Covers first launch: the start flag, position key and fog file are written, the intro and
    /// tutorial appear, the default weapon is equipped, and a reload skips the intro.
    /// </summary>
    [Fact]
    public void GameStart()
    {
        G.Load();
        // gameStart reads 1 right after the first load, which marks the run as started.
        Assert.Equal(1, PlayerPrefs.GetInt("gameStart"));
        Assert.True(PlayerPrefs.HasKey("PPX"));
        Assert.True(File.Exists(G.File("fogOfWar")));
        Assert.True(G.On("Intro"));
        Assert.False(G.On("PlayingPanel"));
        Assert.Equal(1f, Time.timeScale);
        // On a fresh start the current weapon must be ItemsSetup's default weapon, which
        // ItemsSetupLookups pins to the hand item. Its object is active and the axe object is not.
        Assert.Equal(ItemsSetup.Instance.defaultWeapon.itemID, WeaponController.Instance.currentWeaponType);
        Assert.True(G.On("Weapon_hand"));
        Assert.False(G.On("Weapon_axe"));
        Assert.True(InventoryEquipped.Instance.HaveItem(G.Id("hand")));
        G.Press("btnIntroOk");
        Assert.True(G.On("Tutor"));
        // The tutorial pauses time by setting timeScale to 0. Its OK button brings it back to 1.
        Assert.Equal(0f, Time.timeScale);
        G.Press("btnTutorOk");
        Assert.Equal(1f, Time.timeScale);
        // Seven money is saved before the reload so the fact can show that scores survive it.
        G.GC.GimmeMoney(7);
        G.GC.saver.SaveAll();
        G.Reload();
        Assert.False(G.On("Intro"));
        Assert.True(G.On("PlayingPanel"));
        Assert.Equal(7, G.PD.scores);
        Assert.Equal(GameState.Play, G.PD.gameState);
        // Once the tutorial has been seen, opening it again must show nothing and leave time
        // running.
        G.GC.OpenTutor();
        Assert.False(G.On("Tutor"));
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Checks survival stats after 10 simulated seconds, oxygen loss and recovery below ground,
    /// warning journal lines, and the death path.
    /// </summary>
    [Fact]
    public void SurvivalStats()
    {
        G.Play();
        G.Give("meat", 3);
        for (int i = 0; i < 3; i++) G.Use("meat");
        Host.RunSeconds(10);
        // After 10 seconds fulness and water are each expected near 98 and max energy near 99.
        // Current energy follows max energy to 2 decimals.
        Assert.Equal(98f, G.PD.fulnessCurrent, 1);
        Assert.Equal(98f, G.PD.waterCurrent, 1);
        Assert.Equal(99f, G.PD.maxEnergyCurrent, 1);
        Assert.Equal(G.PD.maxEnergyCurrent, G.PD.energyCurrent, 2);
        Assert.Equal(-89.4f, G.PD.warm2Current, 1);
        Assert.Equal(100f, G.PD.oxygenCurrent);
        // Putting the player at y = -30 for 10 seconds takes oxygen from 100 to 70, about 3 per
        // second. Back at y = 1, one second brings it to 81, so the recovery rate is faster than
        // the loss.
        G.Player.transform.position = new Vector3(0, -30, 0);
        Host.RunSeconds(10);
        Assert.Equal(70f, G.PD.oxygenCurrent, 0);
        Assert.True(G.On("Oxygen"));
        G.Player.transform.position = new Vector3(0, 1, 0);
        Host.RunSeconds(1);
        Assert.Equal(81f, G.PD.oxygenCurrent, 0);
        // Fulness 20 and max energy 0.5 are low enough that about a second of play writes the
        // hungry and tired lines. The cold line comes from the very low warmth already reached.
        G.PD.fulnessCurrent = 20;
        G.PD.maxEnergyCurrent = 0.5f;
        Host.RunSeconds(1.2f);
        foreach (string line in new[] { "I am hungry", "I am tired", "I am cold" })
            Assert.Contains(line, G.Journal);
        Assert.False(G.On("ScreenLose"));
        // A 100-point hit is expected to end the run. The lose screen appears, time stops, the
        // death sound plays, and the analytics log records the death reason passed as the last
        // argument.
        G.PD.ChangeHealth(-100, false, true, "test");
        Assert.True(G.On("ScreenLose"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(G.C<AudioSource>("sndDie").isPlaying);
        Assert.Contains("LogEvent Death {Death=test}", Flurry.Log);
    }

    /// <summary>
    /// Follows harvesting a wood pile from trigger entry through cooldown, rewards, skill progress,
    /// exhaustion and trigger exit.
    /// </summary>
    [Fact]
    public void Looting()
    {
        G.Play();
        var pile = G.C<LootItem>("WoodPile");
        // The expected wood, money and XP are read from the pile before looting, so the asserts
        // follow whatever the pile is set up with instead of fixed numbers.
        int n = pile.loot[0].minCount, money = pile.money, xp = pile.xp;
        Host.TriggerEnter(G.O("WoodPile"), G.Player);
        Assert.True(G.On("btnLoot"));
        G.Press("btnLoot");
        Assert.True(G.On("CooldownBar"));
        // A second press during the cooldown must not start a second harvest. After 1 second no
        // wood has arrived, and by 1.6 seconds exactly n has.
        G.Press("btnLoot");
        Host.RunSeconds(1);
        Assert.Equal(0, G.Has("wood"));
        Host.RunSeconds(0.6f);
        Assert.False(G.On("CooldownBar"));
        Assert.Equal(n, G.Has("wood"));
        Assert.Equal(money, G.PD.scores);
        Assert.Equal(xp, G.PD.playerXP);
        // One harvest adds a single step to the Squirrel skill.
        Assert.Equal(1, SkillController.Instance.GetSkill(Skills.Squirrel).steps);
        Assert.Contains("wood +" + n, G.Journal);
        Assert.Contains("CollectWood " + n + "/", G.Mission);
        Assert.False(G.On("btnLoot"));
        Host.RunSeconds(2);
        Assert.Equal(n, G.Has("wood"));
        // Looting the same pile again adds neither wood nor money, so a pile pays out once.
        G.Loot("WoodPile");
        Assert.Equal(n, G.Has("wood"));
        Assert.Equal(money, G.PD.scores);
        Host.TriggerExit(G.O("WoodPile"), G.Player);
        Assert.False(G.On("btnLoot"));
        // Leaving the trigger hides the loot button and empties lootsInRange.
        Assert.Empty(G.GC.lootsInRange);
    }

    /// <summary>
    /// Covers the crate panel: opening it pauses time, clicks move whole stacks both ways, closing
    /// stores what is left, and an emptied crate is removed.
    /// </summary>
    [Fact]
    public void ChestPanel()
    {
        G.Play();
        var crate = G.C<Chest>("Crate");
        G.Loot("Crate");
        Assert.True(G.On("BoxPanel"));
        Assert.False(G.On("PlayingPanel"));
        Assert.Equal(0f, Time.timeScale);
        var box = BoxPack.Instance;
        Assert.Equal(2, box.GetItemCount(G.Id("apple")));
        Assert.Equal(1, box.GetItemCount(G.Id("cap")));
        // A click moves the whole stack, 2 apples here, from the box to the backpack.
        // InventoryBackpackBox shows the same count from the backpack side.
        G.View(box, "apple").ItemClick();
        Assert.Equal(2, G.Has("apple"));
        Assert.False(box.HaveItem(G.Id("apple")));
        Assert.Equal(2, InventoryBackpackBox.Instance.GetItemCount(G.Id("apple")));
        G.View(InventoryBackpackBox.Instance, "apple").ItemClick();
        Assert.Equal(0, G.Has("apple"));
        Assert.Equal(2, box.GetItemCount(G.Id("apple")));
        G.View(box, "cap").ItemClick();
        G.Press("btnCloseBox");
        Assert.True(G.On("PlayingPanel"));
        Assert.Equal(1f, Time.timeScale);
        // On close, the crate's loot list is rewritten to match what stayed in the box. The 2
        // apples were returned and the cap was taken, so only (apple, 2) is left.
        Assert.Equal(new[] { (G.Id("apple"), 2) }, crate.loot.Select(l => (l.item, l.minCount)));
        Assert.Equal(1, G.Has("cap"));
        G.Loot("Crate");
        G.View(BoxPack.Instance, "apple").ItemClick();
        G.Press("btnCloseBox");
        // The emptied crate is expected to be gone only after a frame, because Unity runs Destroy
        // at the end of the frame.
        Host.RunFrames(1);
        Assert.Null(G.O("Crate"));
        Assert.Equal(2, G.Has("apple"));
        // A chest with generate off keeps its own loot list of at least two entries, all of Low or
        // Normal grade.
        var chest = G.C<Chest>("Chest");
        Assert.False(chest.generate);
        Assert.True(chest.loot.Count >= 2);
        Assert.All(chest.loot, l => Assert.Contains(ItemsSetup.Instance.GetStats(l.item).Grade, new[] { itemsGrade.Low, itemsGrade.Normal }));
    }

    /// <summary>
    /// Covers the inventory panel: the stats text, the item menu's eat and equip actions, and
    /// dragging between backpack slots.
    /// </summary>
    [Fact]
    public void InventoryActions()
    {
        G.Play();
        G.Give("apple", 2);
        G.Give("axe", 1);
        G.Press("btnInventory");
        Assert.StartsWith("Health 100\nEnergy 100", G.Txt("InventoryStats"));
        var apple = G.View(G.Pack, "apple");
        apple.ItemClick();
        Assert.True(G.On("ItemMenu"));
        Assert.Equal("apple", G.Txt("ItemMenuName"));
        Assert.Equal("Eat", G.Txt("ItemMenuAction"));
        // With fulness set to 50, eating one apple is expected to raise it to 65, so an apple adds
        // 15 at the default cooking level.
        G.PD.fulnessCurrent = 50;
        G.Press("btnItemUse");
        Assert.False(G.On("ItemMenu"));
        Assert.Equal(1, G.Has("apple"));
        Assert.Equal(65f, G.PD.fulnessCurrent, 1);
        G.View(G.Pack, "axe").ItemClick();
        Assert.Equal("Equip", G.Txt("ItemMenuAction"));
        G.Press("btnItemUse");
        Assert.Equal(G.Id("axe"), WeaponController.Instance.currentWeaponType);
        var slot = G.O("BackpackSlot7");
        // Dropping on an empty slot reparents the item view to that slot.
        Host.Drag(apple.gameObject, slot);
        Assert.Same(slot.transform, apple.transform.parent);
        // Dropping onto the slot already holding the axe is refused. The apple keeps the slot it
        // was dropped on, and the static dragged-item field is cleared once the drag ends.
        Host.Drag(apple.gameObject, G.View(G.Pack, "axe").transform.parent.gameObject);
        Assert.Same(slot.transform, apple.transform.parent);
        Assert.Null(InventoryDragHandler.itemBeingDragged);
        G.Press("btnCloseInventory");
        Assert.False(G.On("InventoryPanel"));
    }

    /// <summary>
    /// With the cooking level preset to 5, the gains from a steak are expected to be scaled by
    /// 0.665. For example, a fulnessAmount of 30 would take fulness from 40 to 59.95.
    /// </summary>
    [Fact]
    public void EatScaledByCooking()
    {
        G.Play(() => PlayerPrefs.SetInt("skillCookingLevel", 5));
        G.Give("steak", 1);
        var steak = (FoodItem)ItemsSetup.Instance.GetStatsByName("steak");
        G.PD.fulnessCurrent = 40;
        G.PD.ChangeHealth(-50);
        float health = G.PD.healthCurrent;
        G.Use("steak");
        Assert.Equal(0, G.Has("steak"));
        Assert.Equal(40 + steak.fulnessAmount * 0.665f, G.PD.fulnessCurrent, 1);
        Assert.Equal(health + steak.healingAmount * 0.665f, G.PD.healthCurrent, 1);
    }

    /// <summary>
    /// Covers wearing clothes: resistances and armour add up, health max rises, the body sprite
    /// changes, bag slots grow, and hits wear a piece down until it breaks.
    /// </summary>
    [Fact]
    public void Clothes()
    {
        G.Play();
        foreach (string c in new[] { "cap", "jacket", "bag", "backpack" }) G.Give(c, 1);
        G.Use("cap");
        G.Use("jacket");
        var cc = G.GC.clothController;
        ClothesItem cap = cc.clothes[G.Id("cap")].Stats, jacket = cc.clothes[G.Id("jacket")].Stats;
        Assert.Equal(0, G.Has("cap"));
        Assert.Equal(cap.warmResistance + jacket.warmResistance, cc.warmResistance, 3);
        Assert.Equal(cap.coldResistance + jacket.coldResistance, cc.coldResistance, 3);
        float armour = cap.damageResistance + jacket.damageResistance;
        // The armour label is the floored percentage of the summed damage resistance. A total of
        // 0.255 would show "25%".
        Assert.Equal(Mathf.FloorToInt(armour * 100) + "%", G.Txt("Armor"));
        Assert.Equal(100f + cap.AddHealth + jacket.AddHealth, G.PD.healthMax);
        Assert.Same(ItemsSetup.Instance.GetItemSprite(G.Id("jacket")), G.GC.Body.image.sprite);
        int size = G.Pack.maxSize, bag = cc.clothes[G.Id("bag")].Stats.BagSlotAdd, big = cc.clothes[G.Id("backpack")].Stats.BagSlotAdd;
        G.Use("bag");
        // Bag slot bonuses replace each other rather than add up. After the backpack, maxSize is
        // the base plus only the backpack's BagSlotAdd, and the backpack holds the bag slot.
        Assert.Equal(size + bag, G.Pack.maxSize);
        G.Use("backpack");
        Assert.Equal(size + big, G.Pack.maxSize);
        Assert.Equal(G.Id("backpack"), cc.weared[Slot.bag].Stats.itemID);
        float health = G.PD.healthCurrent;
        G.PC.GetHit(10);
        // Damage is reduced by the summed resistance. With armour 0.25, a 10-point hit costs 7.5
        // health.
        Assert.Equal(health - 10 * (1 - armour), G.PD.healthCurrent, 2);
        Assert.True(G.PC.getHitSound.isPlaying);
        // Small hits are repeated, at most 500 of them, until the body slot empties. The cap stop
        // keeps the loop from running forever if the jacket never breaks.
        for (int i = 0; i < 500 && cc.weared.ContainsKey(Slot.body); i++) G.PC.GetHit(0.01f);
        Assert.False(cc.weared.ContainsKey(Slot.body));
        Assert.Contains("jacket is broken", G.Journal);
        // A broken jacket takes back its health bonus and its share of the armour label, leaving
        // only the cap's.
        Assert.Equal(100f + cap.AddHealth, G.PD.healthMax);
        Assert.Equal(Mathf.FloorToInt(cap.damageResistance * 100) + "%", G.Txt("Armor"));
    }

    /// <summary>
    /// Equipping the axe swaps the active weapon object and the equipped item. A confirmed crystal
    /// then restores its durability, marks it enchanted, uses up one crystal, and adds a crystal
    /// mark to both of its inventory views.
    /// </summary>
    [Fact]
    public void WeaponEnchant()
    {
        G.Play();
        G.Give("axe", 1);
        G.Give("crystal", 2);
        G.Use("axe");
        var wc = WeaponController.Instance;
        Assert.True(G.On("Weapon_axe"));
        Assert.False(G.On("Weapon_hand"));
        Assert.True(InventoryEquipped.Instance.HaveItem(G.Id("axe")));
        Assert.False(InventoryEquipped.Instance.HaveItem(G.Id("hand")));
        var axe = wc.weapons[wc.GetNumber(G.Id("axe"))];
        // Durability is lowered to 10 first so that the restore to durabilityMax can be seen.
        axe.durability = 10;
        G.Use("crystal");
        Assert.True(G.On("ModalPanel"));
        G.Press("btnYes");
        Assert.False(G.On("ModalPanel"));
        Assert.Equal(axe.durabilityMax, axe.durability);
        Assert.True(axe.isEnchanted);
        Assert.Equal(1, G.Has("crystal"));
        Assert.NotNull(G.View(G.Pack, "axe").transform.Find("CrystalMark(Clone)"));
        Assert.NotNull(G.View(InventoryEquipped.Instance, "axe").transform.Find("CrystalMark(Clone)"));
        Assert.True(G.C<AudioSource>("MagicCrystalEnchant").isPlaying);
    }

    /// <summary>
    /// Crafts a floor from 5 wood and 2 stone. Per BalanceParser, a floor takes 4 wood and 2 stone,
    /// which leaves 1 wood and no stone, so the recipe now reads "not enough".
    /// </summary>
    [Fact]
    public void Craft()
    {
        G.Play();
        G.Give("wood", 5);
        G.Give("stone", 2);
        G.Press("btnInventory");
        Assert.Contains("floor: can craft", G.Txt("Recipes"));
        G.Press("btnRecipeRope");
        // Rope needs 3 fiber and none is held, so its details show 0/3 and the craft button stays
        // hidden.
        Assert.Contains("fiber 0/3", G.Txt("RecipeDetails"));
        Assert.False(G.On("btnCraft"));
        G.Press("btnRecipeFloor");
        G.Press("btnCraft");
        Assert.Equal(1, G.Has("floor"));
        Assert.Equal(1, G.Has("wood"));
        Assert.False(G.Pack.HaveItem(G.Id("stone")));
        Assert.Contains("floor: not enough", G.Txt("Recipes"));
        Assert.Contains("wood 1/4", G.Txt("RecipeDetails"));
        Assert.False(G.On("btnCraft"));
    }

    /// <summary>
    /// Builds a floor, then a wall snapped onto it, with CurrentMission preset to 1 so the building
    /// missions count. It saves, restarts, checks that the structure is rebuilt, then adds a roof.
    /// </summary>
    [Fact]
    public void Build()
    {
        G.Play(() => PlayerPrefs.SetInt("CurrentMission", 1));
        G.Give("floor", 1);
        G.Use("floor");
        Assert.True(G.On("btnCreatorOk") && G.On("btnCreatorCancel") && G.On("HorizontalSlider") && G.On("VerticalSlider"));
        G.Press("btnCreatorOk");
        Assert.False(G.On("btnCreatorOk") || G.On("btnCreatorCancel") || G.On("HorizontalSlider") || G.On("VerticalSlider"));
        Assert.Equal(0, G.Has("floor"));
        var floor = G.O("floor(Clone)");
        // A floor sits at the scene root. A wall is expected two levels below the floor, inside
        // one of the floor's place objects.
        Assert.Null(floor.transform.parent);
        Assert.Contains("CraftFoundation 1/1", G.Mission);
        G.Give("wall", 1);
        G.Use("wall");
        G.Press("btnCreatorOk");
        var wall = G.O("wall(Clone)");
        Assert.Same(floor.transform, wall.transform.parent.parent);
        Assert.Contains("CraftWall 1/1", G.Mission);
        // The build list records item ids in the order they were placed.
        Assert.Equal(new[] { "floorfloor9", "wallwall17" }, BuildSaverFile.Instance.builds.Select(b => b.it));
        G.AutoSave();
        Assert.Contains("wallwall17", File.ReadAllText(G.File("campain.xml")));
        G.Restart();
        floor = G.O("floor(Clone)");
        wall = G.O("wall(Clone)");
        // After the restart the wall is back in a place named WallPlaceS under the floor, and that
        // place is marked as occupied.
        Assert.Equal("WallPlaceS", wall.transform.parent.name);
        Assert.Same(floor.transform, wall.transform.parent.parent);
        Assert.False(wall.transform.parent.GetComponent<CreatorMeshPlace>().isEmpty);
        G.Give("roof", 1);
        G.Use("roof");
        G.Press("btnCreatorOk");
        Assert.Equal("RoofPlace", G.O("roof(Clone)").transform.parent.name);
        // Placing the roof finishes the building missions and moves the mission text on to
        // Explore.
        Assert.Contains("Explore", G.Mission);
        Assert.Equal(new[] { "floorfloor9", "wallwall17", "roofroof12" }, BuildSaverFile.Instance.builds.Select(b => b.it));
    }

    /// <summary>
    /// Saves inventory, worn clothes, money, XP, a hot-bar link, position and fog, then reloads and
    /// checks each one.
    /// </summary>
    [Fact]
    public void SaveAndLoad()
    {
        G.Play();
        G.Give("apple", 3);
        G.Give("cap", 1);
        G.Use("cap");
        G.GC.GimmeMoney(40);
        G.PD.PlayerXPAdd(50);
        G.Press("btnInventory");
        var apple = G.View(G.Pack, "apple");
        var from = apple.transform.parent;
        // Dragging onto a hot slot leaves the backpack view where it was. The hot panel reports
        // all 3 apples, and using one later drops that count to 2.
        Host.Drag(apple.gameObject, G.O("HotSlot2"));
        Assert.Same(from, apple.transform.parent);
        Assert.Equal(3, InventoryHotPanel.Instance.GetItemCount(G.Id("apple")));
        G.Press("btnCloseInventory");
        G.Player.transform.position = new Vector3(100, 1, 7);
        // Nothing is saved one second before saveEvery has passed. Half a second past it, scores
        // are in PlayerPrefs and the saving bar shows, and it is hidden again a second later.
        Host.RunSeconds(G.GC.saver.saveEvery - 1);
        Assert.Equal(0, PlayerPrefs.GetInt("scores"));
        Host.RunSeconds(1.5f);
        Assert.Equal(40, PlayerPrefs.GetInt("scores"));
        Assert.True(G.On("SavingBar"));
        Host.RunSeconds(1);
        Assert.False(G.On("SavingBar"));
        Assert.True(File.Exists(G.File("fogOfWar")));
        float fill = G.GC.fog.fillValue;
        G.Reload();
        Assert.Equal(3, G.Has("apple"));
        Assert.True(G.GC.clothController.weared.ContainsKey(Slot.head));
        Assert.Equal(40, G.PD.scores);
        Assert.Equal(50, G.PD.playerXP);
        // The saved height of 1 is expected to come back as 3.
        Assert.True(G.Near(new Vector3(100, 3, 7), G.Player.transform.position));
        Assert.Equal(3, InventoryHotPanel.Instance.GetItemCount(G.Id("apple")));
        G.Use("apple");
        Assert.Equal(2, InventoryHotPanel.Instance.GetItemCount(G.Id("apple")));
        Assert.Equal(fill, G.GC.fog.fillValue);
    }

    /// <summary>
    /// Replay after death must reset progress, saved item counts, builds and the intro, but keep
    /// sceneInterval0 at its preset value of 5.
    /// </summary>
    [Fact]
    public void NewGame()
    {
        G.Play(() => PlayerPrefs.SetInt("sceneInterval0", 5));
        G.Give("wood", 3);
        G.GC.GimmeMoney(30);
        G.GC.saver.SaveAll();
        // Losing 200 health ends the run, which makes the replay button available.
        G.PD.ChangeHealth(-200);
        G.Press("btnReplay");
        Host.RunSeconds(1);
        Assert.Equal("game", G.Scene);
        Assert.Equal(5, PlayerPrefs.GetInt("sceneInterval0"));
        Assert.Equal(0, G.Has("wood"));
        Assert.Equal(0, G.PD.scores);
        Assert.Equal(0, PlayerPrefs.GetInt("item" + G.Id("wood")));
        Assert.True(G.On("Intro"));
        Assert.Empty(BuildSaverFile.Instance.builds);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Covers levelling and skill growth: 100 XP reaches level 2 with one skill point, the Health
    /// skill adds 10 max health, and taking damage, jumping and time passing each raise their own
    /// skill.
    /// </summary>
    [Fact]
    public void LevelsAndSkills()
    {
        G.Play();
        var sc = SkillController.Instance;
        G.PD.PlayerXPAdd(100);
        Assert.Equal(2, G.PD.playerLVL);
        Assert.Equal(1, sc.availibleSkills);
        Assert.True(G.On("SkillWindow"));
        Assert.False(G.On("Game"));
        Assert.Equal(0f, Time.timeScale);
        // The Health row is found by its label text. Single throws if there are zero or several
        // matches.
        var row = G.O("SkillList").GetComponentsInChildren<SkillPrefab>().Single(r => r.name.text == "Health");
        Host.Press(row.button.gameObject);
        Assert.Equal(0, sc.availibleSkills);
        Assert.Equal(1, sc.GetSkill(Skills.Health).level);
        Assert.Equal(0, sc.GetSkill(Skills.Stamina).level);
        Assert.Equal(110f, G.PD.healthMax);
        Assert.Equal("Skill points: 0", G.Txt("FreeSkills"));
        G.Press("btnCloseSkills");
        Assert.Equal(1f, Time.timeScale);
        // Taking 30 damage is enough to raise the Health skill to level 2.
        G.PD.ChangeHealth(-30);
        Assert.Equal(2, sc.GetSkill(Skills.Health).level);
        // Seventeen jumps raise Stamina to level 1.
        for (int i = 0; i < 17; i++) G.Press("JumpButton");
        Assert.Equal(1, sc.GetSkill(Skills.Stamina).level);
        // Running 126 seconds raises Starve to level 1, which sets fulnessMax to 110.
        Host.RunSeconds(126);
        Assert.Equal(1, sc.GetSkill(Skills.Starve).level);
        Assert.Equal(110f, G.PD.fulnessMax);
    }

    /// <summary>
    /// Completes the first mission with 3 wood and 2 stone and a free mission with 2 meat and 1
    /// fiber. After a save and reload, completion flags and sub-mission progress remain and the win
    /// window is not shown again.
    /// </summary>
    [Fact]
    public void Missions()
    {
        G.Play();
        var mc = G.GC.missionController;
        G.Give("wood", 3);
        Assert.False(G.On("MissionWinWindow"));
        G.Give("stone", 2);
        // The win window opens only once the stone arrives on top of the wood, so both are needed.
        // Completion moves currentMissionNumber to 1.
        Assert.True(mc.missions[0].done);
        Assert.Contains(mc.missions[0], mc.completeMissions);
        Assert.Equal(1, mc.currentMissionNumber);
        Assert.True(G.On("MissionWinWindow"));
        Assert.StartsWith("Shelter 0/3", G.Mission);
        G.Give("meat", 2);
        G.Give("fiber", 1);
        Assert.True(mc.freeMissions[0].done);
        G.GC.saver.SaveAll();
        G.Reload();
        mc = G.GC.missionController;
        Assert.False(G.On("MissionWinWindow"));
        Assert.StartsWith("Shelter 0/3", G.Mission);
        Assert.Equal(1, mc.currentMissionNumber);
        Assert.True(mc.missions[0].done);
        Assert.False(mc.missions[1].done);
        Assert.True(mc.freeMissions[0].done);
        // Progress on an unfinished free mission survives the reload: its first sub-mission keeps
        // 1 check.
        Assert.Equal(1, mc.freeMissions[1].subMissions[0].doneChecks);
    }

    /// <summary>
    /// Sleeps on the bed with mission 2 and health 50 preset. Controls and the bed button are
    /// hidden while sleeping, and after about 6 seconds health, energy and the day clock have moved
    /// on.
    /// </summary>
    [Fact]
    public void Sleep()
    {
        G.Play(() => { PlayerPrefs.SetInt("CurrentMission", 2); PlayerPrefs.SetInt("Health", 50); });
        var day = G.GC.daynight;
        // maxEnergyCurrent 30 and energyMax 150 are set so the expected wake value of 100 can be
        // told apart from both.
        G.PD.maxEnergyCurrent = 30;
        G.PD.energyMax = 150;
        Host.TriggerEnter(G.O("Bed"), G.Player);
        Assert.True(G.On("btnSleep"));
        float t0 = day.stime;
        G.Press("btnSleep");
        Assert.True(G.On("TextSleeping"));
        Assert.False(G.On("btnSleep"));
        Assert.False(G.O("Joystick").GetComponent<Canvas>().enabled);
        Assert.Contains("SleepOnBed 1/1", G.Mission);
        Host.RunSeconds(6.1f);
        Assert.False(G.On("TextSleeping"));
        Assert.True(G.O("Joystick").GetComponent<Canvas>().enabled);
        Assert.Equal(75f, G.PD.healthCurrent, 0);
        Assert.Equal(100f, G.PD.maxEnergyCurrent, 0);
        // Sleep is expected to move the day clock 108 + 3.66 past its start.
        Assert.Equal(t0 + 108 + 3.66f, day.stime, 0);
        Host.TriggerExit(G.O("Bed"), G.Player);
        Assert.False(G.On("btnSleep"));
    }

    /// <summary>
    /// Checks fog uncovering, the fog mask sprite, and map icons placed and drawn from
    /// MapPointHolder's scale, offsets and sprite table.
    /// </summary>
    [Fact]
    public void FogAndMap()
    {
        G.Play();
        var fog = G.GC.fog;
        // At the start the fill is 80/4096. After 5 seconds at x = 100 it must fall between
        // 150/4096 and 160/4096.
        Assert.Equal(80f / 4096, fog.fillValue, 5);
        G.Player.transform.position = new Vector3(100, 1, 0);
        Host.RunSeconds(5.1f);
        Assert.InRange(fog.fillValue, 150f / 4096, 160f / 4096);
        Assert.Same(fog.mask, fog.maskSprite.sprite.texture);
        G.Press("btnMap");
        var holder = G.C<MapPointHolder>("Map");
        // The map has one icon for each MapaPoint in the scene.
        Assert.Equal(UnityEngine.Object.FindObjectsOfType<MapaPoint>().Length, G.O("MapIcons").transform.childCount);
        var icon = G.O("iconFPSController");
        // The player icon's x is 100·kx + cx for the player at x = 100, and with z at 0 its y is
        // exactly cy.
        Assert.True(G.Near(new Vector3(100 * holder.kx + holder.cx, holder.cy, 0), icon.transform.localPosition));
        Assert.Same(holder.sprites[(int)MapPointHolder.MapPointType.Player], icon.GetComponent<Image>().sprite);
        Assert.Same(holder.sprites[(int)MapPointHolder.MapPointType.Chest], G.C<Image>("iconChest").sprite);
        // GlobalToMap places (100, 5, 50) at about (-142.47, 70.61), so the world y of 5 is
        // ignored.
        Assert.True(G.Near(new Vector3(-142.47f, 70.61f, 0), holder.GlobalToMap(new Vector3(100, 5, 50))));
    }

    /// <summary>
    /// Covers both star kinds: a big star flies toward its target and is removed, and a small one
    /// shows a reward window that pauses time.
    /// </summary>
    [Fact]
    public void Stars()
    {
        G.Play(() => PlayerPrefs.SetInt("CurrentMission", 2));
        G.Press("btnStar1");
        var star = G.O("Star(Clone)");
        Assert.Same(G.O("PlayingPanel").transform, star.transform.parent);
        Assert.False(G.On("btnStar1"));
        Assert.Equal(MapPointHolder.MapPointType.BigStar_Full, G.C<MapaPoint>("StarPoint1").type);
        Assert.Contains("FindStar 1/1", G.Mission);
        float d = (star.transform.position - G.O("StarTarget").transform.position).magnitude;
        Host.RunFrames(5);
        // Within 5 frames the star must already be closer to StarTarget than at the start.
        Assert.True((star.transform.position - G.O("StarTarget").transform.position).magnitude < d);
        Host.RunSeconds(3);
        Assert.Null(G.O("Star(Clone)"));
        G.Press("btnStar2");
        Assert.True(G.On("SmallPointWindow"));
        Assert.Equal("60", G.Txt("SmallPointMoney"));
        Assert.Equal("30", G.Txt("SmallPointXp"));
        // The small point pays 60 money and 30 XP at once. The window only displays these values,
        // and its OK button resumes time.
        Assert.Equal(60, G.PD.scores);
        Assert.Equal(30, G.PD.playerXP);
        Assert.Equal(0f, Time.timeScale);
        G.Press("btnSmallPointOk");
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Compares the market rows with the parsed shop data, then buys a wood bundle and a loot pack
    /// with exact funds.
    /// </summary>
    [Fact]
    public void Market()
    {
        G.Play();
        G.Press("btnMarket");
        Host.RunFrames(1);
        var rows = G.O("ShopRows").GetComponentsInChildren<BuyResource>();
        var shop = ItemsSetup.Instance.parser.shopData.Single(r => r.name == "wood");
        Assert.Equal(ItemsSetup.Instance.parser.shopData.Length, rows.Length);
        var wood = rows.Single(r => r.itemID == G.Id("wood"));
        Assert.Equal((shop.price, shop.value), (wood.price, wood.value));
        Assert.Equal("wood x" + shop.value, wood.nameText.text);
        // The price label gets the "(not enough)" suffix while scores are below the price, so
        // buying here adds no wood.
        Assert.Equal(shop.price + " (not enough)", wood.priceText.text);
        wood.Buy();
        Assert.Equal(0, G.Has("wood"));
        var pack = G.C<BuyResource>("LootPack");
        // Money is set to exactly the wood price plus the pack price, so both buys succeed and
        // leave 0.
        G.GC.GimmeMoney(shop.price + pack.price);
        Assert.Equal(shop.price.ToString(), wood.priceText.text);
        wood.Buy();
        Assert.Equal(pack.price, G.PD.scores);
        Assert.Equal(pack.price.ToString(), G.Txt("MarketScore"));
        Assert.Equal(shop.value, G.Has("wood"));
        Assert.Equal(G.C<MarketLootGenerator>("LootPack").size, pack.loots.Count);
        // Expected counts are captured before buying: each loot item's current count plus its
        // minCount. ToDictionary throws if the pack lists the same item twice.
        var want = pack.loots.ToDictionary(l => l.item, l => l.minCount + G.Pack.GetItemCount(l.item));
        pack.Buy();
        Assert.Equal(0, G.PD.scores);
        foreach (var kv in want) Assert.Equal(kv.Value, G.Pack.GetItemCount(kv.Key));
        Assert.Equal(pack.price + " (not enough)", pack.priceText.text);
    }

    /// <summary>
    /// Covers the two ad rewards, reviving, and restarting with an ad flag that the menu clears
    /// after one frame.
    /// </summary>
    [Fact]
    public void AdsRewards()
    {
        G.Play();
        G.GC.GetReward(0);
        // Reward 0 is worth 100 and reward 1 another 50. The %MONEY% float follows the total, and
        // a revive later adds 1 more.
        Assert.Equal(100, G.PD.scores);
        G.GC.GetReward(1);
        Assert.Equal(150, G.PD.scores);
        Assert.Equal(150f, PlayerPrefs.GetFloat("%MONEY%"));
        G.PD.ChangeHealth(-200);
        Assert.True(G.On("ScreenLose"));
        G.Press("btnRevive");
        Assert.False(G.On("ScreenLose"));
        Assert.Equal(G.PD.healthMax, G.PD.healthCurrent);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(G.PC.isActive);
        Assert.Equal(151f, PlayerPrefs.GetFloat("%MONEY%"));
        G.PD.ChangeHealth(-200);
        G.Press("btnRestartWithAds");
        // The restart button sets ADSonStart. It is gone again one frame after the menu has
        // loaded.
        Assert.Equal(1, PlayerPrefs.GetInt("ADSonStart"));
        Host.RunFrames(1);
        Assert.Equal("menu", G.Scene);
        Host.RunFrames(1);
        Assert.False(PlayerPrefs.HasKey("ADSonStart"));
    }

    /// <summary>
    /// Entering the boat swaps the on-screen buttons, turns off the controller, first-person script
    /// and gravity, and seats the player. Driving moves the boat forward, and exiting restores
    /// everything at the pier.
    /// </summary>
    [Fact]
    public void Boat()
    {
        G.Play(() => PlayerPrefs.SetInt("CurrentMission", 2));
        var p = G.Player;
        var boat = G.O("Boat").transform;
        G.Press("btnBoatEnter");
        Assert.False(G.On("btnBoatEnter") || G.On("JumpButton") || G.On("ButtonAttack"));
        Assert.True(G.On("btnBoatExit"));
        Assert.False(p.GetComponent<CharacterController>().enabled || p.GetComponent<FirstPersonController>().enabled || p.GetComponent<Rigidbody>().useGravity);
        Assert.True(G.Near(G.O("BoatSeat").transform.position, p.transform.position));
        Assert.Contains("GetToBoat 1/1", G.Mission);
        Vector3 start = boat.position;
        Host.SetAxis("Vertical", 1);
        Host.RunSeconds(1);
        Host.SetAxis("Vertical", 0);
        // One second of full Vertical input is expected to move the boat 2 × speed along its
        // forward vector, within 0.5. The seated player moves with it, within 1.
        Assert.True(G.Near(start + boat.forward * (2 * boat.GetComponent<VehicleBoat>().speed), boat.position, 0.5f));
        Assert.True(G.Near(G.O("BoatSeat").transform.position, p.transform.position, 1));
        G.Press("btnBoatExit");
        Assert.True(G.On("btnBoatEnter") && G.On("JumpButton") && G.On("ButtonAttack"));
        Assert.False(G.On("btnBoatExit"));
        Assert.True(p.GetComponent<CharacterController>().enabled && p.GetComponent<FirstPersonController>().enabled && p.GetComponent<Rigidbody>().useGravity);
        Assert.True(G.Near(G.O("BoatPier").transform.position, p.transform.position));
    }

    /// <summary>
    /// Climbing takes travelTime with gravity off. Halfway through, the player is within 0.5 of the
    /// midpoint of bottom and top, which shows the movement is linear.
    /// </summary>
    [Fact]
    public void LadderClimb()
    {
        G.Play();
        var p = G.Player.transform;
        float time = G.C<Ladder>("Ladder").travelTime;
        Vector3 down = G.O("LadderBottom").transform.position, up = G.O("LadderTop").transform.position;
        G.Press("btnLadderUp");
        Assert.True(G.Near(down, p.position));
        Assert.False(p.GetComponent<Rigidbody>().useGravity);
        Host.RunSeconds(time / 2);
        Assert.True(G.Near((down + up) * 0.5f, p.position, 0.5f));
        // The extra 0.1 second makes sure the climb has finished before arrival and the return of
        // gravity are checked.
        Host.RunSeconds(time / 2 + 0.1f);
        Assert.True(G.Near(up, p.position));
        Assert.True(p.GetComponent<Rigidbody>().useGravity);
        G.Press("btnLadderDown");
        Host.RunSeconds(time + 0.1f);
        Assert.True(G.Near(down, p.position));
    }

    /// <summary>
    /// Checks that trees switch on and off by player distance, that the rock turns, that a bush
    /// spawns and gives 2 fiber, and that the scene swapper loads the balance scene.
    /// </summary>
    [Fact]
    public void WorldHelpers()
    {
        G.Play();
        Host.RunFrames(1);
        Assert.True(G.O("Tree1").activeSelf);
        Assert.False(G.O("Tree2").activeSelf);
        G.Player.transform.position = new Vector3(200, 1, 10);
        // A frame must run before the tree switch can be seen, so the swap is driven by per-frame
        // updates.
        Host.RunFrames(1);
        Assert.False(G.O("Tree1").activeSelf);
        Assert.True(G.O("Tree2").activeSelf);
        var rock = G.O("Rock").transform;
        float x = rock.eulerAngles.x;
        Host.RunSeconds(1);
        Assert.NotEqual(x, rock.eulerAngles.x);
        var bush = G.O("Bush(Clone)");
        Assert.True(G.Near(new Vector3(-8, 0, -8), bush.transform.position));
        G.Loot("Bush(Clone)");
        Assert.Equal(2, G.Has("fiber"));
        G.C<SceneSwaper>("SceneSwaper").NextScene();
        Host.RunFrames(1);
        Assert.Equal("balance", G.Scene);
    }

    /// <summary>
    /// Pause stops both time and stat decay, hides the joystick, and plays the menu music. The
    /// inventory pauses too. The rest checks raw hit damage, jump cost, and the win and lose
    /// screens.
    /// </summary>
    [Fact]
    public void PauseAndScreens()
    {
        G.Play();
        var joy = G.O("Joystick").GetComponent<Canvas>();
        Assert.True(joy.enabled);
        G.Press("btnPause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GameState.Pause, G.PD.gameState);
        Assert.False(joy.enabled);
        Assert.True(G.GC.soundMenu.isPlaying);
        float f = G.PD.fulnessCurrent;
        Host.RunSeconds(1);
        // With timeScale at 0, a simulated second must leave fulness exactly where it was.
        Assert.Equal(f, G.PD.fulnessCurrent);
        Assert.True(G.On("PauseMenu"));
        G.Press("btnResume");
        Assert.False(G.On("PauseMenu"));
        Assert.Equal(1f, Time.timeScale);
        G.Press("btnInventory");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(G.On("InventoryPanel"));
        Assert.False(G.On("PlayingPanel"));
        G.Press("btnCloseInventory");
        Assert.True(G.On("PlayingPanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(joy.enabled);
        Assert.True(G.GC.soundMain.isPlaying);
        float h = G.PD.healthCurrent, e = G.PD.energyCurrent;
        G.PC.GetHit(10);
        // Without clothes a 10-point hit costs the full 10, and a jump costs 6 energy.
        Assert.Equal(h - 10, G.PD.healthCurrent, 2);
        G.Press("JumpButton");
        Assert.Equal(e - 6, G.PD.energyCurrent, 2);
        G.PC.Win();
        Assert.True(G.On("ScreenWin"));
        Assert.False(G.On("ScreenLose"));
        Assert.Equal(0f, Time.timeScale);
        G.PC.Lose();
        Assert.True(G.On("ScreenLose"));
        G.Press("btnMenu");
        Assert.Equal(1f, Time.timeScale);
        Host.RunFrames(1);
        Assert.Equal("menu", G.Scene);
        // Returning to the menu leaves 300 in the money key and sets the exit-to-menu ad flag to
        // 1.
        Assert.Equal(300, PlayerPrefs.GetInt("money"));
        Assert.Equal(1, PlayerPrefs.GetInt("ADS_EXITTOMENU"));
    }

    /// <summary>
    /// Checks ItemsSetup lookups: id form, item count, name, stats, slot, prefab, sprite and recipe
    /// links, the recipes that use wood in their order, and the tree loot size.
    /// </summary>
    [Fact]
    public void ItemsSetupLookups()
    {
        G.Load();
        var s = ItemsSetup.Instance;
        Assert.Equal(new[] { "floorfloor9", "roofroof12", "wallwall17" }, new[] { "floor", "roof", "wall" }.Select(G.Id));
        // The item table holds 28 entries, so adding or removing an item breaks this assert.
        Assert.Equal(28, s.itemsDictionary.Count);
        Assert.Equal("apple", s.GetName(G.Id("apple")));
        Assert.IsType<FoodItem>(s.GetStats(G.Id("apple")));
        Assert.Equal(Slot.head, s.GetSlot("head"));
        Assert.Same(s.GetStats(G.Id("floor")).prefab, s.GetPrefab(G.Id("floor")));
        Assert.Equal("apple", s.GetItemSprite(G.Id("apple")).name);
        Assert.Same(s.GetStatsByName("box"), s.GetRecipeByName("box").result);
        Assert.Equal(new[] { "floor", "wall", "roof", "box", "axe" }, s.GetIncludes(G.Id("wood")).Select(r => r.name));
        Assert.Equal(3, s.GetLoot("tree").lootList.Count);
        Assert.Equal(G.Id("hand"), s.defaultWeapon.itemID);
    }

    /// <summary>
    /// Pins parsed balance values for apple, wall, the floor and axe recipes, the rock loot table,
    /// and the axe weapon coefficients, so any change to the balance data shows up here.
    /// </summary>
    [Fact]
    public void BalanceParser()
    {
        G.Load();
        var s = ItemsSetup.Instance;
        var apple = s.GetStatsByName("apple");
        Assert.Equal((ItemClass.Food, ItemUsingType.Eat, 20, itemsGrade.Low), (apple.itemClass, apple.usingType, apple.countInStack, apple.Grade));
        Assert.Equal(buildMode.wall, s.GetStatsByName("wall").buildMode);
        var floor = s.GetRecipeByName("floor");
        Assert.Equal(RecipeList.Buildings, floor.recList);
        Assert.Equal(new[] { ("wood", 4), ("stone", 2) }, floor.ingredients.Select(i => (i.type.itemName, i.count)));
        Assert.Equal(RecipeList.Tools, s.GetRecipeByName("axe").recList);
        var rock = s.GetLoot("rock");
        Assert.Equal((80, 0.2f, 0.5f), (rock.health, rock.armorW, rock.armorS));
        // Each tuple is (item, minCount, maxCount, chance). Stone always drops 2–4, while coal and
        // iron drop 0–1 at chances 40 and 10.
        Assert.Equal(new[] { ("stone", 2, 4, 100), ("coal", 0, 1, 40), ("iron", 0, 1, 10) },
            rock.lootList.Select(l => (l.itemObj.itemName, l.minCount, l.maxCount, l.chance)));
        var axe = G.C<Weapon>("Weapon_axe");
        Assert.Equal((8f, 1f, 0.5f, 2f, 1.2f, 2f), (axe.baseDamage, axe.damageCoefA, axe.damageCoefS, axe.damageCoefW, axe.actionTime, axe.actionDistance));
    }

    /// <summary>
    /// The balance scene shows its loading panel for one frame. The status text and character rows
    /// are then checked, the reward button replaces the text, and restart returns to the menu.
    /// </summary>
    [Fact]
    public void BalanceScreen()
    {
        G.Load("balance", 0);
        Assert.True(G.On("LoadingPanel"));
        Host.RunFrames(1);
        Assert.False(G.On("LoadingPanel"));
        string text = G.Txt("CharText");
        Assert.Contains("Не загружены данные по Crosspromo и Youtube", text);
        Assert.Contains("Загружены данные из <b>файла</b>", text);
        Assert.Contains("0 - Castaway (34) <color=red>100</color>", text);
        Assert.Contains("2 - Scout (19) <color=red>65</color>", text);
        G.Press("ButtonReward");
        Assert.Equal("Reward\n", G.Txt("CharText"));
        G.Press("ButtonRestart");
        Assert.True(G.On("LoadingPanel"));
        Host.RunFrames(1);
        Assert.Equal("menu", G.Scene);
    }

    /// <summary>
    /// Checks analytics start-up and the logged init event, the native call made on load, the
    /// age-dependent plugin dispatch, the selection listener, and a single persistent object across
    /// menu loads.
    /// </summary>
    [Fact]
    public void Sdks()
    {
        G.Load("menu");
        Assert.True(FlurryTracker.Instance.CheckFlurrySession());
        Assert.Contains("StartSession", Flurry.Log);
        Assert.Contains("LogEvent Init Flurry for survival  {Init Flurry for survival =Init Flurry for survival }", Flurry.Log);
        Assert.Contains("getInstance.recordWithAPIKey(local-key, getApplication)", AndroidJavaClass.Calls);
        Assert.DoesNotContain(AndroidJavaClass.Calls, c => c.Contains("cuebiq"));
        var stdout = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        // The quiet flag is turned off so the dispatched call prints its native line into the
        // captured writer. Both the flag and Console output are restored in finally.
        Host.Quiet = false;
        try { gyMzZ6850k2483MPPtuKC2845VKWJsip.Dispatch("StartAgeDependentPlugins"); }
        finally { Host.Quiet = true; Console.SetOut(stdout); }
        Assert.Contains("[android] com.cuebiq.cuebiqsdk.CuebiqSDK.initialize(currentActivity, local-key)", printed.ToString());
        bool? choice = null;
        Action<bool> listener = b => choice = b;
        // The listener is removed in finally so the static subscription cannot leak into later
        // facts. The callback with 1 must deliver true while the enabled flag stays false.
        Hola.SubscribeSelectionListener(listener);
        try { io.topvpn.vpn_api.api.selection_listener(1); }
        finally { Hola.UnsubscribeSelectionListener(listener); }
        Assert.True(choice);
        Assert.False(Hola.isEnabled);
        Host.LoadScene("menu");
        Host.RunFrames(1);
        // Loading the menu a second time must still leave exactly one object of that name.
        Assert.Single(Host.SceneObjects(), o => o.name == "Hola");
    }

    /// <summary>
    /// The debug console's money, win-level and clear-prefs actions. Winning a level gives level 2
    /// with exactly 100 XP, and clearing prefs returns to the menu with no start flag and an empty
    /// campaign save.
    /// </summary>
    [Fact]
    public void DebugConsoleButtons()
    {
        G.Play();
        var dc = G.C<DebugConsole>("DebugConsole");
        dc.AddMoney(250);
        Assert.Equal(250, G.PD.scores);
        dc.WinLevel();
        Assert.Equal(2, G.PD.playerLVL);
        Assert.Equal(100, G.PD.playerXP);
        Assert.True(G.On("SkillWindow"));
        dc.ClearPrefs();
        Host.RunFrames(1);
        Assert.Equal("menu", G.Scene);
        Assert.False(PlayerPrefs.HasKey("gameStart"));
        // A null campaign list is counted as empty through the ?? fallback.
        Assert.Empty(SaveContainer.Load(G.File("campain.xml")).campainSaver ?? new SaveElement[0]);
    }
}
