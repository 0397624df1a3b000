/// <summary>
/// The purchase flow's step offering free credits through sponsored offers.
/// </summary>
public class SponsorPayChoicePanel : PurchaseFlowBasePanel
{
}
