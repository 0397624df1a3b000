using UnityEngine;

/// <summary>
/// Tells the player that the equipment or the options were saved; its owner closes it after
/// closeDialogDelay seconds.
/// </summary>
public class EquipmentSavedPanel : BasePanel
{
	public enum SaveType
	{
		Equipment,
		Options
	}

	public UILabel messageLabel;
	public float closeDialogDelay = 2f;

	public void Init(SaveType saveType)
	{
		messageLabel.text = StringTable.GetString(saveType == SaveType.Equipment ? "Equipment.Saved" : "Options.Saved");
	}
}
