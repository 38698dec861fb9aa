/*
 * Keeps a list of SaveElement records for placed builds (item id, pose, parent placement and loot)
 * and a map from instance ID to the live GameObject. AddBuild records each new object.
 * SaveAllBuilds refreshes every record from its live object through ReSave and then writes the
 * array into SaveManager's save data. On Start, LoadAllBuilds reads the array back and
 * instantiates the prefabs. It then re-parents each one onto its named CreatorMeshPlace under its
 * root, restores chest loot and rekeys the records to the new instance IDs.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildSaverFile : MonoBehaviour
{
    static private BuildSaverFile _instance;

    /// <summary>
    /// Found in the scene with FindObjectOfType on first access, then cached.
    /// </summary>
    public static BuildSaverFile Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<BuildSaverFile>();
            }
            return _instance;
        }
    }


    /// <summary>
    /// The records that get persisted; each record's go is a key into instanceObject.
    /// </summary>
    public List<SaveElement> builds;


    /// <summary>
    /// Maps an instance ID to its live object, so that ReSave and LoadAllBuilds can reach the
    /// object behind a record.
    /// </summary>
    public Dictionary<int, GameObject> instanceObject;

    public void AddBuild(string it, Transform tr)
    {
        // A null or empty map is replaced, but a non-empty one is kept, so earlier entries stay
        // reachable.
        if (instanceObject == null || instanceObject.Count < 1)
            instanceObject = new Dictionary<int, GameObject>();

        SaveElement element = new SaveElement();
        element.it = it;
        element.position = tr.position;
        element.rotation = tr.rotation;
        element.go = tr.gameObject.GetInstanceID();
        // Dictionary.Add throws if the same object is recorded twice, because its instance ID
        // would be a duplicate key.
        instanceObject.Add(element.go, tr.gameObject);

        // Only parented objects get parentName and rootId; for the others rootId stays 0, and
        // LoadAllBuilds re-parents only when rootId is a key in its map.
        if (tr.parent != null) {
            element.parentName = tr.parent.name;
            element.rootId = FindRootObject(tr);
        }

        // A Chest is tried when no LootItem is found, and each loot entry stores its item and
        // maxCount.
        LootItem lootItem = tr.GetComponent<LootItem>();
        if (lootItem == null)
            lootItem = tr.GetComponent<Chest>();
        if (lootItem != null)
        {
            element.lootM = new LootElement[lootItem.loot.Count];
            for (int i = 0; i < lootItem.loot.Count; i++)
            {
                element.lootM[i] = new LootElement();
                element.lootM[i].type = lootItem.loot[i].item;
                element.lootM[i].count = lootItem.loot[i].maxCount;
            }
        }

        builds.Add(element);

        // These item ids report quest progress to the mission controller.
        if (it == "floorfloor9")
            GameController.Instance.missionController.CheckEvent(Quest.CraftFoundation);
        if (it == "wallwall17")
            GameController.Instance.missionController.CheckEvent(Quest.CraftWall);
        if (it == "roofroof12")
            GameController.Instance.missionController.CheckEvent(Quest.CraftRoof);
    }

    /// <summary>
    /// Walks up the ancestors and returns the instance ID of the nearest one with a
    /// ReferenceOnMeshFilter, or 0 if there is none. For example, for a piece under a place under
    /// such a root, the result is the root's ID.
    /// </summary>
    int FindRootObject (Transform tr)
    {
        while (tr != null && tr.parent != null)
        {
            if (tr.parent.GetComponent<ReferenceOnMeshFilter>())
            {
                return tr.parent.GetComponent<ReferenceOnMeshFilter>().gameObject.GetInstanceID();
            }
            tr = tr.parent;
        }
        return 0;
    }

    /// <summary>
    /// Drops the records whose go equals the target's instance ID.
    /// </summary>
    public void ClearBuild(GameObject target)
    {
        for (int i = 0; i < builds.Count; i++)
        {
            if (builds[i].go == target.GetInstanceID())
            {
                builds.Remove(builds[i]);
            }
        }
    }

    /// <summary>
    /// Empties the list and nulls the saved array, then writes the save at once.
    /// </summary>
    public void ClearAllBuilds()
    {
        builds = new List<SaveElement>();
        SaveManager.Instance.saveData.campainSaver = null;
        SaveManager.Instance.SaveData();
    }

    public void SaveAllBuilds ()
    {
        // Runs first so that the saved poses and loot match the current live objects.
        ReSave();
        SaveManager.Instance.saveData.campainSaver = builds.ToArray();
        SaveManager.Instance.SaveData();
    }

    /// <summary>
    /// Overwrites each record's pose and loot from its live object, so every record's go must be a
    /// key in instanceObject.
    /// </summary>
    public void ReSave()
    {
        for (int i = 0; i < builds.Count; i++)
        {
            builds[i].position = instanceObject[builds[i].go].transform.position;
            builds[i].rotation = instanceObject[builds[i].go].transform.rotation;

            LootItem lootItem = instanceObject[builds[i].go].GetComponent<LootItem>();
            if (lootItem == null)
                lootItem = instanceObject[builds[i].go].GetComponent<Chest>();
            if (lootItem != null)
            {
                builds[i].lootM = new LootElement[lootItem.loot.Count];
                for (int k = 0; k < lootItem.loot.Count; k++)
                {
                    builds[i].lootM[k] = new LootElement();
                    builds[i].lootM[k].type = lootItem.loot[k].item;
                    builds[i].lootM[k].count = lootItem.loot[k].maxCount;
                }
            }
        }
    }

    public void LoadAllBuilds()
    {
        SaveManager.Instance.LoadData();
        builds.Clear();
        if (SaveManager.Instance.saveData.campainSaver != null)
            builds.AddRange(SaveManager.Instance.saveData.campainSaver);
        instanceObject = new Dictionary<int, GameObject>();
        for (int i = 0; i < builds.Count; i++)
        {
            // The prefab is chosen by the saved item id and placed at the saved pose.
            GameObject build = Instantiate(ItemsSetup.Instance.GetPrefab(builds[i].it), builds[i].position, builds[i].rotation);
            // While loading, the dictionary is keyed by the saved ID, so later records still find
            // their root through the stored rootId. A root must come earlier in builds than the
            // objects parented to it.
            instanceObject.Add(builds[i].go, build);
            // The root is only found if its record was restored earlier. The object is then
            // parented to the named place under it, moved to that place's origin, and that place
            // is marked occupied.
            if (instanceObject.ContainsKey(builds[i].rootId))
            {
                Transform place = FindChild(instanceObject[builds[i].rootId].transform, builds[i].parentName);
                build.transform.SetParent(place);
                build.transform.localPosition = Vector3.zero;
                build.transform.GetComponentInParent<CreatorMeshPlace>().isEmpty = false;
            }

            // Chest loot is rebuilt from the save, and generation is turned off. minCount equals
            // maxCount, so a saved count of 3 restores exactly 3.
            if (build.GetComponent<Chest>())
            {
                Chest chest = build.GetComponent<Chest>();
                chest.loot = new List<Loot>();
                chest.generate = false;
                for (int j = 0; j < builds[i].lootM.Length; j++)
                {
                    chest.loot.Add(new Loot());
                    chest.loot[j].itemObj = ItemsSetup.Instance.GetStats(builds[i].lootM[j].type);
                    chest.loot[j].maxCount = builds[i].lootM[j].count;
                    chest.loot[j].minCount = chest.loot[j].maxCount;
                }
            }
            
        }
        // Then every record takes its restored object's own ID, the key that AddBuild and ClearBuild use.
        Dictionary<int, GameObject> bySavedId = instanceObject;
        instanceObject = new Dictionary<int, GameObject>();
        foreach (SaveElement element in builds)
        {
            // rootId is translated through the saved-ID map. An id that is not a key, such as 0,
            // is kept as it is.
            if (bySavedId.ContainsKey(element.rootId))
                element.rootId = bySavedId[element.rootId].GetInstanceID();
            GameObject restored = bySavedId[element.go];
            element.go = restored.GetInstanceID();
            instanceObject.Add(element.go, restored);
        }
    }

    /// <summary>
    /// Returns the first CreatorMeshPlace in tr or its children whose object name matches, or null.
    /// </summary>
    Transform FindChild (Transform tr, string name)
    {
        CreatorMeshPlace[] places = tr.GetComponentsInChildren<CreatorMeshPlace>();
        for (int i = 0; i < places.Length; i++)
        {
            if (name == places[i].gameObject.name)
            {
                return places[i].transform;
            }
        }
        return null;
    }



    private void Start()
    {
        LoadAllBuilds();
    }

    private void Update()
    {
        
    }
}
