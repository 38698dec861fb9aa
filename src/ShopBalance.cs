/*
 * Indexes shop rows by name so they can be looked up.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopBalance {
    public Dictionary<string, ShopItemBalance> items;
    public ShopBalance(ShopItemBalance[] itemsList) {
        items = new Dictionary<string, ShopItemBalance>();
        for (int i = 0; i < itemsList.Length; i++) {
            AddItem(itemsList[i]);
        }
    }
    public void AddItem(ShopItemBalance item) {
        // When names repeat, the first row added is kept and later ones are dropped without
        // notice.
        if (!items.ContainsKey(item.name)) {
            items.Add(item.name, item);
        }
    }
    public ShopItemBalance GetItem(string name) {
        // A missing name returns null instead of throwing, so callers must check the result.
        if (items.ContainsKey(name)) {
            return items[name];
        }
        return null;
    }
}
