using UnityEngine;

/// <summary>
/// Asks the player to confirm logging out; the box says whether to keep push notifications.
/// </summary>
public class LogoutConfirmPanel : BasePanel
{
	public UIButton confirmButton;
	public UIButton cancelButton;
	public UIToggle checkBox;

	public ClickListener CreateClickListener()
	{
		ClickListener click = new ClickListener();
		click.Attach(confirmButton);
		click.Attach(cancelButton);
		return click;
	}
}
