using UnityEngine;

/// <summary>
/// Shows a wait message, with a cancel button when allowCancel is set. Load shows what was set.
/// </summary>
public class ProgressPanel : BasePanel
{
	public UILabel messageLabel;
	public UIButton cancelButton;
	public UILabel cancelButtonLabel;

	public bool allowCancel;
	public string message;
	public string buttonLabel;

	public void Load()
	{
		messageLabel.text = message;
		cancelButtonLabel.text = buttonLabel;
		cancelButton.gameObject.SetActive(allowCancel);
	}
}
