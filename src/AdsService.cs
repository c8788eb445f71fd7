/*
 * Base for ad providers: its virtual members do nothing or report no ad, and CloseAds forwards to
 * the onAdsClosed callback that AdsController.Setup assigns.
 */
using System;
using UnityEngine;

public class AdsService : MonoBehaviour
{
	//informations
	public string unitAdID_android, unitAdID_ios;

	public Action<bool> onAdsLoaded;
	public Action<bool> onAdsClosed;

	#region handlers
	public virtual void Setup()
	{
	}

	public virtual void RequestAds()
	{
	}

	public virtual void ShowAds()
	{
	}
		
	public virtual void CloseAds(bool shouldReward)
	{
        Debug.Log("onAdsClosed: " + (onAdsClosed != null));
        if (onAdsClosed != null)
			onAdsClosed (shouldReward);
	}

	public virtual bool isAvailible()
	{
		return false;
	}
	#endregion
}
