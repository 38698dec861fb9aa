/*
 * Defines a serializable item description and an inventory cell that shows a count and a
 * durability bar and turns clicks into item actions. ItemClick runs loot transfers at once and
 * opens the dropdown menu for the other using types. UseItem sends each using type to its action,
 * which calls into the GameController, weapon, box and backpack singletons. The count and
 * showCount setters write straight into a child Text named Count, and the durability bar is a
 * child named Bar; both are looked up on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// countInStack defaults to 1000 and showCount to true.
/// </summary>
[Serializable]
public class ItemStats
{
	public string itemName;

	public ItemClass itemClass;

	public string type;

	public itemsGrade Grade;

	public ItemUsingType usingType;

	public GameObject prefab;

	public buildMode buildMode;

	public int countInStack = 1000;

	public bool showCount = true;

	public Sprite inventoryItemSprite;
}
public class InventoryItemPart : InventoryItem
{
	public ItemUsingType usingType;

	public override int count
	{
		get
		{
			return _count;
		}
		set
		{
			// The text is written before the backing field, so setting count needs the Count child
			// to exist.
			countText.text = value.ToString();
			_count = value;
		}
	}

	public override bool showCount
	{
		get
		{
			return _showCount;
		}
		set
		{
			countText.enabled = value;
			_showCount = value;
		}
	}

	private Text _countText;

	public Text countText
	{
		get
		{
			if (_countText == null)
			{
				// Find searches only direct children by name, and the result is cached after the
				// first lookup.
				_countText = transform.Find("Count").GetComponent<Text>();
			}
			return _countText;
		}
	}

	private Image _durabilityBar;

	public Image durabilityBar
	{
		get
		{
			if (_durabilityBar == null)
			{
				_durabilityBar = transform.Find("Bar").GetComponent<Image>();
			}
			return _durabilityBar;
		}
	}

	[Header("ItemPart")]
	public Image itemImage;

	[HideInInspector]
	public InventoryItemParent parent;

	private GameObject crystalSprite;

	private void OnEnable()
	{
		// Redraws on every enable, so switching the object off and on, as TakeEnchant does,
		// refreshes the bar and crystal icon.
		UpdateInterface();
		CheckCrystal();
	}

	public void UpdateInterface()
	{
		if (itemStats)
		{
			if (itemStats.itemClass == ItemClass.Weapon)
			{
				// A negative number means the weapon controller has no entry for this item, so the
				// bar is hidden.
				int number = GameController.Instance.weaponController.GetNumber(itemStats.itemID);
				if (number >= 0)
				{
					durabilityBar.gameObject.SetActive(true);
					Weapon weapon = WeaponController.Instance.GetWeapon(number);
					durabilityBar.fillAmount = weapon.durability / weapon.durabilityMax;
				}
				else
				{
					durabilityBar.gameObject.SetActive(false);
				}
			}
			else if (itemStats.itemClass == ItemClass.Clothes)
			{
				durabilityBar.gameObject.SetActive(true);
				// Clothes always show the bar, with current and maximum durability read from the
				// cloth controller by item ID.
				durabilityBar.fillAmount = GameController.Instance.clothController.clothes[itemStats.itemID].Durability / GameController.Instance.clothController.clothes[itemStats.itemID].Stats.DurabilityMax;
			}
			else
			{
				durabilityBar.gameObject.SetActive(false);
			}
			// The assignment goes through the showCount setter, which also toggles the Count text.
			showCount = itemStats.showCount;
		}
	}

	public void ItemClick()
	{
		// Loot and Poot run on click, and the other listed types open the dropdown menu for this
		// cell; any unlisted value does nothing.
		switch (usingType)
		{
		case ItemUsingType.Loot:
			Loot();
			break;
		case ItemUsingType.Poot:
			Poot();
			break;
		case ItemUsingType.None:
		case ItemUsingType.Eat:
		case ItemUsingType.Use:
		case ItemUsingType.Equip:
		case ItemUsingType.PlayPhrase:
		case ItemUsingType.Wear:
		case ItemUsingType.Enchant:
			DropDownMenu.Instance.OpenWindow(this);
			break;
		}
	}

	public void UseItem()
	{
		// Unlike ItemClick, this has no None case, so None does nothing here.
		switch (usingType)
		{
		case ItemUsingType.Loot:
			Loot();
			break;
		case ItemUsingType.Poot:
			Poot();
			break;
		case ItemUsingType.Eat:
			Eat();
			break;
		case ItemUsingType.Use:
			Use();
			break;
		case ItemUsingType.Equip:
			Equip();
			break;
		case ItemUsingType.PlayPhrase:
			PlayPhrase();
			break;
		case ItemUsingType.Wear:
			Wear();
			break;
		case ItemUsingType.Enchant:
			Enchant();
			break;
		}
	}

	public void Eat()
	{
		// Each action logs a Use Item analytics event keyed by the item type before it acts.
		FlurryTracker.Instance.pSetEventKeyVal("Use Item", type);
		GameController.Instance.Eat(type);
	}

	public void Use()
	{
		FlurryTracker.Instance.pSetEventKeyVal("Use Item", type);
		GameController.Instance.CreateItem(type);
	}

	public void Equip()
	{
		FlurryTracker.Instance.pSetEventKeyVal("Use Item", type);
		GameController.Instance.Equip(type);
	}

	public void PlayPhrase()
	{
	}

	public void Loot()
	{
		// UpdateItemCount fills moved, and that amount is removed from the box only when
		// canloot is set.
		InventoryBackpackBox.Instance.UpdateItemCount(type, count, out int moved);
		if (GameController.Instance.canloot)
		{
			BoxPack.Instance.RemoveItem(type, moved);
		}
		Debug.Log("Loot " + type + " " + moved);
	}

	public void Poot()
	{
		// Items leave the backpack and the backpack box view only when the box reports success,
		// and only by the amount it moved.
		if (BoxPack.Instance.UpdateItemCount(type, count, out int moved))
		{
			InventoryBackpack.Instance.RemoveItem(type, moved);
			InventoryBackpackBox.Instance.RemoveItem(type, moved);
		}
		Debug.Log("Poot " + type + " " + moved);
	}

	public void Wear()
	{
		GameController.Instance.Wear(type);
	}

	public void Enchant()
	{
		// Enchanting is offered only when the held weapon is not the default one; confirming runs
		// TakeEnchant.
		if (WeaponController.Instance.currentWeaponType != ItemsSetup.Instance.defaultWeapon.itemID)
		{
			ModalWindow.Instance.ShowWindow("This tool in your hands become magical. Are your sure that you want to do it ?", TakeEnchant, null);
		}
	}

	private void TakeEnchant()
	{
		// Nothing happens if no magic crystal item is configured.
		if (ItemsSetup.Instance.magicCrystal)
		{
			SoundManager.Instance.PlaySound("MagicCrystalEnchant", true);
			// Acts on the weapon currently held, not on this cell's item: it restores full
			// durability and marks the weapon enchanted.
			Weapon weapon = GameController.Instance.weaponController.weapons[GameController.Instance.weaponController.currentWeaponId];
			weapon.durability = weapon.durabilityMax;
			weapon.isEnchanted = true;
			GameController.Instance.ConsumeItem(ItemsSetup.Instance.magicCrystal.itemID);
			// Switching the first equipped cell off and on fires its OnEnable, which redraws its
			// durability bar and crystal icon.
			InventoryEquipped.Instance.itemsDictionary.ElementAt(0).Value.gameObject.SetActive(false);
			InventoryEquipped.Instance.itemsDictionary.ElementAt(0).Value.gameObject.SetActive(true);
			InventoryBackpack.Instance.CheckAllCrystals();
			FlurryTracker.Instance.pSetEventKeyVal("Use Item", type);
			GameController.Instance.Equip(weapon.itemType);
			Debug.Log("cast spell on " + weapon.itemType);
		}
	}

	public void CheckCrystal()
	{
		if (itemStats && itemStats.itemClass == ItemClass.Weapon)
		{
			Weapon[] weapons = GameController.Instance.weaponController.weapons;
			for (int i = 0; i < weapons.Length; i++)
			{
				Weapon weapon = weapons[i];
				// Every weapon with a matching type is checked, and the last match decides whether
				// the crystal icon stays.
				if (weapon.itemType != type)
				{
					continue;
				}
				if (weapon.isEnchanted)
				{
					if (crystalSprite == null)
					{
						crystalSprite = Instantiate(GameController.Instance.crystalSpritePrefab, Vector3.zero, Quaternion.identity);
						crystalSprite.transform.SetParent(this.transform);
						// The icon sits at a fixed offset of 21, -21 inside the cell.
						crystalSprite.transform.localPosition = new Vector3(21f, -21f, 0f);
					}
				}
				else if (crystalSprite != null)
				{
					Destroy(crystalSprite);
					crystalSprite = null;
				}
			}
		}
	}
}
