/// <summary>
/// The level and tier up screen, under the title given. Its screen is not in this tree, so it
/// ends at once.
/// </summary>
public class LevelAndTierUpCommand : TypedBaseCommand<LevelAndTierUpCommand>
{
	public string levelUpTitle;
}
