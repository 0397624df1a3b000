/// <summary>
/// The purchase flow's step for renting clubs.
/// </summary>
public class PurchaseFlowRentalPanel : PurchaseFlowBasePanel
{
}
