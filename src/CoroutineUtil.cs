using System.Collections;
using UnityEngine;

public static class CoroutineUtil
{
    /// <summary>
    /// Waits in real time, so it also ends while timeScale is 0.
    /// </summary>
    public static IEnumerator WaitForRealSeconds(float time)
    {
        float end = Time.realtimeSinceStartup + time;
        while (Time.realtimeSinceStartup < end)
        {
            yield return null;
        }
    }
}
