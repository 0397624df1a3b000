using UnityEngine;

/// <summary>
/// Picks a coverage of the active hole for the shot being set up, by the tags the coverages carry:
/// the one of the kind asked whose camera stands nearest the ball (or, for views back from the
/// green, the pin). Null when the hole has no coverage of that kind.
/// </summary>
public class CameraSelection
{
	private HoleDef.CoverageDef[] coverageDefs;
	private Vector2 ballPos;
	private Vector2 pinPos;

	public static CameraSelection Create()
	{
		GameSession gameSession = ClientSession.instance.activeGameSession;
		HoleSession holeSession = gameSession.ActiveHoleSession;
		CameraSelection selection = new CameraSelection();
		selection.coverageDefs = gameSession.ActiveHoleData.coverageDefs;
		selection.ballPos = gameSession.ActivePlayerGameSession.ShotParameters.StartPos;
		selection.pinPos = holeSession.HoleDef.FindRenderObjectPosition(holeSession.PinId).position;
		return selection;
	}

	public HoleDef.CoverageDef FindAvatarGroundForward()
	{
		return FindNearest(ballPos, "ground", "forward");
	}

	public HoleDef.CoverageDef FindAvatarGreenReverse()
	{
		return FindNearest(pinPos, "green", "reverse");
	}

	public HoleDef.CoverageDef FindReversePuttCamera()
	{
		return FindNearest(pinPos, "putt", "reverse");
	}

	public HoleDef.CoverageDef FindAerialZoomCamera()
	{
		return FindNearest(ballPos, "aerial");
	}

	/// <summary>
	/// The coverage carrying every tag whose camera is nearest the point.
	/// </summary>
	public static HoleDef.CoverageDef FindNearest(HoleDef.CoverageDef[] coverageDefs, Vector2 point, params string[] tags)
	{
		HoleDef.CoverageDef nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (HoleDef.CoverageDef coverageDef in coverageDefs)
		{
			if (!HasTags(coverageDef, tags))
			{
				continue;
			}
			float distance = ((Vector2)coverageDef.cameraPos.position - point).magnitude;
			if (distance < nearestDistance)
			{
				nearest = coverageDef;
				nearestDistance = distance;
			}
		}
		return nearest;
	}

	private HoleDef.CoverageDef FindNearest(Vector2 point, params string[] tags)
	{
		return FindNearest(coverageDefs, point, tags);
	}

	private static bool HasTags(HoleDef.CoverageDef coverageDef, string[] tags)
	{
		foreach (string tag in tags)
		{
			if (!coverageDef.HasTag(tag))
			{
				return false;
			}
		}
		return true;
	}
}
