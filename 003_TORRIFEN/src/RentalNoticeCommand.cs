/// <summary>
/// Tells the player about expired rented equipment, with a way into the pro shop. Its screen is
/// not in this tree, so it ends with None.
/// </summary>
public class RentalNoticeCommand : TypedBaseCommand<RentalNoticeCommand>
{
	public enum Result
	{
		None,
		ProShop
	}

	public Result result = Result.None;
}
