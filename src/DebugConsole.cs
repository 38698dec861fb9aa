/*
 * Each button method raises one static event, passing AddMoney's amount along; with no subscriber
 * the call does nothing.
 */
using System;
using UnityEngine;

/// <summary>
/// The debug console's buttons; GameController listens to its events.
/// </summary>
public class DebugConsole : MonoBehaviour
{
    /// <summary>
    /// Static, so listeners subscribe without a reference to a console instance.
    /// </summary>
    public static event Action<int> OnAddMoney;
    public static event Action OnWinLevel;
    public static event Action OnClearPrefs;

    public void AddMoney(int money)
    {
        if (OnAddMoney != null)
        {
            OnAddMoney(money);
        }
    }

    public void WinLevel()
    {
        if (OnWinLevel != null)
        {
            OnWinLevel();
        }
    }

    public void ClearPrefs()
    {
        if (OnClearPrefs != null)
        {
            OnClearPrefs();
        }
    }
}
