namespace TORRIFEN.DAO.GameServer
{
	/// <summary>
	/// Base of the data a game is set up from.
	/// </summary>
	public class GameSetupData
	{
	}
}
