/*
 * Manages one MoPub interstitial on Android. The static constructor creates the manager
 * GameObject, hooks its events and starts the first request. ShowFullScreen either shows a ready
 * ad at once or parks its callback until a load or fail event answers it. After each answer, a new
 * request is started.
 */
using System;
using UnityEngine;

public static class MoPubAd
{
	/// <summary>
	/// Holds at most one waiting caller. While it is set, further ShowFullScreen calls get false
	/// immediately.
	/// </summary>
	private static Action<bool> _callback;
	private static bool _loading;
	private static bool _loaded;

	static MoPubAd()
	{
		GameObject gameObject = new GameObject("MoPubAndroidManager");
		gameObject.AddComponent<MoPubAndroidManager>();

		MoPubAndroidManager.onInterstitialLoadedEvent += () =>
		{
			Debug.Log("MoPub >> InterstitialLoadedEvent");
			_loading = false;
			_loaded = true;
			if (_callback != null)
			{
				MoPubAndroid.showInterstitalAd();
				_loaded = false;
				_callback(true);
				_callback = null;
				_loading = true;
				// Index choice example: max level 5 picks mopubId[0]; level 6 or higher picks
				// mopubId[1].
				MoPubAndroid.requestInterstitalAd(APvDZ_Platform.mopubId[(ApplicationStatistics.GetMaxLevel() < 6) ? 0 : 1]);
			}
		};
		MoPubAndroidManager.onInterstitialFailedEvent += () =>
		{
			Debug.Log("MoPub >> InterstitialFailedEvent");
			_loading = false;
			_loaded = false;
			if (_callback != null)
			{
				_callback(false);
				_callback = null;
				_loading = true;
				MoPubAndroid.requestInterstitalAd(APvDZ_Platform.mopubId[(ApplicationStatistics.GetMaxLevel() < 6) ? 0 : 1]);
			}
		};
		MoPubAndroidManager.onInterstitialShownEvent += () =>
		{
			Debug.Log("MoPub >> InterstitialShownEvent");
		};
		MoPubAndroidManager.onInterstitialClickedEvent += () =>
		{
			Debug.Log("MoPub >> InterstitialClickedEvent");
		};
		MoPubAndroidManager.onInterstitialDismissedEvent += () =>
		{
			Debug.Log("MoPub >> InterstitialDismissedEvent");
		};

		_loading = true;
		MoPubAndroid.requestInterstitalAd(APvDZ_Platform.mopubId[(ApplicationStatistics.GetMaxLevel() < 6) ? 0 : 1]);
	}

	public static void ShowFullScreen(Action<bool> callback)
	{
		// Non-Android platforms always get false.
		if (_callback != null || Application.platform != RuntimePlatform.Android)
		{
			callback(false);
			return;
		}
		_callback = callback;
		if (_loaded)
		{
			MoPubAndroid.showInterstitalAd();
			_loaded = false;
			_callback(true);
			_callback = null;
		}
		// Also runs after showing a ready ad, so the next ad is preloaded.
		if (!_loading)
		{
			_loading = true;
			MoPubAndroid.requestInterstitalAd(APvDZ_Platform.mopubId[(ApplicationStatistics.GetMaxLevel() < 6) ? 0 : 1]);
		}
	}
}
