namespace TORRIFEN.DAO.ProShop
{
	/// <summary>
	/// Groups of players that promotions are aimed at.
	/// </summary>
	public enum PlayerSegment
	{
		Default,
		NonPayer,
		Payer
	}
}
