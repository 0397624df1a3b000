using UnityEngine;

/// <summary>
/// Fades the renderers under its object: while transparent they are drawn with the transparent
/// shader at the set alpha, otherwise fully opaque.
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
	private string shaderName;
	private ShadowMode shadowMode;
	private bool transparent;
	private float alpha = 1f;

	/// <summary>
	/// With includeInactive, renderers of hidden children (such as clubs not in the hand) fade too.
	/// </summary>
	public void Init(bool includeInactive, string shaderName, ShadowMode shadowMode)
	{
		this.includeInactive = includeInactive;
		this.shaderName = shaderName;
		this.shadowMode = shadowMode;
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
			alpha = value;
			foreach (Renderer renderer in GetComponentsInChildren<Renderer>(includeInactive))
			{
				foreach (Material material in renderer.materials)
				{
					Color color = material.color;
					color.a = alpha;
					material.color = color;
				}
			}
		}
	}
}
