/// <summary>
/// The profile of a player. It ends with None.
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
