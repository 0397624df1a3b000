using System.Collections;

/// <summary>
/// Runs the multiplayer game, which the main menu hands over to when it exits, then brings the main
/// menu back and destroys itself. The menu comes back at once.
/// </summary>
public class PlayMpGameCommand : TypedBaseCommand<PlayMpGameCommand>
{
	public MPVersusPanel versusPanel;

	public static PlayMpGameCommand Create(BaseCommand parent, MPVersusPanel versusPanel)
	{
		PlayMpGameCommand command = Create(parent);
		command.versusPanel = versusPanel;
		return command;
	}

	protected override IEnumerator RunInternal()
	{
		TopMainMenuCommand.Create().Run();
		Destroy();
		yield break;
	}
}
