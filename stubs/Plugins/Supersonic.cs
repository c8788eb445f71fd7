// Stand-in for the Supersonic SDK, an ad service that can't be had here. Rewarded video only: the init answers
// on a later frame (failing when Agent.StandIn says the network fails to load), a video is available unless
// Agent.StandIn says there is none, and a shown video closes after the watched time that AdStandIn holds,
// reporting rewarded, then closed.
using System;

public class SupersonicError { }

public class SupersonicPlacement { }

namespace Supersonic
{
    public static class Agent
    {
        public static readonly AdStandIn StandIn = new AdStandIn();

        public static void start() { }

        public static void onPause() { }

        public static void onResume() { }

        public static void initRewardedVideo(string appKey, string userId)
        {
            AdStandIn.Later(() =>
            {
                if (StandIn.loadFails)
                {
                    SupersonicEvents.Raise(SupersonicEvents.onRewardedVideoInitFailEvent, new SupersonicError());
                    return;
                }
                SupersonicEvents.Raise(SupersonicEvents.onRewardedVideoInitSuccessEvent);
                SupersonicEvents.Raise(SupersonicEvents.onVideoAvailabilityChangedEvent, isRewardedVideoAvailable());
            });
        }

        public static bool isRewardedVideoAvailable()
        {
            return StandIn.hasAd;
        }

        public static void showRewardedVideo()
        {
            AdStandIn.Show(() =>
            {
                SupersonicEvents.Raise(SupersonicEvents.onRewardedVideoAdRewardedEvent, new SupersonicPlacement());
                SupersonicEvents.Raise(SupersonicEvents.onRewardedVideoAdClosedEvent);
            });
        }
    }

    public static class SupersonicEvents
    {
        public static Action onRewardedVideoInitSuccessEvent;
        public static Action<SupersonicError> onRewardedVideoInitFailEvent;
        public static Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
        public static Action onRewardedVideoAdClosedEvent;
        public static Action<bool> onVideoAvailabilityChangedEvent;

        internal static void Raise(Action handler) { if (handler != null) handler(); }

        internal static void Raise<T>(Action<T> handler, T value) { if (handler != null) handler(value); }
    }
}
