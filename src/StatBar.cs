using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A HUD bar: current/max in text and the share in fill, each when set.
/// </summary>
public class StatBar : MonoBehaviour
{
    public Text text;
    public Image fill;

    public float min;
    public float max = 100f;
    public float current;

    public void SetMax(int value) { SetMax((float)value); }
    public void SetMin(int value) { SetMin((float)value); }
    public void SetCurrent(int value) { SetCurrent((float)value); }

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
        if (text)
        {
            text.text = (int)current + "/" + (int)max;
        }
        if (fill)
        {
            fill.fillAmount = max > min ? (current - min) / (max - min) : 0f;
        }
    }
}
