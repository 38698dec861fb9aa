/// <summary>
/// Recipe categories: buildings, tools, clothes, food and others, in this order.
/// </summary>
public enum RecipeList
{
    Buildings,
    Tools,
    Clothes,
    Food,
    Others
}
