/// <summary>
/// The pro shop. Its screen is not in this tree.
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
}
