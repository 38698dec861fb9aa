/// <summary>
/// Skill kinds, the type of LootItem.skill and SkillItemGroup.skillType.
/// </summary>
public enum Skills
{
    Clothier,
    Health,
    Stamina,
    Starve,
    Cooking,
    Building,
    Squirrel
}
