/// <summary>
/// Pops up the results of the player's finished tournaments while isPopupAllowed. It ends at once.
/// </summary>
public class TournamentResultsCommand : TypedBaseCommand<TournamentResultsCommand>
{
	public bool isPopupAllowed = true;
}
