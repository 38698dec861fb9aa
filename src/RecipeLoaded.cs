/// <summary>
/// A recipe row of the balance book; ingridients, counts and needs are lists split by "/".
/// </summary>
[System.Serializable]
public class RecipeLoaded
{
    public string name = "";
    public float craftTime;
    public int lvlNeed;
    public string screen = "";
    public string ingridients = "";
    public string counts = "";
    public string needs = "";
}
