using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the player's avatar over the menus: one at a time, kept in instance until it is
/// destroyed. It keeps how opaque the avatar is; FadeIn brings it to full over kFadeSeconds. The
/// screen it is placed for is not kept.
/// </summary>
public class AvatarDisplayCommand : TypedBaseCommand<AvatarDisplayCommand>
{
	private const float kFadeSeconds = 0.25f;

	public static AvatarDisplayCommand instance { get; private set; }

	public float alpha { get; private set; }

	public static new AvatarDisplayCommand Create(BaseCommand parent)
	{
		instance = Create<AvatarDisplayCommand>(parent);
		return instance;
	}

	public void SetDisplayScreen(AvatarDisplayPanel.DisplayScreen screen, bool immediate)
	{
	}

	public IEnumerator FadeIn()
	{
		while (alpha < 1f)
		{
			SetAlpha(Mathf.Min(1f, alpha + Time.deltaTime / kFadeSeconds));
			yield return null;
		}
	}

	public void FadeInImmediate()
	{
		SetAlpha(1f);
	}

	public void FadeOutImmediate()
	{
		SetAlpha(0f);
	}

	public void SetAlpha(float alpha)
	{
		this.alpha = alpha;
	}

	protected override void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
		base.OnDestroy();
	}
}
