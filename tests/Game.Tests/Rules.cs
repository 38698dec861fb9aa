/*
 * Drives the game through scripted scenarios and checks the numbers, windows and journal lines
 * that result, one fact per rule group. Each fact first calls G.Play or G.Load, sometimes with a
 * callback that writes PlayerPrefs before the game reads them. It then calls game methods or
 * presses buttons and advances time with Host.RunSeconds or Host.RunFrames. Several facts depend
 * on a fixed order: a frame is run before asserting anything that only changes on the next update.
 * Random rolls are pinned with UnityEngine.Random.InitState so that every seed loop covers the
 * same outcomes on every run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Analytics;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class Rules
{
    [Fact]
    public void LowHealthWarnsSoonAfterTheHit()
    {
        G.Play();
        // The warning must already be in the journal one simulated second after an 85-point hit,
        // so the check is on how quickly it appears and not only that it appears.
        G.PD.ChangeHealth(-85);
        Host.RunSeconds(1);
        Assert.Contains("I should die soon", G.Journal);
    }

    [Fact]
    public void HungerAndDrowningDamage()
    {
        G.Play();
        // One second with fulness at zero must cost health down to 98 and write the hunger line.
        // Fulness is then refilled so that hunger does not add to the drowning loss measured next.
        G.PD.fulnessCurrent = 0;
        Host.RunSeconds(1);
        Assert.Equal(98f, G.PD.healthCurrent, 1);
        Assert.Contains("I am hungry", G.Journal);
        G.PD.fulnessCurrent = 100;
        G.Player.transform.position = new Vector3(0, -30, 0);
        // A frame runs after moving the player below the surface so the underwater state is picked
        // up before oxygen is emptied. Health is sampled only after that, so the 3-point drop
        // belongs to drowning alone.
        Host.RunFrames(1);
        G.PD.oxygenCurrent = 0;
        float health = G.PD.healthCurrent;
        Host.RunSeconds(1);
        Assert.Equal(health - 3, G.PD.healthCurrent, 1);
        // Sixty more seconds of drowning must end the run with the lose screen, and the analytics
        // log must record the drowned cause.
        Host.RunSeconds(60);
        Assert.True(G.On("ScreenLose"));
        Assert.Contains("LogEvent Death {Death=drowned}", Flurry.Log);
    }

    [Fact]
    public void XpCrossingSeveralLevelsAndTheLevelCap()
    {
        G.Play();
        // Adding 700 XP at once must cross several levels in one call. The level lands at 4, with
        // thresholds 650 and 1200 around it, and three skill points are granted.
        G.PD.PlayerXPAdd(700);
        Assert.Equal((4, 1200, 650), (G.PD.playerLVL, G.PD.playerXPtogetLVL, G.PD.playerXPtogetLVLprev));
        Assert.Equal(3, SkillController.Instance.availibleSkills);
        // The XP label shows progress inside the current level: 700 - 650 = 50 earned out of 1200
        // - 650 = 550 needed, giving "50/550".
        Assert.Equal("50/550", G.Txt("Xp"));
        Assert.Equal("4", G.Txt("Level"));
        // The run is restarted with level 10 and 9000 XP already saved, and 5000 more XP must
        // change nothing and grant no skill points, so level 10 acts as a hard cap.
        G.Play(() => { PlayerPrefs.SetInt("playerLVL", 10); PlayerPrefs.SetInt("playerXP", 9000); });
        G.PD.PlayerXPAdd(5000);
        Assert.Equal((10, 9000), (G.PD.playerLVL, G.PD.playerXP));
        Assert.Equal(0, SkillController.Instance.availibleSkills);
    }

    [Fact]
    public void SkillStepsCarryOverOneLevelPerCallAndStopAtTen()
    {
        G.Play(() => PlayerPrefs.SetInt("skillCookingLevel", 10));
        var sc = SkillController.Instance;
        var sq = sc.GetSkill(Skills.Squirrel);
        // Twelve steps from a fresh skill leave level 1 with 2 steps, so 10 steps were spent on
        // the first level.
        sc.AddStep(Skills.Squirrel, 12);
        Assert.Equal((1, 2), (sq.level, sq.steps));
        // A hundred more steps give 2 + 100 = 102, and the level rises by only one, to 2, leaving
        // 87. Excess steps carry over, but at most one level is gained per call.
        sc.AddStep(Skills.Squirrel, 100);
        Assert.Equal((2, 87), (sq.level, sq.steps));
        sc.AddStep((int)Skills.Squirrel);
        Assert.Equal((3, 66), (sq.level, sq.steps));
        // The bar text reads steps over the next threshold. Showing 66 against 40 confirms that
        // the surplus stays stored until a later call spends it.
        Assert.Equal("66/40", sq.prefab.bar.text.text);
        var ck = sc.GetSkill(Skills.Cooking);
        // Cooking starts at level 10 from the saved prefs, so 1000 steps are stored but the level
        // stays at 10.
        sc.AddStep(Skills.Cooking, 1000);
        Assert.Equal((10, 1000), (ck.level, ck.steps));
        // Get3xValue returns 0.33 for a level-10 skill and 1 for Clothier, which is never raised
        // in this fact.
        Assert.Equal(0.33f, sc.Get3xValue(Skills.Cooking), 3);
        Assert.Equal(1f, sc.Get3xValue(Skills.Clothier), 3);
        // A 60-point health loss must raise the Health skill to level 1 and leave 0.35 in
        // healthCounter.
        G.PD.ChangeHealth(-60);
        Assert.Equal(1, sc.GetSkill(Skills.Health).level);
        Assert.Equal(0.35f, sc.healthCounter, 3);
    }

    [Fact]
    public void ModifyLootAddsUpToTheSkillLevel()
    {
        G.Play(() => PlayerPrefs.SetInt("skillSquirrelLevel", 3));
        var sc = SkillController.Instance;
        var seen = new HashSet<int>();
        // Two hundred seeds, alternating the boolean argument, must together produce every total
        // change from -3 to +3 on two one-item loot entries. With Squirrel at level 3, the whole
        // change is bounded by the skill level.
        for (int seed = 0; seed < 200; seed++)
        {
            var loot = new List<Loot> { new Loot { minCount = 1, maxCount = 1 }, new Loot { minCount = 1, maxCount = 1 } };
            UnityEngine.Random.InitState(seed);
            sc.ModifyLoot(loot, Skills.Squirrel, seed % 2 == 0);
            int change = loot.Sum(l => l.minCount) - 2;
            // Each modified entry keeps minCount equal to maxCount, so the count is fixed when
            // modified and not rolled again later.
            Assert.All(loot, l => Assert.Equal(l.minCount, l.maxCount));
            seen.Add(change);
        }
        Assert.Equal(new[] { -3, -2, -1, 0, 1, 2, 3 }, seen.OrderBy(c => c));
        var fixedLoot = new List<Loot> { new Loot { minCount = 1, maxCount = 1 } };
        // Fifty calls for Cooking, whose level is 0 here, and fifty Squirrel calls with isUseSkill
        // off must both leave the count at exactly 1.
        for (int i = 0; i < 50; i++) sc.ModifyLoot(fixedLoot, Skills.Cooking);
        sc.isUseSkill = false;
        for (int i = 0; i < 50; i++) sc.ModifyLoot(fixedLoot, Skills.Squirrel);
        Assert.Equal(1, fixedLoot[0].minCount);
    }

    [Fact]
    public void LootIntoAFullBackpack()
    {
        G.Play();
        // Meat, bone and crystal are kept out because the fact needs them as loot and market
        // goods. The nineteen other items are meant, with the starting wood, to fill every slot.
        foreach (string id in ItemsSetup.Instance.itemsDictionary.Keys.Where(k => k != G.Id("meat") && k != G.Id("bone") && k != G.Id("crystal")).Take(19))
            G.GC.LootTheItem(id, 1);
        // Looting the carcass takes both meat, since meat fits while bone has no free slot. The
        // journal must log the full inventory and the loot button must stay visible.
        G.Loot("MeatCarcass");
        Assert.Equal(2, G.Has("meat"));
        Assert.Equal(0, G.Has("bone"));
        Assert.Contains("Inventory is full", G.Journal);
        Assert.True(G.On("btnLoot"));
        // After one frame the carcass holds only bone, so items that were taken are removed from
        // it and refused ones stay.
        Host.RunFrames(1);
        Assert.Equal(new[] { G.Id("bone") }, G.C<LootItem>("MeatCarcass").loot.Select(l => l.item));
        string other = ItemsSetup.Instance.itemsDictionary.Keys.First(k => !G.Pack.HaveItem(k));
        // A new item on a full pack must be refused: canloot becomes false and a second journal
        // line is written.
        G.GC.LootTheItem(other, 1);
        Assert.False(G.GC.canloot);
        Assert.False(G.Pack.HaveItem(other));
        Assert.Contains("My inventory is full", G.Journal);
        G.Press("btnMarket");
        Host.RunFrames(1);
        var row = G.O("ShopRows").GetComponentsInChildren<BuyResource>().Single(r => r.itemID == G.Id("crystal"));
        // Money is topped up to exactly the crystal's price. Since the score still equals that
        // price after Buy, a refused purchase on a full pack costs nothing.
        G.GC.GimmeMoney(row.price - G.PD.scores);
        row.Buy();
        Assert.Equal(row.price, G.PD.scores);
        Assert.False(G.Pack.HaveItem(row.itemID));
        G.Press("btnCloseMarket");
        // Five wood added to the single starting wood stack into 6 without a new slot, so stacking
        // still works when the pack is full.
        G.Give("wood", 5);
        Assert.Equal(6, G.Has("wood"));
        // Eating both meat frees a slot, and the second loot then takes the bone. The empty
        // carcass is gone one frame later.
        G.Use("meat");
        G.Use("meat");
        G.Loot("MeatCarcass");
        Assert.Equal(1, G.Has("bone"));
        Host.RunFrames(1);
        Assert.Null(G.O("MeatCarcass"));
    }

    [Fact]
    public void AFullChestRefusesAndABackpackFullForTheChestItem()
    {
        G.Play();
        foreach (string item in new[] { "wood", "stone", "fiber" }) G.Give(item, 1);
        G.Loot("Crate");
        var box = BoxPack.Instance;
        var near = InventoryBackpackBox.Instance;
        // Clicking in the near-pack view moves items into the crate. The crate must end with four
        // kinds and refuse fiber, which stays in the pack.
        G.View(near, "wood").ItemClick();
        G.View(near, "stone").ItemClick();
        G.View(near, "fiber").ItemClick();
        Assert.Equal(4, box.itemsDictionary.Count);
        Assert.False(box.HaveItem(G.Id("fiber")));
        Assert.Equal(1, G.Has("fiber"));
        Assert.Equal(1, near.GetItemCount(G.Id("fiber")));
        // UpdateItemCount on a full crate returns false and reports 0 moved for a new kind (rope),
        // but succeeds for a kind it already holds: wood goes 1 + 2 = 3.
        Assert.False(box.UpdateItemCount(G.Id("rope"), 1, out int moved));
        Assert.Equal(0, moved);
        Assert.True(box.UpdateItemCount(G.Id("wood"), 2, out moved));
        Assert.Equal(3, box.GetItemCount(G.Id("wood")));
        // With the pack shrunk to one slot, clicking cap in the crate must leave it there instead
        // of losing it.
        G.Pack.maxSize = 1;
        G.View(box, "cap").ItemClick();
        Assert.Equal(1, box.GetItemCount(G.Id("cap")));
        Assert.Equal(0, G.Has("cap"));
    }

    [Fact]
    public void ClothesOnAnOccupiedSlotAndOnlyABiggerBag()
    {
        G.Play();
        G.Give("cap", 2);
        G.Give("bag", 1);
        G.Give("backpack", 1);
        // The second cap is refused because its slot is occupied. Only the first one adds to
        // maximum health, which reaches 110.
        G.Use("cap");
        G.Use("cap");
        Assert.Equal(1, G.Has("cap"));
        Assert.Equal(110f, G.PD.healthMax);
        G.Use("backpack");
        // The bag comes after the backpack and is refused, so a smaller bag never replaces a
        // larger one. The slot count stays 30 and exactly 30 slot objects are active.
        G.Use("bag");
        Assert.Equal(30, G.Pack.maxSize);
        Assert.Equal(1, G.Has("bag"));
        Assert.Equal(G.Id("backpack"), G.GC.clothController.weared[Slot.bag].Stats.itemID);
        Assert.Equal(30, G.Pack.slotParent.GetComponentsInChildren<InventorySlot>(true).Count(sl => sl.gameObject.activeSelf));
    }

    [Fact]
    public void ResistancesAreCappedArmourIsNot()
    {
        G.Play();
        var jacket = (ClothesItem)ItemsSetup.Instance.GetStatsByName("jacket");
        // The jacket's stats are changed at run time. The capped result is then compared with the
        // uncapped value the jacket adds to the cap's values.
        jacket.coldResistance = 0.9f;
        jacket.damageResistance = 1.4f;
        G.Give("cap", 1);
        G.Give("jacket", 1);
        G.Use("cap");
        G.Use("jacket");
        var cc = G.GC.clothController;
        // Cold resistance is clamped to 1, while armour is shown uncapped at 150% in both the
        // armour label and the stats text.
        Assert.Equal(1f, cc.coldResistance);
        Assert.Equal("150%", G.Txt("Armor"));
        Assert.Contains("Armor 150%", G.Txt("InventoryStats"));
        float health = G.PD.healthCurrent;
        // At 150% armour a 10-point hit (second argument false) leaves health unchanged.
        G.PD.ChangeHealth(-10, false);
        Assert.Equal(health, G.PD.healthCurrent);
        G.PD.warm2Current = 50;
        Host.RunSeconds(2);
        // At full cold resistance warmth stays at +50 over two seconds, but at -50 it rises by 2 *
        // 0.06 * 0.7 = 0.084 to about -49.916.
        Assert.Equal(50f, G.PD.warm2Current);
        G.PD.warm2Current = -50;
        Host.RunSeconds(2);
        Assert.Equal(-50 + 2 * 0.06f * 0.7f, G.PD.warm2Current, 3);
    }

    /// <summary>
    /// Each row gives the allowed range of Low items in one roll and the largest Low, Normal and
    /// Rare counts expected over 200 seeds. For example, a Rare roll always has exactly two Low
    /// items, can reach two Normal items, and can reach one Rare item.
    /// </summary>
    [Theory]
    [InlineData(itemsGrade.Map, 0, 1, 1, 1)]
    [InlineData(itemsGrade.Low, 2, 2, 1, 0)]
    [InlineData(itemsGrade.Normal, 2, 2, 1, 1)]
    [InlineData(itemsGrade.Rare, 2, 2, 2, 1)]
    public void GradeGeneratorRollsByGrade(itemsGrade grade, int lowMin, int lowMax, int normalMax, int rareMax)
    {
        G.Load();
        var most = new Dictionary<itemsGrade, int>();
        for (int seed = 0; seed < 200; seed++)
        {
            UnityEngine.Random.InitState(seed);
            var loot = GradeGenerator.Instance.GenerateLoot(grade);
            var by = loot.GroupBy(l => ItemsSetup.Instance.GetStats(l.item).Grade).ToDictionary(g => g.Key, g => g.Count());
            // Map-grade items never appear in generated loot, even when Map is the grade
            // requested.
            Assert.DoesNotContain(itemsGrade.Map, by.Keys);
            Assert.InRange(by.GetValueOrDefault(itemsGrade.Low), lowMin, lowMax);
            foreach (var kv in by) most[kv.Key] = Math.Max(kv.Value, most.GetValueOrDefault(kv.Key));
            foreach (var l in loot)
            {
                Assert.Equal(l.minCount, l.maxCount);
                // Low items come in stacks of 1 to 8 and the other grades in stacks of 1 to 2.
                // Each entry's name must equal its item id.
                Assert.InRange(l.minCount, 1, ItemsSetup.Instance.GetStats(l.item).Grade == itemsGrade.Low ? 8 : 2);
                Assert.Equal(l.item, l.name);
            }
        }
        // Comparing the seen maxima exactly means 200 seeds must reach each upper bound, not
        // merely stay below it.
        Assert.Equal((lowMax, normalMax, rareMax), (most.GetValueOrDefault(itemsGrade.Low), most.GetValueOrDefault(itemsGrade.Normal), most.GetValueOrDefault(itemsGrade.Rare)));
    }

    [Fact]
    public void MarketLootGeneratorPicksDistinctRolledCounts()
    {
        G.Load();
        var gen = G.C<MarketLootGenerator>("LootPack");
        var pack = G.C<BuyResource>("LootPack");
        var config = gen.loots.ToDictionary(l => l.item, l => (l.minCount, l.maxCount, l.chance));
        var counts = new HashSet<int>();
        for (int seed = 0; seed < 100; seed++)
        {
            UnityEngine.Random.InitState(seed);
            // Each generation must put two different items into the pack, with counts inside the
            // generator's configured range, chance 0, and one "name xN" line each in the pack
            // text.
            gen.GenerateNew();
            Assert.Equal(2, pack.loots.Select(l => l.item).Distinct().Count());
            foreach (var l in pack.loots)
            {
                Assert.InRange(l.minCount, config[l.item].minCount, config[l.item].maxCount);
                Assert.Equal((l.minCount, 0), (l.maxCount, l.chance));
                Assert.Contains(ItemsSetup.Instance.GetName(l.item) + " x" + l.minCount, pack.lootText.text);
                counts.Add(l.minCount - config[l.item].minCount);
            }
        }
        // Over 100 seeds the offsets above minCount must cover 0 to 3, and the generator's own
        // configured entries must be unchanged afterwards, so the rolls are written only to the
        // pack.
        Assert.Equal(new[] { 0, 1, 2, 3 }, counts.OrderBy(c => c));
        Assert.Equal(config, gen.loots.ToDictionary(l => l.item, l => (l.minCount, l.maxCount, l.chance)));
    }

    [Fact]
    public void ParserRows()
    {
        G.Load();
        var s = ItemsSetup.Instance;
        var p = s.parser;
        var rope = s.GetRecipeByName("rope");
        var needs = rope.needItems;
        p.loadedData = new[] { new RecipeLoaded { name = "rope", screen = "Tools", ingridients = "fiber/leaves", counts = "2/1" } };
        p.ParceRecipe();
        // Parsing again keeps the same needItems array instance. The ingredients are rebuilt from
        // the slash-separated names and counts, here fiber 2 and leaves 1.
        Assert.Same(needs, rope.needItems);
        Assert.Equal(new[] { ("fiber", 2), ("leaves", 1) }, rope.ingredients.Select(i => (i.type.itemName, i.count)));
        p.loadedData[0].needs = "axe/ghost";
        p.ParceRecipe();
        // An unknown name in needs becomes a null entry rather than an error, while a count that
        // is not a number throws FormatException.
        Assert.Equal(new[] { s.GetStatsByName("axe"), null }, rope.needItems);
        p.loadedData[0].counts = "two/1";
        Assert.Throws<FormatException>(p.ParceRecipe);
        var wood = s.GetStatsByName("wood");
        ItemLoaded Row(string name, string cls) => new ItemLoaded { itemName = name, itemClass = cls, usingType = "None", buildMode = "free", countInStack = 7, Grade = "Low" };
        p.itemData = new[] { Row("", "Bogus"), Row("ghost", "Bogus"), Row("apple", "Gadget"), Row("wood", "Others") };
        // A row with an unknown class throws ArgumentException before the wood row is reached, so
        // wood keeps its stack size of 50.
        Assert.Throws<ArgumentException>(p.ParseItem);
        Assert.Equal(50, wood.countInStack);
        p.itemData = p.itemData.Skip(3).ToArray();
        p.ParseItem();
        Assert.Equal(7, wood.countInStack);
        // Calling ParseItem with a name and class sets countInStack to 0 along with the name and
        // class.
        p.ParseItem("wood", ItemClass.Others);
        Assert.Equal(("wood", ItemClass.Others, 0), (wood.itemName, wood.itemClass, wood.countInStack));
    }

    [Fact]
    public void SaveContainerRoundTripAndRefusingADtd()
    {
        // The document declares an internal entity in a DTD. If it were expanded, the content
        // would name a placed box.
        string dtd = "<?xml version=\"1.0\"?><!DOCTYPE SaveContainer [<!ENTITY x \"boxbox6\">]>" +
            "<SaveContainer><Saves><Save><it>&x;</it></Save></Saves></SaveContainer>";
        // Starting with this file must load no builds and spawn no box, and both LoadFromText and
        // Load must throw InvalidOperationException.
        G.Load("game", 2, () => File.WriteAllText(G.File("campain.xml"), dtd));
        Assert.Empty(BuildSaverFile.Instance.builds);
        Assert.Null(G.O("box(Clone)"));
        Assert.Throws<InvalidOperationException>(() => SaveContainer.LoadFromText(dtd));
        Assert.Throws<InvalidOperationException>(() => SaveContainer.Load(G.File("campain.xml")));
        var e = new SaveElement { it = "boxbox6", position = new Vector3(1, 2, 3), rotation = Quaternion.Euler(0, 90, 0), go = 5, parentName = "P", rootId = 4, lootM = new[] { new LootElement { type = "apple", count = 3 } } };
        new SaveContainer { campainSaver = new[] { e } }.Save(G.File("campain.xml"));
        var back = SaveContainer.Load(G.File("campain.xml")).campainSaver.Single();
        Assert.Equal((e.it, e.go, e.parentName, e.rootId), (back.it, back.go, back.parentName, back.rootId));
        // Position is compared within a tolerance, and rotation through its Y Euler angle, because
        // a quaternion read back from XML need not match the original exactly.
        Assert.True(G.Near(e.position, back.position));
        Assert.Equal(90f, back.rotation.eulerAngles.y, 2);
        Assert.Equal(("apple", 3), (back.lootM[0].type, back.lootM[0].count));
        Assert.Equal("boxbox6", SaveContainer.LoadFromText(File.ReadAllText(G.File("campain.xml"))).campainSaver[0].it);
    }

    [Fact]
    public void MissionCompletionAndSkipping()
    {
        G.Play(() =>
        {
            // The prefs mark the first two missions complete before startup, so the game must
            // start on mission index 2.
            PlayerPrefs.SetInt("MissionGather_sm0", -1);
            PlayerPrefs.SetInt("MissionGather_sm1", -1);
            for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("MissionShelter_sm" + i, 1);
        });
        var mc = G.GC.missionController;
        Assert.Equal(2, mc.currentMissionNumber);
        Assert.True(mc.missions[0].done && mc.missions[1].done);
        Assert.StartsWith("Explore 0/4", G.Mission);
        // After these five events Explore shows 3/4, and FindStar is counted only once even though
        // it is sent twice. SleepOnBed then completes the mission.
        foreach (var q in new[] { Quest.FindChest, Quest.FindStar, Quest.FindStar, Quest.GetToBoat, Quest.CraftWall }) mc.CheckEvent(q);
        Assert.StartsWith("Explore 3/4", G.Mission);
        Assert.Contains("FindStar 1/1", G.Mission);
        Assert.False(G.On("MissionWinWindow"));
        mc.CheckEvent(Quest.SleepOnBed);
        Assert.True(mc.missions[2].done);
        Assert.Equal(3, mc.currentMissionNumber);
        Assert.Equal(new[] { "Explore" }, mc.completeMissions.Select(m => m.name));
        // Completing the mission moves the current index to 3, clears the mission text and opens
        // the win window.
        Assert.Equal("", G.Mission);
        Assert.True(G.On("MissionWinWindow"));
        mc.CheckEvent(Quest.GetMeat);
        mc.CheckEvent(Quest.GetMeat);
        Assert.True(mc.freeMissions[0].done);
        // Saving and reloading must restore index 3 with every mission still done.
        G.GC.saver.SaveAll();
        G.Reload();
        Assert.Equal(3, G.GC.missionController.currentMissionNumber);
        Assert.All(G.GC.missionController.missions, m => Assert.True(m.done));
    }

    [Fact]
    public void BuildCancelFreePlacementAndClearing()
    {
        G.Play();
        G.Give("floor", 4);
        G.Use("floor");
        // Cancelling placement removes the preview and the OK button, keeps all 4 floors in the
        // pack and records no build.
        G.Press("btnCreatorCancel");
        Host.RunFrames(1);
        Assert.Null(G.O("floor(Clone)"));
        Assert.False(G.On("btnCreatorOk"));
        Assert.Equal(4, G.Has("floor"));
        Assert.Empty(BuildSaverFile.Instance.builds);
        for (int i = 0; i < 3; i++)
        {
            G.Use("floor");
            G.Press("btnCreatorOk");
        }
        // The three placed floors have no parent, and the third lands at (0, 1, 3).
        var floors = Host.SceneObjects().Where(o => o.name == "floor(Clone)").ToList();
        Assert.All(floors, f => Assert.Null(f.transform.parent));
        Assert.True(G.Near(new Vector3(0, 1, 3), floors[2].transform.position));
        // ClearBuild drops one floor from the list, so saving writes two entries. ClearAllBuilds
        // then leaves campainSaver null on reload.
        BuildSaverFile.Instance.ClearBuild(floors[2]);
        Assert.Equal(2, BuildSaverFile.Instance.builds.Count);
        BuildSaverFile.Instance.SaveAllBuilds();
        Assert.Equal(2, SaveContainer.Load(G.File("campain.xml")).campainSaver.Length);
        BuildSaverFile.Instance.ClearAllBuilds();
        Assert.Null(SaveContainer.Load(G.File("campain.xml")).campainSaver);
        // A floor placed after clearing must start a fresh list of one.
        G.Use("floor");
        G.Press("btnCreatorOk");
        Assert.Single(BuildSaverFile.Instance.builds);
    }

    [Fact]
    public void APlacedChestKeepsItsLootThroughCampainXml()
    {
        G.Play();
        G.Give("floor", 1);
        G.Give("box", 1);
        G.Give("apple", 2);
        G.Use("floor");
        G.Press("btnCreatorOk");
        G.Use("box");
        G.Press("btnCreatorOk");
        G.Loot("box(Clone)");
        Assert.True(G.On("BoxPanel"));
        // One click moves the whole stack of two apples into the placed box, which must survive an
        // autosave and a restart.
        G.View(InventoryBackpackBox.Instance, "apple").ItemClick();
        G.Press("btnCloseBox");
        G.AutoSave();
        G.Restart();
        var chest = G.C<Chest>("box(Clone)");
        // After reload the chest does not generate loot and holds exactly two apples. Destroying
        // it leaves only the floor in the build list.
        Assert.False(chest.generate);
        Assert.Equal(new[] { (G.Id("apple"), 2, 2) }, chest.loot.Select(l => (l.item, l.minCount, l.maxCount)));
        chest.SelfDistruction();
        Assert.Equal(new[] { "floorfloor9" }, BuildSaverFile.Instance.builds.Select(b => b.it));
    }

    [Fact]
    public void CraftingRules()
    {
        G.Play(() => PlayerPrefs.SetInt("skillBuildingLevel", 3));
        G.Give("wood", 20);
        G.Give("stone", 10);
        UnityEngine.Random.InitState(1);
        // With seed 1 and Building at level 3, making a floor takes 8 of the 30 wood and stone.
        G.GC.CraftItem(ItemsSetup.Instance.GetRecipeByName("floor"));
        Assert.Equal(1, G.Has("floor"));
        Assert.Equal(30 - 6 - 2, G.Has("wood") + G.Has("stone"));
        G.Give("fiber", 3);
        G.GC.CraftItem(ItemsSetup.Instance.GetRecipeByName("rope"));
        Assert.Equal((1, 0), (G.Has("rope"), G.Has("fiber")));
        G.Give("meat", 1);
        // The pack is filled to maxSize with items other than steak, so the steak has nowhere to
        // go. The craft must then fail and keep the meat.
        foreach (string id in ItemsSetup.Instance.itemsDictionary.Keys.Where(k => !G.Pack.HaveItem(k) && k != G.Id("steak")).Take(G.Pack.maxSize - G.Pack.itemsDictionary.Count))
            G.GC.LootTheItem(id, 1);
        G.GC.CraftItem(ItemsSetup.Instance.GetRecipeByName("steak"));
        Assert.Equal((0, 1), (G.Has("steak"), G.Has("meat")));
    }

    [Fact]
    public void EnchantNeedsAToolInHandAndAYes()
    {
        G.Play();
        G.Give("crystal", 1);
        G.Use("crystal");
        // A crystal used with no tool in hand opens no dialog, but it does once an axe is
        // equipped.
        Assert.False(G.On("ModalPanel"));
        G.Give("axe", 1);
        G.Use("axe");
        G.Use("crystal");
        Assert.True(G.On("ModalPanel"));
        // Answering No closes the dialog, keeps the crystal, enchants no weapon and adds no
        // crystal mark to the axe's slot.
        G.Press("btnNo");
        Assert.False(G.On("ModalPanel"));
        Assert.Equal(1, G.Has("crystal"));
        Assert.DoesNotContain(WeaponController.Instance.weapons, w => w.isEnchanted);
        Assert.Null(G.View(G.Pack, "axe").transform.Find("CrystalMark(Clone)"));
    }

    [Fact]
    public void NoBedUnderWaterRoughSleepAndANewDay()
    {
        G.Play();
        Host.RunSeconds(16);
        G.Player.transform.position = new Vector3(5, -30, 5);
        // Entering the bed's trigger while underwater must not offer sleep, and rough sleep stays
        // hidden below the surface even at low energy.
        Host.TriggerEnter(G.O("Bed"), G.Player);
        Assert.False(G.On("btnSleep"));
        Host.TriggerExit(G.O("Bed"), G.Player);
        G.PD.maxEnergyCurrent = 10;
        Host.RunFrames(1);
        Assert.False(G.On("btnRoughSleep"));
        G.Player.transform.position = new Vector3(5, 1, 5);
        Host.RunFrames(1);
        Assert.True(G.On("btnRoughSleep"));
        var day = G.GC.daynight;
        float t0 = day.stime;
        G.Press("btnRoughSleep");
        // A rough sleep of just over 3 seconds raises maximum energy to 60, fills energy to match
        // and moves the clock forward about 108 + 1.9.
        Host.RunSeconds(3.1f);
        Assert.Equal(60f, G.PD.maxEnergyCurrent, 0);
        Assert.Equal(G.PD.maxEnergyCurrent, G.PD.energyCurrent, 2);
        Assert.Equal(t0 + 108 + 1.9f, day.stime, 0);
        Assert.False(G.On("btnRoughSleep"));
        // Two more rough sleeps push the clock past the end of the day, so the day counter reaches
        // 2 and the time wraps into 0 to 60.
        for (int i = 0; i < 2; i++)
        {
            G.PD.maxEnergyCurrent = 10;
            Host.RunFrames(1);
            G.Press("btnRoughSleep");
            Host.RunSeconds(3.1f);
        }
        Assert.Equal(2, day.currentDay);
        Assert.InRange(day.stime, 0, 60);
    }
}
