/// <summary>
/// Four categories an item can fall into: weapon, clothes, food or other.
/// </summary>
public enum ItemClass
{
    Weapon,
    Clothes,
    Food,
    Others
}
