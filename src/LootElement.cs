/// <summary>
/// A serializable item type with its count, the form SaveElement keeps in lootM.
/// </summary>
[System.Serializable]
public class LootElement
{
    public string type;
    public int count;
}
