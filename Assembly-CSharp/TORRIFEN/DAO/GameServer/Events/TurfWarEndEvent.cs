namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// The player's club's turf war is over.
	/// </summary>
	public class TurfWarEndEvent : BaseEvent
	{
	}
}
