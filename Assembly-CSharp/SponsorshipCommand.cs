/// <summary>
/// The sponsorship screen. It ends at once.
/// </summary>
public class SponsorshipCommand : TypedBaseCommand<SponsorshipCommand>
{
}
