/// <summary>
/// The text shown for an award, from the string table.
/// </summary>
public static class AwardLogic
{
	public static string GetAwardName(string awardId)
	{
		return StringTable.GetExpandedString("Award." + awardId + ".Name");
	}

	public static string GetAwardDesc(string awardId)
	{
		return StringTable.GetExpandedString("Award." + awardId + ".Desc");
	}
}
