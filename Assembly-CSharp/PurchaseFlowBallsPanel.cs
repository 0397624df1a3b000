/// <summary>
/// The purchase flow's step for buying balls.
/// </summary>
public class PurchaseFlowBallsPanel : PurchaseFlowBasePanel
{
}
