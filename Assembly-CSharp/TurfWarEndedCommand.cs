using System.Collections;
using TORRIFEN.DAO.GameServer.Events;

/// <summary>
/// Handles the end of a turf war: runs as soon as it is created, marks the club event expired so
/// the turf war state is fetched again, and destroys itself.
/// </summary>
public class TurfWarEndedCommand : TypedBaseCommand<TurfWarEndedCommand>
{
	public TurfWarEndEvent endEvent;

	public static TurfWarEndedCommand Create(BaseCommand parent, TurfWarEndEvent endEvent)
	{
		TurfWarEndedCommand command = Create(parent);
		command.endEvent = endEvent;
		command.Run();
		return command;
	}

	protected override IEnumerator RunInternal()
	{
		CCLogic.ClubEventHasExpired();
		Destroy();
		yield break;
	}
}
