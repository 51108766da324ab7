// The start: plays the engine's part for the game's scripts, as the engine loads and messages them.
using System;
using UnityEngine;

ApplicationStatistics.Init();

// One short session as the game plays it.
ApplicationStatistics.StartLevel();
ApplicationStatistics.UseSpec(0, 0);
ApplicationStatistics.WinLevel(0, false, 2, 3, 3, 3);
ApplicationStatistics.GoToShop("after_win");
ApplicationStatistics.OpenMenu(IF_MENU_ID.MAIN_MENU, IF_MENU_ID.NONE, IF_MENU_ID.WIN, IF_MENU_ID.NONE);
Console.WriteLine("Level 1 won " + ApplicationStatistics.GetWinCount(0) + " time(s), lost " + ApplicationStatistics.GetLoseCount(0) + "; highest level " + (ApplicationStatistics.GetMaxLevel() + 1));

AMAlerts.Show("Rate the game", "Do you like it?", new[] { "Later", "Rate" }, index => Console.WriteLine("Alert answered with button " + index));
EtceteraAndroidManager.Tap("Rate");
MoPubAd.ShowFullScreen(shown => Console.WriteLine("Interstitial shown: " + shown));

Application.Pause(true);
Application.Quit();
