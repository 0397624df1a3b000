/// <summary>
/// The country club level-up screen. It ends at once.
/// </summary>
public class CountryClubLevelUpCommand : TypedBaseCommand<CountryClubLevelUpCommand>
{
}
