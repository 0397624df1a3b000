using TORRIFEN.DAO.ProShop;
using UnityEngine;

/// <summary>
/// Base for the shop's attribute rows of an item: by default it adds the item's description as
/// an info row under infoLocator, hidden until shown.
/// </summary>
public class ItemAttributesEntry : MonoBehaviour
{
	public GameObject infoLocator;

	public virtual void Init(TopShopData shopData, Item item, GameObject infoPrefab)
	{
		CreateItemInfo(item.descriptionLong, infoPrefab);
	}

	/// <summary>
	/// Describes the shop's selected item.
	/// </summary>
	public virtual void Init(TopShopData shopData, GameObject infoPrefab)
	{
		Init(shopData, shopData.selectedItem, infoPrefab);
	}

	public GameObject CreateAndShowItemInfo(string text, GameObject infoPrefab, bool show)
	{
		GameObject info = CreateItemInfo(text, infoPrefab);
		info.SetActive(show);
		return info;
	}

	public GameObject CreateItemInfo(string text, GameObject infoPrefab)
	{
		GameObject info = NGUITools.AddChild(infoLocator, infoPrefab);
		info.GetComponent<UILabel>().text = text;
		info.SetActive(false);
		return info;
	}
}
