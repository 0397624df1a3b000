/// <summary>
/// The Android runtime permissions the game asks for.
/// </summary>
public class DynamicPermissionBinding
{
	public enum PermissionEnum
	{
		WriteExternalStorage,
		Locaction
	}
}
