namespace TORRIFEN.DAO.GameServer
{
	/// <summary>
	/// Shared base of the hit-ball replies, the local player's and another player's.
	/// </summary>
	public class BaseHitBallData
	{
	}
}
