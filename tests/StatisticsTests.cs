/*
 * Checks the Flurry events and SQLite counts kept by ApplicationStatistics, the platform values,
 * ToStringMy, and the stylus wrapper over AndroidJNI. GameTest deletes and reloads the statistics
 * file before each test and clears FlurryBinding.events, so every event read here comes from the
 * test itself. Levels are passed zero-based and appear one-based in events; the traces below show
 * each case.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StatisticsTests : GameTest
{
	[Fact]
	public void PlatformGivesTheAndroidValues()
	{
		Assert.Equal("http://app.example/achiv/", APvDZ_Platform.social_link[2]);
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.game", APvDZ_Platform.review_link);
		Assert.Equal("zhiab", APvDZ_Platform.prefix);
		Assert.Equal("YOUR_FLURRY_API_KEY", APvDZ_Platform.flurry_key);
		Assert.Equal(new[] { "YOUR_MOPUB_AD_UNIT_ID_1", "YOUR_MOPUB_AD_UNIT_ID_2" }, APvDZ_Platform.mopubId);
		Assert.Equal("YOUR_TAPJOY_APP_SECRET", APvDZ_Platform.tapjoyAppSecret);
		Assert.Equal(7, APvDZ_Platform.review_level_numbers[0]);
		Assert.True(APvDZ_Platform.isShopCoins);

		// The platform is static, so the finally block sets it back for the tests that follow.
		APvDZ_Platform.current = PLATFORM.iOS;
		try
		{
			Assert.Null(APvDZ_Platform.social_link);
			Assert.Equal("", APvDZ_Platform.prefix);
			Assert.Null(APvDZ_Platform.mopubId);
			Assert.Equal("", APvDZ_Platform.tapjoyAppSecret);
		}
		finally
		{
			APvDZ_Platform.current = PLATFORM.AndroidPlayMarket;
		}
	}

	[Fact]
	public void ToStringMyPadsTheMagnitudeAndKeepsTheSign()
	{
		// The padding applies to the magnitude and the sign goes in front, so -7 gives "-007". A
		// number wider than the format is not cut.
		Assert.Equal("007", 7.ToStringMy("000"));
		Assert.Equal("-007", (-7).ToStringMy("000"));
		Assert.Equal("1234", 1234.ToStringMy("00"));
	}

	[Fact]
	public void LevelCountsAreKeptPerLevelSentOneBasedAndSurviveARestart()
	{
		ApplicationStatistics.StartLevel();
		ApplicationStatistics.UseSpec(2, 4);
		ApplicationStatistics.WinLevel(4, false, 3, 1, 2, 3);
		ApplicationStatistics.LoseLevel(4, false, 0);
		ApplicationStatistics.LoseLevel(4, false, 0);
		ApplicationStatistics.LoseLevel(1, false, 0);

		// Level index 4 is sent as "5".
		Assert.Equal("5", LastEvent("Bonus_use_First_Aid")["lvl"]);
		// Level_win carries the level and its win count.
		Assert.Equal(new[] { "5", "1" }, LastEvent("Level_win").Values);
		// The list of bonuses used ends each name with a space, as in "First_Aid ".
		Assert.Equal("First_Aid ", LastEvent("Bag_lost")["use"]);
		Assert.Equal("1", LastEvent("Bag_lost")["First_Aid"]);
		Assert.Equal("0", LastEvent("Bag_lost")["Airstrike"]);
		Assert.Equal("2", LastEvent("Level_lose")["lvl"]);
		// Losing the same level twice sends no Game_Repeate.
		Assert.Equal(0, EventCount("Game_Repeate"));

		// A new launch reads the same counts back from the database file.
		Application.Quit();
		ApplicationStatistics.Init();
		Assert.Equal(1, ApplicationStatistics.GetWinCount(4));
		Assert.Equal(2, ApplicationStatistics.GetLoseCount(4));
		Assert.Equal(1, ApplicationStatistics.GetLoseCount(1));
		Assert.Equal(0, ApplicationStatistics.GetWinCount(1));
		// The highest level is kept zero-based.
		Assert.Equal(4, ApplicationStatistics.GetMaxLevel());
	}

	[Fact]
	public void AnEmptyTableGivesZeroAndABadStatementThrows()
	{
		// On an empty table the highest level and the counts are 0, not null.
		Assert.Equal(0, ApplicationStatistics.GetMaxLevel());
		Assert.Equal(0, ApplicationStatistics.GetWinCount(3));
		// The library's error comes out as the game's own SqliteException.
		Assert.Throws<SqliteException>(() => new SqliteDatabase("ApplicationStatistics.db").ExecuteQuery("SELECT Level FROM NOWHERE"));
	}

	[Fact]
	public void CountedEventKeepsItsRowAndSendsItsCounts()
	{
		ApplicationStatistics.StartLevel();
		ApplicationStatistics.WinLevel(6, false, 0, 0, 0, 0);
		ApplicationStatistics.OpenOfferWall();
		ApplicationStatistics.OpenOfferWall();
		ApplicationStatistics.RestartLevel("pause", 2);

		var offerWall = LastEvent("OpenOfferWall");
		// Both counts are 2 within one session. lvl "7" is the highest level reached: index 6 plus
		// one.
		Assert.Equal("2", offerWall["count"]);
		Assert.Equal("2", offerWall["countPerSession"]);
		Assert.Equal("7", offerWall["lvl"]);
		Assert.Equal("ReachableViaLocalAreaNetwork", offerWall["internet"]);
		// RestartLevel's 2 is sent as "3".
		Assert.Equal("3", LastEvent("Restart_level")["lvl"]);
		Assert.Equal("1", LastEvent("Restart_level")["count"]);
	}

	[Fact]
	public void FirstBuyFiresOnceAndOnlyAfterACoinPurchase()
	{
		ApplicationStatistics.BoughtUpgrade("armor");
		// An upgrade bought before any coin pack sends nothing.
		Assert.Equal(0, EventCount("First_buy_after_purchase"));

		ApplicationStatistics.BoughtCoins("pack1", "shop");
		ApplicationStatistics.BoughtBonus("bomb", "shop");
		ApplicationStatistics.BoughtContinue("lose", 3);
		// The bonus bought after the coins sends the event; the continue bought after it does not.
		Assert.Equal(1, EventCount("First_buy_after_purchase"));
		Assert.Equal("bomb", LastEvent("First_buy_after_purchase")["what"]);
	}

	[Fact]
	public void OpenMenuIgnoresARepeatAndSendsQuitFromTheMainMenu()
	{
		ApplicationStatistics.OpenMenu(IF_MENU_ID.GAME, IF_MENU_ID.NONE, IF_MENU_ID.MAIN_MENU, IF_MENU_ID.NONE);
		ApplicationStatistics.OpenMenu(IF_MENU_ID.PAUSE, IF_MENU_ID.NONE, IF_MENU_ID.PAUSE, IF_MENU_ID.NONE);
		// The PAUSE call changes nothing: the active menu stays GAME and no event is sent.
		Assert.Equal(IF_MENU_ID.GAME, ApplicationStatistics._activeID);
		Assert.Equal(0, EventCount("Go_from_MainMenu"));

		ApplicationStatistics.OpenMenu(IF_MENU_ID.MAIN_MENU, IF_MENU_ID.QUIT, IF_MENU_ID.MAIN_MENU, IF_MENU_ID.NONE);
		Assert.Equal("QUIT", LastEvent("Go_from_MainMenu")["button"]);
	}

	[Fact]
	public void ClickSendsTheListedCombinationsOnly()
	{
		ApplicationStatistics.Click(IF_ACTION.RESTART, 1, IF_MENU_ID.MAIN_MENU, 0);
		ApplicationStatistics.Click(IF_ACTION.RESTART, 2, IF_MENU_ID.MAIN_MENU, 0);
		ApplicationStatistics.Click(IF_ACTION.BUY_COIN, 0, IF_MENU_ID.PAUSE, 0);
		ApplicationStatistics.Click(IF_ACTION.TWITTER, 0, IF_MENU_ID.WIN, 4);

		// Of the four clicks only two send events. One main-menu RESTART is sent with button
		// ACHIEVEMENTS, and TWITTER on WIN becomes a Share. BUY_COIN on PAUSE sends nothing.
		Assert.Equal(new[] { "Go_from_MainMenu", "Share" }, FlurryBinding.events.Select(e => e.Key));
		Assert.Equal("ACHIEVEMENTS", LastEvent("Go_from_MainMenu")["button"]);
		Assert.Equal("TWITTER", LastEvent("Share")["way"]);
	}

	[Fact]
	public void PauseAndQuitSendGoOutAndTheQuitZeroesOnlyThePerSessionCount()
	{
		ApplicationStatistics.OpenMenu(IF_MENU_ID.SHOP1, IF_MENU_ID.NOT_ENOUGH, IF_MENU_ID.GAME, IF_MENU_ID.NONE);
		Application.Pause(true);
		Application.Pause(false);
		Application.Quit();
		// Leaving sends Go_Out with reason hide, coming back sends nothing, and quitting sends it
		// with reason quit. The earlier OpenMenu sends no event.
		Assert.Equal(new[] { "hide", "quit" }, FlurryBinding.events.Select(e => e.Value["reason"]));
		Assert.Equal("SHOP1", LastEvent("Go_Out")["way"]);
		Assert.Equal("NOT_ENOUGH", LastEvent("Go_Out")["popup"]);

		ApplicationStatistics.Init();
		Application.Pause(true);
		// The total of 3 survived the restart, while the per-session count began again at 1.
		Assert.Equal("3", LastEvent("Go_Out")["count"]);
		Assert.Equal("1", LastEvent("Go_Out")["countPerSession"]);
	}

	[Fact]
	public void StylusButtonsAreReadFromTheActivity()
	{
		IntPtr activity = AndroidJNI.FindClass("com.lansarix.utilities.UnityPlayerActivitySPen");
		IntPtr buttonState = AndroidJNI.GetStaticFieldID(activity, "buttonState", "I");
		AndroidJNI.SetStaticIntField(activity, buttonState, StylusStateWrapper.BUTTON_PRIMARY | StylusStateWrapper.BUTTON_BACK);
		// PRIMARY and BACK together read as 9.
		Assert.Equal(9, StylusStateWrapper.GetButtonState());

		// Frees the local reference found above, so any later read through it would throw.
		AndroidJNI.EndFrame();
		activity = AndroidJNI.FindClass("com.lansarix.utilities.UnityPlayerActivitySPen");
		AndroidJNI.SetStaticIntField(activity, buttonState, 0);
		// The wrapper still reads after the frame ends, so it does not rest on the freed local
		// reference.
		Assert.Equal(0, StylusStateWrapper.GetButtonState());
	}
}
