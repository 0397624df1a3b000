namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// The player reached a new level; the session keeps it as a NewLevelMessage.
	/// </summary>
	public class NewLevelEvent : NewLevelMessage
	{
	}
}
