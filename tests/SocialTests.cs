/*
 * Checks SocialIntegrationBinding against the simulated Facebook and Twitter accounts. GameTest
 * leaves those static accounts alone, so the constructor resets them. The simulated services
 * answer at once, so every callback has run before the next assert. The tests cover Facebook wall
 * posts with login and publish permission, friends lists with their cache and logout, invites and
 * page likes rechecked on return. They also cover tweets with an image from streaming assets, and
 * following on Twitter.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;
using FacebookUser = SocialIntegrationBinding.FacebookUser;

public class SocialTests : GameTest
{
	public SocialTests()
	{
		Facebook.sessionOpen = true;
		// Logs out and drops what an earlier test left cached.
		SocialIntegrationBinding.GetFaceBookFriends(false, true, (me, friends) => { });
		Facebook.friends = new List<FacebookFriend>() { new FacebookFriend() { id = "11", name = "Ann" }, new FacebookFriend() { id = "22", name = "Bob" } };
		Facebook.permissions = new List<string>() { "basic_info" };
		Facebook.acceptsLogin = true;
		Facebook.grantsPublish = true;
		Facebook.wall.Clear();
		Facebook.likedPages.Clear();
		// The invite dialog answers with these ids as "to[0]=11&to[1]=22&request=N".
		Facebook.pickedFriendIds = new List<string>() { "11", "22" };
		TwitterAndroid.loggedIn = false;
		TwitterAndroid.acceptsLogin = true;
	}

	[Fact]
	public void WallPostLogsInGetsPublishPermissionAndPosts()
	{
		bool? posted = null;
		Assert.True(SocialIntegrationBinding.FaceBookWallPost("%username% won level 5", "http://game/shot.png", "http://game", r => posted = r));

		Assert.True(posted);
		Assert.Contains("publish_stream", Facebook.permissions);
		// The arguments are message, image link and link. The post keeps the link with an empty
		// link name and caption, and "%username%" in the message comes out as "#".
		Assert.Equal(new[] { "# won level 5", "http://game", "", "http://game/shot.png", "" }, Facebook.wall.Single());
	}

	[Fact]
	public void WallPostFailsWhenLoginOrPublishIsRefusedAndRefusesASecondPost()
	{
		bool? posted = null, second = null;
		Facebook.acceptsLogin = false;
		SocialIntegrationBinding.FaceBookWallPost("m", "i", "l", r => posted = r);
		// A refused login answers false.
		Assert.False(posted);

		Facebook.acceptsLogin = true;
		Facebook.grantsPublish = false;
		// When publish is refused, the outer post answers false, and a second post started inside
		// its callback is refused at once with false.
		SocialIntegrationBinding.FaceBookWallPost("m", "i", "l", r => { posted = r; second = SocialIntegrationBinding.FaceBookWallPost("m", "i", "l", s => { }); });
		Assert.False(posted);
		Assert.False(second);
		Assert.Empty(Facebook.wall);
	}

	[Fact]
	public void ForcedFriendsLogInAndAnswerWithTheFriends()
	{
		FacebookUser me = null;
		List<FacebookUser> friends = null;
		Assert.True(SocialIntegrationBinding.GetFaceBookFriends(true, false, (m, f) => { me = m; friends = f; }));

		// Ids arrive as strings and come back as longs, so "1" becomes 1L.
		Assert.Equal(1L, me.id);
		Assert.Equal(new long[] { 11, 22 }, friends.Select(f => f.id));
	}

	[Fact]
	public void NonForcedFriendsAnswerNullOnAClosedSessionAndKeepTheirCallback()
	{
		var answers = new List<List<FacebookUser>>();
		SocialIntegrationBinding.GetFaceBookFriends(false, false, (m, f) => answers.Add(f));
		// The constructor logged out, so a non-forced request answers null once and does not log
		// in.
		Assert.Null(answers.Single());
		Assert.False(Facebook.sessionOpen);

		SocialIntegrationBinding.FaceBookWallPost("m", "i", "l", r => { });
		// The later wall post opens a session, and the kept callback answers a second time, now
		// with both friends.
		Assert.Equal(new[] { "Ann", "Bob" }, answers[1].Select(f => f.name));
	}

	[Fact]
	public void LogoutClosesTheSessionAndDropsTheCache()
	{
		SocialIntegrationBinding.GetFaceBookFriends(true, false, (m, f) => { });
		var answers = new List<FacebookUser>();
		SocialIntegrationBinding.GetFaceBookFriends(true, true, (m, f) => answers.Add(m));
		// With logout set, even a forced request answers a null user and leaves the session
		// closed.
		Assert.False(Facebook.sessionOpen);

		SocialIntegrationBinding.GetFaceBookFriends(false, false, (m, f) => answers.Add(m));
		// The cache from the first call is gone, so the non-forced request also gets a null user.
		Assert.Equal(new FacebookUser[] { null, null }, answers);
	}

	[Fact]
	public void InviteReportsThePickedFriends()
	{
		List<long> ids = null;
		SocialIntegrationBinding.FacebookInviteFriends((me, picked) => ids = picked);
		Assert.Equal(new long[] { 11, 22 }, ids);
	}

	[Fact]
	public void AFailedInviteDropsItsCallback()
	{
		Facebook.pickedFriendIds = null;
		List<long> ids = null;
		SocialIntegrationBinding.FacebookInviteFriends((me, picked) => ids = new List<long>());
		// The failed dialog never calls back.
		Assert.Null(ids);

		Facebook.pickedFriendIds = new List<string>() { "33" };
		SocialIntegrationBinding.FacebookInviteFriends((me, picked) => ids = picked);
		// Only the new callback answers, with the single picked id.
		Assert.Equal(new long[] { 33 }, ids);
	}

	[Fact]
	public void APageNotYetLikedIsOpenedAndCheckedAgainWhenThePlayerComesBack()
	{
		Facebook.sessionOpen = true;
		var answers = new List<bool>();
		SocialIntegrationBinding.CheckFacebookLike(answers.Add);
		// The page is not liked yet, so nothing answers and the page's address is opened instead.
		Assert.Empty(answers);
		Assert.Equal("https://www.facebook.com/examplegamepage", Application.openedURL);

		Application.Pause(true);
		Facebook.likedPages.Add("YOUR_FACEBOOK_PAGE_ID");
		Application.Pause(false);
		// The check runs on the first return and answers true once. The second return finds no
		// action left, because WaitForReturn clears its actions before running them.
		Application.Pause(false);
		Assert.Equal(new[] { true }, answers);
	}

	[Fact]
	public void TweetCarriesTheMessageTheLinkAndTheImage()
	{
		Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, "raw"));
		// Writes 42 bytes, which WWW reads back as the tweet's image.
		File.WriteAllBytes(Path.Combine(Application.streamingAssetsPath, "raw", "shot.png"), new byte[42]);
		bool? posted = null;
		TwitterAndroid.acceptsLogin = false;
		SocialIntegrationBinding.TwitterWallPost("I won", "shot.png", "http://game", r => posted = r);
		// A refused login answers false.
		Assert.False(posted);

		TwitterAndroid.acceptsLogin = true;
		Assert.True(SocialIntegrationBinding.TwitterWallPost("I won", "shot.png", "http://game", r => posted = r));
		Assert.True(posted);
		// The status is the message and the link joined by a space; 42 is the image's size in
		// bytes.
		Assert.Equal(new KeyValuePair<string, int>("I won http://game", 42), TwitterAndroid.timeline.Last());
	}

	[Fact]
	public void FollowIsAnsweredFalseAtOnceOfflineAndFollowsOnline()
	{
		bool? followed = null;
		Application.internetReachability = NetworkReachability.NotReachable;
		SocialIntegrationBinding.CheckTwitterFollow(r => followed = r);
		// Offline the answer is false at once, with no login.
		Assert.False(followed);

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		SocialIntegrationBinding.CheckTwitterFollow(r => followed = r);
		Assert.True(followed);
		// Online it logs in, follows the account and answers true.
		Assert.Contains("YOUR_TWITTER_USER_ID", TwitterAndroid.following);
	}
}
