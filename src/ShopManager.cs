/*
 * On Start, builds one shop entry per row of the parser's shopData, instantiating the prefab under
 * parent and passing it the matched item's ID, the price and the value.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    public List<ShopItemBalance> balance;
    public BuyResource prefab;
    public List<BuyResource> itemList;
    public Transform parent;
    

    void Start()
    {
        GenerateShop();
    }
    void Update()
    {
    }

    public void GenerateShop()
    {
        balance = new List<ShopItemBalance>();
        // Copies the row references, so adding or removing entries in this list does not change
        // the parser asset's array.
        balance.AddRange(ItemsSetup.Instance.parser.shopData);
        itemList = new List<BuyResource>();
        for(int i = 0; i < balance.Count; i++) {
            itemList.Add(Instantiate(prefab));
            // Passing false keeps the prefab's local values rather than its world position when it
            // is placed under parent.
            itemList[itemList.Count-1].transform.SetParent(parent, false);
            itemList[itemList.Count-1].Init(ItemsSetup.Instance.GetStatsByName(balance[i].name).itemID, balance[i].price, balance[i].value);
        }
    }
}
