/// <summary>
/// State of the purchase screens: the page they open on and the rental discount window.
/// </summary>
public static class PurchaseFlowLogic
{
	public enum FlowPage
	{
		Credits,
		Coins
	}

	/// <summary>
	/// An expired rental bought within this many seconds is sold at the rental discount.
	/// </summary>
	public static double rentalPurchaseDiscountSeconds = 7 * 24 * 60 * 60;

	public static FlowPage selectedPage { get; set; }
}
