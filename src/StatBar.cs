/*
 * Stores a bar's min, max and current values, and each setter calls Show. Values are cast to int,
 * so current 42.7 with max 100 shows as 42/100.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A HUD bar: current/max in text, when set.
/// </summary>
public class StatBar : MonoBehaviour
{
    public Text text;

    public float min;
    public float max = 100f;
    public float current;

    public void SetMax(float value)
    {
        max = value;
        Show();
    }

    public void SetMin(float value)
    {
        min = value;
        Show();
    }

    public void SetCurrent(float value)
    {
        current = value;
        Show();
    }

    private void Show()
    {
        // With no text assigned, the values still change but nothing is written.
        if (text)
        {
            text.text = (int)current + "/" + (int)max;
        }
    }
}
