using System.Collections;
using UnityEngine;

/// <summary>
/// Shows an error dialog and ends with the action of the button the player pressed. With no
/// buttons given it offers one close button.
/// </summary>
public class ErrorDialogCommand : TypedBaseCommand<ErrorDialogCommand>
{
	private string title;
	private string text;
	private ErrorDialogConfig.Button[] buttons;

	public ErrorDialogAction result { get; private set; }

	public static ErrorDialogCommand Create(BaseCommand parent, string title, string text, params ErrorDialogConfig.Button[] buttons)
	{
		ErrorDialogCommand command = Create(parent);
		command.title = title;
		command.text = text;
		command.buttons = buttons != null && buttons.Length > 0 ? buttons
			: new ErrorDialogConfig.Button[] { new ErrorDialogConfig.Button(ErrorDialogAction.Close, StringTable.GetString("button.close")) };
		return command;
	}

	protected override IEnumerator RunInternal()
	{
		ErrorDialogPanel panel = PanelFactory.Instance().CreateErrorDialogPanel();
		panel.Init(title, text, buttons);
		ClickListener click = panel.CreateClickListener();
		yield return StartCoroutine(click);
		result = click.Pop() == panel.retryButton.gameObject ? ErrorDialogAction.Retry : ErrorDialogAction.Close;
		panel.Destroy();
	}
}
