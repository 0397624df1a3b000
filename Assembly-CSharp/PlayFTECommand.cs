using System.Collections;

/// <summary>
/// Runs the first-time experience, which the main menu hands over to when it exits, then brings the
/// main menu back and destroys itself. The menu comes back at once.
/// </summary>
public class PlayFTECommand : TypedBaseCommand<PlayFTECommand>
{
	public bool startWithPutting;

	protected override IEnumerator RunInternal()
	{
		TopMainMenuCommand.Create().Run();
		Destroy();
		yield break;
	}
}
