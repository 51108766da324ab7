// Stand-in for the MoPub Android ad plug-in (an ad service, not rebuilt): a request is answered at
// once, loaded while the internet is reachable and failed when not; the units asked for and the ads
// shown are kept.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoPubAndroidManager : MonoBehaviour
{
	public static Action onInterstitialLoadedEvent;
	public static Action onInterstitialFailedEvent;
	public static Action onInterstitialShownEvent;
	public static Action onInterstitialClickedEvent;
	public static Action onInterstitialDismissedEvent;
}

public static class MoPubAndroid
{
	public static readonly List<string> requestedUnits = new List<string>();
	public static readonly List<string> shownAds = new List<string>();
	static string _loadedUnit;

	public static void requestInterstitalAd(string adUnitId)
	{
		requestedUnits.Add(adUnitId);
		_loadedUnit = null;
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			if (MoPubAndroidManager.onInterstitialFailedEvent != null)
				MoPubAndroidManager.onInterstitialFailedEvent();
			return;
		}
		_loadedUnit = adUnitId;
		if (MoPubAndroidManager.onInterstitialLoadedEvent != null)
			MoPubAndroidManager.onInterstitialLoadedEvent();
	}

	public static void showInterstitalAd()
	{
		if (_loadedUnit == null)
			return;
		shownAds.Add(_loadedUnit);
		_loadedUnit = null;
		if (MoPubAndroidManager.onInterstitialShownEvent != null)
			MoPubAndroidManager.onInterstitialShownEvent();
	}
}
