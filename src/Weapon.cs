using UnityEngine;

/// <summary>
/// A weapon object in the player's hand. itemType is the id of its item.
/// </summary>
public class Weapon : MonoBehaviour
{
    public WeaponItem item;
    public string itemType;
    public float durability = 100f;
    public float durabilityMax = 100f;
    public bool isEnchanted;

    public float baseDamage;
    public float damageCoefA;
    public float damageCoefS;
    public float damageCoefW;
    public float actionTime;
    public float actionDistance;
}
