/// <summary>
/// The daily bonus spins and scratchers, opened on the link's tab. Its screen is not in this
/// tree, so it ends at once.
/// </summary>
public class SpinsAndScratchersCommand : TypedBaseCommand<SpinsAndScratchersCommand>
{
	public SpinsAndScratchersDeepLink deepLink;

	public static SpinsAndScratchersCommand Create(BaseCommand parent, SpinsAndScratchersDeepLink deepLink)
	{
		SpinsAndScratchersCommand command = Create(parent);
		command.deepLink = deepLink;
		return command;
	}
}
