// The country clubs of the game-server stand-in: clubs and their members' titles (a player's
// club is UserState.csClubId), the pro shop's club tournament settings, club search and
// permission checks, the game server's club info, members and club events with their battles,
// the call router's club and bracket tournament lists, and the media server's country list.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandIns
{
	public static partial class GameServer
	{
		public sealed class Club
		{
			public int csClubId;
			public string name;
			public string country = "us";
			public int level = 1;
			public int maxFreeTourneys = 2;
			public int maxPaidTourneys = 1;
			/// <summary>The entry fees its tournaments may ask, both ends included.</summary>
			public int minEntryFee = 10;
			public int maxEntryFee = 100;
			/// <summary>The members a bracket tournament needs.</summary>
			public int minMemberCountForBrackets = 4;
		}

		/// <summary>An event in which clubs battle in pairs; a club scores what its members scored.</summary>
		public sealed class ClubEvent
		{
			public string id = Guid.NewGuid().ToString();
			public string title;
			public DateTime endDate = DateTime.UtcNow.AddDays(2);
			public readonly List<ClubBattle> battles = new List<ClubBattle>();
			/// <summary>Player to the points they scored in the event.</summary>
			public readonly Dictionary<string, int> scores = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		}

		public sealed class ClubBattle
		{
			public string id = Guid.NewGuid().ToString();
			public int challenger;
			public int challengee;
			public bool current = true;
		}

		public static readonly List<Club> clubs = new List<Club>
		{
			new Club { csClubId = 7, name = "Birdie Club" },
			new Club { csClubId = 8, name = "Eagle Club", country = "gb", level = 3 }
		};

		public static readonly List<ClubEvent> clubEvents = new List<ClubEvent>();

		/// <summary>Birdie Club runs one tournament.</summary>
		static GameServer()
		{
			tournaments.Add(new Tournament { name = "Birdie Club Open", csClubId = 7 });
		}

		/// <summary>A player as first seen: player2 owns Birdie Club, which is at turf war.</summary>
		private static UserState NewUser(string username)
		{
			return username.Equals("player2", StringComparison.OrdinalIgnoreCase)
				? new UserState { csClubId = 7, clubTitle = "Owner", turfWarState = "Active", turfWarEndDate = DateTime.UtcNow.AddDays(1) }
				: new UserState();
		}

		/// <summary>The countries of the media server's country list.</summary>
		public static readonly List<string> countries = new List<string> { "us", "gb", "de" };

		/// <summary>Each tournament setting the pro shop offers, with its choices as value and text.</summary>
		private static readonly (string setting, string[] values, string[] texts)[] courseSettings =
		{
			("PayOutRuleOptions", new[] { "Top1", "Top3", "Top10", "BracketWinnerTakesAll", "BracketTop4" }, new[] { "Winner", "Top 3", "Top 10", "Winner", "Top 4" }),
			("RoundDurationOptions", new[] { "1440", "2880", "4320", "7200", "10080" }, new[] { "24 hours", "48 hours", "72 hours", "5 days", "7 days" }),
			("ShotClockOptions", new[] { "0", "2", "3", "4", "30", "45" }, new[] { "Off", "2", "3", "4", "30", "45" }),
			("PlayTypeOptions", new[] { "1", "2" }, new[] { "Single play", "Unlimited play" }),
			("TeeCodeOptions", new[] { "Pro", "Men", "Ladies" }, new[] { "Pro tees", "Men's tees", "Ladies' tees" }),
			("GreenSpeedOptions", new[] { "Slow", "Medium", "Fast" }, new[] { "Slow", "Medium", "Fast" }),
			("WindSpeedOptions", new[] { "Calm", "Breezy", "Windy" }, new[] { "Calm", "Breezy", "Windy" })
		};

		/// <summary>The courses club tournaments are played on: code, name, game type and pin setups.</summary>
		private static readonly (string code, string name, string gameType, string[] pins)[] clubCourses =
		{
			("lakeside", "Lakeside", "StrokePlay", new[] { "Sunday", "Easy" }),
			("dunes", "The Dunes", "SkillChallenge", new string[0])
		};

		/// <summary>The rewards of a club event by the club's standing: first, last, passes.</summary>
		private static readonly (int start, int end, int passes)[] clubEventRewards = { (1, 1, 10), (2, 3, 5), (4, 100, 1) };

		private static Club FindClub(string csClubId)
		{
			return clubs.FirstOrDefault(c => c.csClubId.ToString() == csClubId);
		}

		private static IEnumerable<string> Members(int csClubId)
		{
			return accounts.Keys.Where(a => State(a).csClubId == csClubId && csClubId != 0);
		}

		private static string ClubName(int csClubId)
		{
			Club club = clubs.FirstOrDefault(c => c.csClubId == csClubId);
			return club == null ? "" : club.name;
		}

		/// <summary>Owners and directors of the club hold every club permission, other players none.</summary>
		private static bool Officer(string user, int csClubId)
		{
			return user != null && csClubId != 0 && State(user).csClubId == csClubId && (State(user).clubTitle == "Owner" || State(user).clubTitle == "Director");
		}

		private static bool Running(Tournament tournament)
		{
			return tournament.startDate <= DateTime.UtcNow && DateTime.UtcNow < tournament.endDate;
		}

		private static string UserOf(string csUserId)
		{
			return accounts.Keys.FirstOrDefault(a => CsUserId(a).ToString() == csUserId);
		}

		/// <summary>The profile's club.</summary>
		private static string ClubAttributes(string user)
		{
			UserState state = State(user);
			return " CsCountryClubId=\"" + state.csClubId + "\" CountryClub=\"" + Escape(ClubName(state.csClubId)) + "\"";
		}

		/// <summary>The player's club's turf war, as the profile and the turf war status send it.</summary>
		private static string TurfWarXml(UserState club)
		{
			return "<TurfWarState><e TurfWarState=\"" + club.turfWarState + "\" TurfWarEndDate=\"" + club.turfWarEndDate.ToString("o") + "\" HasActiveClashEvent=\""
				+ (club.hasActiveClashEvent ? "true" : "false") + "\" PassesSpent=\"" + club.passesSpent + "\" PassesRequired=\"" + club.passesRequired + "\" /></TurfWarState>";
		}

		private static Reply Countries()
		{
			return Xml("<countries>" + string.Concat(countries.Select(c => "<country>" + c + "</country>")) + "</countries>");
		}

		// The pro shop's club paths: tournament settings, club search and permission checks.
		private static Reply CountryClubProShop(string path, Dictionary<string, string> form, string session)
		{
			string user = session != null && sessions.TryGetValue(session, out string named) ? named : null;
			if (user == null)
				return ProShopError("Auth_NotLoggedIn", "Not logged in.");
			Club mine = clubs.FirstOrDefault(c => c.csClubId == State(user).csClubId);
			switch (path)
			{
				case "/tournament/countryclub/clubsettings":
					Club club = FindClub(Get(form, "csClubId"));
					if (club == null)
						return ProShopError("CountryClub_NotFound", "No club " + Get(form, "csClubId"));
					List<Tournament> running = tournaments.Where(t => t.csClubId == club.csClubId).ToList();
					return Xml("<CCTourneyClubSettings><CourseBuilderCurrency>0</CourseBuilderCurrency><CurrentMemberCount>" + Members(club.csClubId).Count() + "</CurrentMemberCount><ExperienceLevel>" + club.level
						+ "</ExperienceLevel><FreeTourneys>" + running.Count(t => t.entryFee == 0) + "</FreeTourneys><MaxFreeTourneys>" + club.maxFreeTourneys + "</MaxFreeTourneys><PaidTourneys>"
						+ running.Count(t => t.entryFee > 0) + "</PaidTourneys><MaxPaidTourneys>" + club.maxPaidTourneys + "</MaxPaidTourneys><MinMemberCountForBrackets>" + club.minMemberCountForBrackets
						+ "</MinMemberCountForBrackets>" + (Get(form, "includeAssets") == "1" ? "<TeeAssets />" : "") + "</CCTourneyClubSettings>");
				case "/tournament/countryclub/coursesettings":
					if (mine == null)
						return ProShopError("CountryClub_NotMember", "Not in a club.");
					return Xml("<CCTourneyCourseSettings><MinEntryFee>" + mine.minEntryFee + "</MinEntryFee><MaxEntryFee>" + mine.maxEntryFee + "</MaxEntryFee>"
						+ string.Concat(courseSettings.Select(s => "<" + s.setting + ">" + string.Concat(s.values.Select((v, i) => "<LevelOption><Value>" + v + "</Value><Text>" + Escape(s.texts[i]) + "</Text></LevelOption>")) + "</" + s.setting + ">"))
						+ "<Courses>" + string.Concat(clubCourses.Select(c => "<Course><Code>" + c.code + "</Code><Name>" + Escape(c.name) + "</Name><IsVirtual>false</IsVirtual><GameType>" + c.gameType + "</GameType><PinConfigOptions>"
							+ string.Concat(c.pins.Select(p => "<PinConfigOption><Code>" + p + "</Code><Label>" + p + " pins</Label></PinConfigOption>")) + "</PinConfigOptions></Course>")) + "</Courses></CCTourneyCourseSettings>");
				case "/countryclubs/find":
					string name = Get(form, "name");
					IEnumerable<Club> found = clubs.Where(c => c.name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0 && (Get(form, "country").Length == 0 || c.country == Get(form, "country")));
					switch (Get(form, "sort"))
					{
						case "Members":
							found = found.OrderByDescending(c => Members(c.csClubId).Count());
							break;
						case "Level":
							found = found.OrderByDescending(c => c.level);
							break;
						default:
							found = found.OrderBy(c => c.name, StringComparer.OrdinalIgnoreCase);
							break;
					}
					return Xml("<ArrayOfCountryClubData>" + string.Concat(found.Take(int.Parse(Get(form, "count"))).Select(c => "<CountryClubData><CsClubId>" + c.csClubId + "</CsClubId><CurrentMemberCount>" + Members(c.csClubId).Count()
						+ "</CurrentMemberCount><ExperienceLevel>" + c.level + "</ExperienceLevel><Location>" + c.country + "</Location><Name>" + Escape(c.name) + "</Name><UtcCreated>2020-01-01T00:00:00Z</UtcCreated></CountryClubData>")) + "</ArrayOfCountryClubData>");
				case "/countryclub/permissions/check":
					return Xml("<dictionary>" + string.Concat(List(Get(form, "permissions")).Select(p => "<item><key><string>" + Escape(p) + "</string></key><value><boolean>" + (Officer(user, State(user).csClubId) ? "true" : "false") + "</boolean></value></item>")) + "</dictionary>");
				default:
					return new Reply(404, "text/plain", "Not found: " + path);
			}
		}

		// The game server's club operations; null for any other operation.
		private static Reply CountryClubOperation(string operation, Dictionary<string, string> form, string user)
		{
			ClubEvent clubEvent = clubEvents.FirstOrDefault(e => e.id == Get(form, "EventId"));
			int myClub = State(user).csClubId;
			switch (operation)
			{
				case "GetCountryClubInfo":
					Club club = FindClub(Get(form, "csClubId"));
					if (club == null)
						return NeutronError(1130, "Country club not found");
					List<ClubEvent> events = clubEvents.Where(e => e.battles.Any(b => b.challenger == club.csClubId || b.challengee == club.csClubId)).ToList();
					return NeutronContent("CsClubIdRequested=\"" + club.csClubId + "\" CountryClubName=\"" + Escape(club.name) + "\" OwnerCountry=\"" + club.country + "\" OwnerUsername=\""
						+ Escape(Members(club.csClubId).FirstOrDefault(m => State(m).clubTitle == "Owner")) + "\" MemberCount=\"" + Members(club.csClubId).Count() + "\" CountryClubLevel=\"" + club.level
						+ "\" CountryClubActiveTourneyCount=\"" + tournaments.Count(t => t.csClubId == club.csClubId) + "\"", "<CountryClubEvent>" + string.Concat(events.Select(e => "<e CountryClubEventId=\"" + e.id
						+ "\" title=\"" + Escape(e.title) + "\" battleOn=\"1\" timeToEnd=\"" + (int)(e.endDate - DateTime.UtcNow).TotalSeconds + "\" />")) + "</CountryClubEvent>");
				case "GetCountryClubMembers":
					Club membersOf = FindClub(Get(form, "csClubId"));
					if (membersOf == null)
						return NeutronError(1130, "Country club not found");
					return NeutronContent("", "<CountryClubMembers>" + string.Concat(Members(membersOf.csClubId).Select(m => "<e Username=\"" + Escape(m) + "\" CsUserId=\"" + CsUserId(m) + "\" Level=\"" + State(m).level
						+ "\" CountryClubTitle=\"" + State(m).clubTitle + "\" />")) + "</CountryClubMembers>");
				case "GetCCEventLeaderboard":
					if (clubEvent == null)
						return NeutronError(1135, "Club event not found");
					int position = 0;
					return NeutronContent("", "<Clubs>" + string.Concat(EventStandings(clubEvent).Select(c => "<e Position=\"" + (++position) + "\" CountryClubName=\"" + Escape(ClubName(c)) + "\" Score=\"" + ClubScore(clubEvent, c)
						+ "\" Level=\"" + clubs.First(k => k.csClubId == c).level + "\" />")) + "</Clubs>");
				case "GetCCEventResults":
					if (clubEvent == null)
						return NeutronError(1135, "Club event not found");
					return NeutronContent("", "<Battles>" + string.Concat(clubEvent.battles.Select(b => "<e BattleId=\"" + b.id + "\" IsCurrentBattle=\"" + (b.current ? 1 : 0) + "\"><Challengee "
						+ BattleClub(clubEvent, b.challengee) + " /><Challenger " + BattleClub(clubEvent, b.challenger) + " /></e>")) + "</Battles>");
				case "GetCCEventRewards":
					if (clubEvent == null)
						return NeutronError(1135, "Club event not found");
					int standing = EventStandings(clubEvent).IndexOf(myClub) + 1;
					var reward = clubEventRewards.FirstOrDefault(r => standing >= r.start && standing <= r.end);
					return NeutronContent("", (standing == 0 ? "" : "<ClubScore CountryClubName=\"" + Escape(ClubName(myClub)) + "\" Score=\"" + ClubScore(clubEvent, myClub) + "\" Position=\"" + standing + "\" />")
						+ (reward.passes == 0 ? "" : RewardXml("Reward", reward)) + "<RewardList>" + string.Concat(clubEventRewards.Select(r => RewardXml("e", r))) + "</RewardList>");
				case "GetCCEventBattleInfo":
					if (clubEvent == null)
						return NeutronError(1135, "Club event not found");
					ClubBattle battle = clubEvent.battles.FirstOrDefault(b => b.current && (b.challenger == myClub || b.challengee == myClub));
					if (battle == null)
						return NeutronContent("IsChallengePending=\"0\"", "<BattleInfo />");
					int opponent = battle.challenger == myClub ? battle.challengee : battle.challenger;
					int place = 0;
					return NeutronContent("IsChallengePending=\"0\"", "<BattleInfo><e timeToEnd=\"" + (int)(clubEvent.endDate - DateTime.UtcNow).TotalSeconds + "\"><OpponentClub " + BattleClub(clubEvent, opponent)
						+ " /><MyClub " + BattleClub(clubEvent, myClub) + " /><Top10>" + string.Concat(BattleStandings(clubEvent, battle).Take(10).Select(p => "<e Position=\"" + (++place) + "\" UserName=\"" + Escape(p)
						+ "\" Score=\"" + Score(clubEvent, p) + "\" CountryClubName=\"" + Escape(ClubName(State(p).csClubId)) + "\" IsChallengeeString=\"" + (State(p).csClubId == battle.challengee ? "True" : "False") + "\" />"))
						+ "</Top10></e></BattleInfo>");
				case "GetCCBattleResults":
					ClubEvent ofBattle = clubEvents.FirstOrDefault(e => e.battles.Any(b => b.id == Get(form, "CountryClubBattleId")));
					if (ofBattle == null)
						return NeutronError(1136, "Club battle not found");
					ClubBattle fought = ofBattle.battles.First(b => b.id == Get(form, "CountryClubBattleId"));
					int rank = 0;
					return NeutronContent("", "<Members>" + string.Concat(BattleStandings(ofBattle, fought).Select(p => "<e Rank=\"" + (++rank) + "\" Score=\"" + Score(ofBattle, p) + "\" ClubName=\""
						+ Escape(ClubName(State(p).csClubId)) + "\" PlayerName=\"" + Escape(p) + "\" />")) + "</Members><Awards />");
				default:
					return null;
			}
		}

		private static int Score(ClubEvent clubEvent, string player)
		{
			return clubEvent.scores.TryGetValue(player, out int score) ? score : 0;
		}

		private static int ClubScore(ClubEvent clubEvent, int csClubId)
		{
			return Members(csClubId).Sum(m => Score(clubEvent, m));
		}

		/// <summary>The clubs of an event by score, highest first.</summary>
		private static List<int> EventStandings(ClubEvent clubEvent)
		{
			return clubEvent.battles.SelectMany(b => new[] { b.challenger, b.challengee }).Distinct().OrderByDescending(c => ClubScore(clubEvent, c)).ToList();
		}

		/// <summary>The members of both clubs of a battle by score, highest first.</summary>
		private static IEnumerable<string> BattleStandings(ClubEvent clubEvent, ClubBattle battle)
		{
			return Members(battle.challenger).Concat(Members(battle.challengee)).OrderByDescending(p => Score(clubEvent, p)).ThenBy(p => p, StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>A club's attributes in an event: its score and its battles won and lost.</summary>
		private static string BattleClub(ClubEvent clubEvent, int csClubId)
		{
			int score = ClubScore(clubEvent, csClubId);
			List<int> opponents = clubEvent.battles.Where(b => b.challenger == csClubId || b.challengee == csClubId).Select(b => b.challenger == csClubId ? b.challengee : b.challenger).ToList();
			return "ClubName=\"" + Escape(ClubName(csClubId)) + "\" Score=\"" + score + "\" DisplayScore=\"" + score + "\" Wins=\"" + opponents.Count(o => score > ClubScore(clubEvent, o)) + "\" Losses=\""
				+ opponents.Count(o => score < ClubScore(clubEvent, o)) + "\" Members=\"" + Members(csClubId).Count() + "\" MembersPlayed=\"" + Members(csClubId).Count(m => clubEvent.scores.ContainsKey(m)) + "\"";
		}

		private static string RewardXml(string element, (int start, int end, int passes) reward)
		{
			return "<" + element + " StandingStart=\"" + reward.start + "\" StandingEnd=\"" + reward.end + "\" PassesCount=\"" + reward.passes + "\" />";
		}

		// The call router's club and bracket tournaments; null for any other method.
		private static Reply CountryClubCall(string method, Dictionary<string, string> form)
		{
			string user = UserOf(Get(form, "csUserId"));
			Tournament bracket = tournaments.FirstOrDefault(t => t.bracket && t.id.ToString() == Get(form, "tournamentId"));
			switch (method)
			{
				case "GetCountryClubInfo":
					if (int.Parse(Get(form, "csClubId")) < 0)
						return SoapFault("Club ids are not negative");
					Club settingsOf = FindClub(Get(form, "csClubId"));
					if (settingsOf == null)
						return Soap(method, 1, "Club not found", "");
					// Each permission names the asking player's rank when they hold it, else None.
					string rank = Officer(user, settingsOf.csClubId) ? "Officer" : "None";
					return Soap(method, 0, "club " + settingsOf.csClubId, "<CountryClubs><CountryClubData>" + string.Concat(new[] { "SuperPass", "Message", "Email", "Invite", "Approve", "CreateTourney", "ManageCourses", "PublishCourses" }
						.Select(p => "<" + p + "Permission>" + rank + "</" + p + "Permission>")) + "</CountryClubData></CountryClubs>");
				case "GetActiveCountryClubTournaments":
					if (user == null)
						return Soap(method, 1, "Unknown user", "");
					return Soap(method, 0, "", "<CountryClubTournamentDataArray>" + string.Concat(tournaments.Where(t => t.csClubId != 0 && t.csClubId == State(user).csClubId && Running(t))
						.Select(t => "<CountryClubTournamentData>" + TournamentXml(t) + "</CountryClubTournamentData>")) + "</CountryClubTournamentDataArray>");
				case "GetActiveBracketTournaments":
					return Soap(method, 0, "", "<BracketTournamentDatas>" + string.Concat(tournaments.Where(t => t.bracket && Running(t)).Select(t => "<BracketTournamentData>" + TournamentXml(t) + "</BracketTournamentData>")) + "</BracketTournamentDatas>");
				case "GetBracketTournament":
					if (bracket == null)
						return Soap(method, 1059, "Tournament not found", "");
					return Soap(method, 0, bracket.name, "<BracketTournamentDatas><BracketTournamentData>" + TournamentXml(bracket) + "</BracketTournamentData></BracketTournamentDatas>");
				case "GetBracketTournamentScores":
					if (bracket == null)
						return Soap(method, 1059, "Tournament not found", "");
					return Soap(method, 0, bracket.name, "<BracketTournamentScores xmlns:a=\"http://schemas.microsoft.com/2003/10/Serialization/Arrays\">" + BracketRounds(bracket) + "</BracketTournamentScores>");
				default:
					return null;
			}
		}

		/// <summary>
		/// The rounds of a knock-out in the order the entrants joined: round 1 pairs them off, the
		/// fewer strokes goes through, and each later round pairs the winners of the one before.
		/// </summary>
		private static string BracketRounds(Tournament bracket)
		{
			string rounds = "";
			List<string> players = bracket.entrants.ToList();
			for (int round = 1; players.Count > 1; round++)
			{
				List<string> winners = new List<string>();
				string matches = "";
				for (int i = 0; i + 1 < players.Count; i += 2)
				{
					string one = players[i], two = players[i + 1];
					string winner = Score(bracket, two) < Score(bracket, one) ? two : one;
					winners.Add(winner);
					matches += "<BracketTournamentRoundScoreData xmlns=\"Exitgames.Torrifen.GameServer\"><Number>" + (i / 2 + 1) + "</Number><CsUserId1>" + CsUserId(one) + "</CsUserId1><UserName1>" + Escape(one)
						+ "</UserName1><Score1>" + Score(bracket, one) + "</Score1><CsUserId2>" + CsUserId(two) + "</CsUserId2><UserName2>" + Escape(two) + "</UserName2><Score2>" + Score(bracket, two)
						+ "</Score2><WinnerCsUserId>" + CsUserId(winner) + "</WinnerCsUserId></BracketTournamentRoundScoreData>";
				}
				rounds += "<a:KeyValueOfintArrayOfBracketTournamentRoundScoreDataXyz><a:Key>" + round + "</a:Key><a:Value>" + matches + "</a:Value></a:KeyValueOfintArrayOfBracketTournamentRoundScoreDataXyz>";
				players = winners;
			}
			return rounds;
		}
	}
}
