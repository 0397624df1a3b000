/// <summary>
/// The free credits offers. It ends at once.
/// </summary>
public class EarnCreditsCommand : TypedBaseCommand<EarnCreditsCommand>
{
}
