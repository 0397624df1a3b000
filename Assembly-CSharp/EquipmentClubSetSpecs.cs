/*
 * Lists the items of the club set under purchase, one name and price row per item, read from
 * ProShopLogic.purchaseItem rather than the passed itemData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EquipmentClubSetSpecs : EquipmentBaseSpecs 
{
	public PlayerInventory.ClubSetData single;

	public PlayerInventory.ClubSetData compare;

	public List<EquipmentClubSetSpecs.ClubSetItem> specItems;

	public override void ShowSingleSpecs(PlayerInventory.InventoryData itemData)
	{
		for (int i = 0; i < this.specItems.Count; i++) {
			if (i < ProShopLogic.purchaseItem.itemSetItems.Length) { 
				this.specItems[i].nameLabel.text = ProShopLogic.purchaseItem.itemSetItems[i].item.name;
				// Coin items get an empty price label.
				this.specItems[i].priceLabel.text = ProShopLogic.purchaseItem.item.isCoinItem ? string.Empty : ProShopLogic.purchaseItem.itemSetItems[i].item.price.ToString();
			} else {
				// Rows past the set's item count are hidden; rows within it only have their text
				// set.
				this.specItems[i].nameLabel.gameObject.SetActive(false);
				this.specItems[i].priceLabel.gameObject.SetActive(false);
			}
		}
	}

	[Serializable]
	public class ClubSetItem
	{
		public UILabel nameLabel;

		public UILabel priceLabel;
	}
}
