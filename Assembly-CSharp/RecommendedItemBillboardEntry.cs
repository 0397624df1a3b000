/*
 * Shows one recommended shop item on a billboard, with its name as text and its large image loaded
 * from the shop media source.
 */
using System;
using UnityEngine;
using TORRIFEN.DAO.ProShop;

public class RecommendedItemBillboardEntry : TopHomeMenuBillboard
{
	public UILabel itemName;
	public UITexture image;
	
	public void Init(Transform anchor)
	{
		this.Anchor(anchor);
		this.RemoveCloneFromName();
		
	}
	
	public void SetPanelContent(Item item)
	{
		this.itemName.text = item.name;
		
		string imageUrl = MediaProvider.GetProShopUrl(item.imageLarge);
		// The entry passes itself as the owner, the same key that OnDestroy hands to Remove.
		ImageLoader.instance.Load(this, imageUrl, this.image, ImageLoader.Flags.None);
	}
	
	private void OnDestroy()
	{
		ImageLoader.instance.Remove(this);
	}

}
