using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One cooldown at a time, in unscaled time so it also runs while paused. Its action runs when it
/// ends; with the flag set, bar shows the progress meanwhile.
/// </summary>
public class CooldownController : MonoBehaviour
{
    public StatBar bar;

    private UnityAction action;
    private float duration;
    private float elapsed;
    private bool running;
    private bool showBar;

    /// <summary>
    /// Does nothing while another cooldown runs.
    /// </summary>
    public void StartCooldown(UnityAction action, float seconds, bool flag = false)
    {
        if (running)
        {
            return;
        }
        this.action = action;
        duration = seconds;
        elapsed = 0f;
        running = true;
        showBar = flag;
        if (showBar)
        {
            bar.gameObject.SetActive(true);
            bar.SetMin(0f);
            bar.SetMax(seconds);
            bar.SetCurrent(0f);
        }
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        elapsed += Time.unscaledDeltaTime;
        if (showBar)
        {
            bar.SetCurrent(Mathf.Min(elapsed, duration));
        }
        if (elapsed >= duration)
        {
            running = false;
            if (showBar)
            {
                bar.gameObject.SetActive(false);
            }
            if (action != null)
            {
                action();
            }
        }
    }
}
