/// <summary>
/// The pro shop, opened on the part its deep link names. It ends at once.
/// </summary>
public class TopShopCommand : TypedBaseCommand<TopShopCommand>
{
	/// <summary>
	/// Tab the shop opens on.
	/// </summary>
	public enum DefaultTab
	{
		Deals
	}

	/// <summary>
	/// Part of the shop a deep link opens.
	/// </summary>
	public enum TopShopDeepLink
	{
		Deals
	}

	public TopShopDeepLink startLink;

	public static TopShopCommand Create(BaseCommand parent, ProShopDeepLink deepLink)
	{
		TopShopCommand command = Create(parent);
		command.startLink = deepLink.startLink;
		return command;
	}
}
