/// <summary>
/// What an error dialog button does when pressed.
/// </summary>
public enum ErrorDialogAction
{
	Close,
	Retry
}
