/*
 * Builds every scene from newly created GameObjects and components. Register fills the reward and
 * key tables and then gives Host one builder per scene. Small helpers create named objects, texts,
 * bars, colliders, slot grids and buttons. A button's EventTrigger holds a single entry that calls
 * a C# delegate, which is what the press command triggers. Game wires its objects in a fixed
 * order: item data and savers first, then the GUI, the player, the game controller's references,
 * windows, map, market and world. Object names matter, because commands look objects up by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AdvertisingPack;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

namespace Example;

/// <summary>
/// The three scenes in build order (0 menu, 1 game, 2 balance), built in code from the game's
/// classes with the references a scene holds.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Maps each reward key to an amount.
        RewardedAdManager.Table["reward0"] = 100;
        RewardedAdManager.Table["reward1"] = 50;
        RewardedAdManager.Table["reward2"] = 1;
        // Each of the three keys is mapped to the same value.
        foreach (string key in new[] { "GutJL2227h6092PtHu0179AsgaZB", "sorlgmUlgdQ13492399hiHsAEn857", "SdqXwpN97682393Pmbr56JhEWbrnPTZkP" })
            zHAi1970Jw2293Swe1835KOuU.SDKInfo.Keys[key] = "local-key";
        // Registration order matches the build order given in the class summary.
        Host.RegisterScene("menu", Menu);
        Host.RegisterScene("game", Game);
        Host.RegisterScene("balance", Balance);
    }

    // helpers

    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        // Parenting with worldPositionStays false keeps the new object's local transform. A child
        // created inactive stays hidden until something activates it.
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The position is set after parenting, so it is a world position.
    /// </summary>
    static GameObject Go(string name, Vector3 position, GameObject parent = null)
    {
        GameObject go = Go(name, parent);
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// A component added to an object created inactive does not run Awake until the object is first
    /// activated.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Go(name, parent, active).AddComponent<T>();
    }

    static Text Txt(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = Add<Text>(name, parent, active);
        t.text = text;
        return t;
    }

    static StatBar Bar(string name, GameObject parent, bool active = true)
    {
        StatBar bar = Add<StatBar>(name, parent, active);
        // The bar's Text sits on the bar's own object.
        bar.text = bar.gameObject.AddComponent<Text>();
        return bar;
    }

    /// <summary>A button: its label, and an EventTrigger whose one entry runs act (as its onClick would).</summary>
    static GameObject Btn(string name, GameObject parent, string label, Action act = null, bool active = true)
    {
        // The button's label is a Text on the same object. The callback ignores the event data.
        // With act null the entry exists but does nothing, as for btnSleep and ButtonAttack.
        GameObject go = Txt(name, parent, label, active).gameObject;
        var entry = new EventTrigger.Entry();
        if (act != null)
            entry.callback.AddListener(d => act());
        go.AddComponent<EventTrigger>().triggers = new List<EventTrigger.Entry> { entry };
        return go;
    }

    /// <summary>
    /// Colliders are triggers unless told otherwise; Ground passes false and then resizes its cube.
    /// </summary>
    static BoxCollider Box(GameObject go, float size, bool trigger = true)
    {
        BoxCollider c = go.AddComponent<BoxCollider>();
        c.size = new Vector3(size, size, size);
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// For example, "BackpackGrid" with 20 gives slots BackpackSlot1 through BackpackSlot20 under
    /// the grid, counted from 1.
    /// </summary>
    static GameObject Slots(string name, GameObject parent, int count)
    {
        GameObject grid = Go(name, parent);
        grid.AddComponent<GridLayoutGroup>();
        for (int i = 1; i <= count; i++)
            Add<InventorySlot>(name.Replace("Grid", "Slot") + i, grid);
        return grid;
    }

    /// <summary>
    /// The inventory object is created at the root and only points at its grid through slotParent.
    /// </summary>
    static T Inv<T>(string name, GameObject grid, InventoryItemParent view, InventorySlot slot) where T : Inventory
    {
        T inv = Add<T>(name);
        inv.slotParent = grid.transform;
        inv.itemPrefab = view;
        inv.slotPrefab = slot;
        return inv;
    }

    /// <summary>
    /// Reaches non-public fields too. A misspelled field name makes GetField return null, and
    /// SetValue then throws NullReferenceException while the scene is built.
    /// </summary>
    static void Set(object o, string field, object value)
    {
        o.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
    }

    /// <summary>
    /// Each icon gets its own 4x4 texture, unlike the one texture shared in Items.Fill.
    /// </summary>
    static Sprite Icon(string name)
    {
        Sprite s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f), 100f);
        s.name = name;
        return s;
    }

    /// <summary>
    /// Each tuple pairs a quest with the number of checks it needs.
    /// </summary>
    static MissionController.Mission Mission(string name, params (Quest q, int n)[] subs)
    {
        return new MissionController.Mission
        {
            name = name,
            subMissions = subs.Select(s => new MissionController.SubMission { quest = s.q, needChecks = s.n }).ToList()
        };
    }

    // scene 0: menu

    static void Menu()
    {
        // The play, balance and more-games buttons are children of mainMenu, so hiding it hides
        // them too. The four components added after them are left with default fields.
        MenuManager menu = Add<MenuManager>("MenuManager");
        menu.loadingMenu = Txt("LoadingMenu", null, "Loading...").gameObject;
        menu.mainMenu = Txt("MainMenu", null, "Main menu").gameObject;
        Btn("ButtonPlay", menu.mainMenu, "Play", () => menu.LoadLevel("game"));
        Btn("ButtonBalance", menu.mainMenu, "Balance test", () => menu.LoadLevel("balance"));
        Btn("ButtonMoreGames", menu.mainMenu, "More games", () => menu.OpenGameURL("https://example.com/more-games"));
        Add<Hola>("Hola");
        Add<CuebiqInit>("CuebiqInit");
        Add<Huq>("Huq");
        Add<FlurryTracker>("FlurryTracker");
    }

    // scene 2: balance

    static void Balance()
    {
        // BalanceLoadTest's fields are set through Set, which also reaches non-public fields.
        GameObject panel = Txt("LoadingPanel", null, "Loading balance...").gameObject;
        Text chars = Txt("CharText", null);
        BalanceLoadTest test = Add<BalanceLoadTest>("BalanceLoadTest");
        Set(test, "loadingPanel", panel);
        Set(test, "charText", chars);
        Set(test, "bookId", "balance");
        Btn("ButtonRestart", null, "Restart", test.Restart);
        Btn("ButtonReward", null, "Reward", test.Reward);
    }

    // scene 1: game

    /// <summary>Build prefabs: a floor carries places for walls and a roof; the box is a chest.</summary>
    static GameObject BuildPrefab(string name)
    {
        // Every build prefab gets a size-2 box collider, which is a trigger only for the box. The
        // floor gets wall places 2 units north and south and a roof place 3 units up; the box
        // becomes a chest with capacity 6.
        GameObject p = Host.Prefab(name);
        Box(p, 2, name == "box");
        if (name == "floor")
        {
            p.AddComponent<ReferenceOnMeshFilter>();
            foreach (var (place, mode, pos) in new[] { ("WallPlaceN", buildMode.wall, new Vector3(0, 1, 2)), ("WallPlaceS", buildMode.wall, new Vector3(0, 1, -2)), ("RoofPlace", buildMode.roof, new Vector3(0, 3, 0)) })
            {
                CreatorMeshPlace m = Add<CreatorMeshPlace>(place, p);
                m.buildMode = mode;
                m.transform.localPosition = pos;
            }
        }
        if (name == "box")
            p.AddComponent<Chest>().maxCapacitySize = 6;
        return p;
    }

    static LootItem LootAt(string name, Vector3 pos, int money, int xp, bool destroyOnEmpty, params Loot[] loot)
    {
        // Every loot object grants the Squirrel skill. Only MeatCarcass passes destroyOnEmpty
        // true.
        LootItem l = Go(name, pos).AddComponent<LootItem>();
        Box(l.gameObject, 2);
        l.loot = loot.ToList();
        l.money = money;
        l.xp = xp;
        l.addSkill = true;
        l.skill = Skills.Squirrel;
        l.destroyOnEmpty = destroyOnEmpty;
        return l;
    }

    static void Game()
    {
        // data, savers and controllers, in the order their Start must run
        ItemsSetup setup = Add<ItemsSetup>("ItemsSetup");
        // Fill calls BuildPrefab for the Use rows, so the build prefabs exist before any
        // controller below.
        Items.Fill(setup, BuildPrefab);
        Add<GradeGenerator>("GradeGenerator");
        Add<SaveManager>("SaveManager");
        SkillController skills = Add<SkillController>("SkillController");
        ClothController cloth = Add<ClothController>("ClothController");
        GameSaver saver = Add<GameSaver>("GameSaver");
        saver.isSaving = true;
        saver.saveEvery = 60;

        // GUI
        GameObject game = Go("Game");
        GameObject hud = Go("PlayingPanel", game);
        // The inventory and box panels, like the skill window, start hidden and are opened by the
        // buttons further down.
        GameObject invPanel = Go("InventoryPanel", game, false);
        GameObject boxPanel = Go("BoxPanel", game, false);
        GameObject skillWin = Txt("SkillWindow", null, "New level! Spend your skill points", false).gameObject;

        // One shared item view, with its image, drag handler and a Count text and Bar image as
        // children, is used by every inventory below.
        InventoryItemParent view = Host.Prefab("ItemView").AddComponent<InventoryItemParent>();
        view.part = view.gameObject.AddComponent<InventoryItemPart>();
        view.part.itemImage = view.gameObject.AddComponent<Image>();
        view.gameObject.AddComponent<InventoryDragHandler>();
        Txt("Count", view.gameObject);
        Add<Image>("Bar", view.gameObject);
        InventorySlot slot = Host.Prefab("Slot").AddComponent<InventorySlot>();
        // Slot counts are 20 for the backpack, 8 for the box, 20 for the backpack view beside the
        // box, 4 for the hot panel and 1 for equipped.
        GameObject backpackGrid = Slots("BackpackGrid", invPanel, 20);
        InventoryBackpack backpack = Inv<InventoryBackpack>("Backpack", backpackGrid, view, slot);
        backpack.gridLayoutGroup = backpackGrid.GetComponent<GridLayoutGroup>();
        GameObject boxGrid = Slots("BoxGrid", boxPanel, 8);
        Inv<BoxPack>("Box", boxGrid, view, slot).gridLayoutGroup = boxGrid.GetComponent<GridLayoutGroup>();
        Inv<InventoryBackpackBox>("BackpackBox", Slots("BackpackBoxGrid", boxPanel, 20), view, slot);
        // fast access shows in play and beside the backpack, where items are dragged onto it
        Inv<InventoryHotPanel>("Hot", Slots("HotGrid", game, 4), view, slot);
        Inv<InventoryEquipped>("Equipped", Slots("EquippedGrid", hud, 1), view, slot);

        LootJournal journal = Add<LootJournal>("Journal", hud);
        journal.text = journal.gameObject.AddComponent<Text>();
        Add<FloatedText>("FloatedText", hud).text = Txt("FloatedMessage", hud);
        SoundManager sounds = Add<SoundManager>("Sounds");
        // Each call adds a new AudioSource, named after the sound, on its own child of Sounds; snd
        // is reused for the player's hit sound and the controller's sounds.
        Func<string, AudioSource> snd = n => Add<AudioSource>(n, sounds.gameObject);
        snd("MagicCrystalEnchant");
        // sndDie is created at the root, not under Sounds.
        Add<AudioSource>("sndDie");

        DropDownMenu menu = Add<DropDownMenu>("DropDownMenu");
        // Both windows start hidden, with their buttons inside them.
        menu.window = Go("ItemMenu", null, false);
        menu.itemName = Txt("ItemMenuName", menu.window);
        menu.action = Txt("ItemMenuAction", menu.window);
        Btn("btnItemUse", menu.window, "Use", menu.Use);
        Btn("btnItemClose", menu.window, "Close", menu.Close);
        ModalWindow modal = Add<ModalWindow>("ModalWindow");
        modal.window = Go("ModalPanel", null, false);
        modal.text = Txt("ModalText", modal.window);
        Btn("btnYes", modal.window, "Yes", modal.Yes);
        Btn("btnNo", modal.window, "No", modal.No);

        CooldownController cooldown = Add<CooldownController>("Cooldown");
        cooldown.bar = Bar("CooldownBar", hud, false);
        saver.savingBar = Bar("SavingBar", hud, false);

        MissionController missions = Add<MissionController>("MissionController");
        missions.text = Txt("MissionText", hud);
        // The main missions are listed in order; free missions are kept in their own list.
        missions.missions = new List<MissionController.Mission>
        {
            Mission("Gather", (Quest.CollectWood, 3), (Quest.CollectStone, 2)),
            Mission("Shelter", (Quest.CraftFoundation, 1), (Quest.CraftWall, 1), (Quest.CraftRoof, 1)),
            Mission("Explore", (Quest.FindChest, 1), (Quest.FindStar, 1), (Quest.GetToBoat, 1), (Quest.SleepOnBed, 1)),
        };
        missions.freeMissions = new List<MissionController.Mission> { Mission("Hunter", (Quest.GetMeat, 2)), Mission("Weaver", (Quest.CollectFiber, 3)) };

        Creator creator = Add<Creator>("Creator");
        // Place and Cancel start hidden.
        creator.btnCreator = Btn("btnCreatorOk", hud, "Place", creator.Create, false);
        creator.btnCreatorCancel = Btn("btnCreatorCancel", hud, "Cancel", creator.Cancel, false);
        creator.horizontalSlider = Go("HorizontalSlider", hud, false);
        creator.verticalSlider = Go("VerticalSlider", hud, false);
        Add<DebugConsole>("DebugConsole");

        skills.isUseSkill = true;
        skills.freeSkillsText = Txt("FreeSkills", skillWin);
        skills.healthStatText = Txt("HealthStat", skillWin);
        skills.foodStatText = Txt("FoodStat", skillWin);
        skills.energyStatText = Txt("EnergyStat", skillWin);
        skills.skillListContainer = Go("SkillList", skillWin).transform;
        // One skill entry per Skills enum value, each named by the value's ToString.
        skills.skills = Enum.GetValues(typeof(Skills)).Cast<Skills>().Select(s => new SkillController.Skill { name = s.ToString(), skillType = s, iconImage = Icon(s.ToString()), barColor = Color.white }).ToList();
        SkillPrefab row = Host.Prefab("SkillRow").AddComponent<SkillPrefab>();
        row.name = Txt("SkillName", row.gameObject);
        row.id = Txt("SkillLevel", row.gameObject);
        row.icon = Add<Image>("SkillIcon", row.gameObject);
        row.bar = Bar("SkillBar", row.gameObject);
        // The row prefab takes the EventTrigger of its "+" button.
        row.button = Btn("SkillUp", row.gameObject, "+").GetComponent<EventTrigger>();
        skills.skillRowPrefab = row.gameObject;
        cloth.armorStats = Txt("Armor", hud);
        cloth.armorStats2 = Txt("Armor2", invPanel);

        // the player
        GameObject player = Go("FPSController", new Vector3(0, 1, 0));
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<FirstPersonController>();
        PlayerController pc = player.AddComponent<PlayerController>();
        pc.getHitSound = snd("GetHit");
        WeaponController wc = player.AddComponent<WeaponController>();
        SwimmingController swim = player.AddComponent<SwimmingController>();
        player.AddComponent<MapaPoint>().type = MapPointHolder.MapPointType.Player;
        Optimizer opt = player.AddComponent<Optimizer>();
        opt.dist = 2500;
        opt.steps = 10;
        // Matches the "Tree" tag given to Tree1 and Tree2 near the end.
        opt.hidedTag = "Tree";
        GameObject cam = Go("Camera", player);
        cam.transform.localPosition = new Vector3(0, 0.8f, 0);
        UnderwaterCamera under = cam.AddComponent<UnderwaterCamera>();
        wc.cameraAnimator = cam.AddComponent<Animator>();
        // One Weapon child of the camera per weapon item, in ItemRows order, with itemType set
        // from the item's id.
        wc.weapons = setup.weapons.Select(w =>
        {
            Weapon weapon = Add<Weapon>("Weapon_" + w.itemName, cam);
            weapon.item = w;
            weapon.itemType = w.itemID;
            return weapon;
        }).ToArray();
        // Runs after the weapons above exist.
        setup.parser.ParceWeapon();

        // the game controller and the player's stats
        GameObject gcObj = Go("GameController");
        PlayerData pd = gcObj.AddComponent<PlayerData>();
        GameController gc = gcObj.AddComponent<GameController>();
        // The chained assignment sets all six maxima to 100.
        pd.healthMax = pd.energyMax = pd.maxEnergyMax = pd.fulnessMax = pd.oxygenMax = pd.waterMax = 100;
        pd.maxEnergyRegenPerSecond = -0.1f;
        pd.maxEnergyText = "I am tired";
        pd.warmColdText = "I am cold";
        pd.warmWarmText = "I am hot";
        pd.underwaterCamera = under;
        pd.redEffectAnimator = Add<Animator>("RedEffect", hud);
        pd.scoreText = Txt("Score", hud);
        pd.levelText = Txt("Level", hud);
        // Sets fields barHealth through barCold; the Warm and Cold bars start hidden.
        foreach (string b in "Health Energy MaxEnergy Fulness Oxygen Water Xp Warm Cold".Split(' '))
            Set(pd, "bar" + b, Bar(b, hud, b != "Warm" && b != "Cold"));
        // A second XP bar, shown inside the skill window.
        pd.barXp2 = Bar("Xp2", skillWin);
        pd.inventoryStats = Add<InventoryStats>("InventoryStats", invPanel);
        pd.inventoryStats.text = pd.inventoryStats.gameObject.AddComponent<Text>();

        gc.playerController = pc;
        gc.weaponController = wc;
        gc.clothController = cloth;
        gc.missionController = missions;
        gc.saver = saver;
        gc.cameraAnimator = wc.cameraAnimator;
        // Sets soundEat, soundMain, soundMenu and soundStep, each a new AudioSource under Sounds.
        foreach (string n in "Eat Main Menu Step".Split(' '))
            Set(gc, "sound" + n, snd(n));
        gc.cooldown = cooldown;
        gc.lootJournal = journal;
        gc.creator = creator;
        gc.ScreenGameGUI = game;
        gc.playingPanel = hud;
        gc.inventoryPanel = invPanel;
        gc.boxPanel = boxPanel;
        gc.skillWindow = skillWin;
        gc.crystalSpritePrefab = Host.Prefab("CrystalMark");
        gc.crystalSpritePrefab.AddComponent<Image>();

        // Loot, sleep and rough-sleep buttons start hidden; btnSleep has no action.
        gc.btnLoot = Btn("btnLoot", hud, "Loot", gc.WantToLootTheItem, false);
        gc.btnSleep = Btn("btnSleep", hud, "Sleep", null, false);
        gc.roughSleep = Btn("btnRoughSleep", hud, "Sleep on the ground", gc.BtnRoughSleep, false);
        Btn("ButtonAttack", hud, "Attack");
        swim.JumpButton = Btn("JumpButton", hud, "Jump", pc.OnJump);
        // Shows the inventory, hides the HUD and pauses.
        Btn("btnInventory", hud, "Inventory", () => { invPanel.SetActive(true); hud.SetActive(false); gc.SetPause(true); });
        GameObject pause = Txt("PauseMenu", null, "Pause", false).gameObject;
        Btn("btnPause", hud, "Pause", () => { pause.SetActive(true); gc.SetPause(true); });
        Btn("btnResume", pause, "Resume", () => { pause.SetActive(false); gc.SetPause(false); });
        Btn("btnToMenu", pause, "Main menu", gc.LoadMenu);
        Btn("btnCloseInventory", invPanel, "Close", gc.CloseInventory);
        // poot2backpack runs before CloseInventory.
        Btn("btnCloseBox", boxPanel, "Close", () => { gc.poot2backpack(); gc.CloseInventory(); });
        Btn("btnCloseSkills", skillWin, "Close", () => { skillWin.SetActive(false); game.SetActive(true); gc.SetPause(false); });

        GameObject joy = Go("Joystick", hud);
        joy.AddComponent<Canvas>();
        Add<Image>("JoyBase", joy);
        gc.joy = joy;
        gc.joystickImage = Add<Image>("JoyStick", joy);
        gc.textSleeping = Txt("TextSleeping", null, "Sleeping...", false).gameObject;
        gc.faderBlack1 = Add<Image>("FaderBlack1");
        gc.faderBlack2 = Add<Image>("FaderBlack2");
        gc.ScreenWin = Txt("ScreenWin", null, "You win!", false).gameObject;
        Btn("btnWinMenu", gc.ScreenWin, "Menu", gc.LoadMenu);
        gc.ScreenLose = Txt("ScreenLose", null, "You are dead", false).gameObject;
        Btn("btnRevive", gc.ScreenLose, "Watch an ad to revive", () => gc.GetReward(2));
        Btn("btnReplay", gc.ScreenLose, "New game", gc.PrepareToReplay);
        Btn("btnRestartWithAds", gc.ScreenLose, "Restart", () => { gc.RestartWithAds(); gc.LoadMenu(); });
        Btn("btnMenu", gc.ScreenLose, "Menu", gc.LoadMenu);
        gc.tutor = Txt("Tutor", null, "Walk up to things and loot them; craft and build in the inventory", false).gameObject;
        Btn("btnTutorOk", gc.tutor, "OK", () => { gc.tutor.SetActive(false); gc.SetPause(false); });
        gc.intro = Txt("Intro", null, "You woke up on an island. Gather wood and stone.", false).gameObject;
        Btn("btnIntroOk", gc.intro, "OK", () => { gc.SwitchIntro(true); gc.OpenTutor(); });
        gc.missionWinWindow = Txt("MissionWinWindow", null, "Mission complete!", false).gameObject;
        Btn("btnMissionOk", gc.missionWinWindow, "OK", () => gc.missionWinWindow.SetActive(false));
        gc.smallPointWindow = Txt("SmallPointWindow", null, "You found a small star!", false).gameObject;
        gc.smallPointMoney = Txt("SmallPointMoney", gc.smallPointWindow);
        gc.smallPointXp = Txt("SmallPointXp", gc.smallPointWindow);
        Btn("btnSmallPointOk", gc.smallPointWindow, "OK", () => { gc.smallPointWindow.SetActive(false); gc.SetPause(false); });

        // Sets the controller fields Head, Body, Lags, Hands, Steps and Bag, each an armor sprite
        // with its own Image.
        foreach (string n in "Head Body Lags Hands Steps Bag".Split(' '))
        {
            ArmoryItemSprite a = Add<ArmoryItemSprite>("Armor" + n, invPanel);
            a.image = a.gameObject.AddComponent<Image>();
            Set(gc, n, a);
        }

        GameObject craft = Go("CraftWindow", invPanel);
        craft.AddComponent<RecipesWindow>().text = Txt("Recipes", craft);
        RecipeDetails details = Add<RecipeDetails>("RecipeDetails", craft);
        details.text = details.gameObject.AddComponent<Text>();
        // The details panel starts on the first recipe, floor.
        details.recipe = setup.recipes[0];
        // A recipe named "floor" gets the button btnRecipeFloor. Each lambda captures its own r,
        // because a foreach variable is new on every iteration.
        foreach (Recipe r in setup.recipes)
            Btn("btnRecipe" + char.ToUpper(r.name[0]) + r.name.Substring(1), craft, r.name, () => { details.recipe = r; details.UpdateCount(); });
        // Starts hidden and crafts whichever recipe the details panel holds when clicked.
        details.btnCraft = Btn("btnCraft", craft, "Craft", () => gc.CraftItem(details.recipe), false);

        // the map and the fog of war
        GameObject map = Go("Map", null, false);
        MapPointHolder holder = map.AddComponent<MapPointHolder>();
        // One icon per MapPointType name, in enum order.
        holder.sprites = Enum.GetNames(typeof(MapPointHolder.MapPointType)).Select(Icon).ToArray();
        holder.pointsContainer = Go("MapIcons", map).transform;
        holder.iconPrefab = Host.Prefab("MapIcon");
        holder.iconPrefab.AddComponent<Image>();
        Btn("btnMap", hud, "Map", () => { map.SetActive(true); gc.SetPause(true); });
        Btn("btnCloseMap", map, "Close", () => { map.SetActive(false); gc.SetPause(false); });
        FogOfWar fog = Add<FogOfWar>("FogOfWar");
        fog.stats = holder;
        GameObject mask = Go("FogMask", map);
        mask.AddComponent<RectTransform>().rect = new Rect(0, 0, 400, 400);
        // The same Image serves as both the mask sprite and the mask texture.
        fog.maskSprite = fog.maskTexture = mask.AddComponent<Image>();
        gc.fog = fog;

        // the market
        GameObject market = Go("Market", null, false);
        market.AddComponent<MarketContainer>();
        pd.scoreMarketText = Txt("MarketScore", market);
        BuyResource shopRow = Host.Prefab("ShopRow").AddComponent<BuyResource>();
        shopRow.nameText = Txt("RowName", shopRow.gameObject);
        shopRow.priceText = Txt("RowPrice", shopRow.gameObject);
        shopRow.lootText = Txt("RowLoot", shopRow.gameObject);
        ShopManager shop = market.AddComponent<ShopManager>();
        shop.prefab = shopRow;
        shop.parent = Go("ShopRows", market).transform;
        BuyResource pack = Add<BuyResource>("LootPack", market);
        pack.price = 60;
        pack.nameText = Txt("PackName", pack.gameObject, "Survival pack");
        pack.priceText = Txt("PackPrice", pack.gameObject);
        pack.lootText = Txt("PackLoot", pack.gameObject);
        MarketLootGenerator gen = pack.gameObject.AddComponent<MarketLootGenerator>();
        gen.loots = new List<Loot> { Items.Loot("wood", 2), Items.Loot("stone", 2), Items.Loot("apple", 1), Items.Loot("rope", 1) };
        // Each entry becomes min to min+3 at chance 50; for example, wood ranges from 2 to 5.
        gen.loots.ForEach(l => { l.maxCount = l.minCount + 3; l.chance = 50; });
        gen.size = 2;
        Btn("btnMarket", hud, "Market", () => { market.SetActive(true); gc.SetPause(true); });
        Btn("btnCloseMarket", market, "Close", () => { market.SetActive(false); gc.SetPause(false); });

        // the world
        Go("WaterProDaytime", new Vector3(0, -25, 0));
        DayNightSurvival day = Add<DayNightSurvival>("DayNightSurvival");
        day.offsetDayInGrad = 60;
        day.sun = Go("Sun").transform;
        gc.daynight = day;
        // A solid 400x1x400 box centred at y -0.5, so its top surface is at y 0.
        Box(Go("Ground", new Vector3(0, -0.5f, 0)), 1, false).size = new Vector3(400, 1, 400);

        BuildSaverFile builds = Add<BuildSaverFile>("BuildSaver");
        gc.buildsaver = builds;
        LootAt("WoodPile", new Vector3(3, 0, 0), 5, 10, false, Items.Loot("wood", 3));
        LootAt("Stone", new Vector3(-3, 0, 0), 0, 5, false, Items.Loot("stone", 2));
        LootAt("FiberBush", new Vector3(0, 0, 3), 0, 5, false, Items.Loot("fiber", 3));
        LootAt("MeatCarcass", new Vector3(0, 0, -3), 10, 20, true, Items.Loot("meat", 2), Items.Loot("bone", 1));
        Chest chest = Go("Chest", new Vector3(6, 0, 0)).AddComponent<Chest>();
        Box(chest.gameObject, 2);
        // The chest generates Low-grade contents, while the crate has fixed loot and is destroyed
        // once empty.
        chest.generate = true;
        chest.grade = itemsGrade.Low;
        chest.maxCapacitySize = 8;
        chest.gameObject.AddComponent<MapaPoint>().type = MapPointHolder.MapPointType.Chest;
        Chest crate = Go("Crate", new Vector3(-6, 0, 0)).AddComponent<Chest>();
        Box(crate.gameObject, 2);
        crate.loot = new List<Loot> { Items.Loot("apple", 2), Items.Loot("cap", 1) };
        crate.maxCapacitySize = 4;
        crate.destroyOnEmpty = true;

        // The bed is a trigger box carrying Sleeping.
        Box(Go("Bed", new Vector3(5, 0.5f, 5)), 2).gameObject.AddComponent<Sleeping>();

        // The boat sits just above the water object at y -25.
        VehicleBoat boat = Go("Boat", new Vector3(20, -24.8f, 0)).AddComponent<VehicleBoat>();
        boat.gameObject.AddComponent<Rigidbody>();
        boat.inVehiclePosition = Go("BoatSeat", boat.gameObject).transform;
        boat.inVehiclePosition.localPosition = new Vector3(0, 0.6f, 0);
        boat.outVehiclePosition = Go("BoatPier", new Vector3(15, 1, 0)).transform;
        // The enter button starts shown and the exit button starts hidden.
        boat.enterButton = Btn("btnBoatEnter", hud, "Get in the boat", boat.Enter);
        boat.exitButton = Btn("btnBoatExit", hud, "Get out", boat.Exit, false);

        Ladder ladder = Add<Ladder>("Ladder");
        ladder.travelTime = 3;
        ladder.downPoint = Go("LadderBottom", new Vector3(-10, -28, 0)).transform;
        ladder.upPoint = Go("LadderTop", new Vector3(-10, 1, 0)).transform;
        // StartTravel(false) climbs up and StartTravel(true) climbs down.
        Btn("btnLadderUp", hud, "Climb up the cliff", () => ladder.StartTravel(false));
        Btn("btnLadderDown", hud, "Climb down to the sea", () => ladder.StartTravel(true));

        FlyingStarSpawner spawner = Add<FlyingStarSpawner>("StarSpawner");
        spawner.starTarget = Go("StarTarget", new Vector3(100, 0, 0), hud).transform;
        FlyingStar star = Host.Prefab("Star").AddComponent<FlyingStar>();
        star.speed = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(1, 2));
        star.speedMultiplier = 2;
        spawner.starPrefab = star.gameObject;
        // Taking a star switches its map point to the full type and updates the point; a big star
        // then calls ShowStar and a small one calls FindSmallPoint.
        void StarPoint(int ident, Vector3 pos, bool big)
        {
            GameObject p = Go("StarPoint" + ident, pos);
            MapaPoint mp = p.AddComponent<MapaPoint>();
            FlyingStarPoint fsp = p.AddComponent<FlyingStarPoint>();
            fsp.ident = ident;
            mp.type = fsp.inactivePointType = big ? MapPointHolder.MapPointType.BigStar_Empty : MapPointHolder.MapPointType.SmallStar_Empty;
            fsp.buttonTrigger = Btn("btnStar" + ident, hud, big ? "Take the star" : "Take the small star", () =>
            {
                mp.ChangeTo(big ? MapPointHolder.MapPointType.BigStar_Full : MapPointHolder.MapPointType.SmallStar_Full);
                fsp.UpdateState();
                if (big)
                    fsp.ShowStar();
                else
                    fsp.FindSmallPoint();
            });
        }
        StarPoint(1, new Vector3(30, 0, 30), true);
        StarPoint(2, new Vector3(-30, 0, 30), false);

        CraftingObject fire = Go("Campfire", new Vector3(2, 0, -2)).AddComponent<CraftingObject>();
        fire.currentType = "fire";
        Box(fire.gameObject, 2);

        // Tree1 stands at x 10 and Tree2 at x 200.
        for (int i = 1; i <= 2; i++)
            Go("Tree" + i, new Vector3(i == 1 ? 10 : 200, 0, 10)).tag = "Tree";
        Add<SimpleRotate>("Rock");
        // The bush prefab yields 2 fiber and is handed to InitWorld as its only prefab.
        GameObject bush = Host.Prefab("Bush");
        bush.AddComponent<LootItem>().loot = new List<Loot> { Items.Loot("fiber", 2) };
        Box(bush, 2);
        bush.transform.position = new Vector3(-8, 0, -8);
        Add<InitWorld>("InitWorld").prefabs = new UnityEngine.Object[] { bush };
        Add<SceneSwaper>("SceneSwaper");
    }
}
