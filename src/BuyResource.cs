using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A market row: value units of an item, or the loots when there are any, for price score, paid
/// only when they went into the backpack.
/// Scene: nameText, priceText, lootText; the buy button calls Buy.
/// </summary>
public class BuyResource : MonoBehaviour
{
    public string itemID;
    public int price;
    public int value;
    public List<Loot> loots;
    public bool canBuy;

    public Text nameText;
    public Text priceText;
    public Text lootText;

    public void Init(string itemID, int price, int value)
    {
        this.itemID = itemID;
        this.price = price;
        this.value = value;
        UpdateItem();
    }

    public void UpdateItem()
    {
        canBuy = GameController.Instance.playerData.scores >= price;
        if (!string.IsNullOrEmpty(itemID))
        {
            nameText.text = ItemsSetup.Instance.GetName(itemID) + " x" + value;
        }
        priceText.text = price + (canBuy ? string.Empty : " (not enough)");
        string lines = string.Empty;
        foreach (Loot loot in loots)
        {
            lines += ItemsSetup.Instance.GetName(loot.item) + " x" + loot.minCount + "\n";
        }
        lootText.text = lines;
    }

    public void Buy()
    {
        if (GameController.Instance.playerData.scores < price)
        {
            return;
        }
        // Paid only when what is bought went in (canloot after each LootTheItem).
        bool bought = true;
        if (loots.Count == 0)
        {
            GameController.Instance.LootTheItem(itemID, value);
            bought = GameController.Instance.canloot;
        }
        foreach (Loot loot in loots)
        {
            GameController.Instance.LootTheItem(loot.item, loot.minCount);
            bought &= GameController.Instance.canloot;
        }
        if (bought)
        {
            GameController.Instance.GimmeMoney(-price);
        }
    }
}
