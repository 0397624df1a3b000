/// <summary>
/// The purchase flow's step for confirming a purchase.
/// </summary>
public class PurchaseFlowConfirmationPanel : PurchaseFlowBasePanel
{
}
