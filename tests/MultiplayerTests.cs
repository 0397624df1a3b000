using System.Linq;
using TORRIFEN.DAO.GameServer;
using TORRIFEN.DAO.GameServer.Events;
using Xunit;

public class MultiplayerTests : EngineTest
{
	public MultiplayerTests()
	{
		Boot();
	}

	private static T Send<T>(T request) where T : Request
	{
		RunToEnd(ExecuteRequestCommand.Create(null, request, null));
		return request;
	}

	private static MpGameIdentifier Game(string courseId)
	{
		return new MpGameIdentifier { gameType = GameType.StrokePlay, courseId = courseId, holeGroup = MpGameIdentifier.HoleGroup.Random3, gameMode = GameMode.Practice,
			maxPlayers = 2, shotTimeout = 30, minTierPresent = Tier.Amateur, minTierDesired = Tier.Default, coinsEntryFee = "100" };
	}

	[Fact]
	public void LobbyNamesAreReadBackAndMatchedBySearches()
	{
		string name = Game("pebble").EncodeNameString();
		MpGameIdentifier read = MpGameIdentifier.CreateFromNameString(name);
		Assert.Equal(("pebble", MpGameIdentifier.HoleGroup.Random3, (int?)30, Tier.Amateur, Tier.Default, "100"),
			(read.courseId, read.holeGroup, read.shotTimeout, read.minTierPresent, read.minTierDesired, read.coinsEntryFee));

		MpGameIdentifier seeker = Game(null);
		seeker.shotTimeout = null;
		Assert.Matches("^" + seeker.EncodeSearchString().Substring("regex://".Length) + "$", name.Substring("torrifen://".Length));
		Assert.DoesNotMatch("^" + Game("links").EncodeSearchString().Substring("regex://".Length) + "$", name.Substring("torrifen://".Length));

		MpGameIdentifier data = MpGameIdentifier.CreateFromDataString(Game("pebble").EncodeDataString());
		Assert.Equal(("pebble", GameType.StrokePlay, (GameMode?)GameMode.Practice, (int?)30), (data.courseId, data.gameType, data.gameMode, data.shotTimeout));
	}

	[Fact]
	public void OpenAndActivateRepliesAndGameEventsKeepTheGame()
	{
		StandIns.GameServer.accounts["dan"] = StandIns.GameServer.accounts["eve"] = "pw";
		RunToEnd(UserNameLoginCommand.Create(null, "dan", "pw"));
		string name = Game("neutron-links").EncodeNameString();
		NeutronGame game = NeutronLogic.CreateGame(Send(new OpenGameRequest { name = name }).response);
		Assert.Equal((NeutronGameState.Setup, 2, name), (game.state, game.moderatorActorNum, game.name));
		Assert.Equal(NeutronActorState.Inactive, NeutronLogic.FindActorByUserId(game, PlayerLogic.CurrentPlayer.UserId).state);

		RunToEnd(UserNameLoginCommand.Create(null, "eve", "pw"));
		NeutronLogic.HandleActivate(game, Send(new ActivateRequest { name = name }).response);
		NeutronActor eve = NeutronLogic.FindActorByNum(game, 3);
		Assert.Equal(("eve", NeutronActorState.Active, 2), (eve.username, eve.state, game.actors.Count));

		NeutronLogic.HandlePropertyChanged(game, new PropertyChangedEvent { channelType = NeutronChannelType.InGame, sourceActorNum = 3, revision = 1, isDiff = true,
			properties = { new PropertyChangedEvent.Property { key = NeutronActor.kPropertyEquipping, value = "4" } } });
		NeutronLogic.HandleStart(game, new StartEvent { data = new PropertyData { { NeutronGame.kPropertyKeyGameKey, "g1" } } });
		NeutronLogic.HandleQuit(game, new QuitEvent { sourceActorNum = 2, moderatorActorNum = 3 });
		Assert.Equal((MpPlayerEquipState.ReadyToPlay, NeutronGameState.Running, "g1", 3), (eve.equipState, game.state, game.properties[NeutronGame.kPropertyKeyGameKey], game.moderatorActorNum));
		Assert.Equal(new[] { NeutronActorState.Left, NeutronActorState.Active }, game.actors.Select(a => a.state));
	}
}
