using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A lootable object. Its trigger tells GameController when the player walks in or out.
/// Scene: a Collider (trigger) on the same object.
/// </summary>
public class LootItem : MonoBehaviour
{
    public List<Loot> loot;
    public int money;
    public int xp;
    public bool addSkill;
    public Skills skill;
    public bool skillModified;
    public bool destroyOnEmpty;

    public void TakeItem(int i)
    {
        loot.RemoveAt(i);
        if (loot.Count == 0 && destroyOnEmpty)
        {
            SelfDistruction();
        }
    }

    public void SelfDistruction()
    {
        if (BuildSaverFile.Instance)
        {
            BuildSaverFile.Instance.ClearBuild(gameObject);
        }
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameController.Instance.ProcessLoot(GetComponent<Collider>(), true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameController.Instance.ProcessLoot(GetComponent<Collider>(), false);
        }
    }
}
