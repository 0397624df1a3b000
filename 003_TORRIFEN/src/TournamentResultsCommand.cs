/// <summary>
/// Pops up the results of the player's finished tournaments while isPopupAllowed. Its popup is
/// not in this tree, so it ends at once.
/// </summary>
public class TournamentResultsCommand : TypedBaseCommand<TournamentResultsCommand>
{
	public bool isPopupAllowed = true;
}
