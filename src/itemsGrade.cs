/// <summary>
/// Item grades, with Map first, matching the default text of ItemLoaded.Grade.
/// </summary>
public enum itemsGrade
{
    Map,
    Low,
    Normal,
    Rare
}
