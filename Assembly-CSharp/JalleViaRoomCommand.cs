using System.Collections;

/// <summary>
/// Runs the JalleVia room, which the main menu hands over to when it exits, then brings the main
/// menu back and destroys itself. The menu comes back at once.
/// </summary>
public class JalleViaRoomCommand : TypedBaseCommand<JalleViaRoomCommand>
{
	public bool rejoin;

	public static JalleViaRoomCommand Create(BaseCommand parent, bool rejoin)
	{
		JalleViaRoomCommand command = Create(parent);
		command.rejoin = rejoin;
		return command;
	}

	protected override IEnumerator RunInternal()
	{
		TopMainMenuCommand.Create().Run();
		Destroy();
		yield break;
	}
}
