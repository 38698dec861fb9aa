/*
 * A serializable pairing of one Skills value with a list of items.
 */
using System.Collections.Generic;

[System.Serializable]
public class SkillItemGroup
{
    public Skills skillType;
    public List<GeneralItem> items;
}
