// Stand-in for the device's side of the ad networks (Google Mobile Ads, Unity Ads, Supersonic), which can't be
// had here; not part of any network's API. Each network's stand-in keeps one AdStandIn as its StandIn: it has
// an ad ready unless noAd or loadFails is set, answers a load on a later frame, and "shows" an ad by closing it
// after watchSeconds of real time, while the ad covers the game and no frame runs.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class AdStandIn
{
    /// <summary>How long the user watches an ad before closing it, in seconds, on every network.</summary>
    public static float watchSeconds = 5f;

    /// <summary>The network has no ad to give.</summary>
    public bool noAd;
    /// <summary>Loading fails, as with no connection.</summary>
    public bool loadFails;

    public bool hasAd { get { return !noAd && !loadFails; } }

    /// <summary>Runs the action on a later frame, as the device answers.</summary>
    public static void Later(Action action)
    {
        Device.Get().due.Add(action);
    }

    /// <summary>On a later frame the user watches the ad for watchSeconds, then it closes.</summary>
    public static void Show(Action onClosed)
    {
        Later(() =>
        {
            Thread.Sleep(TimeSpan.FromSeconds(watchSeconds));
            onClosed();
        });
    }

    class Device : MonoBehaviour
    {
        static Device instance;
        internal readonly List<Action> due = new List<Action>();

        internal static Device Get()
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("AdStandIn");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<Device>();
            }
            return instance;
        }

        void Update()
        {
            List<Action> now = new List<Action>(due);
            due.Clear();
            now.ForEach(action => action());
        }
    }
}
