/*
 * Fills the dialog with its title, text and the buttons asked for, and returns a ClickListener on
 * both the retry and close buttons.
 */
using UnityEngine;

/// <summary>
/// An error message with a title, a text and up to two buttons: retry and close.
/// </summary>
public class ErrorDialogPanel : BasePanel
{
	public UILabel titleLabel;
	public UILabel textLabel;
	public UIButton retryButton;
	public UILabel retryButtonLabel;
	public UIButton closeButton;
	public UILabel closeButtonLabel;

	public void Init(string title, string text, ErrorDialogConfig.Button[] buttons)
	{
		titleLabel.text = title;
		textLabel.text = text;
		// Both buttons start hidden, so only the buttons asked for appear. A Retry entry shows the
		// retry button and any other action shows the close button. A later entry with the same
		// action overwrites the earlier label.
		retryButton.gameObject.SetActive(false);
		closeButton.gameObject.SetActive(false);
		foreach (ErrorDialogConfig.Button button in buttons)
		{
			UIButton target = button.action == ErrorDialogAction.Retry ? retryButton : closeButton;
			target.gameObject.SetActive(true);
			(button.action == ErrorDialogAction.Retry ? retryButtonLabel : closeButtonLabel).text = button.label;
		}
	}

	public ClickListener CreateClickListener()
	{
		ClickListener click = new ClickListener();
		click.Attach(retryButton);
		click.Attach(closeButton);
		return click;
	}
}
