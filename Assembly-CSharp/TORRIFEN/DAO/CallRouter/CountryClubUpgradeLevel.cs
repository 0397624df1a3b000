namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// A country club's level.
	/// </summary>
	public class CountryClubUpgradeLevel
	{
	}
}
