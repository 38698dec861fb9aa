/*
 * Parsed form of one loot table row, with its slash-separated columns turned into a list of Loot
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ParseLootElement {
    public string tableTag;

    public int health;
    public float armorW, armorS;

    public List<Loot> lootList;
}
