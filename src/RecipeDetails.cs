using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shown recipe's ingredients as held/needed, and its craft button while they are held.
/// Scene: on the craft window; text; btnCraft; recipe is the one shown (none: nothing is written).
/// </summary>
public class RecipeDetails : MonoBehaviour
{
    private static RecipeDetails _instance;

    public static RecipeDetails Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RecipeDetails>();
            }
            return _instance;
        }
    }

    public Recipe recipe;
    public Text text;
    public GameObject btnCraft;

    private void OnEnable()
    {
        UpdateCount();
    }

    public void UpdateCount()
    {
        if (recipe == null)
        {
            return;
        }
        btnCraft.SetActive(RecipesWindow.CanCraft(recipe));
        string lines = recipe.result.itemName + "\n";
        foreach (CraftingIngredient ingredient in recipe.ingredients)
        {
            lines += ingredient.type.itemName + " " + InventoryBackpack.Instance.GetItemCount(ingredient.type.itemID) + "/" + ingredient.count + "\n";
        }
        text.text = lines;
    }
}
