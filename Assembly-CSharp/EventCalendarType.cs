/// <summary>
/// The tournament lists a player can open.
/// </summary>
public enum EventCalendarType
{
	EventCalendar,
	CountryClubs,
	ReadyGo,
	Bracket
}
