using UnityEngine;

/// <summary>
/// Warns the player that the device is low on memory.
/// </summary>
public class LowMemoryWarningPanel : BasePanel
{
	public UILabel messageLabel;
	public UIButton Button_Close;

	public void Init()
	{
		messageLabel.text = StringTable.GetString("LowMemory.Warning");
	}

	public ClickListener CreateClickListener()
	{
		ClickListener click = new ClickListener();
		click.Attach(Button_Close);
		return click;
	}
}
