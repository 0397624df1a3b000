/// <summary>
/// Orders the country club search can return clubs in.
/// </summary>
public enum CountryClubSortType
{
	Name,
	Members,
	Level
}
