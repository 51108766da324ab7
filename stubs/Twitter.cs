// Stand-in for the Prime31 Twitter Android plug-in and the Twitter service behind it (a sign-in
// service, not rebuilt): it answers from a simulated account that the host sets in the static
// members of TwitterAndroid, including the player's answer to the login dialog. Off line, every
// call to the service fails.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TwitterManager
{
	public static Action<string> loginSucceededEvent;
	public static Action<string> loginFailedEvent;
	public static Action<object> requestDidFinishEvent;
	public static Action<string> requestDidFailEvent;
	public static Action<bool> tweetSheetCompletedEvent;
}

public static class TwitterAndroid
{
	// The simulated account.
	public static string userName = "player";
	public static bool loggedIn;
	public static bool acceptsLogin = true;
	// Each status posted, with the size of its image in bytes.
	public static readonly List<KeyValuePair<string, int>> timeline = new List<KeyValuePair<string, int>>();
	public static readonly List<string> following = new List<string>();

	static bool online
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	public static void init(string consumerKey, string consumerSecret)
	{
	}

	public static bool isLoggedIn()
	{
		return loggedIn;
	}

	public static void showLoginDialog()
	{
		loggedIn = online && acceptsLogin;
		if (loggedIn)
		{
			if (TwitterManager.loginSucceededEvent != null)
				TwitterManager.loginSucceededEvent(userName);
		}
		else if (TwitterManager.loginFailedEvent != null)
			TwitterManager.loginFailedEvent("login failed");
	}

	public static void postStatusUpdate(string status, byte[] image)
	{
		if (Answer())
			timeline.Add(new KeyValuePair<string, int>(status, image.Length));
		Finish();
	}

	/// <summary>
	/// Serves "/1.1/friendships/create.json": the account follows user_id.
	/// </summary>
	public static void performRequest(string methodType, string path, Dictionary<string, string> parameters)
	{
		if (Answer() && methodType == "post" && path == "/1.1/friendships/create.json" && !following.Contains(parameters["user_id"]))
			following.Add(parameters["user_id"]);
		Finish();
	}

	static bool Answer()
	{
		return online && loggedIn;
	}

	static void Finish()
	{
		if (Answer())
		{
			if (TwitterManager.requestDidFinishEvent != null)
				TwitterManager.requestDidFinishEvent("ok");
		}
		else if (TwitterManager.requestDidFailEvent != null)
			TwitterManager.requestDidFailEvent("request failed");
	}
}
