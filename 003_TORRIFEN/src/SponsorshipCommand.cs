/// <summary>
/// The sponsorship screen. Its screen is not in this tree, so it ends at once.
/// </summary>
public class SponsorshipCommand : TypedBaseCommand<SponsorshipCommand>
{
}
