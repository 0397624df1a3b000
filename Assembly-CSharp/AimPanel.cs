using UnityEngine;

/// <summary>
/// The aim marker laid on the course; it stands width by height image pixels over its point.
/// </summary>
public class AimPanel : MonoBehaviour
{
	public float width = 100f;
	public float height = 100f;

	/// <summary>
	/// The marker's rectangle in the active coverage's picture (y down) when placed at the world
	/// point, its bottom edge on the point; depth is how far in front of the camera it is
	/// (negative behind).
	/// </summary>
	public Rect GetImageBounds(Vector3 worldPosition, out float depth)
	{
		Vector3 point = GameCamera.instance.WorldToImagePoint(worldPosition);
		depth = point.z;
		return new Rect(point.x - width / 2f, point.y - height, width, height);
	}
}
