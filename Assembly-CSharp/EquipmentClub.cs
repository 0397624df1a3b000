/*
 * Shows a club in an equipment slot; a null item just hides the category label and returns without
 * touching other state.
 */
using UnityEngine;

public class EquipmentClub : EquipmentBagItem 
{
	public PlayerInventory.ClubData clubData;
	
	public override void Init(PlayerInventory.InventoryData itemData)
	{
		if (itemData == null) {
			if (this.category != null) {
				NGUITools.SetActive(this.category.gameObject, false);
			}
			return;
		}
		if (this.category != null) {
			NGUITools.SetActive(this.category.gameObject, true);
		}
		this.clubData = (itemData as PlayerInventory.ClubData);
		this.id = itemData.id;
		this.type = this.clubData.optionType;
		this.imageUrl = this.clubData.clubDef.inventoryDisplay.iconUrl;
		if (this.category != null) {
			// Wedges show the display label as their category, and every other option type shows
			// the club class.
			this.category.text = ((this.clubData.optionType != EquipmentOption.OptionType.Wedge) ? this.clubData.clubDef.clubClass : this.clubData.clubDef.inventoryDisplay.label);
		}
		this.LoadImage();
	}

	public override void ClearData()
	{
		this.clubData = null;
		base.ClearData();
	}
}
