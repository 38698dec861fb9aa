/*
 * Acts as the scene's central hub for a survival game. It relays player actions such as looting,
 * crafting, eating, wearing and building to the backpack, hot panel, chest box and quest
 * controllers, and keeps time scale, joystick and music in step through SetPause. Looting flows
 * from trigger events collected in lootsInRange, through a cooldown, into LootTheItem, which adds
 * items one type at a time and records in canloot whether the last add fit. CraftItem and the loot
 * loop read canloot right after that call. Start loads the save before anything else and registers
 * console and ad handlers, which OnDestroy removes again.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AdvertisingPack;

[RequireComponent(typeof(PlayerData))]
public class GameController : MonoBehaviour 
{

    #region Singletone: GameController
    
    /// <summary>
    /// Cached by the Instance getter after the first scene lookup.
    /// </summary>
    private static GameController _instance;

    public static GameController Instance
    {
        get
        {
            // Searches the scene only while nothing is cached; if no such component exists, the
            // getter returns null and searches again on every call.
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GameController>();
            }

            return _instance;
        }
    }

    //для консоли
    public void Debug_Print(string text)
    {
        print (text);
    }

    //для консоли
    public void Debug_LevelUp()
	{
        // Adds exactly the XP still missing for the next level, e.g. at 80 of 100 it adds 20.
        playerData.PlayerXPAdd(playerData.playerXPtogetLVL - playerData.playerXP);
    }

    private void ClearAll()
    {
        // Builds are cleared before the prefs are wiped and scene 0 is reloaded, so the reload
        // starts without saved builds or prefs.
        BuildSaverFile.Instance.ClearAllBuilds();
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(0);
    }

    #endregion

    #region Аниматоры и звуки
    [Header("Аниматоры")]
    public Animator cameraAnimator;

    [Header("Звуки")]
    public AudioSource soundEat;
    public AudioSource soundFry;
    public AudioSource soundWoodCut;
    public AudioSource soundStoneCut;
    public AudioSource soundRadiation;
    public AudioSource soundMain;
    public AudioSource soundMenu;
    public AudioSource soundStep;

    [Header("Список лутабельных объектов")]
    public List<Collider> lootsInRange;
    #endregion

    #region Controllers UI
    [Header("Контроллеры")]
	//Подсистема управления персонажа
	public PlayerController playerController;
    public WeaponController weaponController;
    public ClothController clothController;
    public MissionController missionController;
    public PlayerData playerData;
    public GameSaver saver;

    [HideInInspector]
    public Transform playerTransform, waterTransform;

    /// <summary>
    /// Cached from InventoryBackpack.Instance in Awake; some methods below still call
    /// InventoryBackpack.Instance directly.
    /// </summary>
    private InventoryBackpack inventoryBackpack;
    #endregion

    #region Префабы ботов

    [Header("Префабы ботов")]

    public GameObject deathParticlePrefab;
    public GameObject deathArrowPrefab;

    #endregion

    #region Нужные окна интерфейса
    [Header("GUI")]
    public GameObject ScreenWin;
    public GameObject ScreenLose;
    public GameObject ScreenGameGUI;
	public GameObject tutor;
	public GameObject intro;
    public GameObject joy;
    public Image  joystickImage;
	public GameObject btnLoot;
	public Pointer pointer;
 
	private bool tutorOpened;
    public void BtnRoughSleep()
    {
        // Starts a three-second cooldown that ends in OnRoughWakeUp while FastTimeSpend advances
        // the clock over the same three seconds.
        this.cooldown.StartCooldown(OnRoughWakeUp, 3f, true);
        StartCoroutine(FastTimeSpend(3f,0.3f));
    }
    IEnumerator FastTimeSpend(float seconds, float timeSpend)
    {
        // Splits the time into 20 steps: with 3 seconds and 0.3, each step adds 0.015 to the
        // day-night clock, updates it and waits seconds/20, i.e. 0.15, through
        // CoroutineUtil.WaitForRealSeconds.
        for (int i = 0; i < 20; i++)
        {
            daynight.AddTime(timeSpend / 20f);
            daynight.UpdateTime();
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(seconds / 20f));
        }
    }
    public void OnRoughWakeUp()
    {
        // Sets max energy to half its upper bound and refills current energy, then hides the
        // rough-sleep button until Update shows it again.
        Instance.playerData.ChangeMaxEnergy(Instance.playerData.maxEnergyMax * 0.5f);
        Instance.playerData.ChangeEnergy(Instance.playerData.energyMax);
        this.roughSleep.SetActive(false);
    }
    public IEnumerator offsave()
    {
        yield return new WaitForSeconds(4);
    }
    public void RecurrectPlayer()
    {
        // Brings every vital back to its maximum before the UI and controls are restored.
        playerData.healthCurrent = playerData.healthMax;
        playerData.lastHealth = playerData.healthMax;
        playerData.maxEnergyCurrent = playerData.maxEnergyMax;
        playerData.energyCurrent = playerData.energyMax;
        playerData.waterCurrent = playerData.waterMax;
        playerData.oxygenCurrent = playerData.oxygenMax;
        playerData.fulnessCurrent = playerData.fulnessMax;
        // Feeds the new health into the red-effect animator, then restores joystick, time scale
        // and control before closing the lose screen and unpausing.
        playerData.redEffectAnimator.SetFloat("Health", playerData.healthCurrent);
        ShowJOY();
        Time.timeScale = 1;
        playerController.isActive = true;
        ScreenLose.SetActive(false);
        
        Debug.Log("RELOAD");
        FlurryTracker.Instance.pSetEventStr("Reward Continue Earned");
        SetPause(false);
    }
    public void RestartWithAds()
    {
        // Only sets a pref flag; Start finds the key on the next scene load and ADSonStart shows
        // an ad once.
        if (AdsConfig.Ads)
        {
            PlayerPrefs.SetInt("ADSonStart", 1);
        }
    }

    public void GetReward(int rewardType)
    {
        // Adds the value from RewardedAdManager.GetDelay for this reward type to the stored
        // %MONEY% pref, separately from the GimmeMoney calls below that add to playerData.scores.
        PlayerPrefs.SetFloat("%MONEY%", PlayerPrefs.GetFloat("%MONEY%") + (int)RewardedAdManager.GetDelay("reward" + rewardType, false));
        // Types 0 and 1 pay an amount through GimmeMoney, type 2 revives the player; any other
        // value only changes the stored pref.
        if (rewardType == 0)
        {
            GimmeMoney((int)RewardedAdManager.GetDelayBetweenLastAd("reward0", false));
            FlurryTracker.Instance.GoldEarnedShop();
        }
        else if (rewardType == 1)
        {
            GimmeMoney((int)RewardedAdManager.GetDelayBetweenLastAd("reward1", false));
            FlurryTracker.Instance.pSetEventStr("Reward No Money Earned");
        }
        else if (rewardType == 2)
        {
            this.RecurrectPlayer();
        }
    }

    #endregion

    #region GUI CRAFT - Окна с крафтом четырех категорий для TDS TAB CRAFT
    public GameObject CookButton;

    public bool canCook;
    
    public GameObject skillwindow;
    
    public GameObject missionwindow;

	public GameObject inventorywindow;

	public GameObject craftwindow;

	public GameObject inventoryPanel;

	public GameObject boxPanel;

	public GameObject playingPanel;

    public SimpleFader simpleFader;
    public GameObject roughSleep;
    public GameObject crystalSpritePrefab;
    public HealthBarResources healthBarForResources;

    public GameObject missionWinWindow;
    public GameObject missionWindow;
    public GameObject skillWindow;

    public GameObject smallPointWindow;
    public Text smallPointMoney;
    public Text smallPointXp;


    public void CraftItem(Recipe craftingRecipe)
    {
        FlurryTracker.Instance.pSetEventKeyVal("Craft Item", craftingRecipe.result.ToString());
        // The result goes into the backpack first; LootTheItem sets canloot, and ingredients are
        // taken only if the result fit.
        LootTheItem(craftingRecipe.result.itemID, craftingRecipe.resultCount);
        if (canloot)
        {
            // Each ingredient becomes a Loot with min and max equal to the recipe count, so
            // building recipes can pass through the skill ModifyLoot like harvested loot before
            // ConsumeItem removes minCount units one at a time.
            var buildingIngredients = new List<Loot>();
            for (int it = 0; it < craftingRecipe.ingredients.Length; it++)
            {
                Loot addLoot = new Loot();
                addLoot.itemObj = ItemsSetup.Instance.GetStats(craftingRecipe.ingredients[it].type.itemID);
                addLoot.item = craftingRecipe.ingredients[it].type.itemID;
                addLoot.minCount = craftingRecipe.ingredients[it].count;
                addLoot.maxCount = addLoot.minCount;
                buildingIngredients.Add(addLoot);
            }
            if (craftingRecipe.recList == RecipeList.Buildings)
                SkillController.Instance.ModifyLoot(buildingIngredients, Skills.Building, true);
            foreach (var item in buildingIngredients)
            {
                ConsumeItem(item.item, item.minCount);
            }

        }
    }

    public void UseItem(string type)
    {
        CreateItem(type);
    }


    private GameObject CreateObject(string it, GameObject go, Quaternion q, Vector3 voffset, Vector3 position, bool isBuild = false, int type = -1)
    {

        if (go != null)
        {
            // isBuild is decided here by whether a prefab was given, not by the caller's argument.
            isBuild = true;

            // Spawns the prefab one step in front of the target point, along the player's forward
            // direction, and lets the creator apply the item's build mode.
            go = Instantiate(go, position + playerController.transform.forward, go.transform.rotation);
            
            creator.UpdateObj2(go, ItemsSetup.Instance.itemsDictionary[it].buildMode);
        }
        else
        {
            isBuild = false;
        }

        go.transform.rotation = q;

        if (isBuild == true)//Ставим здание
        {
            // Parks the new object far below the world until the creator places it.
            go.transform.position = new Vector3(0, -1000, 0);

            // A non-negative type switches the creator into placement mode with its confirm and
            // cancel buttons and both sliders shown.
            if (type >= 0)
            {
                creator.obj = go;
                creator.btnCreator.SetActive(true);
                creator.btnCreatorCancel.SetActive(true);
                creator.horizontalSlider.SetActive(true);
                creator.verticalSlider.SetActive(true);
                creator.objtype = it;
            }
        }
        else
        {
            // Without a prefab the item is taken from the backpack instead of being built.
            ConsumeItem(it);
        }


        FlurryTracker.Instance.pSetEventKeyVal("Build Item", type.ToString());
        // Any open inventory or box panel is closed, which also unpauses.
        CloseInventory();
        return go;
    }

	public void CreateItem(string type)
	{
		RaycastHit hit;

		GeneralItem stats = ItemsSetup.Instance.GetStats(type);

	

		// Casts down from the player to find the ground; if the ray hits nothing, nothing is
		// created. Passing type 1 starts placement mode.
		if (Physics.Raycast(playerController.transform.position,Vector3.down,out hit))
		{

            CreateObject(stats.itemID, stats.prefab,  stats.prefab.transform.rotation, Vector3.zero, hit.point,true, 1);

        }

    }

	//Функция обработки срабатывания триггеров лута
	public void ProcessLoot(Collider other, bool isEnter)
	{
		// The loot button follows the latest trigger event, so leaving one collider hides it even
		// if another is still in range.
		btnLoot.SetActive(isEnter);

		if (isEnter)
		{
			// The Contains checks keep each collider in the list at most once and make a repeated
			// exit harmless.
			if (!lootsInRange.Contains(other))
			{
				lootsInRange.Add(other);
			}
		}
		else
		{
			if (lootsInRange.Contains(other))
			{
				lootsInRange.Remove(other);
			}
		}
	}

    public void WantToLootTheItem()
    {
        // The loot happens only after pickCooldown seconds, 1.5 by default, through the cooldown
        // controller.
        cooldown.StartCooldown(LootTheItem, pickCooldown, true);
    }

	public void LootTheItem()
	{
		// Only the first non-null collider is handled per call; if none remain, the else branch
		// hides the button and clears the list.
		if (lootsInRange.Where(l => l != null).Count() > 0)
		{
			LootItem itemLoot;

			Collider lootCollider = lootsInRange.Where(l => l != null).FirstOrDefault();

			itemLoot = lootCollider.GetComponent<LootItem>();

            if (itemLoot != null)
            {
                // Money and XP are zeroed once paid, so looting the same object again pays them
                // only once.
                GimmeMoney(itemLoot.money);
                itemLoot.money = 0;

                playerData.PlayerXPAdd(itemLoot.xp);
                itemLoot.xp = 0;

                if (itemLoot.addSkill)
                    SkillController.Instance.AddStep(Skills.Squirrel, 1);

                // A chest pauses the game and opens the box panel with its contents instead of
                // moving items straight into the backpack.
                if (lootCollider.GetComponent<Chest>())
                {
                    SetPause(true);
                    boxPanel.SetActive(true);
                    playingPanel.SetActive(false);
                    Loot2backpack(lootCollider.GetComponent<Chest>());
                    btnLoot.SetActive(false);
                    missionController.CheckEvent(Quest.FindChest);
                }
                else
                {
                    playingPanel.SetActive(true);
                    // skillModified makes the skill bonus apply only the first time this object is
                    // looted.
                    if (!itemLoot.skillModified)
                    {
                        SkillController.Instance.ModifyLoot(itemLoot.loot, itemLoot.skill, true);
                        itemLoot.skillModified = true;
                    }


                    int count = itemLoot.loot.Count;
                    int index = 0;
					bool killAfterLoot = true;
                    // The loop runs once per entry in the original count, but it always reads the
                    // entry at index. The index moves on only when an entry is skipped. After a
                    // take, the same index is read again, which relies on TakeItem removing that
                    // entry so the next one shifts into its place.
                    for (int i = 0; i < count; i++)
                    {
                        // An entry is skipped when FreeSpaceForItem is below its minCount and the
                        // item is not already held; e.g. free space 1, minCount 2 and no stones
                        // held leaves the stones behind and sets killAfterLoot to false.
                        Loot attempt = itemLoot.loot[index];
                        //Первым делом смотрим место в рюкзаке
                        if (inventoryBackpack.FreeSpaceForItem(attempt.item) < attempt.minCount && !inventoryBackpack.HaveItem(attempt.item))
                        {
                            //бросить попридется
                            killAfterLoot = false;
                            index++;
                            continue;
                        }
                        LootTheItem(attempt.item, attempt.minCount);
                        itemLoot.TakeItem(index);
                        FlurryTracker.Instance.pSetEventKeyVal("Harvest Item", attempt.item);

                    }
                    // The button is hidden only when no entry was skipped; otherwise a
                    // full-inventory message goes to the journal.
                    if (killAfterLoot)
                    {
                        btnLoot.SetActive(false);
                    }
                    else
                    {
                        print("Inventory is full");
                        LootJournal.Instance.AddText("Inventory is full");
                    }

            }

            }

            // canloot here is whatever the most recent add left; a collider without LootItem is
            // dropped from the list so the next call moves on to the following one.
            if (canloot || itemLoot == null)
			{
                if (itemLoot == null)
                {
                    if (lootsInRange.Contains(lootCollider))
                    {
                        lootsInRange.Remove(lootCollider);
                    }
                }
                if (lootsInRange.Count <= 0)
                {
                    btnLoot.SetActive(false);
                }
            }

        }
		else
		{
			btnLoot.SetActive(false);
			lootsInRange.Clear();
		}
	}

    public void LootTheItem(string type)
    {
        // Refuses a single item when FreeSpaceForItem reports none, before the general add below.
        if (InventoryBackpack.Instance.FreeSpaceForItem(type) <= 0)
        {
            return;
        }
        LootTheItem(type, 1);
    }


    public void LootTheItem(string type, int count = 1, bool hidden = false)
    {
        // Zero or negative counts add nothing and leave canloot unchanged.
        if (count <= 0)
        {
            return;
        }
        print(type + " " + count);

        inventoryBackpack.gridLayoutGroup.enabled = true;

        // An item already held is always accepted without a space check; a new item needs
        // FreeSpaceForItem of at least count.
        if (inventoryBackpack.HaveItem(type))
        {
            canloot = true;
        }
        else
        {
            if (InventoryBackpack.Instance.FreeSpaceForItem(type) >= count)
            {
                canloot = true;
            }
            else
            {
                print("Inventory is full");
                lootJournal.AddText("My inventory is full", null); 
                canloot = false;
            }
        }

        if (canloot)
        {
            // The backpack, hot panel and any open recipe windows are all updated with the same
            // count.
            inventoryBackpack.UpdateItemCount(type, count);
            InventoryHotPanel.Instance.UpdateItemCount(type, count);
            if (RecipeDetails.Instance)
                RecipeDetails.Instance.UpdateCount();
            if (RecipesWindow.Instance)
                RecipesWindow.Instance.UpdateAvailability();
            if (!hidden)
                lootJournal.AddText(ItemsSetup.Instance.GetName(type) + " +" + count.ToString(), ItemsSetup.Instance.GetItemSprite(type), String.Empty);
            // Items restored from a save (hidden) were not collected now, so no quest counts them.
            if (hidden)
                return;

            // Quests are matched by item name and counted once per unit, so 3 wood raise
            // CollectWood three times.
            if (ItemsSetup.Instance.GetName(type) == "wood")
            {
                Debug.Log("@WOOOD" + ItemsSetup.Instance.GetName(type));
                for (int it = 0; it < count; it++)
                {
                    missionController.CheckEvent(Quest.CollectWood);
                }
            }
            else
            if (ItemsSetup.Instance.GetName(type) == "stone")
            {
                for (int it = 0; it < count; it++)
                {
                    missionController.CheckEvent(Quest.CollectStone);
                }
            }
            else
            if (ItemsSetup.Instance.GetName(type) == "fiber")
            {
                for (int it = 0; it < count; it++)
                {
                    missionController.CheckEvent(Quest.CollectFiber);
                }
            }
            else
            if (ItemsSetup.Instance.GetName(type) == "meat")
            {
                Debug.Log("@MEAT" + ItemsSetup.Instance.GetName(type));

                for (int it = 0; it < count; it++)
                {
                    missionController.CheckEvent(Quest.GetMeat);
                }
            }
        }

    }

    public void Loot2backpack(Chest item)
    {
        // Binds the chest to the box view and sets its capacity, then calls GatherAllitem on the
        // box-side backpack before the chest's items are filled in.
        BoxPack.Instance.loot = item;
        BoxPack.Instance.maxSize = item.maxCapacitySize;
        InventoryBackpackBox.Instance.GatherAllitem();

        // Each entry's minCount is the amount shown; e.g. loot of wood 2 and stone 5 becomes types
        // [wood, stone] and counts [2, 5].
        var types = new string[item.loot.Count];
        var counts = new int[item.loot.Count];

        for (int it = 0; it < item.loot.Count; it++)
        {
            types[it] = item.loot[it].item;
            counts[it] = item.loot[it].minCount;
        }

        Loot2backpack(types, counts);
    }


    public void Loot2backpack(string[] type, int[] count)
    {
        BoxPack.Instance.gridLayoutGroup.enabled = true;
        BoxPack.Instance.UpdateItemCount(type, count);
    }

    public void poot2backpack()
    {
        List<string> types = new List<string>();
        List<int> counts = new List<int>();

        // Scans every known item type to snapshot what is left in the box; this must happen before
        // the removals below, which empty it.
        foreach (var type in ItemsSetup.Instance.itemsDictionary.Keys)
        {

            if (BoxPack.Instance.HaveItem(type))
            {
                types.Add(type);
                counts.Add(BoxPack.Instance.GetItemCount(type));
            }

        }

        poot2backpack(types, counts);


        // Empties both the box view and the box-side backpack view so the next chest opens on an
        // empty view.
        foreach (var type in ItemsSetup.Instance.itemsDictionary.Keys)
        {
            if (BoxPack.Instance.HaveItem(type))
            {
                BoxPack.Instance.RemoveItem(type, BoxPack.Instance.GetItemCount(type));
            }
        }

        foreach (var type in ItemsSetup.Instance.itemsDictionary.Keys)
        {
            if (InventoryBackpackBox.Instance.HaveItem(type))
            {
                InventoryBackpackBox.Instance.RemoveItem(type, InventoryBackpackBox.Instance.GetItemCount(type));
            }
        }

    }
    public void poot2backpack(List<string> type, List<int> count)
    {
        // Replaces the chest's loot with the snapshot, each entry with min and max set to the
        // remaining count.
        BoxPack.Instance.loot.loot = new List<Loot>();


        for (int it = 0; it < type.Count; it++)
        {
            BoxPack.Instance.loot.loot.Add(new Loot());
            BoxPack.Instance.loot.loot[it].itemObj = ItemsSetup.Instance.GetStats(type[it]);
            BoxPack.Instance.loot.loot[it].minCount = count[it];
            BoxPack.Instance.loot.loot[it].maxCount = count[it];
        }
        // A chest flagged destroyOnEmpty destroys itself when nothing was left.
        if (BoxPack.Instance.loot.loot.Count == 0 && BoxPack.Instance.loot.destroyOnEmpty)
            BoxPack.Instance.loot.SelfDistruction();
    }

    public void UpdateItems()
    {

    }
    public void ConsumeItem(string type, int count) {
        // Calls the single-item overload count times; its false results are ignored, so a shortage
        // removes only what is there.
        for (int it = 0; it < count; it++)
            ConsumeItem(type);
    }
    public bool ConsumeItem(string type)
    {
        // Returns false and changes nothing when the item is absent or at zero.
        if (inventoryBackpack.HaveItem(type) && inventoryBackpack.GetItemCount(type) > 0 )
        {
            // The count is read before removal and decremented, so zero means the last unit is
            // being used.
            int item_count = inventoryBackpack.GetItemCount(type);
            item_count--;


            inventoryBackpack.RemoveItem(type, 1);
            InventoryHotPanel.Instance.RemoveItem(type, 1);
            if (RecipeDetails.Instance)
                RecipeDetails.Instance.UpdateCount();
            if (RecipesWindow.Instance)
                RecipesWindow.Instance.UpdateAvailability();
            if (item_count==0)
            {
                // Using up the equipped weapon switches back to the default weapon.
                if (weaponController.currentWeaponType == type)
                {
                    Equip(ItemsSetup.Instance.defaultWeapon.itemID);
                }

            }

            return true;
        }
        else
        {
            return false;
        }
    }

	public void Equip(string type)
	{
		weaponController.ChangeWeaponTo(type);
	}

	public void Eat(string type)
	{
		GeneralItem stats = ItemsSetup.Instance.GetStats(type);

		// Non-food items are ignored; food stats apply only when one unit was actually removed.
		if (stats is FoodItem)
		{
			FoodItem food = stats as FoodItem;

			if (ConsumeItem(type))
            {
				playerData.ChangeStats(food);
				soundEat.Play();
			}

		}
	}

    public void UpdateWear(ClothesItem clothes)
    {
        // Head is the fallback when the slot matches no case.
        ArmoryItemSprite armory = Head;
        switch (clothes.slot) {
            case Slot.head: armory = Head; break;
            case Slot.body: armory = Body; break;
            case Slot.hand: armory = Hands; break;
            case Slot.lags: armory = Lags; break;
            case Slot.steps: armory = Steps; break;
            case Slot.bag: armory = Bag; break;
        }
        armory.sprite = clothes.inventoryItemSprite;
        armory.Type = clothes.itemID;
        armory.UpdateSprites();
    }

	public void Wear(string type)
	{
		GeneralItem stats = ItemsSetup.Instance.GetStats(type);

		if (stats is ClothesItem)
		{

			ClothesItem clothes = stats as ClothesItem;

			if (clothController.weared.ContainsKey(clothes.slot))
			{
                // Only a bag can replace one already worn, and only when it adds more bag slots;
                // one unit of the old bag's item is consumed, RemoveCloth is called and the old
                // bonuses, including BagSlotAdd, are subtracted.
                if (clothes.slot == Slot.bag)
                {
                    Cloth cloth = clothController.weared[Slot.bag];

                    if (cloth.Stats.BagSlotAdd < clothes.BagSlotAdd)
                    {
                        ConsumeItem(cloth.Stats.itemID);
                        clothController.RemoveCloth(clothes);
                        playerData.ChangeMaxStats(-cloth.Stats.AddHealth, -cloth.Stats.AddEnergy, -cloth.Stats.AddWarm, -cloth.Stats.WarmCoaf, 0f, -cloth.Stats.BagSlotAdd);

                        UpdateWear(clothes);
                    }



                }
			}

			// Checked again after the bag swap, so the new item is consumed, worn and its bonuses
			// added only if the slot is free by now; other occupied slots stay unchanged.
			if (!clothController.weared.ContainsKey(clothes.slot))
			{


				if (ConsumeItem(type))
				{
					clothController.WearCloth(clothes);
                    UpdateWear(clothes);



                    playerData.ChangeMaxStats(clothes.AddHealth, clothes.AddEnergy, clothes.AddWarm, clothes.WarmCoaf, 0f, clothes.BagSlotAdd);
					
				}

			}

		}
	}

    public void LoadWear(string type)
    {
        GeneralItem stats = ItemsSetup.Instance.GetStats(type);

        if (stats is ClothesItem)
        {

            ClothesItem clothes = stats as ClothesItem;

            // Same as wearing but without taking the item from the backpack; an occupied slot is
            // left as it is, and empty backpack buttons are refreshed after.
            if (!clothController.weared.ContainsKey(clothes.slot))
            {


                {
                    clothController.WearCloth(clothes);
                    UpdateWear(clothes);



                    playerData.ChangeMaxStats(clothes.AddHealth, clothes.AddEnergy, clothes.AddWarm, clothes.WarmCoaf, 0f, clothes.BagSlotAdd);

                    inventoryBackpack.UpdateEmptyButtons();
                }

            }

        }
    }
    
	public void SwitchIntro(bool on)
	{
		// true pauses, shows the game GUI and hides the intro; false unpauses, hides the GUI,
		// shows the intro and makes the joystick's first child image fully transparent.
		SetPause(on);
		ScreenGameGUI.SetActive(on);
		intro.SetActive(!on);

		Color colorJOY = Color.white;

		if (!on)
		{
			colorJOY.a = 0.0f;
		}

		joy.transform.GetChild(0).GetComponent<Image>().color = colorJOY;


	}

    public void CloseInventory()
    {
        // Each open panel is closed separately, and each one unpauses.
        if (inventoryPanel.activeSelf)
        {
            playingPanel.SetActive(true);
            inventoryPanel.SetActive(false);
            SetPause(false);
        }
        if (boxPanel.activeSelf)
        {
            playingPanel.SetActive(true);
            boxPanel.SetActive(false);            
            SetPause(false);
        }
    }

	public void OpenTutor()
	{
		// The tutor pref marks the tutorial as seen; the first call shows it paused and sets the
		// pref, later calls just unpause.
		tutorOpened = PlayerPrefs.HasKey("tutor");

		if (tutorOpened)
		{
			SetPause(false);
		}
		else
		{
			tutor.SetActive(true);
			SetPause(true);
			tutorOpened = true;
            PlayerPrefs.SetString("tutor", "true");
        }
	}

	public void HideJOY()
	{
		joy.GetComponent<Canvas>().enabled = false;
		this.joystickImage.enabled = false;
	}

	public void ShowJOY()
	{
		joy.GetComponent<Canvas>().enabled = true;
		this.joystickImage.enabled = true;

	}

	public void LoadMission()
	{
		SwitchIntro(false);
        PlayerPrefs.SetInt("tutor_", 1);
    }

	public void LoadMenu()
	{
		// Stores money and counts menu exits in prefs, then resets time scale because a pause may
		// have left it at 0.
		PlayerPrefs.SetInt("money", playerController.money);
        PlayerPrefs.SetInt("ADS_EXITTOMENU", PlayerPrefs.GetInt("ADS_EXITTOMENU",0) + 1);
        SceneManager.LoadScene("menu");
		Time.timeScale = 1;
	}

    #endregion

    #region Класс для работы с крафт объектов в зависимости от местоположения

    [Header("Крафт объектов")]
    public Creator creator;
    public BuildSaverFile buildsaver;
    #endregion

    #region UIControllers 

    [Header("UIControllers")]
    public FogOfWar fog;
    public CooldownController cooldown;
    
    #endregion

    #region Кулдаун крафта и сбора

    [Header("Кулдаун крафта и сбора")]
    public float pickCooldown = 1.5f;
    public float craftCooldown = 2.0f;
    
    #endregion 

    #region Загрузка-сохранение

    [Header("Сообщения")]
    public LootJournal lootJournal;

    #endregion 


    #region Панель сна до завтра
    /// <summary>
    /// Set by LootTheItem(string, int, bool) to tell whether the last add fit; CraftItem and the
    /// loot handlers read it right after.
    /// </summary>
    public bool canloot = false;



    [Header("Сон День Ночь")]
    public DayNightSurvival daynight;				//Контроллер дня и ночи
    public GameObject textSleeping;
    public Image faderBlack1;
    public Image faderBlack2;
    public GameObject btnSleep;

    #endregion

    #region Одежда
    [Header("Одежда")]
    public ArmoryItemSprite Head;
    public ArmoryItemSprite Body;
    public ArmoryItemSprite Lags;
    public ArmoryItemSprite Hands;
    public ArmoryItemSprite Steps;
    public ArmoryItemSprite Bag;

    #endregion


    #region Debug 

    [Header("Debug")]
    public float startWorldTimer;
    void Awake()
    {
        // Wires PlayerData into the player controller and caches scene objects; the creator found
        // here replaces any inspector value.
        playerData = GetComponent<PlayerData>();
        playerController.playerData = playerData;

        inventoryBackpack = InventoryBackpack.Instance;

        playerTransform = playerController.transform;
        // Found by GameObject name, so the scene needs an object with exactly this name.
        waterTransform = GameObject.Find("WaterProDaytime").transform;
        creator = GameObject.FindObjectOfType<Creator>();
    }

    public static Transform FindTransform(Transform parent, string name)
    {
        // Depth-first search that checks a node before its children and returns the first match,
        // or null when none is found.
        if (parent.name == name)
        {
            return parent;
        }

        for (int i = 0; i < parent.childCount; i++)
        {
            Transform result = FindTransform(parent.GetChild(i), name);

            if (result)
            {
                return result;
            }
        }

        return null;
    }
    #endregion 
    void Start()
    {
        bool firstStart = false;
        // The save is loaded before unpausing and equipping, so loaded state is in place first.
        saver.LoadAll();
        SetPause(false);
        // gameStart marks whether the game ever ran; only the first run saves immediately and goes
        // through LoadMission.
        if (PlayerPrefs.GetInt("gameStart", 0) == 0)
        {
            PlayerPrefs.SetInt("gameStart", 1);
            firstStart = true;
        }
        AdvertisingPack.Advertising.Interstitial.OnFinished += this.OnAdsShowEnd;
        Equip(ItemsSetup.Instance.defaultWeapon.itemID);

        if (firstStart)
        {
            saver.SaveAll();
            // LoadMission unpauses, which enables the joystick canvas again, then makes its first
            // child image transparent.
            HideJOY();
            LoadMission();
        }
        // Set by RestartWithAds before the scene reloaded.
        if (PlayerPrefs.HasKey("ADSonStart"))
            StartCoroutine(ADSonStart());

        // event reg
        DebugConsole.OnAddMoney += GimmeMoney;
        DebugConsole.OnWinLevel += Debug_LevelUp;
        DebugConsole.OnClearPrefs += ClearAll;
        // event reg end;
        
    }
    
    void OnAdsShowEnd()
    {
        // Unpauses after an interstitial only when the game state is Play; a pause set by
        // SetPause(true) stays.
        if (playerData.gameState == GameState.Play)
        {
            SetPause(false);
        }
    }

    IEnumerator ADSonStart()
    {
        // Waits half a second of real time, then shows the ad and deletes the flag so it plays
        // only once.
        yield return new WaitForSecondsRealtime(0.5f);
        AdsManager.Instance.Show("death");
        PlayerPrefs.DeleteKey("ADSonStart");
    }

    /// <summary>
    /// Removes exactly the handlers Start added, so the events stop calling into this destroyed
    /// component.
    /// </summary>
    void OnDestroy()
    {
        // event unreg
        DebugConsole.OnAddMoney -= GimmeMoney;
        DebugConsole.OnWinLevel -= Debug_LevelUp;
        DebugConsole.OnClearPrefs -= ClearAll;
        // event unreg end;
        AdvertisingPack.Advertising.Interstitial.OnFinished -= this.OnAdsShowEnd;



    }

    public void ShowJumpButton(bool value)
    {
        playerController.GetComponent<SwimmingController>().JumpButton.SetActive(value);
    }
    void FixedUpdate() 
	{
		// Player stats tick once per physics step.
		playerData.UpdateStats();
    }

    public void PrepareToReplay()
    {
        // The scene reloads only from the callback, after the saver has deleted the save.
        saver.DeleteAll(Replay);
    }

    void Replay()
    {
        SceneManager.LoadScene("game");
    }

    public void GimmeMoney(int money)
    {
        // Adds to the score and refreshes a market in the scene so its items reflect the new
        // amount.
        playerData.scores += money;



        var market = FindObjectOfType<MarketContainer>();
        if (market)
        {
            market.UpdateItems();
        }
    }

    public void OpenSmallPointWindow(int xp, int money)
    {
        // Pauses, shows the amounts and pays them at once rather than when the window closes.
        SetPause(true);
        smallPointWindow.SetActive(true);
        smallPointMoney.text = money.ToString();
        smallPointXp.text = xp.ToString();

        GimmeMoney(money);
        playerData.PlayerXPAdd(xp);


    }

    void Update()
    {
        // Shown while max energy is below a quarter of its bound, the player is not in water and
        // more than 15 seconds passed since the last hit; e.g. with a bound of 100 it appears
        // below 25.
        this.roughSleep.SetActive
        (
            playerData.maxEnergyCurrent < playerData.maxEnergyMax * 0.25f && 
            !playerController.fps.GetComponent<SwimmingController>().inWater && 
            Time.time - playerData.lastHit > 15
        );
    }



    public void SetPause(bool on)
    {
        if (on)
        {
            // Pausing stops time, sets the state and swaps the music; the step sound is scaled by
            // 0.1 here and by 10 on resume, so one pause and one resume restore its volume.
            Time.timeScale = 0;
            playerData.gameState = GameState.Pause;

            HideJOY();
            soundMenu.Play();
            soundMain.Pause();
            soundStep.volume = soundStep.volume * 0.1f;
        }
        else
        {
            Time.timeScale = 1;
            playerData.gameState = GameState.Play;

            ShowJOY();
            soundMenu.Pause();
            soundMain.Play();
            soundStep.volume = soundStep.volume * 10f;

        }
    }

    public void DeleteFileAt(string filename)
    {
        // Paths are relative to Application.persistentDataPath.
        File.Delete(Application.persistentDataPath + "/" + filename);
    }

    public Texture2D LoadTextureFromFile(string filename)
    {
        // The 1x1 size is replaced when LoadImage succeeds; a missing file returns null.
        Texture2D tex = new Texture2D(1, 1); //size will be replaced by loaded texture
        if (File.Exists(Application.persistentDataPath + "/" + filename))
        {
            byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/" + filename);
            ImageConversion.LoadImage(tex, bytes);
        }
        else
        {
            tex = null;
        }
        return tex;
    }

    public void SaveTextureToFile(Texture2D texture, string filename)
    {
        byte[] bytes = ImageConversion.EncodeToPNG(texture); //if texture isn't marked as readable it won't work
        // Writes the PNG bytes under persistentDataPath with the given name, replacing any file
        // already there.
        File.WriteAllBytes(Application.persistentDataPath + "/" + filename, bytes);
    }
}
