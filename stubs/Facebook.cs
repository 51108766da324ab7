// Stand-in for the Prime31 Facebook Android plug-in and the Facebook service behind it (a sign-in
// service, not rebuilt): it answers from a simulated account that the host sets in the static
// members of Facebook, including the player's answers to the login, the publish permission and the
// request dialog. Off line, every call to the service fails.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public enum HTTPVerb
	{
		GET
	}

	public class P31Error
	{
		public string message;

		public P31Error(string message)
		{
			this.message = message;
		}
	}

	public class FacebookFriend
	{
		public string id;
		public string name;
	}

	public class FacebookMeResult
	{
		public string id;
		public string name;
	}

	public class FacebookFriendsResult
	{
		public List<FacebookFriend> data;
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj is IEnumerable<string> ? string.Join(", ", (IEnumerable<string>)obj) : obj);
		}
	}

	public static class FacebookManager
	{
		public static Action sessionOpenedEvent;
		public static Action<P31Error> loginFailedEvent;
		public static Action reauthorizationSucceededEvent;
		public static Action<P31Error> reauthorizationFailedEvent;
		public static Action<string> dialogCompletedWithUrlEvent;
		public static Action<P31Error> dialogFailedEvent;
	}

	public class Facebook
	{
		// The simulated account.
		public static FacebookMeResult user = new FacebookMeResult() { id = "1", name = "Player" };
		public static List<FacebookFriend> friends = new List<FacebookFriend>();
		public static List<string> permissions = new List<string>();
		public static List<string> likedPages = new List<string>();
		// Each post: message, link, link name, image link, caption.
		public static List<string[]> wall = new List<string[]>();
		public static bool sessionOpen;
		public static int requestCount;
		// The player's answers.
		public static bool acceptsLogin = true;
		public static bool grantsPublish = true;
		// Friends' ids picked in the request dialog; null cancels it.
		public static List<string> pickedFriendIds;

		public static readonly Facebook instance = new Facebook();

		public bool useSessionBabysitter;

		internal static bool online
		{
			get { return Application.internetReachability != NetworkReachability.NotReachable; }
		}

		static bool serving
		{
			get { return online && sessionOpen; }
		}

		public void checkSessionValidityOnServer(Action<bool> completionHandler)
		{
			completionHandler(serving);
		}

		public void getMe(Action<string, FacebookMeResult> completionHandler)
		{
			if (serving)
				completionHandler(null, new FacebookMeResult() { id = user.id, name = user.name });
			else
				completionHandler("no session", null);
		}

		public void getFriends(Action<string, FacebookFriendsResult> completionHandler)
		{
			if (serving)
				completionHandler(null, new FacebookFriendsResult() { data = new List<FacebookFriend>(friends) });
			else
				completionHandler("no session", null);
		}

		public void getSessionPermissionsOnServer(Action<string, List<string>> completionHandler)
		{
			if (serving)
				completionHandler(null, new List<string>(permissions));
			else
				completionHandler("no session", null);
		}

		public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
		{
			if (!serving || !permissions.Contains("publish_stream"))
			{
				completionHandler("not allowed to publish", null);
				return;
			}
			wall.Add(new string[] { message, link, linkName, linkToImage, caption });
			completionHandler(null, user.id + "_" + wall.Count);
		}

		/// <summary>
		/// Serves "me/likes/PAGE": the data list holds the page when the user likes it.
		/// </summary>
		public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler)
		{
			if (!serving || !graphPath.StartsWith("me/likes/"))
			{
				completionHandler("request failed", null);
				return;
			}
			string page = graphPath.Substring("me/likes/".Length);
			List<object> data = new List<object>();
			if (likedPages.Contains(page))
				data.Add(new Dictionary<string, object>() { { "id", page } });
			completionHandler(null, new Dictionary<string, object>() { { "data", data } });
		}
	}

	public static class FacebookAndroid
	{
		/// <summary>
		/// The real plug-in's init sets up the native Facebook SDK. This one has an empty body and
		/// ignores its argument.
		/// </summary>
		public static void init(bool setupSessionBabysittingInApplicationPauseResume = true)
		{
		}

		/// <summary>
		/// The real login opens Facebook's login screen and reports through the events later. Here
		/// the outcome is decided from online and acceptsLogin, and the event fires before login
		/// returns.
		/// </summary>
		public static void login()
		{
			if (!Facebook.online || !Facebook.acceptsLogin)
			{
				if (FacebookManager.loginFailedEvent != null)
					FacebookManager.loginFailedEvent(new P31Error("login failed"));
				return;
			}
			Facebook.sessionOpen = true;
			if (FacebookManager.sessionOpenedEvent != null)
				FacebookManager.sessionOpenedEvent();
		}

		public static void logout()
		{
			Facebook.sessionOpen = false;
		}

		/// <summary>
		/// The real call shows a permissions dialog and respects defaultAudience. Here the answer
		/// comes at once from grantsPublish, and defaultAudience is ignored.
		/// </summary>
		public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
		{
			if (!Facebook.online || !Facebook.sessionOpen || !Facebook.grantsPublish)
			{
				if (FacebookManager.reauthorizationFailedEvent != null)
					FacebookManager.reauthorizationFailedEvent(new P31Error("permission not granted"));
				return;
			}
			Facebook.permissions.AddRange(permissions.Except(Facebook.permissions).ToList());
			if (FacebookManager.reauthorizationSucceededEvent != null)
				FacebookManager.reauthorizationSucceededEvent();
		}

		/// <summary>
		/// The "apprequests" dialog answers with the picked ids and the request's number, as in
		/// "to[0]=11&amp;to[1]=22&amp;request=5".
		/// </summary>
		public static void showDialog(string dialogType, Dictionary<string, string> parameters)
		{
			if (!Facebook.online || dialogType != "apprequests" || Facebook.pickedFriendIds == null)
			{
				if (FacebookManager.dialogFailedEvent != null)
					FacebookManager.dialogFailedEvent(new P31Error("dialog cancelled"));
				return;
			}
			Facebook.requestCount++;
			string url = string.Concat(Facebook.pickedFriendIds.Select((id, i) => "to[" + i + "]=" + id + "&")) + "request=" + Facebook.requestCount;
			if (FacebookManager.dialogCompletedWithUrlEvent != null)
				FacebookManager.dialogCompletedWithUrlEvent(url);
		}
	}
}
