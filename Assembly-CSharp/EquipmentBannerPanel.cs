using UnityEngine;

/// <summary>
/// The banner over the equipment list naming the item in view and whether it is in the bag. It
/// sits lower while the specs are hidden.
/// </summary>
public class EquipmentBannerPanel : MonoBehaviour
{
	public UILabel itemName;
	public EquipmentBanner banner;
	public Color equippedColor = Color.white;
	public Color notEquippedColor = Color.black;
	public Vector3 raisedPosition;
	public Vector3 loweredPosition;

	public void PositionPanel(bool lowered)
	{
		transform.localPosition = lowered ? loweredPosition : raisedPosition;
	}

	public void UpdateView(PlayerInventory.InventoryData item)
	{
		itemName.text = NameOf(item);
		banner.SetGoodOrBad(item.isEquipped ? equippedColor : notEquippedColor, item.isEquipped);
	}

	private string NameOf(PlayerInventory.InventoryData item)
	{
		if (item is PlayerInventory.BagData)
		{
			return ((PlayerInventory.BagData)item).bagDef.iconDisplay.name;
		}
		if (item is PlayerInventory.BallData)
		{
			return ((PlayerInventory.BallData)item).ballSetDef.inventoryDisplay.Name;
		}
		if (item is PlayerInventory.ClubSetData)
		{
			return ((PlayerInventory.ClubSetData)item).clubDef.inventoryDisplay.name;
		}
		return ((PlayerInventory.ClubData)item).clubDef.inventoryDisplay.name;
	}
}
