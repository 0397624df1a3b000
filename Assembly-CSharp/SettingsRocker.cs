/// <summary>
/// A settings row stepped back or forward through its values.
/// </summary>
public class SettingsRocker
{
	public enum Direction
	{
		Back,
		Forward
	}
}
