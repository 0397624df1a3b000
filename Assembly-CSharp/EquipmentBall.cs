/// <summary>
/// Shows a ball set in an equipment slot, using the ball set definition's inventory icon; clearing
/// drops the ball data before the base reset.
/// </summary>
public class EquipmentBall : EquipmentBagItem 
{
	public PlayerInventory.BallData ballData;
	public override void Init(PlayerInventory.InventoryData itemData)
	{
		if (itemData == null) {
			return;
		}
		this.ballData = itemData as PlayerInventory.BallData;
		this.id = itemData.id;
		this.type = this.ballData.optionType;
		this.imageUrl = this.ballData.ballSetDef.inventoryDisplay.iconUrl;
		this.LoadImage();
	}

	public override void ClearData()
	{
		this.ballData = null;
		base.ClearData();
	}
}
