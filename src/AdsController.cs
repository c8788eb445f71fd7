/*
 * Keeps one persistent controller with an ordered list of ad services and an index into it. Static
 * methods route request, show and availability calls to the service at that index. Setup needs
 * instance set by Awake, wires each service's callbacks and makes every close request a new ad.
 * Once the index passes the end, no service is current and all calls do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdsController : MonoBehaviour
{
	//cool down
	public static int lastShowAds;
	public static int lastWatchAds;

	//service list
	public List<AdsService> serviceList = new List<AdsService>();
	public int serviceIndex;
	public AdsService _currentService;

	//actions
	public static Action onAdOpen, onAdClosed, onAdClosed_Permanent;
	static Action<bool> bal;

	public static AdsController instance = null;

	#region Init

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

	public static void Setup(Action OnOpen = null, Action OnClosePermanent = null)
	{
		onAdOpen = OnOpen;
		onAdClosed_Permanent = OnClosePermanent;

		foreach(AdsService service in instance.serviceList)
		{
            service.Setup();
			service.onAdsLoaded = OnAdsLoaded;
			service.onAdsClosed =
                (bool shouldReward) => {
                    // onAdClosed fires only for a rewarded close, but onAdClosed_Permanent fires
                    // on every close; Setup does not set onAdClosed.
                    if (shouldReward && onAdClosed != null)
				        onAdClosed ();

                    if (onAdClosed_Permanent != null)
				        onAdClosed_Permanent ();

                    RequestAds();
				};
		}
	}
	#endregion

	#region Service

	public AdsService getCurrentService()
	{
		// An index past the end, such as 2 with two services, means no service is left, and the
		// cached _currentService is cleared.
		if (serviceIndex >= serviceList.Count) {
			_currentService = null;
			return null;
		}

		_currentService = serviceList [serviceIndex];
		return serviceList [serviceIndex];
	}

	public static AdsService currentService
	{
		get{ return instance.getCurrentService (); }
	}

	public static void NextService()
	{
		instance.serviceIndex++;

		if (instance.serviceIndex < instance.serviceList.Count)
			instance.getCurrentService ().RequestAds ();
	}
	#endregion

	public static void RequestAds()
	{
		AdsService currentService = AdsController.currentService;
		if (currentService != null)
		{
			currentService.RequestAds ();
		}
	}

	public static void OnAdsLoaded(bool isSuccess)
	{
	}

	public static void ShowAds()
	{
		AdsService currentService = AdsController.currentService;
		if (currentService != null)
		{
			//invoke on open
			if (onAdOpen != null)
				onAdOpen ();
			
			// onAdOpen has already fired by here, even if this service then has no ad ready to
			// show.
			currentService.ShowAds ();
		}
	}

	public static bool isAvailible()
	{
		AdsService currentService = AdsController.currentService;
		if (currentService != null)
		{
			//check if currentservice is available.
			//if not, go on to next service.
			//if no more service, return false
			if (!currentService.isAvailible ()) {
				// Example: service 0 has no ad, so the index moves to 1 and service 1 starts
				// loading; this call still returns false and a later call checks service 1.
				NextService ();
				return false;
			} else {
				return currentService.isAvailible ();
			}
		} else {
			return false;
		}
	}

	#region Should condition & Event

	public static bool ShouldShowAds(int minuteCoolDown)
	{
		// lastShowAds and the timestamp are taken as seconds: with lastShowAds 1000 and timestamp
		// 1300, the gap is 5 minutes, so a cool-down of 5 passes.
		return (TimeSpan.FromSeconds((int)Common.timestamp - lastShowAds).TotalMinutes >= minuteCoolDown);
	}

	public static bool isWatchAdsValid(int minWatchSecond)
	{
		return (TimeSpan.FromSeconds((int)Common.timestamp - lastWatchAds).TotalSeconds >= minWatchSecond);
	}
	#endregion
	#region Events
	public static void ClearAllListener()
	{
		onAdOpen = null;
		onAdClosed = null;
		onAdClosed_Permanent = null;
	}

	public static void ClearOnCloseListener()
	{
		onAdClosed = null;    
	}
	#endregion
}
