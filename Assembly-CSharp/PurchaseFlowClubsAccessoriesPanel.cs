/// <summary>
/// The purchase flow's step for buying clubs and accessories: the item being bought and its
/// price.
/// </summary>
public class PurchaseFlowClubsAccessoriesPanel : PurchaseFlowBasePanel
{
	public UILabel itemName;
	public UILabel itemPrice;

	/// <summary>
	/// Shows the pro shop's item being bought at its current price.
	/// </summary>
	public void UpdateDiscountedItem()
	{
		itemName.text = ProShopLogic.purchaseItem.item.name;
		itemPrice.text = ProShopLogic.purchaseItem.item.price.ToString();
	}
}
