using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the recipes with whether each can be made now from the backpack.
/// Scene: on the craft window; text (one line per recipe).
/// </summary>
public class RecipesWindow : MonoBehaviour
{
    private static RecipesWindow _instance;

    public static RecipesWindow Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RecipesWindow>();
            }
            return _instance;
        }
    }

    public Text text;

    private void OnEnable()
    {
        UpdateAvailability();
    }

    public void UpdateAvailability()
    {
        string lines = string.Empty;
        foreach (Recipe recipe in ItemsSetup.Instance.recipes)
        {
            lines += recipe.result.itemName + (CanCraft(recipe) ? ": can craft" : ": not enough") + "\n";
        }
        text.text = lines;
    }

    public static bool CanCraft(Recipe recipe)
    {
        foreach (CraftingIngredient ingredient in recipe.ingredients)
        {
            if (InventoryBackpack.Instance.GetItemCount(ingredient.type.itemID) < ingredient.count)
            {
                return false;
            }
        }
        return true;
    }
}
