/// <summary>
/// The profile of a player. Its screen is not in this tree, so it ends with None.
/// </summary>
public class ShowProfileCommand : TypedBaseCommand<ShowProfileCommand>
{
	public enum CommandResult
	{
		None,
		ProShop,
		CountryClub
	}

	public Player player;
	public bool isLocalPlayer;

	public CommandResult Result { get; private set; }

	public static ShowProfileCommand Create(BaseCommand parent, Player player, bool isLocalPlayer)
	{
		ShowProfileCommand command = Create(parent);
		command.player = player;
		command.isLocalPlayer = isLocalPlayer;
		return command;
	}
}
