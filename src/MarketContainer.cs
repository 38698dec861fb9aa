/*
 * On each enable, finds every active BuyResource in the scene and tells each one to refresh.
 */
using UnityEngine;

public class MarketContainer : MonoBehaviour
{
    public BuyResource[] items;

    private void OnEnable()
    {
        UpdateItems();
    }

    public void UpdateItems()
    {
        items = FindObjectsOfType<BuyResource>();

        foreach (var item in items)
        {
            item.UpdateItem();
        }
    }
}
