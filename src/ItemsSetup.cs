/*
 * Holds the game's item, recipe and loot definitions in one scene object, reached through a static
 * instance that is looked up lazily. On first access, itemsDictionary merges weapons, foods,
 * others and clothes into one lookup keyed by itemID. The item helpers all read from that cached
 * map, so later edits to the lists are not seen. The recipe and loot helpers scan their lists
 * directly, and the recipe ones drop null entries as they go.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ItemsSetup : MonoBehaviour
{
	private static ItemsSetup _instance;
	
	public static ItemsSetup Instance
	{
		get{ 		
			// Finds the object in the scene once and caches it; while no ItemsSetup exists it
			// stays null and the search is retried on each access.
			if (_instance == null)
				_instance = FindObjectOfType<ItemsSetup>();

			return _instance; 
		}
	}

	[HideInInspector] public List<WeaponItem> weapons;
	[HideInInspector] public List<FoodItem> foods;
	[HideInInspector] public List<ClothesItem> clothes;
	[HideInInspector] public List<OtherItem> others;	
	[HideInInspector] public Parser parser;

	public List<ParseLootElement> lootTable;
	public WeaponItem defaultWeapon;
	public GeneralItem magicCrystal;

	private Dictionary<string, GeneralItem> _itemsDictionary;

	[HideInInspector]
	public Dictionary<string, GeneralItem> itemsDictionary
	{
		get {
			// Built once. The lists are walked in the order weapons, foods, others, clothes, and
			// null entries are removed in place with i-- so the next element is not skipped. SetID
			// gets the item's index within its own list. A duplicate itemID makes Add throw; the
			// catch logs it and the later item is left out.
			if(_itemsDictionary == null){
				_itemsDictionary = new Dictionary<string, GeneralItem>();
				for (int i = 0; i < weapons.Count; i++)
				{
					if(weapons[i] == null){
						weapons.RemoveAt(i);
						i--;
						continue;
					}

					try{
						weapons[i].SetID(i);
						_itemsDictionary.Add(weapons[i].itemID, weapons[i]);
					}catch{
						Debug.LogError("weapon " + weapons[i].itemName + " exception");
					}
				}	
				for (int i = 0; i < foods.Count; i++)
				{
					if(foods[i] == null){
						foods.RemoveAt(i);
						i--;
						continue;
					}

					try{
						foods[i].SetID(i);
						_itemsDictionary.Add(foods[i].itemID, foods[i]);
					}catch{
						Debug.LogError("food " + foods[i].itemName + " exception");
					}
				}
				for (int i = 0; i < others.Count; i++)
				{
					if(others[i] == null){
						others.RemoveAt(i);
						i--;
						continue;
					}

					try{
						others[i].SetID(i);
						_itemsDictionary.Add(others[i].itemID, others[i]);
					}catch{
						Debug.LogError("otherItem " + others[i].itemName + " exception");
					}
				}
				for (int i = 0; i < clothes.Count; i++)
				{
					if(clothes[i] == null){
						clothes.RemoveAt(i);
						i--;
						continue;
					}
					
					try{
						clothes[i].SetID(i);
						_itemsDictionary.Add(clothes[i].itemID, clothes[i]);
					}catch{
						Debug.LogError("cloth " + clothes[i].itemName + " exception");
					}
				}
			}
			
			return _itemsDictionary;
		}
	}

	/// <summary>
	/// Falls back to the key itself. For an unknown "axe", GetStats logs and returns null, then
	/// reading itemName throws, and the catch logs again and returns "axe".
	/// </summary>
	public string GetName(string type){
		try{
			return GetStats(type).itemName;
		}catch {
			Debug.LogError("cant find item: " + type);
			return type.ToString();
		}
	}

	public GeneralItem GetStats(string type){
		try{
			return this.itemsDictionary[type];
		}catch {
			Debug.LogError("cant find stats for item: " + type);
			return null;
		}
	}

	public string GetType(string type){
		return type;
	}

	public GeneralItem GetStatsByName(string type)
	{
		foreach (GeneralItem item in this.itemsDictionary.Values) {
			if(item.itemName == type) return item;
		}

		return null;
	}

	/// <summary>
	/// Matching is exact and case-sensitive against the enum names; any unmatched string yields
	/// Slot.body.
	/// </summary>
	public Slot GetSlot(string type){
		Slot slot = Slot.body;

		foreach (Slot s in Enum.GetValues(typeof(Slot))) {
			if(s.ToString() == type) {
				slot = s;
				break;
			}
		}

		return slot;
	}

	public GameObject GetPrefab(string type){
		return GetStats(type).prefab;
	}

	public Sprite GetItemSprite(string type){
		return GetStats(type).inventoryItemSprite;
	}

	//Recipes
	[HideInInspector] public List<Recipe> recipes;

	/// <summary>
	/// Purges null recipes first, then returns the first recipe whose result has this display name,
	/// or null.
	/// </summary>
	public Recipe GetRecipeByName(string type)
	{
		for(int i = 0; i < recipes.Count; i++){
			if(recipes[i] == null){
				recipes.RemoveAt(i);
				i--;
			}
		}

		foreach (var r in recipes) {
			if(r.result.itemName == type) return r;
		}
		return null;
	}

	public List<Recipe> GetIncludes(string id){
		var includes = new List<Recipe>();
		for(int i = 0; i < recipes.Count; i++){
			if(recipes[i] == null){
				recipes.RemoveAt(i);
				i--;
				continue;
			}
			// The break adds each recipe at most once, even if several of its ingredients are this
			// item.
			for(int k = 0; k < recipes[i].ingredients.Length; k++){
				if(recipes[i].ingredients[k].type.itemID == id){
					includes.Add(recipes[i]);
					break;
				}
			}
		}
		return includes;
	}

	/// <summary>
	/// Returns the first entry with this tag, or null if none matches.
	/// </summary>
	public ParseLootElement GetLoot(string tabletag){
		for (int i = 0; i < this.lootTable.Count; i++) {
			if(tabletag == lootTable[i].tableTag){
				return lootTable[i];
			}
		}
		return null;
	}
}
