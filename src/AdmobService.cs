/*
 * Wraps a Google Mobile Ads interstitial as an AdsService. RequestAds creates and loads one
 * interstitial, hooks its events and sends load results to onAdsLoaded; ShowAds shows it only once
 * it has loaded. A close event destroys the interstitial and sets a static flag, and the next
 * Update turns that flag into CloseAds(true), so the close callback runs from Update.
 */
using System;
using UnityEngine;

using GoogleMobileAds.Api;

public class AdmobService : AdsService
{
	//ads
	public static bool triggerOnAdClosed;
	public static InterstitialAd currentInterstitial = null;

	public static AdmobService instance = null;

	static string currentInterstitialID { get { return instance.unitAdID_android; } }

	public void Awake()
	{
		//Check if instance already exists
		if (instance != null)
		{
			//destroy the previous instance's game object.
			Destroy(instance.gameObject);
		}

		//Set Instance to This
		instance = this;

		//Dont destroy object on scene load
		DontDestroyOnLoad (gameObject);
	}

	public void Update()
	{
		//temporarily fix android instant close after started showing.
		if (triggerOnAdClosed) {
			// Closing always passes true, so every interstitial close counts as rewarded.
			CloseAds (true);
			triggerOnAdClosed = false;
		}
	}

	public override void RequestAds()
	{
		currentInterstitial = new InterstitialAd(currentInterstitialID);

		AdRequest request = new AdRequest.Builder().Build();
		currentInterstitial.LoadAd(request);

		currentInterstitial.AdClosed += OnInterstitialClosed;
		currentInterstitial.AdLoaded += OnInterstitialLoadSuccess;
		currentInterstitial.AdFailedToLoad += OnInterstitialLoadFail;
	}

	void OnInterstitialLoadSuccess(object sender, System.EventArgs e)
	{
		onAdsLoaded (true);
	}

	void OnInterstitialLoadFail(object sender, System.EventArgs e)
	{
		onAdsLoaded (false);
	}

	void OnInterstitialClosed(object sender, System.EventArgs e)
	{
		if (currentInterstitial != null)
		{
			currentInterstitial.Destroy();
			triggerOnAdClosed = true;
		}
	}

	public override void ShowAds()
	{
		if (isAvailible ()) {
			currentInterstitial.Show ();
		}
	}

	public override bool isAvailible()
	{
		// False before the first RequestAds, because the interstitial is still null.
		return (currentInterstitial != null && currentInterstitial.IsLoaded ());
	}
}
