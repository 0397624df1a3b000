using UnityEngine;

/// <summary>
/// Courses, tees and the distances on the scorecards.
/// </summary>
public static class CourseLogic
{
	/// <summary>
	/// The tee the player in turn plays from.
	/// </summary>
	public static string FindActiveTeeCode()
	{
		return ClientSession.instance.activeGameSession.ActivePlayerGameSession.TeeId;
	}

	/// <summary>
	/// A course is locked while it is coming soon or above the player's level. In swing-device
	/// mode only the demo course is open unless the device may play every course.
	/// </summary>
	public static bool IsCourseLocked(CourseConfig.Course course)
	{
		if (course.comingSoon)
			return true;
		if (SwingDeviceManager.IsDeviceMode && !SwingDeviceManager.canPlayAllCourses() && course.courseId != SwingDeviceLogic.DemoCourseId)
			return true;
		return PlayerLogic.CurrentPlayer.Level < course.unlocksAtLevel;
	}

	/// <summary>
	/// The level distance from the tee to the pin, in yards or in meters as the player chose.
	/// </summary>
	public static int GetScorecardDistance(HoleDef holeDef, string teeId, string pinId)
	{
		Vector3 offset = holeDef.FindRenderObjectPosition(pinId).position - holeDef.FindRenderObjectPosition(teeId).position;
		offset.z = 0f;
		string units;
		return Mathf.RoundToInt(UnitHelper.ConvertFeet(offset.magnitude, false, out units));
	}

	public static int GetScorecardDistance(HoleSession holeSession, string teeId, string pinId)
	{
		return GetScorecardDistance(holeSession.HoleDef, teeId, pinId);
	}

	/// <summary>
	/// The player plays from a tee that is none of the course's named tees.
	/// </summary>
	public static bool HasCustomTees(string userId)
	{
		GameSession gameSession = ClientSession.instance.activeGameSession;
		PlayerGameSession playerGameSession = gameSession.FindPlayerGameSessionByPlayerId(userId);
		if (playerGameSession == null || gameSession.teeNodes == null)
			return false;
		return System.Array.Find(gameSession.teeNodes, teeNode => teeNode.id == playerGameSession.TeeId) == null;
	}

	/// <summary>
	/// The tee's name from the course's tee nodes, else from the string table ("tee.&lt;id&gt;").
	/// </summary>
	public static string TeeColorToName(string teeId)
	{
		GameSession gameSession = ClientSession.instance.activeGameSession;
		if (gameSession != null && gameSession.teeNodes != null)
		{
			TeeNode teeNode = System.Array.Find(gameSession.teeNodes, t => t.id == teeId);
			if (teeNode != null && !string.IsNullOrEmpty(teeNode.name))
				return teeNode.name;
		}
		return StringTable.GetExpandedString("tee." + teeId);
	}
}
