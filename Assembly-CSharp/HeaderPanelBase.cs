using System.Collections;
using UnityEngine;

/// <summary>
/// Base for the header variants: brings the header's left side in under the handle's swoosh
/// colour (the right side, the player data, follows the handle's flags in the variants), takes it
/// out again (the left side alone, or both sides), and shows the player's data.
/// </summary>
public class HeaderPanelBase : BasePanel
{
	public UIPlayTween playTween;
	public UITable playerDataTable;
	public HeaderPanel headerPanel;
	public UILabel levelLabel;
	public int leftNavInTweenGroup = 1;
	public int leftNavOutTweenGroup = -1;

	public virtual ClickListener RegisterClicks(ClickListener clickListener)
	{
		return clickListener;
	}

	public virtual IEnumerator UpdateVisuals(HeaderCommand.NavHandle navHandle, bool leftOnly = false)
	{
		OnPlayerUpdate(PlayerLogic.CurrentPlayer);
		headerPanel.SetSwooshColor(navHandle.swooshColor);
		yield return StartCoroutine(PlayTweenHelper.PlayTweenAndWaitForFinish(playTween, leftNavInTweenGroup, AnimationOrTween.Direction.Forward));
	}

	public virtual IEnumerator RemoveVisuals(HeaderCommand.NavHandle navHandle, bool leftOnly = false)
	{
		yield return StartCoroutine(OutAnimation(leftOnly));
	}

	public IEnumerator OutAnimation(bool leftOnly)
	{
		if (!leftOnly)
		{
			PlayTweenHelper.PlayTweenGroup(playTween, headerPanel.rightNavOutTweenGroup);
		}
		yield return StartCoroutine(PlayTweenHelper.PlayTweenAndWaitForFinish(playTween, leftNavOutTweenGroup, AnimationOrTween.Direction.Forward));
	}

	/// <summary>
	/// Shows the player's level; with no player, after log-out, the level shown stays.
	/// </summary>
	public void OnPlayerUpdate(Player player)
	{
		if (player == null)
		{
			return;
		}
		levelLabel.text = player.Level.ToString();
		StartCoroutine(RepositionTable(playerDataTable));
	}
}
