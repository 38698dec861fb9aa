/*
 * Item asset type with no extra fields, used for rows whose class is Weapon.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class WeaponItem : GeneralItem {
}
