using UnityEngine;

#if UNITY_ANDROID || UNITY_IPHONE
using Supersonic;
#endif

public class SupersonicService : AdsService
{
	public static bool shouldReward = false;

	public static bool isVideoAvailable = false;

	public static SupersonicService instance = null;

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
		#if UNITY_ANDROID || UNITY_IPHONE
		// Supersonic
		Agent.start();
		// get the unique device id
		string uniqueUserId = SystemInfo.deviceUniqueIdentifier;

		// init rewarded video
		Agent.initRewardedVideo(currentAppID, uniqueUserId);

		//subscribe to rewarded video events
		SupersonicEvents.onRewardedVideoAdRewardedEvent += OnAdsRewarded;
		SupersonicEvents.onRewardedVideoAdClosedEvent += OnAdsClosed;
		SupersonicEvents.onRewardedVideoInitSuccessEvent += OnAdsLoadSuccess;
		SupersonicEvents.onRewardedVideoInitFailEvent += OnAdsLoadFail;
		SupersonicEvents.onVideoAvailabilityChangedEvent += OnVideoAvailabilityChanged;
		#endif
	}

	public void OnDestroy()
	{
		#if UNITY_ANDROID || UNITY_IPHONE
		//Events
		SupersonicEvents.onRewardedVideoAdRewardedEvent -= OnAdsRewarded;
		SupersonicEvents.onRewardedVideoAdClosedEvent -= OnAdsClosed;
		SupersonicEvents.onRewardedVideoInitSuccessEvent -= OnAdsLoadSuccess;
		SupersonicEvents.onRewardedVideoInitFailEvent -= OnAdsLoadFail;
		SupersonicEvents.onVideoAvailabilityChangedEvent -= OnVideoAvailabilityChanged;
		#endif
	}

	public override void RequestAds()
	{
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

	void OnVideoAvailabilityChanged(bool available)
	{
		isVideoAvailable = available;
	}

	#region rewarded video events

	void OnAdsRewarded(SupersonicPlacement placement)
	{
		shouldReward = true;
	}

	void OnAdsClosed()
	{
		CloseAds (shouldReward);
		shouldReward = false;
	}
	#endregion

	public override void ShowAds()
	{
		if (isAvailible ()) {
			shouldReward = false;

			#if UNITY_ANDROID || UNITY_IPHONE
			Agent.showRewardedVideo();
			#endif
		}
	}

	public override bool isAvailible()
	{
		#if UNITY_ANDROID || UNITY_IPHONE
		return (Agent.isRewardedVideoAvailable ());
		#else
		return false;
		#endif
	}

	public void OnApplicationPause(bool isPaused)
	{
		#if UNITY_ANDROID || UNITY_IPHONE
		if (isPaused)
			Agent.onPause();
		else
			Agent.onResume();
		#endif
	}


}
