/// <summary>
/// Tells the player about expired rented equipment, with a way into the pro shop. It ends with
/// None.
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
