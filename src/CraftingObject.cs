using UnityEngine;

/// <summary>
/// A crafting station; the player keeps it in range while inside its trigger.
/// </summary>
public class CraftingObject : MonoBehaviour
{
    public string currentType;
}
