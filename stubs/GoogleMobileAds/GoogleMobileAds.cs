// Stand-in for the Google Mobile Ads Unity plug-in (GoogleMobileAds), an ad service that can't be had here. It is
// compiled with the game, which holds two of the plug-in's files (GoogleMobileAdsClientFactory and
// AdFailedToLoadEventArgs). InterstitialAd gets its client from the game's factory; the Android clients are the
// device's part: an interstitial loads on a later frame (failing when AndroidInterstitialClient.StandIn says
// there is no ad or the load fails), shows once, and closes after the watched time that AdStandIn holds.
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd : IAdListener
    {
        readonly IGoogleMobileAdsInterstitialClient client;

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId)
        {
            client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsInterstitialClient(this);
            client.Create(adUnitId);
        }

        public void LoadAd(AdRequest request) { client.Load(request); }

        public bool IsLoaded() { return client.IsLoaded(); }

        public void Show() { client.Show(); }

        public void Destroy() { client.Destroy(); }

        void IAdListener.OnAdLoaded()
        {
            if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
        }

        void IAdListener.OnAdFailedToLoad(string message)
        {
            if (AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = message });
        }

        void IAdListener.OnAdClosed()
        {
            if (AdClosed != null) AdClosed(this, EventArgs.Empty);
        }
    }
}

namespace GoogleMobileAds.Common
{
    public interface IAdListener
    {
        void OnAdLoaded();
        void OnAdFailedToLoad(string message);
        void OnAdClosed();
    }

    public interface IGoogleMobileAdsBannerClient { }

    public interface IGoogleMobileAdsInterstitialClient
    {
        void Create(string adUnitId);
        void Load(AdRequest request);
        bool IsLoaded();
        void Show();
        void Destroy();
    }
}

namespace GoogleMobileAds.Android
{
    public class AndroidBannerClient : IGoogleMobileAdsBannerClient
    {
        public AndroidBannerClient(IAdListener listener) { }
    }

    public class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient
    {
        public static readonly AdStandIn StandIn = new AdStandIn();

        readonly IAdListener listener;
        bool loaded, destroyed;

        public AndroidInterstitialClient(IAdListener listener)
        {
            this.listener = listener;
        }

        public void Create(string adUnitId) { }

        public void Load(AdRequest request)
        {
            AdStandIn.Later(() =>
            {
                if (destroyed) return;
                loaded = StandIn.hasAd;
                if (loaded) listener.OnAdLoaded();
                else listener.OnAdFailedToLoad(StandIn.noAd ? "No fill" : "Network error");
            });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            AdStandIn.Show(listener.OnAdClosed);
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
