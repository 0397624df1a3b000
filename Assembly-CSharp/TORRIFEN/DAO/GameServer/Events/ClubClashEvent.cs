namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// A country club clash has started for the player's club.
	/// </summary>
	public class ClubClashEvent : BaseEvent
	{
	}
}
