using System;
using UnityEngine;

/// <summary>
/// The shot a player is setting up: where the ball lies, where it is aimed, the club, the kind of
/// swing, its power and the measured shot from a swing device. Whoever changes it calls
/// NotifyChanges with what changed, and the listeners of OnUpdate are told.
/// </summary>
public class ShotParameters
{
	[Flags]
	public enum EventFlags
	{
		AimPos = 1,
		ClubId = 2,
		SwingType = 4,
		SwingPath = 8,
		PowerShape = 16,
		Power = 32
	}

	public delegate void UpdateHandler(ShotParameters shotParameters, EventFlags eventFlags);

	public event UpdateHandler OnUpdate;

	/// <summary>
	/// Where the ball lies, in course coordinates.
	/// </summary>
	public Vector3 StartPos;

	public Vector3 AimPos { get; set; }

	/// <summary>
	/// The aim the shot started with, before the player moved it.
	/// </summary>
	public Vector3 DefaultAimPos;

	public string ClubId;

	public SwingType SwingType;

	public float distanceToPin;

	/// <summary>
	/// Power of the swing, 0 to 100.
	/// </summary>
	public float Power { get; set; }

	public AccuracyRegion AccuracyRegion { get; set; }

	/// <summary>
	/// The shot measured by a swing device (or simulated), or null.
	/// </summary>
	public ShotData skyTrakShotData { get; set; }

	public void NotifyChanges(EventFlags eventFlags)
	{
		if (OnUpdate != null)
			OnUpdate(this, eventFlags);
	}
}
