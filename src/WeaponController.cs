using UnityEngine;

/// <summary>
/// Holds the player's weapon objects; only the one in hand is active.
/// </summary>
public class WeaponController : MonoBehaviour
{
    private static WeaponController _instance;

    public static WeaponController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<WeaponController>();
            }
            return _instance;
        }
    }

    public Weapon[] weapons;
    public int currentWeaponId;
    public string currentWeaponType;
    public Animator cameraAnimator;

    /// <summary>
    /// The index of the weapon with that item id, or -1.
    /// </summary>
    public int GetNumber(string itemID)
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i].itemType == itemID)
            {
                return i;
            }
        }
        return -1;
    }

    public Weapon GetWeapon(int i)
    {
        return weapons[i];
    }

    /// <summary>
    /// A type with no weapon object changes nothing.
    /// </summary>
    public void ChangeWeaponTo(string type)
    {
        int number = GetNumber(type);
        if (number < 0)
        {
            return;
        }
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].gameObject.SetActive(i == number);
        }
        currentWeaponId = number;
        currentWeaponType = type;

        InventoryEquipped.Instance.RemoveAll();
        InventoryEquipped.Instance.UpdateItemCount(type, 1);
    }
}
