using TORRIFEN.DAO.GameServer;
using UnityEngine;

/// <summary>
/// Questions about the round being played (ClientSession.activeGameSession) and the local
/// player's part in it.
/// </summary>
public static class GameLogic
{
	/// <summary>
	/// How far around the ball the terrain looks for the green, as the putting grid does.
	/// </summary>
	private const float kGreenSearchRadius = 10f;

	/// <summary>
	/// A coin room, by the name the server gives its pool.
	/// </summary>
	public class RiskPool
	{
		public string name;
	}

	private static GameSession gameSession
	{
		get { return ClientSession.instance.activeGameSession; }
	}

	/// <summary>
	/// A JalleVia game is played on the JalleVia driving-range course.
	/// </summary>
	public static bool IsJalleViaGame()
	{
		MobileConfigVars.TGDR.JalleViaGameParameters parameters = MobileConfigRepository.instance.MobileConfigVars.jalleViaDriveRange.defaultGameParameters;
		return gameSession != null && parameters != null && gameSession.courseId == parameters.courseId;
	}

	public static bool IsActiveJalleViaGame()
	{
		return IsJalleViaGame() && !gameSession.IsComplete;
	}

	/// <summary>
	/// The ball of the player in turn lies on the green.
	/// </summary>
	public static bool IsOnGreen()
	{
		if (gameSession == null || gameSession.ActivePlayerGameSession == null || gameSession.ActiveHoleData == null)
			return false;
		Vector3 ballPosition = MathHelper.TorrifenToUnityPosition(gameSession.ActivePlayerGameSession.ShotParameters.StartPos);
		return gameSession.ActiveHoleData.terrain.GetDistanceToGreen(ballPosition, kGreenSearchRadius) <= 0f;
	}

	/// <summary>
	/// On the green with advanced putting turned on in the mobile config.
	/// </summary>
	public static bool IsInAdvancedPuttingView()
	{
		return MobileConfigRepository.instance.MobileConfigVars.settings.advancedPuttingEnabled && IsOnGreen();
	}

	/// <summary>
	/// The local player has the turn; true outside a round.
	/// </summary>
	public static bool IsLocalPlayerActive()
	{
		if (gameSession == null || gameSession.ActivePlayerGameSession == null)
			return true;
		return gameSession.ActivePlayer.UserId == ClientSession.instance.activePlayer.UserId;
	}

	/// <summary>
	/// Swing training is the first-time experience round.
	/// </summary>
	public static bool IsTraining
	{
		get { return FTEStatusManager.isFTE; }
	}

	public static bool IsBackCourse
	{
		get { return gameSession != null && gameSession.courseMode == CourseMode.Back; }
	}

	public static bool IsBattle
	{
		get { return gameSession != null && gameSession.isBattle; }
	}

	/// <summary>
	/// The coin room whose entry fee the round was played for; its name is null when the round
	/// matches none.
	/// </summary>
	public static RiskPool GetCurrentRiskPool()
	{
		RiskPool riskPool = new RiskPool();
		MobileConfigVars.PoolDetail[] poolDetails = MobileConfigRepository.instance.MobileConfigVars.softCurrency.poolDetails;
		if (gameSession != null && poolDetails != null)
		{
			MobileConfigVars.PoolDetail poolDetail = System.Array.Find(poolDetails, p => p.entryFee == gameSession.coinsEntryFee);
			if (poolDetail != null)
				riskPool.name = poolDetail.serverSideName;
		}
		return riskPool;
	}

	/// <summary>
	/// The server conceded the local player's putt: the hole is finished and the next shot's
	/// potential is the one the server reported.
	/// </summary>
	public static void HandleLocalGimme(LocalHitBallData data)
	{
		LocalMultiplayerSession().HoleSessions[gameSession.currentHoleIndex].IsComplete = true;
		gameSession.nextShotPotential = data.ResultStatus;
	}

	public static PlayerGameSession LocalMultiplayerSession()
	{
		return gameSession.FindPlayerGameSessionByPlayerId(ClientSession.instance.activePlayer.UserId);
	}

	/// <summary>
	/// The other player's session in a two-player match.
	/// </summary>
	public static PlayerGameSession RemoteMultiplayerSessionFor2GameMatch()
	{
		string localUserId = ClientSession.instance.activePlayer.UserId;
		return gameSession.playerGameSessions.Find(p => p.Player.UserId != localUserId);
	}

	public static Player LocalMultiplayer()
	{
		return LocalMultiplayerSession().Player;
	}
}
