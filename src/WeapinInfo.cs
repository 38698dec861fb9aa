/// <summary>
/// A serializable weapon stat row: a name with damage, speed and range values.
/// </summary>
[System.Serializable]
public class WeapinInfo
{
    public string weaponName = "";
    public float baseDamage;
    public float healthDamage;
    public float stoneDamage;
    public float woodDamage;
    public float attackSpeed;
    public float attackRange;
}
