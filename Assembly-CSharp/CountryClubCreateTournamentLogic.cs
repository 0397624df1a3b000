/// <summary>
/// Rules and labels for the screens that create a country-club tournament.
/// </summary>
public static class CountryClubCreateTournamentLogic
{
	private const int kMinutesPerHour = 60;
	private const int kMaxHoursShownAsHours = 72;

	/// <summary>
	/// The club has room for another free or paid tournament.
	/// </summary>
	public static bool CanCreateCountryClubTournament(CCGetClubSettingsRequest.Response clubSettings)
	{
		return clubSettings.freeTourneys < clubSettings.maxFreeTourneys || clubSettings.paidTourneys < clubSettings.maxPaidTourneys;
	}

	/// <summary>
	/// A purse must lie within the course settings' entry-fee range.
	/// </summary>
	public static bool CanPurseBeSelected(CCGetCourseSettingsRequest.Response settings, int purse)
	{
		return purse >= settings.minEntryFee && purse <= settings.maxEntryFee;
	}

	/// <summary>
	/// Any round is played on a custom (virtual) course.
	/// </summary>
	public static bool HasCustomCourse(CountryClubCreateTournamentData tournamentData)
	{
		return tournamentData.roundData.Exists(round => round.selectedCourse != null && round.selectedCourse.isVirtual);
	}

	/// <summary>
	/// A round duration given in minutes: up to 72 hours in hours ("48 Hours"), longer in days
	/// ("7 Days").
	/// </summary>
	public static string DaysOrHours(int minutes)
	{
		int hours = minutes / kMinutesPerHour;
		if (hours <= kMaxHoursShownAsHours)
			return string.Format("{0} {1}", hours, StringTable.GetExpandedString("Generic.Hours"));
		return string.Format("{0} {1}", hours / 24, StringTable.GetExpandedString("Generic.Days"));
	}

	/// <summary>
	/// The name of the holes a round plays, from the string table ("StrokePlayType.Front9").
	/// </summary>
	public static string GameTypeHeading(StrokePlayEntry.StrokePlayType holeSelection)
	{
		return StringTable.GetExpandedString("StrokePlayType." + holeSelection);
	}

	/// <summary>
	/// A shot clock given in seconds, such as "30 Sec".
	/// </summary>
	public static string ShotClockDuration(CountryClubCourseSettings.LevelOption shotClock)
	{
		return string.Format("{0} {1}", shotClock.value, StringTable.GetExpandedString("Generic.Seconds"));
	}

	public static void SetDynamicLabel(DynamicToggle toggle, int minutes)
	{
		toggle.SetLabel(DaysOrHours(minutes));
	}
}
