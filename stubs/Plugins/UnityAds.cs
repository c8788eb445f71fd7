// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that can't be had here. Every placement
// is ready unless Advertisement.StandIn says the network has no ad or fails to load; a shown ad closes after
// the watched time that AdStandIn holds and reports Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static readonly AdStandIn StandIn = new AdStandIn();

        public static bool IsReady(string placementId)
        {
            return StandIn.hasAd;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Action<ShowResult> callback = showOptions.resultCallback ?? (result => { });
            if (IsReady(placementId)) AdStandIn.Show(() => callback(ShowResult.Finished));
            else AdStandIn.Later(() => callback(ShowResult.Failed));
        }
    }
}
