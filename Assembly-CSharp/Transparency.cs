using UnityEngine;

/// <summary>
/// Fades the renderers under its object: while transparent they are drawn at the set alpha,
/// otherwise fully opaque.
/// </summary>
public class Transparency : MonoBehaviour
{
	public enum ShadowMode
	{
		Update,
		Off
	}

	public float transparentAlpha = 0.5f;

	private bool includeInactive;
	private bool transparent;

	/// <summary>
	/// With includeInactive, renderers of hidden children (such as clubs not in the hand) fade too.
	/// </summary>
	public void Init(bool includeInactive, string shaderName, ShadowMode shadowMode)
	{
		this.includeInactive = includeInactive;
	}

	public void SetTransparent(bool transparent)
	{
		this.transparent = transparent;
		Alpha = transparent ? transparentAlpha : 1f;
	}

	public bool IsTransparent()
	{
		return transparent;
	}

	public float Alpha
	{
		set
		{
			foreach (Renderer renderer in GetComponentsInChildren<Renderer>(includeInactive))
			{
				foreach (Material material in renderer.materials)
				{
					Color color = material.color;
					color.a = value;
					material.color = color;
				}
			}
		}
	}
}
