/*
 * Tracks a Cloth (durability plus stats) for every clothing item and which of them is worn in each
 * slot. From the worn set it derives warm and cold resistance, each clamped to 0..1, and a damage
 * resistance shown as a percentage. Awake builds one Cloth per ItemsSetup entry at full
 * durability. Hit wears down a randomly chosen slot and unequips the item when it breaks.
 * WearCloth and RemoveCloth change the worn set and recompute the values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Cloth
{
    public float Durability;
    public ClothesItem Stats;
}

public class ClothController : MonoBehaviour
{
    /// <summary>
    /// weared holds the same Cloth objects as clothes, so durability lost while worn is kept by
    /// item id.
    /// </summary>
    public Dictionary<string, Cloth> clothes;
    public Dictionary<Slot, Cloth> weared;

    public Text armorStats;
    public Text armorStats2;

    public float warmResistance;
    public float coldResistance;

    void UpdateWarmResistance ()
    {
        // Contributions are summed and then clamped, so 0.6 plus 0.7 gives 1.
        warmResistance = 0;
        coldResistance = 0;
        foreach (Cloth c in weared.Values)
        {
            warmResistance += c.Stats.warmResistance;
            coldResistance += c.Stats.coldResistance;
        }
        warmResistance = Mathf.Clamp01(warmResistance);
        coldResistance = Mathf.Clamp01(coldResistance);
    }

    public void UpdateArmor()
    {
        // The total is not clamped, so 0.35 shows as "35%" and the text can go past 100%.
        armorStats.text = Mathf.FloorToInt(GetFullResistance() * 100) + "%";
        armorStats2.text = Mathf.FloorToInt(GetFullResistance() * 100) + "%";
    }

    private void Awake()
    {
        clothes = new Dictionary<string, Cloth>();
        weared = new Dictionary<Slot, Cloth>();
        for (int i = 0; i < ItemsSetup.Instance.clothes.Count; i++)
        {
            Cloth c = new Cloth();
            c.Durability = ItemsSetup.Instance.clothes[i].DurabilityMax;
            c.Stats = ItemsSetup.Instance.clothes[i];
            clothes.Add(ItemsSetup.Instance.clothes[i].itemID, c);
        }
        // Nothing is worn yet, so both resistances start at 0.
        UpdateWarmResistance();
    }

    public void Hit ()
    {
        Slot s;

        // The slot weights are head 10%, lags 25%, hand 15%, steps 10% and body 40%.
        float r = Random.Range(0f, 1f);
        if (r < 0.1f)
        {
            s = Slot.head;
        } else
        {
            if (r < 0.35f)
            {
                s = Slot.lags;
            }
            else
            {
                if (r < 0.5f)
                {
                    s = Slot.hand;
                }
                else
                {
                    if (r < 0.6f)
                    {
                        s = Slot.steps;
                    }
                    else
                    {
                        s = Slot.body;
                    }
                }
            }
        }

        if (weared.ContainsKey(s))
        {
            // Each hit removes 0.05 scaled by the Clothier skill value; with a value of 1, an item
            // goes from 1 to 0 in 20 hits.
            weared[s].Durability -= 0.05f * SkillController.Instance.Get3xValue(Skills.Clothier);
            FloatedText.Instance.PrintText("Hit: " + s.ToString() + " - " + Mathf.RoundToInt((weared[s].Durability * 100)).ToString());
            // A broken item loses its max-stat bonuses, is logged, is unequipped, and gets its
            // durability reset to 1.
            if (weared[s].Durability <= 0)
            {
                Cloth cl = weared[s];
                GameController.Instance.playerData.ChangeMaxStats(-cl.Stats.AddHealth, -cl.Stats.AddEnergy, -cl.Stats.AddWarm, -cl.Stats.WarmCoaf, 0, -cl.Stats.BagSlotAdd);
                LootJournal.Instance.AddText(cl.Stats.itemName + " is broken", ItemsSetup.Instance.GetItemSprite(cl.Stats.itemID), string.Empty);
                RemoveCloth(cl.Stats);
                cl.Durability = 1;
            }
        }
        UpdateArmor();
    }

    public float GetFullResistance ()
    {
        float resistance = 0;
        foreach (Cloth c in weared.Values )
        {
            resistance += c.Stats.damageResistance;
        }

        return resistance;
    }

    public void WearCloth(ClothesItem stats)
    {
        // If the slot is already taken, the worn item stays, but the values are still recomputed.
        if (!weared.ContainsKey(stats.slot))
        {
            weared.Add(stats.slot, clothes[stats.itemID]);
        }
        UpdateWarmResistance();
        UpdateArmor();
    }

    /// <summary>
    /// Clears the item's slot and recomputes warm and cold resistance.
    /// </summary>
    public void RemoveCloth(ClothesItem stats)
    {
        weared.Remove(stats.slot);
        UpdateWarmResistance();
    }

}
