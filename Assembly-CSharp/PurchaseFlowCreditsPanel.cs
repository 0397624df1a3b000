/// <summary>
/// The purchase flow's step for buying credits.
/// </summary>
public class PurchaseFlowCreditsPanel : PurchaseFlowBasePanel
{
}
