using UnityEngine;

/// <summary>
/// A loot object that opens the box panel. With generate set, its loot is rolled for its grade at
/// Start.
/// </summary>
public class Chest : LootItem
{
    public int maxCapacitySize;
    public bool generate;
    public itemsGrade grade;

    void Start()
    {
        if (generate)
        {
            loot = GradeGenerator.Instance.GenerateLoot(grade);
            generate = false;
        }
    }
}
