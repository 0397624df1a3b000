/// <summary>
/// The free credits offers. Its screen is not in this tree, so it ends at once.
/// </summary>
public class EarnCreditsCommand : TypedBaseCommand<EarnCreditsCommand>
{
}
