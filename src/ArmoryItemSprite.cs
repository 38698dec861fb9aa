using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A worn-clothes slot of the character panel. Scene: image.
/// </summary>
public class ArmoryItemSprite : MonoBehaviour
{
    public Sprite sprite;
    public string Type;
    public Image image;

    public void UpdateSprites()
    {
        image.sprite = sprite;
    }
}
