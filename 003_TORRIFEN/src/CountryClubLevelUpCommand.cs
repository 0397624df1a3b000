/// <summary>
/// The country club level-up screen. Its screen is not in this tree, so it ends at once.
/// </summary>
public class CountryClubLevelUpCommand : TypedBaseCommand<CountryClubLevelUpCommand>
{
}
