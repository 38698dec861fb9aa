// Stand-in for the maker's ad SDK (not rebuilt): no ad network here, so nothing is shown and the
// ads never load. AdsManager and AdsLoader are in the global namespace, where MenuManager finds them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdvertisingPack
{
    public static class Advertising
    {
        public static class Interstitial
        {
            public static event Action OnFinished;

            internal static void Finish()
            {
                OnFinished?.Invoke();
            }
        }
    }

    public static class AdsConfig
    {
        public static bool Ads = true;
    }

    public static class RewardedAdManager
    {
        /// <summary>Stand-in's own: the values both getters answer, by key; the start fills it.</summary>
        public static Dictionary<string, float> Table = new Dictionary<string, float>();

        public static float GetDelay(string key, bool flag)
        {
            return Table.TryGetValue(key, out float v) ? v : 0f;
        }

        public static float GetDelayBetweenLastAd(string key, bool flag)
        {
            return Table.TryGetValue(key, out float v) ? v : 0f;
        }
    }
}

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void Show(string placement)
    {
        if (!Host.Quiet)
            Console.WriteLine("[ads] show " + placement);
        AdvertisingPack.Advertising.Interstitial.Finish();
    }
}

/// <summary>The load ends, not loaded, on the frame after a listener is added, whenever it is added.</summary>
public static class AdsLoader
{
    static readonly List<Action<bool>> listeners = new List<Action<bool>>();

    public static void AddOnLoadListener(Action<bool> listener)
    {
        listeners.Add(listener);
        Host.Later(() =>
        {
            if (listeners.Contains(listener))
                listener(false);
        });
    }

    public static void RemoveOnLoadListener(Action<bool> listener)
    {
        listeners.Remove(listener);
    }
}
