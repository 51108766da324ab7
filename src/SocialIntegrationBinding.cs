/*
 * Wraps Facebook and Twitter sharing behind static entry points that each take a completion
 * callback and answer through it later. Facebook state lives in static fields: one pending wall
 * post, one friends request and one invite callback, plus a cached current user and friend list
 * that later calls reuse. The static constructor hooks plugin events, so login, reauthorization
 * and dialog results drive each flow. A wall post runs session check, login if needed, profile
 * fetch, permission check, optional reauthorization, then the post; a friends request runs session
 * check, login if needed, profile fetch, then friend fetch. Twitter is set up on first use, and
 * its login and request events all feed one result method that fires and clears whichever Twitter
 * callback is pending.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Threading;
using Prime31;

public static class SocialIntegrationBinding
{
    /// <summary>
    /// The constructors that take plugin results parse the string id with long.Parse, which throws
    /// on an empty or non-numeric id.
    /// </summary>
    public class FacebookUser
    {
        public long id;
        public string name;

        public FacebookUser()
        {
            
        }

        public FacebookUser(long id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public FacebookUser(FacebookFriend data)
        {
            this.id = long.Parse(data.id);
            this.name = data.name;
        }

        public FacebookUser(FacebookMeResult data)
        {
            this.id = long.Parse(data.id);
            this.name = data.name;
        }

        /// <summary>
        /// Turns the cached user back into the plugin's result type, so OnLoginSuccess can pass it
        /// to OnGetMe as if it had just been fetched.
        /// </summary>
        public FacebookMeResult ToFacebookMeResult()
        {
            return new FacebookMeResult() { id = this.id.ToString(), name = this.name };
        }
    }


    #region Facebook
    /// <summary>
    /// Set just before a login or a valid session is resolved, so OnLoginSuccess and OnLoginFailed
    /// act only on sessions this class asked for and ignore session events at other times.
    /// </summary>
    static bool _waitForLogin;
    static FacebookUser _me;
    static List<FacebookUser> _friends;
    static string _fbMessage;
    static string _fbImage;
    static string _fbLink;
    static System.Action<bool> _faceBookWallPostCallback;
    static System.Action<FacebookUser, List<FacebookUser>> _getFaceBookFriendsCallback;
    /// <summary>
    /// When true, the friends callback is one-shot and is cleared after its first result, and while
    /// it is pending it blocks new wall posts and friends requests; when false the callback stays
    /// set and later results may call it again.
    /// </summary>
    static bool _getFaceBookFriendsForce;
    static System.Action<FacebookUser, List<long>> _facebookInviteFriendsCallback;

    /// <summary>
    /// Runs once, before any static member is first used, so the plugin is set up and every handler
    /// is attached before a public method can start a flow.
    /// </summary>
    static SocialIntegrationBinding()
    {
        FacebookAndroid.init(setupSessionBabysittingInApplicationPauseResume: true);
        FacebookManager.sessionOpenedEvent += OnLoginSuccess;
        FacebookManager.loginFailedEvent += OnLoginFailed;

        FacebookManager.reauthorizationSucceededEvent += OnReauthorizationSuccess;
        FacebookManager.reauthorizationFailedEvent += OnReauthorizationFailed;

        FacebookManager.dialogCompletedWithUrlEvent += OnDialogCompletedWithUrlEvent;
        FacebookManager.dialogFailedEvent += OnDialogFailedEvent;

        Facebook.instance.useSessionBabysitter = false;
    }

    static void OnLoginSuccess()
    {
        if (!_waitForLogin)
            return;
        _waitForLogin = false;
        // With no cached profile it is fetched; otherwise the cache goes through OnGetMe with an
        // empty error, so both cases continue down the same path.
        if (_me == null)
        {
            Facebook.instance.getMe(OnGetMe);
        }
        else
        {
            OnGetMe(string.Empty, _me.ToFacebookMeResult());
        }
    }

    static void OnLoginFailed(P31Error error)
    {
        if (!_waitForLogin)
            return;
        _waitForLogin = false;

        // A failed login ends a pending wall post with false and a forced friends request with
        // (null, null); a non-forced request is left without an answer.
        FaceBookWallPostResult(false);
        if (_getFaceBookFriendsForce && _getFaceBookFriendsCallback != null)
        {
            _getFaceBookFriendsCallback(null, null);
            _getFaceBookFriendsCallback = null;
        }    
    }

    static void OnGetMe(string error, FacebookMeResult me)
    {
        if (!string.IsNullOrEmpty(error))
        {
            FaceBookWallPostResult(false);
            if (_getFaceBookFriendsForce && _getFaceBookFriendsCallback != null)
            {
                _getFaceBookFriendsCallback(null, null);
                _getFaceBookFriendsCallback = null;
            }
        }
        else
        {
            // Caching the profile lets later logins skip getMe.
            _me = new FacebookUser(me);

            if (_getFaceBookFriendsCallback != null)
            {
                // The friend list is fetched only once; after that the cache answers and
                // OnGetFriends is not reached.
                if (_friends == null)
                {
                    Facebook.instance.getFriends(OnGetFriends);
                }
                else
                {
                    _getFaceBookFriendsCallback(_me, _friends);
                    if (_getFaceBookFriendsForce)
                        _getFaceBookFriendsCallback = null;
                }
            }

            if (_faceBookWallPostCallback != null)
            {
                // Posting needs publish_stream. If the session already has it, the post goes out
                // now; otherwise reauthorization is requested, and OnReauthorizationSuccess or
                // OnReauthorizationFailed finishes the post.
                Facebook.instance.getSessionPermissionsOnServer((err, permissions) =>
                {
                    Prime31.Utils.logObject(permissions);
                    if (!string.IsNullOrEmpty(err))
                    {
                        FaceBookWallPostResult(false);
                    }
                    else if (permissions.Contains("publish_stream"))
                    {
                        FaceBookPostMessage();
                    }
                    else
                    {
                        Debug.Log("SocialIntegrationBinding > reauthorizeWithPublishPermissions");
                        FacebookAndroid.reauthorizeWithPublishPermissions(new string[] {"publish_stream"}, FacebookSessionDefaultAudience.Everyone);
                    }
                });
            }
        }
    }

    static void OnGetFriends(string error, FacebookFriendsResult friends)
    {
        if (!string.IsNullOrEmpty(error))
        {
            if (_getFaceBookFriendsForce && _getFaceBookFriendsCallback != null)
            {
                _getFaceBookFriendsCallback(null, null);
                _getFaceBookFriendsCallback = null;
            }
        }            
        else
        {
            // Rebuilt from scratch each time, replacing any earlier cache.
            _friends = new List<FacebookUser>();
            foreach (var friend in friends.data)
            {
                _friends.Add(new FacebookUser(friend));
            }

            if (_getFaceBookFriendsCallback != null)
            {
                _getFaceBookFriendsCallback(_me, _friends);
                if (_getFaceBookFriendsForce)
                    _getFaceBookFriendsCallback = null;
            }
        }
    }

    static void OnReauthorizationSuccess()
    {
        FaceBookPostMessage();
    }

    static void OnReauthorizationFailed(P31Error error)
    {
        FaceBookWallPostResult(false);
    }

    public static bool FaceBookWallPost(string msg, string image, string link, System.Action<bool> callback)
    {
        // Nothing starts and false is returned when the callback is null, a wall post is already
        // pending, or a forced friends request is pending.
        if (callback == null || _faceBookWallPostCallback != null || (_getFaceBookFriendsForce && _getFaceBookFriendsCallback != null))
            return false;
        // Each "%username%" becomes "#"; msg must not be null, since Replace is called on it.
        _fbMessage = msg.Replace("%username%", "#");
        _fbImage = image;
        _fbLink = link;
        _faceBookWallPostCallback = callback;
        Facebook.instance.checkSessionValidityOnServer((result) =>
        {
            // Set inside the session-check callback, so the events raised by
            // FacebookAndroid.login, or the direct OnLoginSuccess call below, are accepted.
            _waitForLogin = true;
            if (!result)
                FacebookAndroid.login();
            else
                OnLoginSuccess();
        });
        return true;
    }

    static void FaceBookPostMessage()
    {
        Facebook.instance.postMessageWithLinkAndLinkToImage(_fbMessage, _fbLink, string.Empty, _fbImage, string.Empty, (error, result) =>
        {
            FaceBookWallPostResult(string.IsNullOrEmpty(error));
        });
    }

    /// <summary>
    /// Clears the stored post content and fires the wall-post callback at most once. Every failure
    /// path and the post's own completion end here, with true only when the post returned no error.
    /// </summary>
    public static void FaceBookWallPostResult(bool value)
    {
        _fbMessage = null;
        _fbImage = null;
        _fbLink = null;
        if (_faceBookWallPostCallback != null)
        {
            _faceBookWallPostCallback(value);
            _faceBookWallPostCallback = null;
        }
    }

    public static bool GetFaceBookFriends(bool force, bool logout, System.Action<FacebookUser, List<FacebookUser>> callback)
    {
        // Uses the same guards as FaceBookWallPost, so a forced friends request and a wall post
        // never run at the same time.
        if (callback == null || (_getFaceBookFriendsForce && _getFaceBookFriendsCallback != null) || _faceBookWallPostCallback != null)
            return false;

        _getFaceBookFriendsCallback = callback;
        _getFaceBookFriendsForce = force;

        // With cached friends and no logout, the caller gets the cache at once and may be called
        // again once the server check below answers.
        if (!logout && _friends != null)
        {
            _getFaceBookFriendsCallback(_me, _friends);
        }

        Facebook.instance.checkSessionValidityOnServer(result =>
        {
            if (!result)
            {
                // An invalid session drops both caches, so the next success fetches the profile
                // and friends again.
                _me = null;
                _friends = null;
                if (_getFaceBookFriendsForce)
                {
                    _waitForLogin = true;
                    FacebookAndroid.login();
                }
                else
                {
                    // A non-forced request gets (null, null) here, but the callback stays set.
                    _getFaceBookFriendsCallback(null, null);
                }
            }
            else if (logout)
            {
                // Logging out answers the friends callback with (null, null) and also fails any
                // wall post started after this request.
                FacebookAndroid.logout();
                _me = null;
                _friends = null;
                if (_getFaceBookFriendsCallback != null)
                {
                    _getFaceBookFriendsCallback(null, null);
                    _getFaceBookFriendsCallback = null;
                }                
                if (_faceBookWallPostCallback != null)
                {
                    _faceBookWallPostCallback(false);
                    _faceBookWallPostCallback = null;
                }
            }
            else if (_friends != null)
            {
                _getFaceBookFriendsCallback(_me, _friends);
                if (_getFaceBookFriendsForce)
                    _getFaceBookFriendsCallback = null;
            }
            else
            {
                // Valid session but no cached friends: this is handled as a login success, so
                // OnGetMe fetches the profile if needed and then the friends.
                _waitForLogin = true;
                OnLoginSuccess();
            }
        });
        return true;
    }

    public static void FacebookInviteFriends(System.Action<FacebookUser, List<long>> callback)
    {
        // Only one invite dialog at a time; the callback is cleared again by either dialog event.
        if (_facebookInviteFriendsCallback != null)
            return;
        _facebookInviteFriendsCallback = callback;

        var parameters = new Dictionary<string, string>();
        parameters.Add("message", "Come play my awesome game!");
        FacebookAndroid.showDialog("apprequests", parameters);
    }

    static void OnDialogCompletedWithUrlEvent(string url)
    {
        // The key of the last '&'-separated parameter decides the outcome; Split always returns at
        // least one element. For "request", every earlier parameter's value is parsed as a
        // recipient id. Example: "to[0]=11&to[1]=22&request=99" has last key "request", so the
        // loop reads 11 and 22 and passes [11, 22].
        var resultParamStrings = url.Split(new char[] { '&' });
        if (resultParamStrings.Length > 0)
        {
            var lastParam = resultParamStrings[resultParamStrings.Length - 1];
            var lastparamKeyValueString = lastParam.Split(new char[] { '=' });
            string key = lastparamKeyValueString[0];
            switch (key)
            {
                case "request":
                    var ids = new List<long>();
                    for (int i = 0; i < resultParamStrings.Length - 1; i++)
                    {
                        var paramString = resultParamStrings[i];
                        var keyValueParams = paramString.Split(new char[] { '=' });
                        // long.Parse throws if a value is missing or not numeric.
                        long id = long.Parse(keyValueParams[1]);
                        ids.Add(id);
                    }
                    if (_facebookInviteFriendsCallback != null)
                        _facebookInviteFriendsCallback(_me, ids);
                    break;
            }
        }

        // Cleared whatever the key, so a result other than "request" ends the invite without
        // calling back.
        _facebookInviteFriendsCallback = null;
    }

    static void OnDialogFailedEvent(P31Error error)
    {
        if (_facebookInviteFriendsCallback != null)
            _facebookInviteFriendsCallback = null;
    }

    /// <summary>
    /// Asks the Graph API whether the user likes the page; a non-empty "data" list counts as liked.
    /// A result of another shape fails the casts or the key lookup and throws.
    /// </summary>
    public static void CheckFacebookLike(System.Action<bool> callback)
    {
        Facebook.instance.graphRequest("me/likes/YOUR_FACEBOOK_PAGE_ID", HTTPVerb.GET, (error, result) =>
        {
            if (error != null || result == null)
            {
                callback(false);
            }
            else
            {
                var dict = (Dictionary<string, object>)result;
                var values = (List<object>)dict["data"];
                var like = values != null && values.Count > 0;
                if (like)
                {
                    callback(true);
                }
                else
                {
                    // When not liked, an identical second query is handed to WaitForReturn.Do and
                    // the page is then opened in the browser; the callback gets the second query's
                    // answer instead of false.
                    WaitForReturn.Do(() =>
                    {
                        Facebook.instance.graphRequest("me/likes/YOUR_FACEBOOK_PAGE_ID", HTTPVerb.GET, (error1, result1) =>
                        {
                            if (error1 != null || result1 == null)
                            {
                                callback(false);
                            }
                            else
                            {
                                var dict1 = (Dictionary<string, object>)result1;
                                var values1 = (List<object>)dict1["data"];
                                var like1 = values1 != null && values1.Count > 0;
                                callback(like1);
                            }
                        });
                    });
                    Application.OpenURL("https://www.facebook.com/examplegamepage");
                }
            }
        });
    }
    #endregion

    #region Twitter
    /// <summary>
    /// Makes sure _twitterInit attaches its event handlers only once; adding them twice would make
    /// each callback fire twice.
    /// </summary>
    private static bool _twWasInit;
    private static string _twName;
    private static string _twMsg;
    private static string _twImage;
    private static string _twLink;
    private static System.Action<bool> _twitterCallback;
    private static System.Action<bool> _followCallback;

    /// <summary>
    /// Every end of a Twitter request, whether success, failure or tweet sheet, goes to
    /// TwitterWallPostResult. After a login, a pending post takes priority over a pending follow
    /// check.
    /// </summary>
    private static void _twitterInit()
    {
        TwitterManager.loginSucceededEvent += username =>
        {
            _twName = username;
            if (_twitterCallback != null)
                _twPostMessage();
            else if (_followCallback != null)
                _checkFollow();
        };

        TwitterManager.loginFailedEvent += error =>
        {
            TwitterWallPostResult(false);
        };

        TwitterManager.requestDidFinishEvent += response =>
        {
            TwitterWallPostResult(true);
        };

        TwitterManager.requestDidFailEvent += error =>
        {
            TwitterWallPostResult(false);
        };

        TwitterManager.tweetSheetCompletedEvent += result =>
        {
            TwitterWallPostResult(result);
        };

        TwitterAndroid.init(APvDZ_Platform.twKey, APvDZ_Platform.twSecret);
        // Blocks the calling thread for 500 ms after init before the first login attempt.
        Thread.Sleep(500);
        _twWasInit = true;
        _twitterLogin();
    }

    private static void _twitterLogin()
    {
        if (!TwitterAndroid.isLoggedIn())
            TwitterAndroid.showLoginDialog();
        else if (_twitterCallback != null)
            _twPostMessage();
        else if (_followCallback != null)
            _checkFollow();
    }

    private static void _twPostMessage()
    {
        // Turns the stored file name into a full path under streamingAssets/raw;
        // _loginAndPublishScoreTwitter resets _twImage before each post, so the prefix is not
        // added twice.
        _twImage = Application.streamingAssetsPath + "/raw/" + _twImage;
        var wwwImage = new WWW(_twImage);
        // Busy-waits in 10 ms steps on the calling thread until the image loads, then posts the
        // message and link joined by a space, together with the image bytes.
        while (!wwwImage.isDone)
            Thread.Sleep(10);

        TwitterAndroid.postStatusUpdate(_twMsg + " " + _twLink, wwwImage.bytes);
    }

    /// <summary>
    /// Sends a follow request (friendships/create with follow=true); its completion events reach
    /// TwitterWallPostResult, which reports to _followCallback.
    /// </summary>
    private static void _checkFollow()
    {
        var method = "post";
        var url = "/1.1/friendships/create.json";
        var parameters = new Dictionary<string, string>();
        parameters.Add("user_id", "YOUR_TWITTER_USER_ID");
        parameters.Add("follow", "true");
        TwitterAndroid.performRequest(method, url, parameters);
    }

    private static void _loginAndPublishScoreTwitter(string msg, string image, string link)
    {
        _twMsg = msg;
        _twImage = image;
        _twLink = link;

        if (!_twWasInit)
            _twitterInit();
        else
            _twitterLogin();
    }

    public static bool TwitterWallPost(string msg, string image, string link, System.Action<bool> callback)
    {
        // Only one Twitter request, a post or a follow check, may be pending, so one result always
        // belongs to one caller.
        if (callback == null || _twitterCallback != null || _followCallback != null)
            return false;
        // Adding to a null delegate just assigns, so this stores the one callback.
        _twitterCallback += callback;
        _loginAndPublishScoreTwitter(msg, image, link);
        return true;
    }

    /// <summary>
    /// Fires and clears both callbacks; the guards let only one of them be set, so each result
    /// reaches the single waiting caller.
    /// </summary>
    public static void TwitterWallPostResult(bool value)
    {
        Debug.Log("SOCIAL: TwitterWallPostResult " + value);
        if (_twitterCallback != null)
            _twitterCallback(value);
        _twitterCallback = null;

        if (_followCallback != null)
            _followCallback(value);
        _followCallback = null;
    }

    public static void CheckTwitterFollow(System.Action<bool> callback)
    {
        // Answers false at once with no network or while any Twitter request is pending, so
        // callback must not be null.
        if (Application.internetReachability == NetworkReachability.NotReachable || _twitterCallback != null || _followCallback != null)
        {
            callback(false);
            return;
        }
        _followCallback += callback;
        if (!_twWasInit)
            _twitterInit();
        else
            _twitterLogin();
    }
    #endregion
}
