using UnityEngine;

/// <summary>
/// Scene-graph helpers.
/// </summary>
public static class GameObjectHelper
{
	/// <summary>
	/// Parents the child and puts it at the parent's origin, unrotated and unscaled.
	/// </summary>
	public static void AddChild(Transform parent, Transform child)
	{
		child.parent = parent;
		child.localPosition = Vector3.zero;
		child.localRotation = Quaternion.identity;
		child.localScale = Vector3.one;
	}
}
