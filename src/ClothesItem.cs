/*
 * Item asset type for clothing, with stat bonuses, resistances, durability and the slot it
 * occupies; the parser fills only the shared GeneralItem fields.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class ClothesItem : GeneralItem {
    public int AddHealth;
    public int AddEnergy;
    public int AddWarm;
    public int BagSlotAdd;
    public float WarmCoaf;
    public float warmResistance;
    public float coldResistance;
    public float damageResistance;
    public float DurabilityMax;
    public Slot slot;
}
