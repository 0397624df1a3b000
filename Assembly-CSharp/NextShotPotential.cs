/// <summary>
/// What the player's next shot can achieve on the hole.
/// </summary>
public enum NextShotPotential
{
	Regular,
	Birdie,
	Eagle,
	HoleInOne
}
