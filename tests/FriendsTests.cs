using System.Linq;
using TORRIFEN.DAO.GameServer.Events;
using Xunit;

public class FriendsTests : EngineTest
{
	public FriendsTests()
	{
		Boot();
	}

	private static void LogIn(string name)
	{
		RunToEnd(UserNameLoginCommand.Create(null, name, "pw"));
	}

	private static T Send<T>(T request) where T : Request
	{
		RunToEnd(ExecuteRequestCommand.Create(null, request, null));
		return request;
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
		LogIn("ann");
		string bob = FindUserId("bob");
		LogIn("bob");
		BuddyOp(BuddyOpRequest.Type.SendRequest, FindUserId("ann"));
		LogIn("ann");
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
		LogIn("cleo");
		GetBlockedPlayersRequest blocked = Send(new GetBlockedPlayersRequest { csUserId = PlayerLogic.CurrentPlayer.CsUserId });
		Assert.Equal(new[] { "4f1c" }, blocked.response.userIds);

		FriendsLogic.ShareWithFriends();
		Assert.Equal("Come play golf with me! Add cleo as a friend: https://community.localhost/friends/add", Prime31.EtceteraAndroid.shares.Last()[0]);
	}
}
