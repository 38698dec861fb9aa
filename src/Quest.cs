/// <summary>
/// Events that MissionController.CheckEvent matches against the quest of each sub-mission.
/// </summary>
public enum Quest
{
    CraftFoundation,
    CraftWall,
    CraftRoof,
    FindStar,
    SleepOnBed,
    GetToBoat,
    FindChest,
    CollectWood,
    CollectStone,
    CollectFiber,
    GetMeat
}
