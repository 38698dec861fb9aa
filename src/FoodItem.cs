/*
 * Item asset type holding the amounts a food item restores; Parser casts to it for rows whose
 * class is Food.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class FoodItem : GeneralItem
{
    public int healingAmount;
    public int energyAmount;
    public int fulnessAmount;
    public int oxygenAmount;
    public int waterAmount;
    public int warmAmount;
}
