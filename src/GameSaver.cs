/*
 * Stores one game's progress in PlayerPrefs under fixed string keys and restores it. SaveAll
 * writes the player and boat transforms, stats, XP, day and time, weapon and cloth durability,
 * skills, mission progress, item counts, worn clothes, map star points and the quick-access bar.
 * LoadAll reads the same keys back into the controllers cached in Start. The fog-of-war mask goes
 * to a file through GameController rather than to PlayerPrefs. While isSaving is set, Update
 * autosaves every saveEvery seconds and shows a short progress bar. DeleteAll wipes the save,
 * keeps a few scene and ad settings, then runs a caller's action 0.7 unscaled seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameSaver : MonoBehaviour
{
	/// <summary>
	/// References cached in Start; LoadAll, SaveAll and DeleteAll read them, so calling those
	/// before Start has run finds them null.
	/// </summary>
	GameController gm;
	PlayerData pd;
	WeaponController weaponController;
	ClothController clothController;
	SkillController skillController;

	/// <summary>
	/// Gates only the timed autosave in Update; manual SaveAll calls work either way.
	/// </summary>
	public bool isSaving;
	public StatBar savingBar;

	/// <summary>
	/// Seconds of scaled game time between autosaves, 180 by default; time spent with
	/// Time.timeScale at 0 does not count.
	/// </summary>
	public float saveEvery = 180;
	private float timer;

	/// <summary>
	/// Unscaled seconds since DeleteAll asked for the replay action; -1 means no replay is pending.
	/// </summary>
	private float timeBeforeReplay = -1;
	private UnityEngine.Events.UnityAction replayAction;

	public void LoadAll()
	{
		print("LOAD ALL");

		pd.playerXP = PlayerPrefs.GetInt ("playerXP", 0);
		pd.playerLVL = PlayerPrefs.GetInt ("playerLVL", 1);
		FlurryTracker.Instance.pSetEventStr("Start Level 0");
		
		int[] xpList = {0, 100, 300, 650, 1200, 2000, 3100, 4550, 6400, 8700, 11500, 61500};
		
		// xpList[L] is the XP needed to reach level L+1 and xpList[L-1] the floor of level L; with a
		// saved level 1 that is 100 and 0. A level outside 1..11 throws here.
		pd.playerXPtogetLVL = xpList[pd.playerLVL];
		pd.playerXPtogetLVLprev = xpList[pd.playerLVL-1];
		
		pd.PlayerXPAdd (0);
		
		pd.scores = PlayerPrefs.GetInt ("scores"); 
		
		// A saved time of day wins; on a fresh save the DayNightSurvival object's offsetDayInGrad
		// is the starting value, and currentDay starts at 1.
		float daytime = PlayerPrefs.HasKey("daytime") ? PlayerPrefs.GetFloat ("daytime") : GameObject.Find ("DayNightSurvival").GetComponent<DayNightSurvival> ().offsetDayInGrad;
		
		GameController.Instance.daynight.currentDay = PlayerPrefs.HasKey ("Day") ? PlayerPrefs.GetInt ("Day") : 1;
		GameController.Instance.daynight.stime = daytime;
		GameController.Instance.daynight.UpdateTime ();
		
		// Without a saved size the scene's own maxSize stays.
		InventoryBackpack.Instance.maxSize = PlayerPrefs.GetInt("InventoryMaxSize", InventoryBackpack.Instance.maxSize);

		// Each known item id is looted with its saved count, 0 when the key is absent, so the
		// backpack is rebuilt from the full item list rather than from a stored list of held
		// items.
		foreach (string it in ItemsSetup.Instance.itemsDictionary.Keys)
		{
			LoadItem (it, true);
		}

		for(int i = 0; i < weaponController.weapons.Length; i++)
		{
			// Keys are the weapon's array index, so a saved value lands on whichever weapon holds
			// that index now; an unsaved weapon starts at durabilityMax.
			weaponController.weapons[i].durability = PlayerPrefs.GetFloat ("WeaponDurability"+i, weaponController.weapons[i].durabilityMax);
			weaponController.weapons[i].isEnchanted = (PlayerPrefs.GetInt ("WeaponEnchanted" + i, 0) == 1);
		}

		int currentWear = 0;
		// Durability is matched by position in the enumeration of clothes.Values, the same counter
		// SaveAll uses, so the pairing holds only while that set and its order stay the same.
		foreach(Cloth c in clothController.clothes.Values)
		{
			c.Durability = PlayerPrefs.GetFloat("ClothDurability" + currentWear, c.Stats.DurabilityMax);
			currentWear++;
		}

		foreach(SkillController.Skill sk in skillController.skills)
		{
			sk.level = PlayerPrefs.GetInt("skill"+sk.skillType.ToString()+"Level", 0);
			sk.steps = PlayerPrefs.GetInt("skill"+sk.skillType.ToString()+"Step", 0);
		}

		skillController.availibleSkills = PlayerPrefs.GetInt("AvailibleSkills", 0);
		skillController.healthCounter = PlayerPrefs.GetFloat("skillHealthCounter", 0);
		skillController.energyCounter = PlayerPrefs.GetFloat("skillEnergyCounter", 0);
		skillController.starveCounter = PlayerPrefs.GetFloat("skillStarveCounter", 0);

		MissionController mc = GameController.Instance.missionController;
		
		mc.currentMissionNumber = PlayerPrefs.GetInt("CurrentMission");
		
		for(int i = 0; i < mc.missions.Count; i++)
		{
			MissionController.Mission m = mc.missions[i];
			for(int j = 0; j < m.subMissions.Count; j++)
			{
				// A stored -1 is the marker SaveAll writes for completed missions; it is turned
				// into needChecks so every sub-mission counts as done. A missing key reads as 0.
				mc.missions[i].subMissions[j].doneChecks = PlayerPrefs.GetInt("Mission"+mc.missions[i].name+"_sm"+j);
				if(mc.missions[i].subMissions[j].doneChecks == -1)
					mc.missions[i].subMissions[j].doneChecks = mc.missions[i].subMissions[j].needChecks;
				
				if(mc.missions[i].subMissions[j].doneChecks == mc.missions[i].subMissions[j].needChecks)
				{
					mc.missions[i].doneSubmissions++;
				}
			}
			
			// A mission is marked done only when every one of its sub-missions reached needChecks;
			// doneSubmissions is added to, not reset, here.
			if(mc.missions[i].doneSubmissions == mc.missions[i].subMissions.Count)
			{
				mc.missions[i].done = true;
			}
		}
		
		mc.SkipcurrentMissionNumber(mc.missions.Count);

		for(int i = 0; i < mc.freeMissions.Count; i++)
		{
			MissionController.Mission m = mc.freeMissions[i];
			for(int j = 0; j < m.subMissions.Count; j++)
			{
				// Free missions are keyed by list index rather than by name, so reordering
				// freeMissions shifts saved progress onto other missions.
				m.subMissions[j].doneChecks = PlayerPrefs.GetInt("FreeMission"+i+"_sm"+j);
				
				if(m.subMissions[j].doneChecks == m.subMissions[j].needChecks)
				{
					m.doneSubmissions++;
				}
			}
			
			if(m.doneSubmissions == m.subMissions.Count)
			{
				m.done = true;
			}
		}

		//last health
		pd.lastHealth = pd.healthCurrent;

		pd.maxEnergyCurrent = PlayerPrefs.GetInt ("MaxEnergy", 100);
		pd.energyCurrent = PlayerPrefs.GetInt ("Energy", 100);
		pd.fulnessCurrent = PlayerPrefs.GetInt ("Fullnes", 100);
		pd.warm2Current = PlayerPrefs.GetInt ("Warm2", 0);
		
		if (PlayerPrefs.HasKey ("PPX") && PlayerPrefs.HasKey ("PPY") && PlayerPrefs.HasKey ("PPZ") && PlayerPrefs.HasKey ("PRX") && PlayerPrefs.HasKey ("PRY") && PlayerPrefs.HasKey ("PRZ")) {
			// Positions are stored as truncated ints; Y gets +1 here and Vector3.up below, so a
			// player saved at y 10.7 comes back at 12.
			var playerpos = new Vector3(PlayerPrefs.GetInt ("PPX"), PlayerPrefs.GetInt ("PPY")+1, PlayerPrefs.GetInt ("PPZ"));
			var playerrot = new Vector3(PlayerPrefs.GetInt ("PRX"), PlayerPrefs.GetInt ("PRY"), PlayerPrefs.GetInt ("PRZ"));
			
			GameObject.Find ("FPSController").transform.position = playerpos + Vector3.up;
			GameObject.Find ("FPSController").transform.rotation = Quaternion.Euler(playerrot);
		}
		
		//last boat position
		if (PlayerPrefs.HasKey ("LPX") && PlayerPrefs.HasKey ("LPY") && PlayerPrefs.HasKey ("LPZ") && PlayerPrefs.HasKey ("LRX") && PlayerPrefs.HasKey ("LRY") && PlayerPrefs.HasKey ("LRZ")) {

			// The boat's saved height is not used; it is always placed at y -24.8.
			var lastpos = new Vector3(PlayerPrefs.GetInt ("LPX"), -24.8f, PlayerPrefs.GetInt ("LPZ"));
			var lastrot = new Vector3(PlayerPrefs.GetInt ("LRX"), PlayerPrefs.GetInt ("LRY"), PlayerPrefs.GetInt ("LRZ"));
						
			GameObject.FindObjectOfType<VehicleBoat>().transform.position = lastpos;
			GameObject.FindObjectOfType<VehicleBoat>().transform.rotation = Quaternion.Euler(lastrot);
		}

		// Each Slot enum value with a stored item id is re-equipped, and armor is recomputed once
		// after all slots are restored.
		foreach(Slot sl in System.Enum.GetValues(typeof(Slot)))
		{
			if(PlayerPrefs.HasKey(sl.ToString()))
			{
				gm.LoadWear(PlayerPrefs.GetString(sl.ToString()));
			}
		}
		clothController.UpdateArmor();
		
		// Health is stored as a whole percent of healthMax: a saved 50 with healthMax 150 gives
		// 0.5 × 150 = 75.
		float HP = PlayerPrefs.GetInt ("Health", 100);
		HP *= 0.01f;
		HP *= pd.healthMax;
		
		pd.healthCurrent = HP;

		InventoryBackpack.Instance.maxSize = PlayerPrefs.GetInt("InventoryMaxSize", InventoryBackpack.Instance.maxSize);
		
		gm.fog.LoadMask(GameController.Instance.LoadTextureFromFile("fogOfWar"));
				
		FlyingStarPoint[] starPoints = GameObject.FindObjectsOfType<FlyingStarPoint>();
		
		foreach(FlyingStarPoint p in starPoints)
		{
			// Each star point falls back to its current type when no value is stored.
			p.mapaPoint.ChangeTo((MapPointHolder.MapPointType)PlayerPrefs.GetInt("StarPoint" + p.ident, (int)p.mapaPoint.type));
			p.UpdateState();
		}
		int fastCount = PlayerPrefs.GetInt("FastAccessCount", 0);
		// Indexing itemsDictionary throws if a saved key is no longer in the backpack.
		for(int i = 0; i < fastCount; i++)
		{
			string key = PlayerPrefs.GetString("FastAccess" + i, string.Empty);
			InventoryHotPanel.Instance.AddItem(InventoryBackpack.Instance.itemsDictionary[key]);
		}

	}

	/// <summary>
	/// Adds the saved count of one item id to the player's inventory through GameController; a
	/// missing key gives a count of 0, and hidden is passed through unchanged.
	/// </summary>
	void LoadItem(string it, bool hidden)
	{
		int count = PlayerPrefs.HasKey("item" + it) ? PlayerPrefs.GetInt("item" + it, 0) : 0; 
		gm.LootTheItem(it, count, hidden);
	}
	
	public void SaveAll()
	{
		print ("SAVE ALL");

		// The FPSController and the VehicleBoat must both exist in the scene, since their
		// transforms are read without null checks.
		Vector3 position = GameObject.Find ("FPSController").transform.position;
		Vector3 rotation = GameObject.Find ("FPSController").transform.rotation.eulerAngles;
			
		PlayerPrefs.SetInt ("PPX", (int)position.x);
		PlayerPrefs.SetInt ("PPY", (int)position.y);
		PlayerPrefs.SetInt ("PPZ", (int)position.z);
		PlayerPrefs.SetInt ("PRX", (int)rotation.x);
		PlayerPrefs.SetInt ("PRY", (int)rotation.y);
		PlayerPrefs.SetInt ("PRZ", (int)rotation.z);

		position = GameObject.FindObjectOfType<VehicleBoat>().transform.position;
		rotation = GameObject.FindObjectOfType<VehicleBoat>().transform.rotation.eulerAngles;
		
		PlayerPrefs.SetInt ("LPX", (int)position.x);
		PlayerPrefs.SetInt ("LPY", (int)position.y);
		PlayerPrefs.SetInt ("LPZ", (int)position.z);
		PlayerPrefs.SetInt ("LRX", (int)rotation.x);
		PlayerPrefs.SetInt ("LRY", (int)rotation.y);
		PlayerPrefs.SetInt ("LRZ", (int)rotation.z);
		
		PlayerPrefs.SetInt ("Day", gm.daynight.currentDay);

		PlayerPrefs.SetInt ("scores", pd.scores); 
		PlayerPrefs.SetInt ("playerXP", pd.playerXP);
		PlayerPrefs.SetInt ("playerLVL", pd.playerLVL);
		PlayerPrefs.SetFloat ("daytime", GameObject.Find ("DayNightSurvival").GetComponent<DayNightSurvival> ().stime);
		
		// Converts health to a truncated percent: 74.9 of 150 gives 49.93, stored as 49, which
		// LoadAll turns back into 73.5.
		float HP = pd.healthCurrent * 100;
		HP /= pd.healthMax;
		
		PlayerPrefs.SetInt ("Health", (int)HP);
		PlayerPrefs.SetInt ("Energy", (int)pd.energyCurrent);
		PlayerPrefs.SetInt ("MaxEnergy", (int)pd.maxEnergyCurrent);
		PlayerPrefs.SetInt ("Fullnes", (int)pd.fulnessCurrent);
		PlayerPrefs.SetInt("Warm2", (int)pd.warm2Current);
		
		PlayerPrefs.SetInt ("InventoryMaxSize", InventoryBackpack.Instance.maxSize);

		for(int i = 0; i < weaponController.weapons.Length; i++)
		{
			PlayerPrefs.SetFloat ("WeaponDurability" + i, weaponController.weapons[i].durability);
			PlayerPrefs.SetInt ("WeaponEnchanted" + i, weaponController.weapons[i].isEnchanted ? 1 : 0);
		}


		int currentWear = 0;
		foreach(Cloth c in clothController.clothes.Values)
		{
			PlayerPrefs.SetFloat ("ClothDurability" + currentWear, c.Durability);
			currentWear++;
		}

		foreach(SkillController.Skill sk in skillController.skills)
		{
			PlayerPrefs.SetInt("skill"+sk.skillType.ToString()+"Level", sk.level);
			PlayerPrefs.SetInt("skill"+sk.skillType.ToString()+"Step", sk.steps);
		}

		PlayerPrefs.SetInt("AvailibleSkills", SkillController.Instance.availibleSkills);

		PlayerPrefs.SetFloat("skillHealthCounter", skillController.healthCounter);
		PlayerPrefs.SetFloat("skillEnergyCounter", skillController.energyCounter);
		PlayerPrefs.SetFloat("skillStarveCounter", skillController.starveCounter);

		MissionController mc = GameController.Instance.missionController;
		
		// Completed missions get -1 for every sub-mission, the value LoadAll reads as fully done.
		for(int i = 0; i < mc.completeMissions.Count; i++)
		{
			MissionController.Mission m = mc.completeMissions[i];
			for(int j = 0; j < m.subMissions.Count; j++)
			{
				PlayerPrefs.SetInt("Mission"+mc.completeMissions[i].name+"_sm"+j, -1);
			}
		}
		
		PlayerPrefs.SetInt("CurrentMission", mc.currentMissionNumber);
		
		for(int i = 0; i < mc.missions.Count; i++)
		{
			MissionController.Mission m = mc.missions[i];
			for(int j = 0; j < m.subMissions.Count; j++)
			{
				PlayerPrefs.SetInt("Mission"+mc.missions[i].name+"_sm"+j, mc.missions[i].subMissions[j].doneChecks);
			}
		}
		
		for(int i = 0; i < mc.freeMissions.Count; i++)
		{
			MissionController.Mission m = mc.freeMissions[i];
			for(int j = 0; j < m.subMissions.Count; j++)
			{
				PlayerPrefs.SetInt("FreeMission"+i+"_sm"+j, m.subMissions[j].doneChecks);
			}
		}
		
		// Every item id in ItemsSetup is written, including 0 for items not held, so a later load
		// clears items the player no longer has.
		foreach (string it in ItemsSetup.Instance.itemsDictionary.Keys) 
		{
			SaveItem(it);
		}
			
		foreach(Slot sl in System.Enum.GetValues(typeof(Slot)))
		{
			// A slot with nothing worn has its key deleted, so LoadAll's HasKey check skips it
			// instead of re-equipping stale gear.
			if(clothController.weared.ContainsKey(sl))
			{
				PlayerPrefs.SetString(sl.ToString(), clothController.weared[sl].Stats.itemID);
			}
			else PlayerPrefs.DeleteKey(sl.ToString());
		}
		
		GameController.Instance.SaveTextureToFile(gm.fog.mask, "fogOfWar");
		FlyingStarPoint[] starPoints = GameObject.FindObjectsOfType<FlyingStarPoint>();
		
		foreach(FlyingStarPoint p in starPoints)
		{
			PlayerPrefs.SetInt("StarPoint" + p.ident, (int)p.mapaPoint.type);
		}

		// The quick-access bar is stored as a count plus keys FastAccess0 to FastAccess(count-1),
		// in the panel dictionary's enumeration order.
		int t = 0;
		foreach(KeyValuePair<string, InventoryItemParent> kvp in InventoryHotPanel.Instance.itemsDictionary)
		{
			PlayerPrefs.SetString("FastAccess" + t, kvp.Key);
			t++;
		}
		PlayerPrefs.SetInt("FastAccessCount", t);
		
	}
	
	/// <summary>
	/// Writes the held count of one item, or 0 when the backpack lacks it.
	/// </summary>
	void SaveItem(string it)
	{
		int count;
		if (InventoryBackpack.Instance.HaveItem(it) && InventoryBackpack.Instance.GetItemCount(it) > 0)
			count = InventoryBackpack.Instance.GetItemCount(it);
		else
			count = 0;

		PlayerPrefs.SetInt ("item" + it, count);
	}

	
	/// <summary>
	/// Resets the game save. The action is stored and invoked later from Update, not here.
	/// </summary>
	public void DeleteAll(UnityEngine.Events.UnityAction action)
	{
		replayAction = action;

		// These scene values and the ADSonStart flag are read before PlayerPrefs.DeleteAll and
		// written back after it, so they survive the reset.
		int i0 = PlayerPrefs.GetInt ("sceneInterval0");
		int i1 = PlayerPrefs.GetInt ("sceneInterval1");

		int ig0 = PlayerPrefs.GetInt ("sceneIsGame0");
		int ig1 = PlayerPrefs.GetInt ("sceneIsGame1");

		bool ads = PlayerPrefs.HasKey("ADSonStart") && PlayerPrefs.GetInt("ADSonStart") == 1;

		PlayerPrefs.DeleteAll ();
		if(ads) PlayerPrefs.SetInt ("ADSonStart", 1);

		PlayerPrefs.SetInt ("sceneInterval0", i0);
		PlayerPrefs.SetInt ("sceneInterval1", i1);
		PlayerPrefs.SetInt ("sceneIsGame0", ig0);
		PlayerPrefs.SetInt ("sceneIsGame1", ig1);

		PlayerPrefs.DeleteKey("PPX");
		PlayerPrefs.DeleteKey("PPY");
		PlayerPrefs.DeleteKey("PPZ");
		PlayerPrefs.DeleteKey("PRX");
		PlayerPrefs.DeleteKey("PRY");
		PlayerPrefs.DeleteKey("PRZ");
		PlayerPrefs.DeleteKey("L1PX");
		PlayerPrefs.DeleteKey("L1PY");
		PlayerPrefs.DeleteKey("L1PZ");
		PlayerPrefs.DeleteKey("L1RX");
		PlayerPrefs.DeleteKey("L1RY");
		PlayerPrefs.DeleteKey("L1RZ");
		PlayerPrefs.DeleteKey("L2PX");
		PlayerPrefs.DeleteKey("L2PY");
		PlayerPrefs.DeleteKey("L2PZ");
		PlayerPrefs.DeleteKey("L2RX");
		PlayerPrefs.DeleteKey("L2RY");
		PlayerPrefs.DeleteKey("L2RZ");
		PlayerPrefs.DeleteKey("L3PX");
		PlayerPrefs.DeleteKey("L3PY");
		PlayerPrefs.DeleteKey("L3PZ");
		PlayerPrefs.DeleteKey("L3RX");
		PlayerPrefs.DeleteKey("L3RY");
		PlayerPrefs.DeleteKey("L3RZ");
		PlayerPrefs.DeleteKey("L4PX");
		PlayerPrefs.DeleteKey("L4PY");
		PlayerPrefs.DeleteKey("L4PZ");
		PlayerPrefs.DeleteKey("L4RX");
		PlayerPrefs.DeleteKey("L4RY");
		PlayerPrefs.DeleteKey("L4RZ");
		PlayerPrefs.DeleteKey("L5PX");
		PlayerPrefs.DeleteKey("L5PY");
		PlayerPrefs.DeleteKey("L5PZ");
		PlayerPrefs.DeleteKey("L5RX");
		PlayerPrefs.DeleteKey("L5RY");
		PlayerPrefs.DeleteKey("L5RZ");
		PlayerPrefs.DeleteKey("Day");
		PlayerPrefs.DeleteKey("scores");
		PlayerPrefs.DeleteKey("playerXP");
		PlayerPrefs.DeleteKey("playerLVL");
		PlayerPrefs.DeleteKey("Health");
		PlayerPrefs.DeleteKey("Energy");
		PlayerPrefs.DeleteKey("MaxEnergy");
		PlayerPrefs.DeleteKey("Fullnes");
		PlayerPrefs.DeleteKey("Warm");
		PlayerPrefs.DeleteKey("tutor");
		
		// The fog mask is reset in memory and its file removed, because it lives outside
		// PlayerPrefs.
		GameController.Instance.fog.CreateNewMask ();
		GameController.Instance.DeleteFileAt ("fogOfWar");
		
		foreach (string it in ItemsSetup.Instance.itemsDictionary.Keys) 
		{
			ClearItem(it);
		}
		
		foreach(Slot sl in clothController.weared.Keys)
		{
			PlayerPrefs.DeleteKey(sl.ToString());
		}

		foreach(SkillController.Skill sk in skillController.skills)
		{
			PlayerPrefs.DeleteKey("skill"+sk.skillType.ToString()+"Level");
			PlayerPrefs.DeleteKey("skill"+sk.skillType.ToString()+"Step");
		}
		
		// Saved builds are cleared through BuildSaverFile, which keeps them apart from these keys.
		BuildSaverFile.Instance.ClearAllBuilds ();
		
		PlayerPrefs.SetInt ("t", 1);

		// Setting 0 starts the replay countdown in Update.
		timeBeforeReplay = 0;
	}
	
	void ClearItem(string it)
	{
		PlayerPrefs.DeleteKey("item" + it);
	}
	// Use this for initialization
	void Start ()
	{
		gm = GameController.Instance;
		pd = gm.playerData;
		weaponController = gm.weaponController;
		clothController = gm.clothController;
		skillController = SkillController.Instance;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isSaving)
		{
			timer += Time.deltaTime;
			if(timer >= saveEvery)
			{
				timer = 0;
				
				Debug.LogWarning("AutoSaving...");
				
				SaveAll();
				BuildSaverFile.Instance.SaveAllBuilds();
				
				// The bar only shows that a save happened; SaveAll and SaveAllBuilds have already
				// finished by this point.
				StartCoroutine(SavingBar());
			}
		}

		if(timeBeforeReplay >= 0)
		{
			// Unscaled time keeps the countdown moving even when Time.timeScale is 0, and the
			// scale is set back to 1 after the action runs.
			timeBeforeReplay += Time.unscaledDeltaTime;
			if(timeBeforeReplay > 0.7f)
			{
				replayAction();
				Time.timeScale = 1;
				timeBeforeReplay = -1;
			}
		}
	}

	/// <summary>
	/// Fills the bar in 50 steps of 1/50 s each, showing values 0 to 49 over about one second, then
	/// hides it.
	/// </summary>
	IEnumerator SavingBar()
	{
		float time = 1;
		int count = 50;

		savingBar.gameObject.SetActive(true);

		savingBar.SetMax(count);
		savingBar.SetMin(0);

		for(int i = 0; i < count; i++)
		{
			savingBar.SetCurrent(i);
			yield return new WaitForSeconds(time/count);
		}
		
		savingBar.gameObject.SetActive(false);
	}
}
