using UnityEngine;

/// <summary>
/// Where a shot went: the ball's start and where it came to rest, in course coordinates.
/// </summary>
public class ShotResult
{
	public Vector3 startPos;
	public Vector3 endPos;
}
