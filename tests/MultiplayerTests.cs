/*
 * Covers how the multiplayer game identifier is encoded, and the NeutronLogic handlers that keep a
 * game's actors, moderator and properties. A host encodes a name string and seekers match it with
 * their search strings, checked with both long and short keys; data strings are round-tripped
 * separately. The event tests feed handlers in a fixed order and check the game after each group,
 * including duplicate joins, repeated revisions, channels that do not apply and departing actors.
 */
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

	private static MpGameIdentifier Game(string courseId)
	{
		// Fields every test game shares; each test changes single fields to vary the match.
		return new MpGameIdentifier { gameType = GameType.StrokePlay, courseId = courseId, holeGroup = MpGameIdentifier.HoleGroup.Random3, gameMode = GameMode.Practice,
			maxPlayers = 2, shotTimeout = 30, minTierPresent = Tier.Amateur, minTierDesired = Tier.Default, coinsEntryFee = "100" };
	}

	private static bool Finds(MpGameIdentifier seeker, string name)
	{
		return System.Text.RegularExpressions.Regex.IsMatch(name.Substring("torrifen://".Length), "^" + seeker.EncodeSearchString().Substring("regex://".Length) + "$");
	}

	[Fact]
	public void LobbyNamesAreReadBackAndMatchedBySearches()
	{
		MobileConfigVars config = MobileConfigRepository.instance.MobileConfigVars;
		// Both restrictions are switched on, so the club id and the recently played user take part
		// in matching.
		config.restrictCCMatching = config.restrictRecentPlayerMatching = true;
		foreach (bool shortKeys in new[] { false, true })
		{
			config.useShortenedMatchmakingStrings = shortKeys;
			MpGameIdentifier host = Game("pebble");
			host.countryClubId = 7;
			host.userId = "u1";
			string name = host.EncodeNameString();
			MpGameIdentifier read = MpGameIdentifier.CreateFromNameString(name);
			// The fields read back from the name equal those set in Game.
			Assert.Equal(("pebble", MpGameIdentifier.HoleGroup.Random3, (int?)30, Tier.Amateur, Tier.Default, "100"),
				(read.courseId, read.holeGroup, read.shotTimeout, read.minTierPresent, read.minTierDesired, read.coinsEntryFee));
			MpGameIdentifier anyCourse = Game(null), clubmate = Game("pebble"), stranger = Game("pebble"), rematch = Game("pebble");
			anyCourse.shotTimeout = null;
			clubmate.countryClubId = 7;
			stranger.countryClubId = 8;
			rematch.recentlyPlayedUser = "u1";
			// Expected results in order. A seeker with no course and no timeout finds the game. A
			// seeker for another course does not. One with the same club id 7 does not, while one
			// with club 8 does. One that recently played the host's user id does not.
			Assert.Equal((true, false, false, true, false), (Finds(anyCourse, name), Finds(Game("links"), name), Finds(clubmate, name), Finds(stranger, name), Finds(rematch, name)));

			MpGameIdentifier device = Game("pebble");
			device.swingDeviceType = SwingDeviceType.SkyTrak;
			read = MpGameIdentifier.CreateFromNameString(device.EncodeNameString());
			// A swing device in the name reads back, and the entry fee then reads back as null.
			Assert.Equal((SwingDeviceType.SkyTrak, null), (read.swingDeviceType, read.coinsEntryFee));
			// A seeker with no device does not find a device game.
			Assert.False(Finds(Game("pebble"), device.EncodeNameString()));

			MpGameIdentifier room = Game("pebble");
			room.jalleviaRoomId = "room9";
			read = MpGameIdentifier.CreateFromNameString(room.EncodeNameString());
			// The room id round-trips, and the name carries no CV2= key.
			Assert.Equal(("room9", false), (read.jalleviaRoomId, room.EncodeNameString().Contains("CV2=")));
		}
		MpGameIdentifier data = MpGameIdentifier.CreateFromDataString(Game("pebble").EncodeDataString());
		Assert.Equal(("pebble", GameType.StrokePlay, (GameMode?)GameMode.Practice, (int?)30), (data.courseId, data.gameType, data.gameMode, data.shotTimeout));
		MpGameIdentifier unset = Game(null);
		unset.gameMode = null;
		unset.shotTimeout = null;
		data = MpGameIdentifier.CreateFromDataString(unset.EncodeDataString());
		// An unset course and mode read back as null, and an unset timeout reads back as 90.
		Assert.Equal(((string)null, (GameMode?)null, (int?)90), (data.courseId, data.gameMode, data.shotTimeout));
		Assert.Equal("ShotTimeout=45;SWD=2", MpGameIdentifier.GetRematchName(45, SwingDeviceType.Evritix));
		// A hole-group pattern it does not know throws ArgumentException.
		Assert.Throws<System.ArgumentException>(() => MpGameIdentifier.DecodeHoleGroup("[a-zA-Z]+_9"));
	}

	[Fact]
	public void OpenAndActivateRepliesAndGameEventsKeepTheGame()
	{
		// Two accounts with the same password. The second login changes the current player, so the
		// activate request is sent as the second user.
		StandIns.GameServer.accounts["dan"] = StandIns.GameServer.accounts["eve"] = "pw";
		LogIn("dan", "pw");
		string name = Game("neutron-links").EncodeNameString();
		// Send runs the request to its end. The reply builds a game in setup with actor 2 as
		// moderator, and the opener's actor starts out inactive.
		NeutronGame game = NeutronLogic.CreateGame(Send(new OpenGameRequest { name = name }).response);
		Assert.Equal((NeutronGameState.Setup, 2, name), (game.state, game.moderatorActorNum, game.name));
		Assert.Equal(NeutronActorState.Inactive, NeutronLogic.FindActorByUserId(game, PlayerLogic.CurrentPlayer.UserId).state);

		LogIn("eve", "pw");
		NeutronLogic.HandleActivate(game, Send(new ActivateRequest { name = name }).response);
		// The activating player becomes actor 3, which makes two actors.
		NeutronActor eve = NeutronLogic.FindActorByNum(game, 3);
		Assert.Equal(("eve", NeutronActorState.Active, 2), (eve.username, eve.state, game.actors.Count));

		// An in-game diff setting the equipping property to "4" moves actor 3 to ReadyToPlay.
		NeutronLogic.HandlePropertyChanged(game, new PropertyChangedEvent { channelType = NeutronChannelType.InGame, sourceActorNum = 3, revision = 1, isDiff = true,
			properties = { new PropertyChangedEvent.Property { key = NeutronActor.kPropertyEquipping, value = "4" } } });
		NeutronLogic.HandleStart(game, new StartEvent { data = new PropertyData { { NeutronGame.kPropertyKeyGameKey, "g1" } } });
		// After the quit, actor 2 stays in the list as Left, and the event passes moderation to
		// actor 3.
		NeutronLogic.HandleQuit(game, new QuitEvent { sourceActorNum = 2, moderatorActorNum = 3 });
		Assert.Equal((MpPlayerEquipState.ReadyToPlay, NeutronGameState.Running, "g1", 3), (eve.equipState, game.state, game.properties[NeutronGame.kPropertyKeyGameKey], game.moderatorActorNum));
		Assert.Equal(new[] { NeutronActorState.Left, NeutronActorState.Active }, game.actors.Select(a => a.state));
	}

	private static PropertyChangedEvent Change(int actorNum, int revision, bool isDiff, params string[] pairs)
	{
		PropertyChangedEvent change = new PropertyChangedEvent { channelType = NeutronChannelType.InGame, sourceActorNum = actorNum, revision = revision, isDiff = isDiff };
		for (int i = 0; i < pairs.Length; i += 2)
			change.properties.Add(new PropertyChangedEvent.Property { key = pairs[i], value = pairs[i + 1] });
		return change;
	}

	[Fact]
	public void GameEventsKeepActorsUniqueAndPropertiesByRevision()
	{
		NeutronGame game = new NeutronGame { state = NeutronGameState.Setup };
		NeutronLogic.HandleJoin(game, new JoinEvent { sourceActorNum = 3, userId = "u3", username = "ann", status = NeutronActorState.Active, moderatorActorNum = 3 });
		// A second join with an actor number already in the game is dropped, so the first user
		// stays. The other join type adds actor 2 by gsActorNr.
		NeutronLogic.HandleJoin(game, new JoinEvent { sourceActorNum = 3, userId = "u9", username = "bob", moderatorActorNum = 3 });
		NeutronLogic.HandleJoin(game, new JalleviaJoinEvent { gsActorNr = 2, userId = "u2", username = "cat", playerState = (JalleviaActorState)1 });
		Assert.Equal(new[] { "ann", "cat" }, game.actors.Select(a => a.username));
		// The host is actor 2, and its index, 1, follows the join order.
		Assert.Equal((2, 1), (NeutronLogic.GetHostActorNum(game), NeutronLogic.FindActorIndexByUserId(game, "u2")));

		NeutronActor ann = game.actors[0];
		NeutronLogic.HandlePropertyChanged(game, Change(3, 4, false, "a", "1", "b", "1"));
		ann.revision = 5;
		// Of the two diffs at revision 6, only the first applies, so a ends as "3", and b from the
		// full set stays.
		NeutronLogic.HandlePropertyChanged(game, Change(3, 5, true, "a", "2"));
		NeutronLogic.HandlePropertyChanged(game, Change(3, 6, true, "a", "3"));
		NeutronLogic.HandlePropertyChanged(game, Change(3, 6, true, "a", "4"));
		Assert.Equal(("3", "1"), (ann.properties["a"], ann.properties["b"]));
		// A full (non-diff) set replaces all properties, leaving only c. A change on the global
		// short-life channel leaves the actor untouched.
		NeutronLogic.HandlePropertyChanged(game, Change(3, 0, false, "c", "1"));
		PropertyChangedEvent lobby = Change(3, 0, false);
		lobby.channelType = NeutronChannelType.GlobalShortLife;
		NeutronLogic.HandlePropertyChanged(game, lobby);
		Assert.Equal(new[] { "c" }, ann.properties.Keys);

		// Deactivate keeps the actor in the list but marks it inactive, and takes the moderator
		// number from the event.
		NeutronLogic.HandleDeactivate(game, new DeactivateEvent { sourceActorNum = 3, moderatorActorNum = 2 });
		Assert.Equal((NeutronActorState.Inactive, 2), (ann.state, game.moderatorActorNum));
		NeutronLogic.HandleQuit(game, new QuitEvent { sourceActorNum = 3, moderatorActorNum = 2 });
		// After the inactive actor quits and a kick names an actor that is not in the game, only
		// actor 2 remains, and the moderator is 4, from the last event.
		NeutronLogic.HandleKicked(game, new KickedEvent { sourceActorNum = 7, moderatorActorNum = 4 });
		Assert.Equal("cat", game.actors.Single().username);
		Assert.Equal(4, game.moderatorActorNum);
	}
}
