using UnityEngine;
using TORRIFEN.DAO.ProShop;

/// <summary>
/// Home screen banner for the shop's flash sales: the first sale item's picture and name and how
/// many items are on sale.
/// </summary>
public class FlashSalesBundleBillboardEntry : TopHomeMenuBillboard
{
	public UILabel itemName;
	public UILabel itemCount;
	public UITexture image;

	/// <summary>
	/// Fills the banner from the sale list; false when the list has no item to show.
	/// </summary>
	public bool SetPanelContent(ItemListResponse.ItemList itemList)
	{
		if (itemList == null || itemList.items == null || itemList.items.Length == 0)
		{
			return false;
		}
		Item item = itemList.items[0];
		itemName.text = item.name;
		itemCount.text = itemList.items.Length.ToString();
		ImageLoader.instance.Load(this, MediaProvider.GetProShopUrl(item.imageLarge), image, ImageLoader.Flags.None);
		return true;
	}

	/// <summary>
	/// Anchors the banner under the given transform and shows it.
	/// </summary>
	public void Init(Transform anchor)
	{
		Anchor(anchor);
		RemoveCloneFromName();
		gameObject.SetActive(true);
	}

	private void OnDestroy()
	{
		ImageLoader.instance.Remove(this);
	}
}
