/*
 * Holds the state of one game in progress: course and tee data, tournament and battle settings,
 * the hole list and one PlayerGameSession per player. The active hole is tracked by
 * currentHoleIndex and the active player by ActivePlayerGameSession. ActiveHoleSession and
 * ActivePlayerHoleSession both index with the same currentHoleIndex, so each player's hole list
 * must line up with HoleSessions. Gear stats are computed lazily and cached, and several members
 * are virtual so a subclass can override them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORRIFEN.DAO.GameServer.Events;
using TORRIFEN.Scripts.Requests.Neutron;

public class GameSession
{
	public List<HoleSession> HoleSessions = new List<HoleSession>();
	public string gameId;
	public GameType gameType;
	public string courseId;
	public string courseDefUrl;
	public CourseDef courseDef;
	public CourseData.TeeCodes[] teeCodes;
	public TeeNode[] teeNodes;
	public string teeMarkerAssetId;
	public string flagAssetId;
	public string tournamentId;
	public string tournamentGroupId;
	public TournamentRoundType tournamentRoundType;
	public string tournamentUrlPrefix;
	public TournamentDef tournamentDef;
	public string coinsEntryFee;
	public GameSetupRequest gameSetupRequest; // used to save off the original game insert request
	public int currentHoleIndex;
	public bool IsComplete;
	public int hioChallengeAmount1;
	public int hioChallengeAmount2;
	public int hioChallengeAmount3;
	public HIOChallengeData hioChallengeData;
	public SwingDeviceType swingDeviceType;
	public List<PlayerGameSession> playerGameSessions = new List<PlayerGameSession>();
	public PlayerGameSession ActivePlayerGameSession;
	public virtual GameMode gameMode { get; set; }
	public virtual CourseMode courseMode { get; set; }
	public NextShotPotential nextShotPotential = NextShotPotential.Regular;
	public List<BaseEvent> queuedEvents = new List<BaseEvent>();
	public virtual float greenSpeed { get; set; }
	public float shotTimeout;
	public int nextUserActorNum;
	public DateTime? activeShotTimeoutExpirationUtc;
	public bool restrictSlowMeter;
	public bool isBattle;
	public DateTime ccBattleEventEndDate;
	public bool isSuperPassAvailable;
	public string battleId;
	public int shotClockSeconds;
	public int shotTimeoutCount;
	public UnityEngine.Texture2D puttPreviewTexture;
	public UnityEngine.Texture2D putterPalSponsorTexture;
	public PracticePuttingConfig.Green practiceGreen;

	public bool HasEnabledSwingDevice { get { return swingDeviceType != SwingDeviceType.None; } }
	public HoleSession ActiveHoleSession { get { return this.HoleSessions[this.currentHoleIndex]; } }

	public virtual Player ActivePlayer
	{
		get { return ActivePlayerGameSession.Player; }
		// Looks the player up by UserId rather than storing the passed object. A player with no
		// session sets ActivePlayerGameSession to null, and later ActivePlayer reads then throw.
		set { this.ActivePlayerGameSession = this.FindPlayerGameSessionByPlayerId(value.UserId); }
	}
	public virtual PlayerHoleSession ActivePlayerHoleSession { get { return ActivePlayerGameSession.HoleSessions[this.currentHoleIndex]; } }

	public HoleData ActiveHoleData { get; set; }

	public bool isCustomCourseTournament;
	public string setOfTheWeekId;

	public void AddPlayerGameSession(PlayerGameSession playerGameSession)
	{
		playerGameSessions.Add(playerGameSession);
	}

	public void RemovePlayerGameSession(PlayerGameSession playerGameSession)
	{
		playerGameSessions.Remove(playerGameSession);
	}

	/// <summary>
	/// Linear scan by UserId that returns the first match, or null when none matches.
	/// </summary>
	public PlayerGameSession FindPlayerGameSessionByPlayerId(string playerId)
	{
		for (int i = 0; i < playerGameSessions.Count; i++)
			if (playerGameSessions[i].Player.UserId == playerId)
				return playerGameSessions[i];
		return null;
	}

	/// <summary>
	/// Returns -1 when no player session has the given UserId.
	/// </summary>
	public virtual int FindPlayerIndexByPlayerId(string playerId)
	{
		for (int i = 0; i < playerGameSessions.Count; i++)
			if (playerGameSessions[i].Player.UserId == playerId)
				return i;
		return -1;
	}

	public StrokePlayEntry.StrokePlayType strokePlayType
	{
		get
		{
			switch (this.courseMode)
			{
				case CourseMode.Front:
					return StrokePlayEntry.StrokePlayType.Front9;
				case CourseMode.Back:
					return StrokePlayEntry.StrokePlayType.Back9;
				case CourseMode.Full:
					return StrokePlayEntry.StrokePlayType.Full18;
				case CourseMode.Random:
					// Random mode takes its type from the count of holes not marked as tie-break.
					// For example, three regular holes plus one tie-break hole give 3 and so
					// Random3, while any count other than 1 or 3 throws.
					var foo = HoleSessions.Count(x => !x.IsTieBreakHole);
					switch (foo)
					{
						case 3:
							return StrokePlayEntry.StrokePlayType.Random3;
						case 1:
							return StrokePlayEntry.StrokePlayType.Random1;
						default:
							throw new Exception("Unexpected value for CourseMode: " + courseMode);
					}
			}

			// Reached for any CourseMode not listed above.
			throw new Exception("Unexpected value for CourseMode: " + courseMode);
		}
	}

	public float puttSpeed;
	public TurfWarData turfWarState;
	public GetBallEffectsRequest.BallEffect[] ballEffects;

	public HIOChallengeData.HIOHole FindHioChallenge(string holeId, string teeId)
	{
		// Both the challenge data and its hole array may be absent, and Array.Find returns null
		// when no hole matches both the hole id and the tee id.
		if (hioChallengeData != null && hioChallengeData.hioHoles != null)
			return Array.Find(hioChallengeData.hioHoles, h => h.holeId == holeId && h.teeId == teeId);
		else
			return null;
	}

	#region multiplayer

	/// <summary>
	/// True only with two or more player sessions, so a solo game or an empty list counts as single
	/// player.
	/// </summary>
	public virtual bool isMultiplayer { get { return playerGameSessions.Count > 1; } }

	#endregion

	#region gear

	private List<GearDef.GearStats> localPlayerGearStats;
	public List<GearDef.GearStats> LocalPlayerGearStats
	{
		get
		{
			// Computed on first read and reused for the rest of the session, so gear equipped
			// afterwards does not change the cached list.
			if (localPlayerGearStats == null)
				localPlayerGearStats = GearLogic.ComputeEquippedGearStats();
			return localPlayerGearStats;
		}
	}
	#endregion

	#region tournament

	public bool isTournament
	{
		get
		{
			if (string.IsNullOrEmpty(this.tournamentId))
				return false;

			// The all-zero GUID string is treated the same as a missing id.
			if (tournamentId == "00000000-0000-0000-0000-000000000000")
				return false;

			return true;
		}
	}
	#endregion
}
