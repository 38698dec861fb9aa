using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short HUD message. Scene: on an active HUD object; text.
/// </summary>
public class FloatedText : MonoBehaviour
{
    private static FloatedText _instance;

    public static FloatedText Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<FloatedText>();
            }
            return _instance;
        }
    }

    public Text text;

    public void PrintText(string message)
    {
        text.text = message;
    }
}
