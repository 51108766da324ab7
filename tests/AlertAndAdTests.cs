/*
 * Checks the alert wrapper over the Etcetera alert and the full-screen ad wrapper over MoPub. The
 * simulated plug-ins answer synchronously, so each callback has already run by the next assert.
 * MoPubAndroid's lists are static and are not cleared between tests, so counts are taken before a
 * call and compared after it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AlertAndAdTests : GameTest
{
	/// <summary>
	/// -1 means no answer yet. xUnit makes a new instance for each test, so every test starts from
	/// -1.
	/// </summary>
	int _answer = -1;

	[Fact]
	public void AlertReportsTheIndexOfTheTappedButton()
	{
		Assert.Equal(SHOW_ERROR.OK, AMAlerts.Show("Rate", "Like it?", new[] { "Later", "Rate" }, index => _answer = index));
		// The buttons come out reversed: the last label given becomes the positive button and the
		// first becomes the negative one.
		Assert.Equal(new[] { "Rate", "Like it?", "Rate", "Later" }, EtceteraAndroid.shownAlert);

		EtceteraAndroidManager.Tap("Rate");
		// Tapping "Rate" reports 1, its index in the buttons array.
		Assert.Equal(1, _answer);
	}

	[Fact]
	public void AlertTakesOneAtATimeAndACancelReportsZero()
	{
		Assert.Equal(SHOW_ERROR.NO_CALLBACK, AMAlerts.Show("t", "m", new[] { "A", "B" }, null));
		AMAlerts.Show("t", "m", new[] { "A", "B" }, index => _answer = index);
		// While the first alert still waits for its answer, a second Show is refused.
		Assert.Equal(SHOW_ERROR.PREVIOUS_PROCESSING, AMAlerts.Show("t", "m", new[] { "A", "B" }, index => { }));

		EtceteraAndroidManager.Cancel();
		// A cancel reports 0, the same index as the first button.
		Assert.Equal(0, _answer);
		Assert.Equal(SHOW_ERROR.OK, AMAlerts.Show("t", "m", new[] { "A", "B" }, index => _answer = index));
		EtceteraAndroidManager.Tap("B");
		Assert.Equal(1, _answer);
	}

	[Fact]
	public void InterstitialIsShown()
	{
		int shown = MoPubAndroid.shownAds.Count;
		bool? result = null;
		MoPubAd.ShowFullScreen(r => result = r);

		Assert.True(result);
		Assert.Equal(shown + 1, MoPubAndroid.shownAds.Count);
	}

	[Fact]
	public void InterstitialWaitsForTheLoadTakesOneCallerAndPicksTheUnitByLevel()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		MoPubAd.ShowFullScreen(r => { });
		bool? offline = null, online = null, second = null;
		// Offline every load fails, so this call is answered false.
		MoPubAd.ShowFullScreen(r => offline = r);
		Assert.False(offline);

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		int requests = MoPubAndroid.requestedUnits.Count;
		// The nested call, made while the outer one is being answered, is refused with false. Even
		// so, two unit requests are recorded.
		MoPubAd.ShowFullScreen(r => { online = r; MoPubAd.ShowFullScreen(s => second = s); });
		Assert.True(online);
		Assert.False(second);
		Assert.Equal(requests + 2, MoPubAndroid.requestedUnits.Count);

		ApplicationStatistics.StartLevel();
		ApplicationStatistics.WinLevel(5, false, 0, 0, 0, 0);
		MoPubAd.ShowFullScreen(r => { });
		// After a win of level index 5 the first unit is used; after a win of index 6, the second.
		Assert.Equal("YOUR_MOPUB_AD_UNIT_ID_1", MoPubAndroid.requestedUnits.Last());
		ApplicationStatistics.WinLevel(6, false, 0, 0, 0, 0);
		MoPubAd.ShowFullScreen(r => { });
		Assert.Equal("YOUR_MOPUB_AD_UNIT_ID_2", MoPubAndroid.requestedUnits.Last());
	}
}
