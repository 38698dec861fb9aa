/*
 * Builds random loot lists by item grade. On first access, the lazily found singleton sorts every
 * item in ItemsSetup into map, low, normal and rare lists. GenerateLoot takes a per-grade Chance
 * table and rolls three tiers of slots; each roll that passes adds one Loot entry drawn from the
 * matching list, with a random count.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GradeGenerator : MonoBehaviour {

	private static GradeGenerator _instance;

	[SerializeField] List<string> mapGradeItems;
	[SerializeField] List<string> lowGradeItems;
	[SerializeField] List<string> normalGradeItems;
	[SerializeField] List<string> rareGradeItems;

	#region Chance
	/// <summary>
	/// Per tier: how many slots are rolled, the chance in percent for each slot, and the min and
	/// max item count of an entry.
	/// </summary>
	struct Chance{
		public float
		LowK;
		public int
		countLSlot,
		countLObjmin,
		countLObjmax;
		public float NormalK;
		public int 
		countNSlot,
		countNObjmin,
		countNObjmax;
		public float Rare;
		public int
		countRSlot,
		countRObjmin,
		countRObjmax;
	};

	/// <summary>
	/// A grade not listed below returns all zeros, which gives no slots and so empty loot. Low sets
	/// Rare to -1 with no rare slots, so it never yields rare items.
	/// </summary>
	Chance GetChance(itemsGrade grade){
		var chance = new Chance ();
		switch (grade) {
		case itemsGrade.Map:
			chance.countLSlot = 1;
			chance.countLObjmin = 2;
			chance.countLObjmax = 8;

			chance.countNSlot = 1;
			chance.countNObjmin = 1;
			chance.countNObjmax = 2;

			chance.countRSlot = 1;
			chance.countRObjmin = 1;
			chance.countRObjmax = 2;

			chance.LowK = 50;
			chance.NormalK = 15;
			chance.Rare = 5;
			break;
		case itemsGrade.Low:
			chance.countLSlot = 2;
			chance.countLObjmin = 2;
			chance.countLObjmax = 8;

			chance.countNSlot = 1;
			chance.countNObjmin = 1;
			chance.countNObjmax = 2;

			chance.countRSlot = 0;
			chance.countRObjmin = 0;
			chance.countRObjmax = 0;

			chance.LowK = 100;
			chance.NormalK = 25;
			chance.Rare = -1;
			break;
		case itemsGrade.Normal:
			chance.countLSlot = 2;
			chance.countLObjmin = 2;
			chance.countLObjmax = 8;

			chance.countNSlot = 1;
			chance.countNObjmin = 1;
			chance.countNObjmax = 2;

			chance.countRSlot = 1;
			chance.countRObjmin = 1;
			chance.countRObjmax = 2;

			chance.LowK = 100;
			chance.NormalK = 75;
			chance.Rare = 10;
			break;
		case itemsGrade.Rare:
			chance.countLSlot = 2;
			chance.countLObjmin = 2;
			chance.countLObjmax = 8;

			chance.countNSlot = 2;
			chance.countNObjmin = 1;
			chance.countNObjmax = 2;

			chance.countRSlot = 1;
			chance.countRObjmin = 1;
			chance.countRObjmax = 2;

			chance.LowK = 100;
			chance.NormalK = 75;
			chance.Rare = 50;
			break;
		}

		return chance;
	}
	#endregion
	/// <summary>
	/// Requires a GradeGenerator in the scene; without one, the call to CollectItems on the null
	/// result throws.
	/// </summary>
	public static GradeGenerator Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<GradeGenerator> ();
				_instance.CollectItems ();
			}

			return _instance;
		}
	}

	Dictionary<string,GeneralItem> items;

	/// <summary>
	/// Replaces the serialized lists with freshly built ones; items of grades outside these four go
	/// into no list.
	/// </summary>
	void CollectItems(){
		items = ItemsSetup.Instance.itemsDictionary;
		mapGradeItems = new List<string> ();
		lowGradeItems = new List<string>();
		normalGradeItems = new List<string>();
		rareGradeItems = new List<string>();

		foreach(string i in ItemsSetup.Instance.itemsDictionary.Keys){
		  if( !items .ContainsKey(i))
		  continue;
		 if (items [i].Grade == itemsGrade.Map) { 
				mapGradeItems.Add(i);
			} else if ( items[i].Grade == itemsGrade.Low) { 
				lowGradeItems.Add(i);
			} else if ( items[i].Grade == itemsGrade.Normal) { 
				normalGradeItems.Add(i);
			} else if ( items[i].Grade == itemsGrade.Rare) { 
				rareGradeItems.Add(i);
			}		
		}
	}

	public Loot GenLoot(int min,int max, List<string> list){
		var loot = new Loot ();
		// An empty list makes Random.Range(0, 0) return 0, and indexing it then throws.
		loot.itemObj = ItemsSetup.Instance.GetStats(list[UnityEngine.Random.Range(0,list.Count)]);
		loot.name = loot.item;
		// The int overload of Random.Range excludes its max, so max + 1 lets (1, 2) give 1 or 2.
		loot.maxCount = UnityEngine.Random.Range (min, max + 1);
		// Min and max are set to the same rolled value, so each entry holds a fixed count.
		loot.minCount = loot.maxCount;
		return loot;

	}

	public List<Loot> GenerateLoot(itemsGrade grade){
		List<Loot> loot = new List<Loot>();

		Chance chance = GetChance (grade);
		for (int i = 0; i < chance.countLSlot; i++)
			if (UnityEngine.Random.Range (0, 100) <= chance.LowK) {
				loot.Add (GenLoot (chance.countLObjmin, chance.countLObjmax, lowGradeItems));
			}
		for(int i = 0; i < chance.countNSlot; i++)
			if (UnityEngine.Random.Range (0, 100) <= chance.NormalK) {
				loot.Add (GenLoot(chance.countNObjmin, chance.countNObjmax, normalGradeItems));
			}
		for(int i = 0; i < chance.countRSlot; i++)
			if (UnityEngine.Random.Range (0, 100) <= chance.Rare) {
				loot.Add (GenLoot (chance.countRObjmin, chance.countRObjmax, rareGradeItems));
			}
		return loot;
	}


	 
}
