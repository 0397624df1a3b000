/// <summary>
/// Shows a club set in an equipment slot with its subset icon, labelled with the fixed
/// GolfStrings.ThreeiPW category when a category label exists.
/// </summary>
public class EquipmentClubSet : EquipmentBagItem 
{
	public PlayerInventory.ClubSetData clubSetData;
	public override void Init(PlayerInventory.InventoryData itemData)
	{
		if (itemData == null) {
			return;
		}
		this.clubSetData = (itemData as PlayerInventory.ClubSetData);
		this.id = itemData.id;
		this.type = itemData.optionType;
		this.imageUrl = this.clubSetData.clubDef.inventoryDisplay.subsetIconUrl;
		if (this.category != null) {
			this.category.text = GolfStrings.ThreeiPW;
		}
		this.LoadImage();
	}

	public override void ClearData()
	{
		this.clubSetData = null;
		base.ClearData();
	}
}
