namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// Whether an award is earned once or in levels.
	/// </summary>
	public enum AwardType
	{
		Single,
		Leveled
	}
}
