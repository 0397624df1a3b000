using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using TORRIFEN.DAO.GameServer.Events;
using UnityEngine;
using Xunit;

public class FriendsTests : EngineTest
{
	public FriendsTests()
	{
		Boot();
	}

	/// <summary>Sends a game-server operation from another player's own device, logged in as them.</summary>
	private static void SendAs(string name, string password, string operation, Dictionary<string, string> parameters)
	{
		using HttpClient http = new HttpClient();
		string url = "http://127.0.0.1:" + StandIns.GameServer.DefaultPort + "/gameserver/2_0f/default.ashx?op=";
		// The same HttpClient is used for both posts, and its default handler keeps the Login
		// reply's cookies, so the operation runs as that player. EnsureSuccessStatusCode throws on
		// a failed status, which fails the test.
		http.PostAsync(url + "Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "Username", name }, { "Password", password } })).Result.EnsureSuccessStatusCode();
		http.PostAsync(url + operation, new FormUrlEncodedContent(parameters)).Result.EnsureSuccessStatusCode();
	}

	/// <summary>Logs player1 in through the front end, up to the footer on the home menu.</summary>
	private static TopFooterNavPanel LogInToFooter()
	{
		LogInToHome();
		return Find<TopFooterNavPanel>();
	}

	/// <summary>Notes, each frame after the commands' coroutines ran, whether an invitation banner is up.</summary>
	private sealed class BannerWatch : MonoBehaviour
	{
		/// <summary>
		/// The flag latches: once a banner has been seen, it stays true even after the banner
		/// closes.
		/// </summary>
		public bool seen;

		private void LateUpdate()
		{
			// LateUpdate runs after the frame's Update calls and the coroutines that yield null,
			// so a banner created by a command's coroutine is visible here in the same frame.
			seen |= FindObjectsOfType<MPBannerNotificationCommand>().Length > 0;
		}
	}

	[Fact]
	public void AnotherPlayersFriendRequestComesWithThePollAndTheFooterShowsIt()
	{
		TopFooterNavPanel footer = LogInToFooter();
		Assert.False(footer.friendNotification.activeSelf);
		// The request comes from player2's own HTTP session, so player1's client can only learn of
		// it through its poll.
		SendAs("player2", "birdie", "BuddyOp", new Dictionary<string, string> { { "Type", "3" }, { "UserId", PlayerLogic.CurrentPlayer.UserId } });
		RunUntil(() => FriendsLogic.numPendingFriends == 1);
		Assert.True(footer.friendNotification.activeSelf);
	}

	[Fact]
	public void AnInvitationFromThePollShowsItsBannerAndCountsOnTheFooterUntilCancelled()
	{
		TopFooterNavPanel footer = LogInToFooter();
		// A banner might open and close between two RunUntil checks, so the watch records it frame
		// by frame.
		BannerWatch banner = new GameObject("BannerWatch").AddComponent<BannerWatch>();
		StandIns.GameServer.QueueEvent("player1", "Invitation", "ActorSessionId=\"game-7\" InvitationType=\"FRIENDLY\"");
		RunUntil(() => banner.seen);
		Assert.EndsWith(" (1)", footer.friends.text);

		// The request count is taken before the cancel is queued, so the wait below looks for a
		// Quit sent after it.
		int since = StandIns.GameServer.received.Count;
		StandIns.GameServer.QueueEvent("player1", "InvitationCanceled", "ActorSessionId=\"game-7\" InvitationType=\"FRIENDLY\" QuitReason=\"Forfeit\"");
		RunUntil(() => Operations(since).Contains("Quit"));
		// Once the invitation is cancelled, the footer loses its " (1)" counter and goes back to
		// the plain label.
		Assert.Equal(StringTable.GetString("Generic.Friends"), footer.friends.text);
	}

	[Fact]
	public void BlockedPlayersAreReadAndShareNamesThePlayer()
	{
		StandIns.GameServer.accounts["cleo"] = "pw";
		StandIns.GameServer.users["cleo"] = new StandIns.GameServer.UserState();
		StandIns.GameServer.users["cleo"].blockedUserIds.Add("4f1c");
		LogIn("cleo", "pw");
		Send(new GetBlockedPlayersRequest { csUserId = PlayerLogic.CurrentPlayer.CsUserId });
		Assert.True(FriendsLogic.IsPlayerBlocked("4f1c"));

		// The share text is built with the logged-in username, and the test reads the first field
		// of the last recorded share.
		FriendsLogic.ShareWithFriends();
		Assert.Equal("Come play golf with me! Add cleo as a friend: https://community.localhost/friends/add", Prime31.EtceteraAndroid.shares.Last()[0]);
	}

	[Fact]
	public void RepeatedRepliesAndEventsChangeEachListOnce()
	{
		ClientSession session = ClientSession.instance;
		session.pendingFriends.Add(new FriendData { userId = "u1", username = "zed" });
		session.pendingFriends.Add(new FriendData { userId = "u2", username = "amy" });
		BuddyOpRequest accept = new BuddyOpRequest { type = BuddyOpRequest.Type.AcceptRequestAndAdd, userId = "u1" };
		Assert.True(FriendsLogic.HandleBuddyOpRequest(accept));
		// Accepting the same request a second time returns false, because u1 is no longer pending.
		Assert.False(FriendsLogic.HandleBuddyOpRequest(accept));
		Assert.True(FriendsLogic.HandleBuddyOpRequest(new BuddyOpRequest { type = BuddyOpRequest.Type.RejectRequest, userId = "u2" }));
		// Accepting moved u1 to friends and rejecting dropped u2, so one friend and no pending
		// requests remain.
		Assert.Equal((1, 0), (FriendsLogic.numFriends, session.pendingFriends.Count));

		BuddyEvent sent = new BuddyEvent { type = (int)BuddyOpRequest.Type.SendRequest, userId = "u3" };
		FriendsLogic.HandleBuddyEvent(sent);
		// A duplicate SendRequest event must not add a second pending entry.
		FriendsLogic.HandleBuddyEvent(sent);
		Assert.Equal(1, FriendsLogic.numPendingFriends);
		FriendsLogic.HandleBuddyEvent(new BuddyEvent { type = (int)BuddyOpRequest.Type.RemoveBilateral, userId = "u3" });
		Assert.Equal(0, FriendsLogic.numPendingFriends);

		session.friends.Add(new FriendData { userId = "u4", username = "Bea" });
		session.activePlayer = new Player { UserId = "u4" };
		// u4 is also the active player, so this presence event leaves u4 offline. Only u1's event
		// counts, giving one online friend.
		FriendsLogic.HandlePresenceEvent(new PresenceEvent { userId = "u4", isOnline = true });
		FriendsLogic.HandlePresenceEvent(new PresenceEvent { userId = "u1", isOnline = true });
		Assert.Equal((1, false), (FriendsLogic.numOnlineFriends, FriendsLogic.FindFriendData("u4").isOnline));
		// Bea is friend u4 and zed is u1, who was accepted above.
		Assert.Equal(new[] { "Bea", "zed" }, FriendsLogic.GetFriendsSortedByUsername().Select(f => f.username));
		// Sorting returns a new sequence: session.friends keeps zed, who was added first, at index
		// 0.
		Assert.Equal("zed", session.friends[0].username);
	}
}
