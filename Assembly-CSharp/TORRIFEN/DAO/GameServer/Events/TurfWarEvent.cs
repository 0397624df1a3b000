namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// The player's club's turf war changed stage.
	/// </summary>
	public class TurfWarEvent : BaseEvent
	{
	}
}
