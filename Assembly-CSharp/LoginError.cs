/// <summary>
/// Why a log-in was refused: a code and the message shown to the player.
/// </summary>
public class LoginError
{
	public int errorCode;

	public string errorMessage { get; set; }
}
