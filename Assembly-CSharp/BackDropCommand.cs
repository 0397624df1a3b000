/// <summary>
/// The backdrop behind the menus: one at a time, kept in Instance until it is destroyed.
/// </summary>
public class BackDropCommand : TypedBaseCommand<BackDropCommand>
{
	public static BackDropCommand Instance { get; private set; }

	public static BackDropCommand CreateAndRun(BaseCommand parent, bool fadeIn)
	{
		BackDropCommand command = Create(parent);
		Instance = command;
		command.Run();
		return command;
	}

	protected override void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
		base.OnDestroy();
	}
}
