/// <summary>
/// The JalleVia driving-range feature.
/// </summary>
public static class JalleViaLogic
{
	public static bool IsJalleViaEnabled()
	{
		return MobileConfigRepository.instance.MobileConfigVars.jalleViaDriveRange.enabled;
	}
}
