namespace GoogleMobileAds
{
    using GoogleMobileAds.Android;
    using GoogleMobileAds.Common;
    using UnityEngine;

    /// <summary>
    /// This factory class provides ad clients based on platform.
    /// </summary>
    internal class GoogleMobileAdsClientFactory
    {
        /// <summary>
        /// Returns the appropriate BannerClient based on platform.
        /// </summary>
        internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(
            IAdListener listener)
        {
            // Both methods always return Android clients, whatever the platform.
            return new AndroidBannerClient(listener);
        }

        /// <summary>
        /// Returns the appropriate InterstitialClient based on platform.
        /// </summary>
        internal static IGoogleMobileAdsInterstitialClient GetGoogleMobileAdsInterstitialClient(
            IAdListener listener)
        {
            return new AndroidInterstitialClient(listener);
        }
    }
}
