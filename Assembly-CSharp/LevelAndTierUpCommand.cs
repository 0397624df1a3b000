/// <summary>
/// The level and tier up screen, under the title given. It ends at once.
/// </summary>
public class LevelAndTierUpCommand : TypedBaseCommand<LevelAndTierUpCommand>
{
	public string levelUpTitle;
}
