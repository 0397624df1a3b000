/// <summary>
/// Shows a bag in an equipment slot, with its icon taken from the bag definition's icon display.
/// </summary>
public class EquipmentBag : EquipmentBagItem 
{
	public PlayerInventory.BagData bagData;
	
	public override void Init(PlayerInventory.InventoryData itemData)
	{
		if (itemData == null) {
			return;
		}
		this.bagData = itemData as PlayerInventory.BagData;
		this.id = itemData.id;
		this.type = this.bagData.optionType;
		this.imageUrl = this.bagData.bagDef.iconDisplay.iconUrl;
		this.LoadImage();
	}

	public override void ClearData()
	{
		// Clearing keeps a blank BagData typed as a bag instead of null, so bagData stays
		// non-null.
		this.bagData = new PlayerInventory.BagData();
		this.bagData.type = PlayerInventory.EquipmentType.Bag;
		this.bagData.optionType = EquipmentOption.OptionType.Bag;
		base.ClearData();
	}
}
