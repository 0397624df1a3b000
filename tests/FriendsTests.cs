using System.Linq;
using TORRIFEN.DAO.GameServer.Events;
using Xunit;

public class FriendsTests : EngineTest
{
	public FriendsTests()
	{
		Boot();
	}

	private static string FindUserId(string name)
	{
		return Send(new FindPlayersRequest(name, null, null, null, false)).response.playerSearchData.Single().userId;
	}

	private static BuddyOpRequest BuddyOp(BuddyOpRequest.Type type, string userId)
	{
		return Send(new BuddyOpRequest { type = type, userId = userId });
	}

	[Fact]
	public void AcceptedRequestBecomesAFriendWithPresenceUntilRemoved()
	{
		StandIns.GameServer.accounts["ann"] = StandIns.GameServer.accounts["bob"] = "pw";
		LogIn("ann", "pw");
		string bob = FindUserId("bob");
		LogIn("bob", "pw");
		BuddyOp(BuddyOpRequest.Type.SendRequest, FindUserId("ann"));
		LogIn("ann", "pw");
		FindPlayersRequest search = Send(new FindPlayersRequest("bob", null, null, null, true));
		ClientSession.instance.pendingFriends.AddRange(FriendsLogic.CreateFriends(search.response.playerSearchData));
		Assert.Equal(1, FriendsLogic.numPendingFriends);

		Assert.True(FriendsLogic.HandleBuddyOpRequest(BuddyOp(BuddyOpRequest.Type.AcceptRequestAndAdd, bob)));
		Assert.Equal((1, 0, 1), (FriendsLogic.numFriends, FriendsLogic.numPendingFriends, FriendsLogic.numOnlineFriends));
		FriendsLogic.HandlePresenceEvent(new PresenceEvent { userId = bob, isOnline = false });
		Assert.Equal(0, FriendsLogic.numOnlineFriends);
		FriendsLogic.HandleBuddyEvent(new BuddyEvent { type = (int)BuddyOpRequest.Type.RemoveBilateral, userId = bob });
		Assert.False(FriendsLogic.IsFriend(bob));
	}

	[Fact]
	public void BlockedPlayersAreReadAndShareNamesThePlayer()
	{
		StandIns.GameServer.accounts["cleo"] = "pw";
		StandIns.GameServer.users["cleo"] = new StandIns.GameServer.UserState();
		StandIns.GameServer.users["cleo"].blockedUserIds.Add("4f1c");
		LogIn("cleo", "pw");
		GetBlockedPlayersRequest blocked = Send(new GetBlockedPlayersRequest { csUserId = PlayerLogic.CurrentPlayer.CsUserId });
		Assert.Equal(new[] { "4f1c" }, blocked.response.userIds);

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
		Assert.False(FriendsLogic.HandleBuddyOpRequest(accept));
		Assert.True(FriendsLogic.HandleBuddyOpRequest(new BuddyOpRequest { type = BuddyOpRequest.Type.RejectRequest, userId = "u2" }));
		Assert.Equal((1, 0), (FriendsLogic.numFriends, session.pendingFriends.Count));

		BuddyEvent sent = new BuddyEvent { type = (int)BuddyOpRequest.Type.SendRequest, userId = "u3" };
		FriendsLogic.HandleBuddyEvent(sent);
		FriendsLogic.HandleBuddyEvent(sent);
		Assert.Equal(1, FriendsLogic.numPendingFriends);
		FriendsLogic.HandleBuddyEvent(new BuddyEvent { type = (int)BuddyOpRequest.Type.RemoveBilateral, userId = "u3" });
		Assert.Equal(0, FriendsLogic.numPendingFriends);

		session.friends.Add(new FriendData { userId = "u4", username = "Bea" });
		session.activePlayer = new Player { UserId = "u4" };
		FriendsLogic.HandlePresenceEvent(new PresenceEvent { userId = "u4", isOnline = true });
		FriendsLogic.HandlePresenceEvent(new PresenceEvent { userId = "u1", isOnline = true });
		Assert.Equal((1, false), (FriendsLogic.numOnlineFriends, FriendsLogic.FindFriendData("u4").isOnline));
		Assert.Equal(new[] { "Bea", "zed" }, FriendsLogic.GetFriendsSortedByUsername().Select(f => f.username));
		Assert.Equal("zed", session.friends[0].username);
	}
}
