using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The views a shot is followed through: from the avatar's coverage, then the ground coverage
/// nearest where the ball came to rest (or, without one, the aerial coverage nearest it).
/// </summary>
public class ShotCameraSelection
{
	/// <summary>
	/// One view of the shot; the fallback is shown when the coverage's picture is not ready.
	/// </summary>
	public class CameraChange
	{
		public HoleDef.CoverageDef coverageDef;
		public HoleDef.CoverageDef fallbackCoverageDef;

		public GameCamera.CoverageLoader coverageLoader { get; set; }
	}

	private ShotResult shotResult;
	private HoleDef.CoverageDef avatarCoverageDef;

	public static ShotCameraSelection Create(ShotResult shotResult, HoleDef.CoverageDef avatarCoverageDef)
	{
		ShotCameraSelection selection = new ShotCameraSelection();
		selection.shotResult = shotResult;
		selection.avatarCoverageDef = avatarCoverageDef;
		return selection;
	}

	public CameraChange[] GetCameraChanges()
	{
		HoleDef.CoverageDef[] coverageDefs = ClientSession.instance.activeGameSession.ActiveHoleData.coverageDefs;
		List<CameraChange> changes = new List<CameraChange>();
		if (avatarCoverageDef != null)
		{
			changes.Add(new CameraChange { coverageDef = avatarCoverageDef });
		}
		HoleDef.CoverageDef aerial = CameraSelection.FindNearest(coverageDefs, shotResult.endPos, "aerial");
		HoleDef.CoverageDef landing = CameraSelection.FindNearest(coverageDefs, shotResult.endPos, "ground");
		if (landing != null && landing != avatarCoverageDef)
		{
			changes.Add(new CameraChange { coverageDef = landing, fallbackCoverageDef = aerial });
		}
		else if (aerial != null && aerial != avatarCoverageDef)
		{
			changes.Add(new CameraChange { coverageDef = aerial });
		}
		return changes.ToArray();
	}
}
