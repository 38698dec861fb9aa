using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's maximum stats in the inventory window, filled when it is shown. Scene: text.
/// </summary>
public class InventoryStats : MonoBehaviour
{
    public Text text;

    private void OnEnable()
    {
        UpdateStats();
    }

    public void UpdateStats()
    {
        PlayerData pd = GameController.Instance.playerData;
        ClothController cc = GameController.Instance.clothController;
        text.text = "Health " + pd.healthMax + "\nEnergy " + pd.energyMax + "\nFood " + pd.fulnessMax + "\nWarm " + pd.warm2Max
            + "\nArmor " + Mathf.FloorToInt(cc.GetFullResistance() * 100) + "%\nSlots " + InventoryBackpack.Instance.maxSize;
    }
}
