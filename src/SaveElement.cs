using UnityEngine;

/// <summary>
/// One placed build in campain.xml: prefab id, pose, the live object id it had, the place it sits
/// on and its loot.
/// </summary>
[System.Serializable]
public class SaveElement
{
    public string it;
    public Vector3 position;
    public Quaternion rotation;
    public int go;
    public string parentName;
    public int rootId;
    public LootElement[] lootM;
}
