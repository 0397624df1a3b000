/// <summary>
/// Definition of the tournament a round belongs to.
/// </summary>
public class TournamentDef
{
}
