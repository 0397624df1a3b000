namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// How a statistic's value reads.
	/// </summary>
	public enum StatsValueType
	{
		Count,
		Distance,
		Percentage,
		Score
	}
}
