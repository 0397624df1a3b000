/*
 * Holds what one play-mode card shows and how the panel treats it; name and description are looked
 * up under PlayMenu.<name> and PlayMenuDesc.<name>, so Courses reads PlayMenu.Courses.
 */
using UnityEngine;

public class TopMenuPlayEntryProperties {
	public string name;
	public bool isMultiplayer;
	public string description;
	public TopMenuPlayEntry.Mode mode;
	public GameObject attachedObject;
	public bool deviceEnabled;

	public TopMenuPlayEntryProperties(string _name, TopMenuPlayEntry.Mode _mode, bool deviceEnabled, bool _multi = false) {
		name = StringTable.GetString(string.Format("PlayMenu.{0}", _name));
		isMultiplayer = _multi;
		description = StringTable.GetString(string.Format("PlayMenuDesc.{0}", _name));
		mode = _mode;
		this.deviceEnabled = deviceEnabled;
	}
}
