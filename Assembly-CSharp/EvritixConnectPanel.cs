using UnityEngine;

/// <summary>
/// Walks the player through connecting the Evritix device: each state shows its title and
/// message and offers up to two buttons, Button1 (leave or go on) and Button2 (search again).
/// While firmware updates a bar shows its progress.
/// </summary>
public class EvritixConnectPanel : BasePanel
{
	public UILabel titleLabel;
	public UILabel messageLabel;
	public UIButton Button1;
	public UILabel button1Label;
	public UIButton Button2;
	public UILabel button2Label;
	public UIProgressBar firmwareProgress;
	public UILabel firmwareProgressLabel;

	public void CheckingPermissions()
	{
		Show("evritix.connect.permissions", null, null);
	}

	public void Searching()
	{
		Show("evritix.connect.searching", "button.cancel", null);
	}

	public void Connecting()
	{
		Show("evritix.connect.connecting", "button.cancel", null);
	}

	public void Connected()
	{
		Show("evritix.connect.connected", null, null);
	}

	public void NotFound()
	{
		Show("evritix.connect.notfound", "button.cancel", "button.retry");
	}

	public void LostConnection()
	{
		Show("evritix.connect.lostconnection", "button.cancel", "button.retry");
	}

	public void Sleeping()
	{
		Show("evritix.connect.sleeping", "button.cancel", null);
	}

	public void FirmwareUpdate()
	{
		Show("evritix.connect.firmwareupdate", null, null);
		firmwareProgress.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows the update's progress, given in percent.
	/// </summary>
	public void SetFirmwareUpdateRate(float percent)
	{
		firmwareProgress.value = percent / 100f;
		firmwareProgressLabel.text = string.Format("{0:0}%", percent);
	}

	public void FirmwareSuccess()
	{
		Show("evritix.connect.firmwaresuccess", "button.continue", null);
	}

	public void FirmwareFailed()
	{
		Show("evritix.connect.firmwarefailed", "button.cancel", "button.retry");
	}

	public void DeviceCharging()
	{
		Show("evritix.connect.charging", "button.cancel", "button.retry");
	}

	/// <summary>
	/// With permanentlyDenied the message sends the player to the device's settings.
	/// </summary>
	public void AndroidPermissionFailure(bool permanentlyDenied)
	{
		Show(permanentlyDenied ? "evritix.connect.permissionsdenied" : "evritix.connect.permissionsfailed", "button.cancel", "button.retry");
	}

	public ClickListener CreateClickListener()
	{
		ClickListener click = new ClickListener();
		click.Attach(Button1);
		click.Attach(Button2);
		return click;
	}

	/// <summary>
	/// A button without a label key is hidden, and the progress bar is hidden until FirmwareUpdate.
	/// </summary>
	private void Show(string key, string button1Key, string button2Key)
	{
		titleLabel.text = StringTable.GetString(key + ".title");
		messageLabel.text = StringTable.GetString(key + ".message");
		Button1.gameObject.SetActive(button1Key != null);
		button1Label.text = button1Key != null ? StringTable.GetString(button1Key) : string.Empty;
		Button2.gameObject.SetActive(button2Key != null);
		button2Label.text = button2Key != null ? StringTable.GetString(button2Key) : string.Empty;
		firmwareProgress.gameObject.SetActive(false);
	}
}
