/*
 * One shop row with its name, price and value; ToString uses rich-text color tags to make log
 * output easier to read.
 */
using UnityEngine;

[System.Serializable]
public class ShopItemBalance {
    public string name;
    public int price;
    public int value;
    public override string ToString() {
        return string.Format("<color=green>ShopItem</color> Name:<color=yellow>{0}</color> Price:<color=yellow>{1}</color> Value:<color=yellow>{2}</color>", name, price, value);
    }
}
