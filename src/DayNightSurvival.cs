using UnityEngine;

/// <summary>
/// Time of day as the sun's angle in degrees; a full turn is a new day.
/// </summary>
public class DayNightSurvival : MonoBehaviour
{
    public float offsetDayInGrad;
    public float stime;
    public int currentDay = 1;
    [Tooltip("seconds in a day")]
    public float dayLength = 600f;
    public Transform sun;

    void Update()
    {
        Turn(360f * Time.deltaTime / dayLength);
        UpdateTime();
    }

    /// <summary>
    /// part is a share of a day, e.g. 0.25 moves the sun by 90 degrees.
    /// </summary>
    public void AddTime(float part)
    {
        Turn(part * 360f);
    }

    void Turn(float degrees)
    {
        stime += degrees;
        while (stime >= 360f)
        {
            stime -= 360f;
            currentDay++;
        }
    }

    public void UpdateTime()
    {
        sun.rotation = Quaternion.Euler(stime, 0f, 0f);
    }
}
