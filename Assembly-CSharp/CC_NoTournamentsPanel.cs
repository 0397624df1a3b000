using UnityEngine;

/// <summary>
/// Shown when the player's country club has no open tournaments.
/// </summary>
public class CC_NoTournamentsPanel : BasePanel
{
	public UIButton ButtonClose;
	public UIButton ButtonGotoTORRIFEN;

	public ClickListener CreateClickListener()
	{
		ClickListener click = new ClickListener();
		click.Attach(ButtonClose);
		click.Attach(ButtonGotoTORRIFEN);
		return click;
	}

	public void Hide()
	{
		Hide(true);
	}
}
