/// <summary>
/// One item and its count, serializable so Unity can store it.
/// </summary>
[System.Serializable]
public class CraftingIngredient
{
    public GeneralItem type;
    public int count;
}
