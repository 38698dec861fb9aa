/// <summary>
/// A loot table row of the balance book; lootList, minCount, maxCount and probability are lists
/// split by "/".
/// </summary>
[System.Serializable]
public class LootTable
{
    public string tableTag = "";
    public int health;
    public float armorW;
    public float armorS;
    public string lootList = "";
    public string minCount = "";
    public string maxCount = "";
    public string probability = "";
}
