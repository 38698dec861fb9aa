/*
 * At Start, picks size different entries from loots at random and rolls a fixed count for each. It
 * then gives the result to the sibling BuyResource and asks it to refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BuyResource))]
public class MarketLootGenerator : MonoBehaviour
{
    //Доступный для генерации лут
    public List<Loot> loots;

    //Сколько разных предметов будет внутри генерируемой добычи
    public int size;

    private void Start()
    {
        GenerateNew();
    }

    public void GenerateNew()
    {
        List<Loot> generated = new List<Loot>();

        List<Loot> availableLoot = new List<Loot>(loots);

        #region Генерирует компоненты

        for (int i = 0; i < size; i++)
        {
            // Each picked entry is removed from the working copy, so an entry is never picked
            // twice.
            int index = UnityEngine.Random.Range(0, availableLoot.Count);

            // Fresh copies are made so the rolled counts never change the configured loots.
            Loot newLoot = new Loot();

            newLoot.itemObj = ItemsSetup.Instance.GetStats(availableLoot[index].item);
            newLoot.item = availableLoot[index].item;
            newLoot.minCount = availableLoot[index].minCount;
            newLoot.maxCount = availableLoot[index].maxCount;
            newLoot.chance = availableLoot[index].chance;

            generated.Add(newLoot);
            availableLoot.RemoveAt(index);
        }
        #endregion

        #region Просчитывает количество генерируемых предметов

        foreach (var loot in generated)
        {
            int rolled = loot.minCount; //Что получилосьв результате работы шанса

            // The count starts at minCount, and each extra unit up to maxCount is added with a
            // chance of chance percent; for example min 2, max 5 and chance 50 give 2 plus three
            // 50% rolls, so 2 to 5 items.
            for (int i = loot.minCount + 1; i <= loot.maxCount; i++)
            {
                if(UnityEngine.Random.Range(0, 100) < loot.chance)
                {
                    rolled++;
                }
            }

            // Setting min and max equal and chance to 0 fixes the rolled amount for BuyResource.
            loot.minCount = rolled;
            loot.maxCount = rolled;
            loot.chance = 0;
        }
        #endregion

        GetComponent<BuyResource>().loots = generated;
        GetComponent<BuyResource>().UpdateItem();
    }
}
