/// <summary>
/// Player tier, from the entry tier up; parsed by name from the config and server data.
/// </summary>
public enum Tier
{
	None,
	Default,
	Amateur,
	TourChampion
}
