/*
 * Turns a multiplayer game's settings into key=value strings for naming and searching games, and
 * parses names back into fields. Callers set the public fields and call EncodeNameString or
 * EncodeSearchString; each reads the config to choose long or short keys, builds a dictionary in a
 * Mode, then EncodeDictionary writes it in a fixed key order. In Search mode, unset fields, tiers,
 * reputation, club and recent player become regex fragments lined up with the Name values.
 * CreateFromNameString reads the same config flag, so both sides must share it; the data string is
 * a separate JSON form with short keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Prime31;

/// Used to encode a multiplayer game ID.
public class MpGameIdentifier
{
	public bool allowGreenFee;
	public bool challenge;
	public string courseId;
	/// <summary>
	/// Null is written as ANY in names and data and as [^;]+ in searches; a decoded ANY turns back
	/// into null.
	/// </summary>
	public GameMode? gameMode;
	public GameType gameType;
	public HoleGroup holeGroup;
	/// <summary>
	/// Defaults to true, and decoding a name without the mobile-client key keeps it true.
	/// </summary>
	public bool isMobileClient = true;
	public int maxPlayers;
	/// <summary>
	/// Tiers are placed by int value into ten-character masks, so only values 0 to 9 put their
	/// marker inside the mask.
	/// </summary>
	public Tier minTierPresent;
	public Tier minTierDesired;
	public int? shotTimeout;
	public bool useRealisticTerrain;
	public SwingDeviceType swingDeviceType;
	public string userName;
	public string userId;
	public string rematchGameID;
	public string courseName;
	public string coinsEntryFee;
	public bool coinsTieBreakEnabled;
	/// <summary>
	/// Null leaves the key out of encoded strings, and name decoding yields null when the key is
	/// absent.
	/// </summary>
	public bool? isJallevia;
	public string jalleviaRoomId;
	/// <summary>
	/// Written into names only when useAdvancedCoinMatchMaking is set; searches write
	/// coinStreakSearchRegex into the same slot instead.
	/// </summary>
	public int coinStreakAvgScore;
	public string coinStreakSearchRegex;
	public bool useAdvancedCoinMatchMaking;
	public bool nextShotPotentialLogic;
	/// <summary>
	/// Zero means no club: names write "0" and searches write the any-value pattern.
	/// </summary>
	public int countryClubId;
	/// <summary>
	/// Used only in searches, where it excludes games whose user-id value begins with it.
	/// </summary>
	public string recentlyPlayedUser;
	private static Dictionary<string, int> courseTypesTable;

	/// Keys for game identifier. These must be in order and must be unique.
	private static class Keys
	{
		public const string Type = "Type";
		public const string CourseId = "CourseId";
		public const string NumOfHoles = "NumOfHoles";
		public const string Mode = "Mode";
		public const string Mp = "MP";
		public const string ShotTimeout = "ShotTimeout";
		public const string UseRealisticTerrain = "UseRealisticTerrain";
		public const string Challenge = "challenge";
		public const string Tiers = "tiers";
		public const string Rep = "rep";
		public const string CoinsEntryFee = "CV2";
		public const string MobileClient = "MobileClient";
		public const string GreenFee = "greenfee";
		public const string Username = "username";
		public const string JalleVia = "Jallevia";
		public const string JalleviaRoomId = "JalleviaRoomId";
		public const string CoinStreakAvgScore = "Avg";
		public const string SwingDevice = "SWD";
		public const string NextShotPotentialLogic = "CG";
		public const string CountryClubId = "CC";
		public const string UserId = "U";
		/// <summary>
		/// Used instead of All when jalleviaRoomId is set, so challenge, rep, green fee, entry fee,
		/// average, swing device and next-shot keys are never emitted for a room game.
		/// </summary>
		public static readonly string[] JalleviaKeys = new[] { Type, CourseId, NumOfHoles, Mode, Mp, ShotTimeout, UseRealisticTerrain, Tiers, JalleviaRoomId, MobileClient, JalleVia };

		/// <summary>
		/// Returns a new array on each get, so callers cannot change the shared order; names and
		/// searches are both written in this order, which lets a search's fragments line up with a
		/// name's values.
		/// </summary>
		public static string[] All
		{
			get {
				return new[] { Type, CourseId, NumOfHoles, Mode, Mp, ShotTimeout, UseRealisticTerrain, Challenge, Tiers, Rep, CoinsEntryFee, MobileClient, JalleVia, CountryClubId, UserId, GreenFee, JalleviaRoomId, CoinStreakAvgScore, SwingDevice, NextShotPotentialLogic };
			}
		}

		/// <summary>
		/// Key order for GetRematchName: shot timeout first, then the swing device when present.
		/// </summary>
		public static readonly string[] Rematch = new[] { ShotTimeout, SwingDevice };
	}

	/// <summary>
	/// Used when the config enables shortened matchmaking strings, and always for the data string;
	/// the room list adds the club and user-id search keys that the long room list lacks.
	/// </summary>
	private static class ShortKeys
	{
		public const string Type = "gt";
		public const string CourseId = "cid";
		public const string CourseName = "c";
		public const string NumOfHoles = "h";
		public const string Mode = "gm";
		public const string Mp = "MP";
		public const string ShotTimeout = "st";
		public const string UseRealisticTerrain = "urt";
		public const string Challenge = "challenge";
		public const string Tiers = "tiers";
		public const string Rep = "r";
		public const string CoinsEntryFee = "CV2";
		public const string MobileClient = "mc";
		public const string GreenFee = "gf";
		public const string Username = "un";
		public const string JalleVia = "tg";
		public const string JalleviaRoomId = "tgid";
		public const string CoinStreakAvgScore = "Avg";
		public const string SwingDevice = "swd";
		public const string NextShotPotentialLogic = "cg";
		public const string UserId = "uid";
		public const string CountryClubId = "cc";
		/// <summary>
		/// Key for the user id in short names and searches; the uid key is read only from the data
		/// JSON.
		/// </summary>
		public const string UserIdSearch = "u";
		public const string RematchGameID = "rematch_gid";
		public static readonly string[] JalleviaKeys = new[] { Type, CourseId, NumOfHoles, Mode, Mp, ShotTimeout, UseRealisticTerrain, Tiers, JalleviaRoomId, MobileClient, JalleVia, CountryClubId, UserIdSearch };

		public static string[] All
		{
			get {
				return new[] { Type, CourseId, NumOfHoles, Mode, Mp, ShotTimeout, UseRealisticTerrain, Challenge, Tiers, Rep, CoinsEntryFee, MobileClient, JalleVia, CountryClubId, UserIdSearch, GreenFee, JalleviaRoomId, CoinStreakAvgScore, SwingDevice, NextShotPotentialLogic};
			}
		}

		/// <summary>
		/// Key order for the data JSON; GetDataDictionary fills only gt, cid, h, gm, st, challenge
		/// and gf, so the other keys are skipped when encoding and are only read when decoding.
		/// </summary>
		public static string[] Data
		{
			get {
				return new[] {Type, CourseId, CourseName, Mode, ShotTimeout, Challenge, GreenFee, Username, UserId, RematchGameID, NumOfHoles };
			}
		}
	}

	public enum HoleGroup : int
	{
		Any = 0,
		Front9 = 1,
		Back9 = 2,
		Any9 = 3,
		Full18 = 4,
		Random1 = 5,
		Random3 = 6,
		Random5 = 7,
		Random7 = 8
	}

	/// <summary>
	/// Selects what the encoders write: literal values for Name and Data, and regex fragments for
	/// Search.
	/// </summary>
	private enum Mode : int
	{
		Name = 0,
		Search = 1,
		Data = 2
	}

	private const char kKeyValueSeparator = '=';
	private const char kItemSeparator = ';';
	private const Tier kMaxTier = Tier.TourChampion;
	private const string kNamePrefix = "torrifen://";
	private const string kSearchPrefix = "regex://";
	/// <summary>
	/// Matches any non-empty value up to the next ';', standing in for an unset field in searches.
	/// </summary>
	private const string kAnyRegex = "[^;]+";
	/// <summary>
	/// Written in names and data for an unset course, game mode or hole group; decoding maps it
	/// back to null or HoleGroup.Any.
	/// </summary>
	private const string kAnyId = "ANY";

	//For keyData map encoded string
	private const char kKeyDataValueSeparator = ':';
	private const char kQuote = '"';
	private const char kComma = ',';

	/// <summary>
	/// Shot timeout written when shotTimeout is null outside Search mode.
	/// </summary>
	private const int kMaxShotTimeout = 90;

	public MpGameIdentifier()
	{
	}

	/// <summary>
	/// Read on every call, so the key style follows the config at the moment of each encode or
	/// decode.
	/// </summary>
	private MobileConfigVars config { get { return MobileConfigRepository.instance.MobileConfigVars; } }

	/// <summary>
	/// Throws if a required key (type, course, holes, mode or max players) is missing or one of
	/// their numbers fails to parse.
	/// </summary>
	public static MpGameIdentifier CreateFromNameString(string s)
	{
		var id = new MpGameIdentifier();

		if (id.config.useShortenedMatchmakingStrings)
		{
			id.DecodeNameStringShort(s);
		}
		else
		{
			id.DecodeNameString(s);
		}

		return id;
	}

	/// <summary>
	/// Parses the URL-encoded JSON form; only the game mode key is required.
	/// </summary>
	public static MpGameIdentifier CreateFromDataString(string s)
	{
		var id = new MpGameIdentifier();
		id.DecodeDataString(s);

		return id;
	}

	/// <summary>
	/// Builds a new instance with each listed field assigned from this one.
	/// </summary>
	public MpGameIdentifier Clone()
	{
		return new MpGameIdentifier {
			allowGreenFee = allowGreenFee,
			challenge = challenge,
			courseId = courseId,
			gameMode = gameMode,
			gameType = gameType,
			holeGroup = holeGroup,
			maxPlayers = maxPlayers,
			minTierDesired = minTierDesired,
			minTierPresent = minTierPresent,
			shotTimeout = shotTimeout,
			useRealisticTerrain = useRealisticTerrain,
			isMobileClient = isMobileClient,
			userName = userName,
			userId = userId,
			rematchGameID = rematchGameID,
			courseName = courseName,
			coinsEntryFee = coinsEntryFee,
			isJallevia = isJallevia,
			jalleviaRoomId = jalleviaRoomId,
			coinStreakAvgScore = coinStreakAvgScore,
			coinsTieBreakEnabled = coinsTieBreakEnabled,
			swingDeviceType = swingDeviceType,
			nextShotPotentialLogic = nextShotPotentialLogic
		};
	}

	/// <summary>
	/// Name and search use the same key list for the same field values, so the search's regex
	/// fragments sit in the same positions as a name written with the same options.
	/// </summary>
	public string EncodeNameString()
	{
		if (config.useShortenedMatchmakingStrings)
		{
			return EncodeDictionary(kNamePrefix, GetDictionaryShort(Mode.Name), GetEncodeKeysShort());
		}
		else
		{
			return EncodeDictionary(kNamePrefix, GetDictionary(Mode.Name), GetEncodeKeys());
		}
	}

	public string EncodeSearchString()
	{
		if (config.useShortenedMatchmakingStrings)
		{
			return EncodeDictionary(kSearchPrefix, GetDictionaryShort(Mode.Search), GetEncodeKeysShort());
		}
		else
		{
			return EncodeDictionary(kSearchPrefix, GetDictionary(Mode.Search), GetEncodeKeys());
		}
	}

	/// <summary>
	/// Always uses short keys and no prefix, e.g. {"gt":"1","cid":"ANY",...}, whatever
	/// useShortenedMatchmakingStrings says.
	/// </summary>
	public string EncodeDataString()
	{
		return EncodeDataDictionary(string.Empty, GetDataDictionary(), ShortKeys.Data);
	}

	/// <summary>
	/// A Jallevia room ID selects the reduced key list for both name and search.
	/// </summary>
	private string[] GetEncodeKeys()
	{
		if (!String.IsNullOrEmpty(jalleviaRoomId))
		{
			return Keys.JalleviaKeys;
		}
		return Keys.All;
	}

	private string[] GetEncodeKeysShort()
	{
		if (!String.IsNullOrEmpty(jalleviaRoomId))
		{
			return ShortKeys.JalleviaKeys;
		}
		return ShortKeys.All;
	}

	public void DecodeNameString(string s)
	{
		// Indexing the required keys below throws KeyNotFoundException when one is missing;
		// optional keys fall back to the defaults passed to the helpers.
		var data = DecodeDictionary(s);

		gameType = DecodeGameType(data[Keys.Type]);
		courseId = DecodeCourseId(data[Keys.CourseId]);
		holeGroup = DecodeHoleGroup(data[Keys.NumOfHoles]);
		gameMode = DecodeGameMode(data[Keys.Mode]);
		// int.Parse throws FormatException on a non-numeric max-players value.
		maxPlayers = int.Parse(data[Keys.Mp]);
		shotTimeout = DecodeInt(data, Keys.ShotTimeout, null);
		useRealisticTerrain = DecodeBool(data, Keys.UseRealisticTerrain, false).Value;
		challenge = DecodeBool(data, Keys.Challenge, false).Value;
		allowGreenFee = DecodeBool(data, Keys.GreenFee, false).Value;
		isMobileClient = DecodeBool(data, Keys.MobileClient, true).Value;
		
		// Tiers keep their previous values when the key is absent or malformed.
		if (data.ContainsKey(Keys.Tiers))
		{
			DecodeTiers(data[Keys.Tiers]);
		}
		// A swing-device key marks a non-ball game, and the coin and room fields are then left as
		// they were, matching GetDictionary, which writes them only for ball games.
		if (data.ContainsKey(Keys.SwingDevice))
		{
			swingDeviceType = DecodeSwingDeviceType(data[Keys.SwingDevice]);
		}
		else  //only decode these if its a ball based game
		{
			coinsEntryFee = DecodeString(data, Keys.CoinsEntryFee, null);
			// Tie-break follows from having any entry fee, so an empty or absent value turns it
			// off.
			coinsTieBreakEnabled = !String.IsNullOrEmpty(coinsEntryFee);
			isJallevia = DecodeBool(data, Keys.JalleVia, null);
			jalleviaRoomId = DecodeString(data, Keys.JalleviaRoomId, null);
			nextShotPotentialLogic = DecodeBool(data, Keys.NextShotPotentialLogic, false).Value;
			// Decoding never sets this flag, so Avg is read only when the caller set the flag on
			// the instance beforehand.
			if (useAdvancedCoinMatchMaking)
			{
				coinStreakAvgScore = DecodeInt(data, Keys.CoinStreakAvgScore, 0).Value;
			}
		}
	}

	/// <summary>
	/// Mirrors DecodeNameString key for key using ShortKeys, so a change to one must be made to the
	/// other.
	/// </summary>
	public void DecodeNameStringShort(string s)
	{
		var data = DecodeDictionary(s);

		gameType = DecodeGameType(data[ShortKeys.Type]);
		courseId = DecodeCourseId(data[ShortKeys.CourseId]);
		holeGroup = DecodeHoleGroup(data[ShortKeys.NumOfHoles]);
		gameMode = DecodeGameMode(data[ShortKeys.Mode]);
		maxPlayers = int.Parse(data[ShortKeys.Mp]);
		shotTimeout = DecodeInt(data, ShortKeys.ShotTimeout, null);
		useRealisticTerrain = DecodeBool(data, ShortKeys.UseRealisticTerrain, false).Value;
		challenge = DecodeBool(data, ShortKeys.Challenge, false).Value;
		allowGreenFee = DecodeBool(data, ShortKeys.GreenFee, false).Value;
		isMobileClient = DecodeBool(data, ShortKeys.MobileClient, true).Value;
		
		if (data.ContainsKey(ShortKeys.Tiers))
		{
			DecodeTiers(data[ShortKeys.Tiers]);
		}
		if (data.ContainsKey(ShortKeys.SwingDevice))
		{
			swingDeviceType = DecodeSwingDeviceType(data[ShortKeys.SwingDevice]);
		}
		else  //only decode these if its a ball based game
		{
			coinsEntryFee = DecodeString(data, ShortKeys.CoinsEntryFee, null);
			coinsTieBreakEnabled = !String.IsNullOrEmpty(coinsEntryFee);
			isJallevia = DecodeBool(data, ShortKeys.JalleVia, null);
			jalleviaRoomId = DecodeString(data, ShortKeys.JalleviaRoomId, null);
			nextShotPotentialLogic = DecodeBool(data, ShortKeys.NextShotPotentialLogic, false).Value;
			if (useAdvancedCoinMatchMaking)
			{
				coinStreakAvgScore = DecodeInt(data, ShortKeys.CoinStreakAvgScore, 0).Value;
			}
		}
	}

	public void DecodeDataString(string s)
	{
		var data = DecodeDataDictionary(s);

		// gm is required, and a missing key throws KeyNotFoundException; values arrive as parsed
		// JSON objects, hence ToString before each decode.
		gameMode = DecodeGameMode(data[ShortKeys.Mode].ToString());
		
		if (data.ContainsKey(ShortKeys.CourseId))
		{
			courseId = DecodeCourseId(data[ShortKeys.CourseId].ToString());
		}
		
		if (data.ContainsKey(ShortKeys.Type))
		{
			gameType = DecodeGameType(data[ShortKeys.Type].ToString());
		}
		
		if (data.ContainsKey(ShortKeys.ShotTimeout))
		{
			// A value that does not parse as an int throws.
			shotTimeout = DecodeShotTimeout(data[ShortKeys.ShotTimeout].ToString());
		}
		
		if (data.ContainsKey(ShortKeys.Challenge))
		{
			challenge = DecodeBool(data[ShortKeys.Challenge].ToString());
		}
		
		if (data.ContainsKey(ShortKeys.GreenFee))
		{
			allowGreenFee = DecodeBool(data[ShortKeys.GreenFee].ToString());
		}
		
		// un, uid, rematch_gid and c are never written by EncodeDataString, so these fields are
		// set only when the input carries them.
		if (data.ContainsKey(ShortKeys.Username))
		{
			userName = data[ShortKeys.Username].ToString();
		}
		
		if (data.ContainsKey(ShortKeys.UserId))
		{
			userId = data[ShortKeys.UserId].ToString();
		}
		
		if (data.ContainsKey(ShortKeys.RematchGameID))
		{
			rematchGameID = data[ShortKeys.RematchGameID].ToString();
		}
		
		if (data.ContainsKey(ShortKeys.CourseName))
		{
			courseName = data[ShortKeys.CourseName].ToString();
		}
	}

	/// <summary>
	/// Uses Mode.Data, which writes ANY and 90 for unset fields just as a name does; h is written
	/// but DecodeDataString does not read it back.
	/// </summary>
	private Dictionary<string, string> GetDataDictionary()
	{
		return new Dictionary<string, string> {
			{ ShortKeys.Type, EncodeGameType() },
			{ ShortKeys.CourseId, EncodeCourseId(Mode.Data) },
			{ ShortKeys.NumOfHoles, EncodeHoleGroup(Mode.Data) },
			{ ShortKeys.Mode, EncodeGameMode(Mode.Data) },
			{ ShortKeys.ShotTimeout, EncodeShotTimeout(Mode.Data) },
			{ ShortKeys.Challenge, EncodeBool(challenge) },
			{ ShortKeys.GreenFee, EncodeBool(allowGreenFee) }
		};
	}

	/// <summary>
	/// Fills every applicable field; EncodeDictionary later drops any key missing from the chosen
	/// key list, so for a room game values such as green fee are computed but not emitted.
	/// </summary>
	private Dictionary<string, string> GetDictionary(Mode mode)
	{
		var data = new Dictionary<string, string>();

		data[Keys.Type] = EncodeGameType();
		data[Keys.CourseId] = EncodeCourseId(mode);
		data[Keys.NumOfHoles] = EncodeHoleGroup(mode);
		data[Keys.Mode] = EncodeGameMode(mode);
		data[Keys.Mp] = maxPlayers.ToString();
		data[Keys.ShotTimeout] = EncodeShotTimeout(mode);
		data[Keys.UseRealisticTerrain] = EncodeBool(useRealisticTerrain);
		data[Keys.Tiers] = EncodeTiers(mode);
		data[Keys.GreenFee] = EncodeBool(allowGreenFee);
		data[Keys.MobileClient] = EncodeBool(isMobileClient);
		// A non-ball game carries only its swing device; challenge, rep, coin, room, club and
		// user-id keys are written only for ball games.
		if (swingDeviceType != SwingDeviceType.Ball)
		{
			data[Keys.SwingDevice] = EncodeSwingDeviceType(swingDeviceType);
		}
		else //only encode these if its a ball based game
		{
			data[Keys.Challenge] = EncodeBool(challenge);
			data[Keys.Rep] = EncodeReputation(mode);
			if(useAdvancedCoinMatchMaking)
			{
				data[Keys.CoinStreakAvgScore] = (mode == Mode.Name) ? coinStreakAvgScore.ToString() : coinStreakSearchRegex;
			}
			EncodeBoolIfSet(data, Keys.JalleVia, isJallevia);
			EncodeStringIfSet(data, Keys.JalleviaRoomId, jalleviaRoomId);
			EncodeStringIfSet(data, Keys.CoinsEntryFee, coinsEntryFee);
			EncodeBoolIfSet(data, Keys.NextShotPotentialLogic, nextShotPotentialLogic);
			// Club and recent-player keys appear only when the matching config flags are on, so
			// names and searches built under different flags have different key sets.
			if (config.restrictCCMatching)
			{
				EncodeCountryClubId(data, Keys.CountryClubId, mode);
			}
			if (config.restrictRecentPlayerMatching)
			{
				EncodeRecentPlayerId(data, Keys.UserId, mode);
			}
		}

		return data;
	}

	/// <summary>
	/// Same as GetDictionary but with ShortKeys; the recent player goes under the u key rather than
	/// uid.
	/// </summary>
	private Dictionary<string, string> GetDictionaryShort(Mode mode)
	{
		var data = new Dictionary<string, string>();

		data[ShortKeys.Type] = EncodeGameType();
		data[ShortKeys.CourseId] = EncodeCourseId(mode);
		data[ShortKeys.NumOfHoles] = EncodeHoleGroup(mode);
		data[ShortKeys.Mode] = EncodeGameMode(mode);
		data[ShortKeys.Mp] = maxPlayers.ToString();
		data[ShortKeys.ShotTimeout] = EncodeShotTimeout(mode);
		data[ShortKeys.UseRealisticTerrain] = EncodeBool(useRealisticTerrain);
		data[ShortKeys.Tiers] = EncodeTiers(mode);
		data[ShortKeys.GreenFee] = EncodeBool(allowGreenFee);
		data[ShortKeys.MobileClient] = EncodeBool(isMobileClient);
		if (swingDeviceType != SwingDeviceType.Ball)
		{
			data[ShortKeys.SwingDevice] = EncodeSwingDeviceType(swingDeviceType);
		}
		else  //only encode these if its a ball based game
		{
			data[ShortKeys.Challenge] = EncodeBool(challenge);
			data[ShortKeys.Rep] = EncodeReputation(mode);
			if(useAdvancedCoinMatchMaking)
			{
				data[ShortKeys.CoinStreakAvgScore] = (mode == Mode.Name) ? coinStreakAvgScore.ToString() : coinStreakSearchRegex;
			}
			EncodeBoolIfSet(data, ShortKeys.JalleVia, isJallevia);
			EncodeStringIfSet(data, ShortKeys.JalleviaRoomId, jalleviaRoomId);
			EncodeStringIfSet(data, ShortKeys.CoinsEntryFee, coinsEntryFee);
			EncodeBoolIfSet(data, ShortKeys.NextShotPotentialLogic, nextShotPotentialLogic);
			if (config.restrictCCMatching)
			{
				EncodeCountryClubId(data, ShortKeys.CountryClubId, mode);
			}
			if (config.restrictRecentPlayerMatching)
			{
				EncodeRecentPlayerId(data, ShortKeys.UserIdSearch, mode);
			}
		}

		return data;
	}

	private string EncodeCourseId(Mode mode)
	{
		if (courseId != null)
		{
			return courseId;
		}
		else
		{
			return EncodeAny(mode);
		}
	}

	private string DecodeCourseId(string s)
	{
		// Convert 'ANY' to no course restriction by returning null
		if (s == kAnyId)
		{
			return null;
		}

		// Return the course ID without any additional checks
		return s;
	}

	/// <summary>
	/// Writes the enum's int value, e.g. a mode with value 2 becomes "2".
	/// </summary>
	private string EncodeGameMode(Mode mode)
	{
		if (gameMode != null)
		{
			return ((int)gameMode).ToString();
		}
		else
		{
			return EncodeAny(mode);
		}
	}

	/// <summary>
	/// Text other than ANY that is not numeric throws FormatException; any int is cast to GameMode
	/// as is.
	/// </summary>
	private static GameMode? DecodeGameMode(string s)
	{
		if (s == kAnyId)
		{
			return null;
		}
		else
		{
			return (GameMode)int.Parse(s);
		}
	}

	private string EncodeGameType()
	{
		return ((int)gameType).ToString();
	}

	private static GameType DecodeGameType(string s)
	{
		return (GameType)int.Parse(s);
	}

	private string EncodeHoleGroup(Mode mode)
	{
		return EncodeHoleGroup(holeGroup, mode);
	}

	/// <summary>
	/// A null timeout gives 90 in a name or data and [^;]+ in a search.
	/// </summary>
	private string EncodeShotTimeout(Mode mode)
	{
		if (shotTimeout != null)
		{
			return ((int)shotTimeout).ToString();
		}
		else if (mode != Mode.Search)
		{
			return kMaxShotTimeout.ToString();
		}
		else
		{
			return kAnyRegex;
		}
	}

	/// <summary>
	/// In a name, the player's own userId is written if it is set; in a search, ((?!id;?)[^;]+)
	/// matches any value that does not begin with recentlyPlayedUser, so a game named by that user
	/// is excluded.
	/// </summary>
	private void EncodeRecentPlayerId(IDictionary<string, string> data, string key, Mode mode)
	{
		if (mode == Mode.Name)
		{
			// Player's own User Id to prevent rematching players
			EncodeStringIfSet(data, key, userId);
		}
		else //search
		{
			if (!String.IsNullOrEmpty(recentlyPlayedUser))
			{
				data[key] = string.Format(@"((?!{0};?)[^;]+)", recentlyPlayedUser);
			}
			else
			{
				data[key] = kAnyRegex;
			}
		}
	}

	/// <summary>
	/// E.g. club 42: the name writes "42" and the search writes ((?!42;?)[^;]+), which rejects
	/// values beginning with 42; for club 0 the name writes "0" and the search writes [^;]+.
	/// </summary>
	private void EncodeCountryClubId(IDictionary<string, string> data, string key, Mode mode)
	{
		if (countryClubId != 0)
		{
			data[key] = string.Format(mode == Mode.Name ? "{0}" : @"((?!{0};?)[^;]+)", countryClubId);
		}
		else
		{
			data[key] = mode == Mode.Name ? "0" : kAnyRegex;
		}
	}

	private int DecodeShotTimeout(string s)
	{
		return int.Parse(s);
	}

	/// <summary>
	/// Returns defaultVal when the key is absent; a present but non-numeric value throws.
	/// </summary>
	private int? DecodeInt(IDictionary<string, string> data, string key, int? defaultVal)
	{
		var retVal = defaultVal;
		if (data.ContainsKey(key))
		{
			retVal = int.Parse(data[key]);
		}
		return retVal;
	}

	private string DecodeString(IDictionary<string, string> data, string key, string defaultVal)
	{
		var retVal = defaultVal;
		if (data.ContainsKey(key))
		{
			retVal = data[key];
		}
		return retVal;
	}

	private string EncodeTiers(Mode mode)
	{
		if (mode == Mode.Name)
		{
			return EncodeTierName();
		}
		else
		{
			return EncodeTierSearch();
		}
	}

	/// <summary>
	/// The present mask marks the present tier with 1; the desired mask has 1s below the desired
	/// tier and 0s from it on. E.g. present 3 and desired 2 (by int value) give
	/// 0001000000:1100000000.
	/// </summary>
	private string EncodeTierName()
	{
		string present = GetTierMask(minTierPresent, "0", "1", "0");
		string desired = GetTierMask(minTierDesired, "1", "0", "0");
		return string.Format("{0}:{1}", present, desired);
	}

	/// <summary>
	/// For desired 2 and present 3 this gives 00........:...0....... Read as a regex against a
	/// name's tier value, the first part needs 0s in that name's present mask below our desired
	/// tier, so its present tier is at least our desired one; the second part needs a 0 at our
	/// present position in its desired mask, so our present tier is at least its desired one.
	/// </summary>
	private string EncodeTierSearch()
	{
		// Swap the two parts of the string
		string present = GetTierMask(minTierDesired, "0", ".", ".");
		string desired = GetTierMask(minTierPresent, ".", "0", ".");
		return string.Format("{0}:{1}", present, desired);
	}

	/// <summary>
	/// The present tier is the index of the first 1 and the desired tier the index of the first 0,
	/// so 0001000000:1100000000 gives present 3 and desired 2; a part without that digit yields -1
	/// cast to Tier.
	/// </summary>
	private void DecodeTiers(string s)
	{
		var parts = s.Split(new char[] { ':' });
		if (parts.Length == 2)
		{
			minTierPresent = (Tier)parts[0].IndexOf("1");
			minTierDesired = (Tier)parts[1].IndexOf("0");
		}
		else
		{
			DebugUtils.LogWarning("Unable to decode tiers: " + s);
		}
	}

	/// <summary>
	/// Public helper that gives the name form, so Any becomes ANY and Any9 becomes any_9.
	/// </summary>
	public static string EncodeHoleGroup(HoleGroup holeGroup)
	{
		return EncodeHoleGroup(holeGroup, Mode.Name);
	}

	private static string EncodeHoleGroup(HoleGroup holeGroup, Mode mode)
	{
		switch (holeGroup)
		{
			case HoleGroup.Any:
				return mode != Mode.Search ? kAnyId : kAnyRegex;
			case HoleGroup.Any9:
				// The search pattern for Any9 matches any_9, front_9 and back_9.
				return mode != Mode.Search ? "any_9" : @"[a-zA-Z]+_9";
			case HoleGroup.Back9:
				return "back_9";
			case HoleGroup.Front9:
				return "front_9";
			case HoleGroup.Full18:
				return "full_18";
			case HoleGroup.Random1:
				return "random_1";
			case HoleGroup.Random3:
				return "random_3";
			case HoleGroup.Random5:
				return "random_5";
			case HoleGroup.Random7:
				return "random_7";
			// Unknown values log a warning and fall back to ANY, which decodes as HoleGroup.Any.
			default:
				DebugUtils.LogWarning("Unknown hole group: " + holeGroup);
				return kAnyId;
		}
	}

	/// <summary>
	/// Matches exact, case-sensitive text; anything else, including a search-mode pattern, throws
	/// ArgumentException.
	/// </summary>
	public static HoleGroup DecodeHoleGroup(string s)
	{
		switch (s)
		{
			case kAnyId:
				return HoleGroup.Any;
			case "any_9":
				return HoleGroup.Any9;
			case "back_9":
				return HoleGroup.Back9;
			case "front_9":
				return HoleGroup.Front9;
			case "full_18":
				return HoleGroup.Full18;
			case "random_1":
				return HoleGroup.Random1;
			case "random_3":
				return HoleGroup.Random3;
			case "random_5":
				return HoleGroup.Random5;
			case "random_7":
				return HoleGroup.Random7;
			default:
				throw new ArgumentException("Invalid HoleGroup string: " + s);
		}
	}

	private static string EncodeSwingDeviceType(SwingDeviceType swingDeviceType)
	{
		// Written as the enum's byte value; byte.Parse in the decoder throws on text outside 0 to
		// 255.
		return ((byte)swingDeviceType).ToString();
	}

	private static SwingDeviceType DecodeSwingDeviceType(string s)
	{
		return (SwingDeviceType)byte.Parse(s);
	}

	private static string EncodeBool(bool b)
	{
		return b ? "1" : "0";
	}

	/// <summary>
	/// Null skips the key, but an empty string is written as an empty value.
	/// </summary>
	private static void EncodeStringIfSet(IDictionary<string, string> data, string key, string val)
	{
		if(val != null)
		{
			data[key] = val;
		}
	}

	private static void EncodeBoolIfSet(IDictionary<string, string> data, string key, bool? val)
	{
		if(val != null)
		{
			data[key] = val.Value ? "1" : "0";
		}
	}

	/// <summary>
	/// Anything other than "1" or "0" logs a warning and reads as false.
	/// </summary>
	private static bool DecodeBool(string s)
	{
		if (s == "1")
		{
			return true;
		}
		else if (s == "0")
		{
			return false;
		}
		else
		{
			DebugUtils.LogWarning("Unexpected value for bool: " + s);
			return false;
		}
	}

	/// <summary>
	/// Unlike the single-string overload, an unexpected value keeps defaultVal, which can be null.
	/// </summary>
	private static bool? DecodeBool(IDictionary<string, string> data, string key, bool? defaultVal)
	{
		var retVal = defaultVal;
		if (data.ContainsKey(key))
		{
			if (data[key] == "1")
			{
				retVal = true;
			}
			else if (data[key] == "0")
			{
				retVal = false;
			}
			else
			{
				DebugUtils.LogWarning("Unexpected value for bool: " + data[key]);
			}
		}
		return retVal;
	}

	private static string EncodeAny(Mode mode)
	{
		return mode != Mode.Search ? kAnyId : kAnyRegex;
	}

	private static string GetTierMask(Tier tier, string lessThan, string equalTo, string greaterThan)
	{
		// Ten positions, one per tier value from 0 to 9.
		return GetMask((int)tier, 10, lessThan, equalTo, greaterThan);
	}

	private static string GetMask(int i, int n, string lessThan, string equalTo, string greaterThan)
	{
		string[] parts = { lessThan, equalTo, greaterThan };
		var mask = new StringBuilder();
		for (int j = 0; j < n; j++)
		{
			// For an int, CompareTo gives -1, 0 or 1, which selects lessThan, equalTo or
			// greaterThan; e.g. i=2 and n=5 with 0,1,0 give 00100.
			mask.Append(parts[j.CompareTo(i) + 1]);
		}
		return mask.ToString();
	}

	// Reputation is not used at the moment. Set this to a constant string.
	private static string EncodeReputation(Mode mode)
	{
		if (mode == Mode.Name)
		{
			return EncodeReputationName();
		}
		else
		{
			return EncodeReputationSearch();
		}
	}

	private static string EncodeReputationName()
	{
		return "001:000";
	}

	private static string EncodeReputationSearch()
	{
		// Evaluates to ...:..0, which as a regex matches the fixed name value 001:000.
		return "...:.." + ((int)0).ToString("X");
	}

	/// <summary>
	/// Writes the prefix, then key=value items joined by ';' in the order of keys, skipping keys
	/// absent from data; e.g. keys [Type, CourseId] with Type 1 and CourseId ANY give the prefix
	/// plus Type=1;CourseId=ANY. Keys present in data but not in keys are dropped.
	/// </summary>
	private static string EncodeDictionary(string prefix, Dictionary<string, string> data, string[] keys)
	{
		int n = keys.Length;
		var b = new StringBuilder();
		b.Append(prefix);
		for (int i = 0; i < n; i++)
		{
			if (data.ContainsKey(keys[i]))
			{
				if (i != 0)
				{
					b.Append(kItemSeparator);
				}
				b.Append(keys[i]);
				b.Append(kKeyValueSeparator);
				b.Append(data[keys[i]]);
			}
		}
		return b.ToString();
	}

	/// <summary>
	/// Writes a JSON object of "key":"value" pairs joined by commas in the order of keys and skips
	/// absent ones.
	/// </summary>
	private static string EncodeDataDictionary(string prefix, Dictionary<string, string> data, string[] keys)
	{
		int n = keys.Length;
		var b = new StringBuilder();
		b.Append(prefix);
		b.Append('{');
		for (int i = 0; i < n; i++)
		{
			if (data.ContainsKey(keys[i]))
			{
				if (i != 0)
				{
					b.Append(kComma);
				}
				b.Append(kQuote);
				b.Append(keys[i]);
				b.Append(kQuote);
				b.Append(kKeyDataValueSeparator);
				b.Append(kQuote);
				b.Append(data[keys[i]]);
				b.Append(kQuote);
			}
		}
		b.Append('}');
		return b.ToString();
	}

	private static Dictionary<string, string> DecodeDictionary(string s)
	{
		var data = new Dictionary<string, string>();
		// A name starts with its prefix, which is no key.
		if (s.StartsWith(kNamePrefix))
		{
			s = s.Substring(kNamePrefix.Length);
		}
		// Splits on ';' and then on the first '=' only, so values may contain '=' but not ';'; an
		// item without '=' throws IndexOutOfRangeException, and a repeated key keeps its last
		// value.
		var parts = s.Split(kItemSeparator);
		var divider = new char[] { kKeyValueSeparator };
		foreach (string item in parts)
		{
			var kv = item.Split(divider, 2);
			data[kv[0]] = kv[1];
		}
		return data;
	}

	private static Dictionary<string, object> DecodeDataDictionary(string s)
	{
		s = StringHelper.DecodeUrl(s);
		// Values come back as objects from the JSON parser, which is why DecodeDataString calls
		// ToString on each.
		return JsonExtensions.dictionaryFromJson(s);
	}

	/// Returns the rematch lobby name for the given shot timeout and swing device.
	public static string GetRematchName(int shotTimeout, SwingDeviceType swingDeviceType)
	{
		// E.g. timeout 30 on a ball gives ShotTimeout=30, and a non-ball device with byte value 2
		// gives ShotTimeout=30;SWD=2; long keys and no prefix are used whatever the config says.
		var data = new Dictionary<string, string> {
			{ Keys.ShotTimeout, shotTimeout.ToString() }
		};

		if (swingDeviceType != SwingDeviceType.Ball)
		{
			data.Add(Keys.SwingDevice, ((byte)swingDeviceType).ToString());
		}

		return EncodeDictionary(String.Empty, data, Keys.Rematch);
	}
}
