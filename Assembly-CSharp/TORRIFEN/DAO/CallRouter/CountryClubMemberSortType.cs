namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// Orders a country club's member list can be asked in.
	/// </summary>
	public enum CountryClubMemberSortType
	{
		Username,
		Officer,
		LastPlayed,
		Level
	}
}
