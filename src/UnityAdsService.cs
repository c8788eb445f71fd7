/*
 * Unity Ads rewarded-video provider. An ad counts as available when the "rewardedVideo" placement
 * is ready, RequestAds reports that readiness straight away through onAdsLoaded, and each show
 * result is mapped to a rewarded or unrewarded CloseAds.
 */
using UnityEngine.Advertisements;
using UnityEngine;

public class UnityAdsService : AdsService
{
	public static UnityAdsService instance;
	static string currentAppID { get { return instance.unitAdID_android; } }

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

	public void Start()
	{
	}

	public override void RequestAds()
	{
		// No load is started here; this only reports whether the placement is ready right now.
		if (isAvailible ())
			OnAdsLoadSuccess ();
		else
			OnAdsLoadFail (null);
	}


	void OnAdsLoadSuccess()
	{
		if (onAdsLoaded != null)
			onAdsLoaded(true);
	}

	void OnAdsLoadFail(SupersonicError error)
	{
		if (onAdsLoaded != null)
			onAdsLoaded (false);
	}

	public override void ShowAds()
	{
		if (isAvailible ()) {
			ShowOptions options = new ShowOptions ();
			options.resultCallback = HandleShowResult;

			Advertisement.Show ("rewardedVideo", options);
		}
	}

	void HandleShowResult(ShowResult result)
	{
		switch (result) {
		// Only Finished gives a reward; Skipped and Failed both close without one.
		case ShowResult.Finished:
			CloseAds (true);
			break;
		case ShowResult.Skipped:
			CloseAds (false);
			break;
		case ShowResult.Failed:
			CloseAds (false);
			break;
		}
	}
		
	public override bool isAvailible()
	{
		return Advertisement.IsReady ("rewardedVideo");
	}


}
