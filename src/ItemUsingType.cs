/// <summary>
/// Ways an item can be used; None comes first, as the default value.
/// </summary>
public enum ItemUsingType
{
    None,
    Loot,
    Poot,
    Eat,
    Use,
    Equip,
    PlayPhrase,
    Wear,
    Enchant
}
