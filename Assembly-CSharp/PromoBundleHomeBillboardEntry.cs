/*
 * Fills a home-menu billboard with up to three promo bundle images and their discount badges. Init
 * gathers the BUNDLE products, orders them by Value, keeps those listed in the mobile config's
 * promo bundles, and gives each kept bundle a slot index that SetItemDisplay maps to a texture.
 * UpdatePrices uses the same slot numbering to show a badge, and Init hides all badges, so prices
 * should be set after Init. Image loads are registered to this object and dropped when it is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PromoBundleHomeBillboardEntry : TopHomeMenuBillboard
{
	public UIButton openBundleButton;
	public UITexture item1Texture;
	public UITexture item2Texture;
	public UITexture item3Texture;
	public GameObject bronzePercentParent;
	public UILabel bronzePercentLabel;
	public GameObject silverPercentParent;
	public UILabel silverPercentLabel;
	public GameObject goldPercentParent;
	public UILabel goldPercentLabel;

	public void Init (Transform anchor)
	{
		Anchor (anchor);

		int index = 0;

		// Badges start hidden; only UpdatePrices shows them again.
		bronzePercentParent.SetActive (false);
		silverPercentParent.SetActive (false);
		goldPercentParent.SetActive (false);

		List<ProductRepository.ProductDef> bundles = ProductRepository.GetProductListByCategory ("BUNDLE", false);
		MobileConfigVars.PromoBundles billboardBundles = MobileConfigRepository.instance.MobileConfigVars.promoBundles;

		// Sorting ascending by Value puts the lowest-valued configured bundle in slot 0, which is
		// item1Texture and the bronze badge.
		bundles.Sort (delegate(ProductRepository.ProductDef x, ProductRepository.ProductDef y) {
			return x.Value.CompareTo (y.Value);
		});

		foreach (var bundle in bundles)
		{
			if(!billboardBundles.bundleIds.Exists(bi => bi.id == bundle.Id))
			{
				continue;
			}

			SetItemDisplay(billboardBundles, bundle, index);
			// The slot still advances when SetItemDisplay finds no extra image, so that slot keeps
			// no loaded texture.
			index++;
		}
	}

	public ClickListener CreateClickListener()
	{
		ClickListener clickListener = new ClickListener();
		clickListener.Attach(openBundleButton);
		return clickListener;
	}
	
	public void UpdateTimer (TimeSpan time)
	{
		timerLabel.InitAndStartTimer (time, true);
	}

	/// <summary>
	/// Index 0, 1 and 2 match the bronze, silver and gold badges; any other index changes nothing.
	/// </summary>
	public void UpdatePrices(int index, string discountText)
	{
		switch(index)
		{
		case 0:
		{
			bronzePercentParent.SetActive(true);
			bronzePercentLabel.text = discountText;
			break;
		}
		case 1:
		{
			silverPercentParent.SetActive(true);
			silverPercentLabel.text = discountText;
			break;
		}
		case 2:
		{
			goldPercentParent.SetActive(true);
			goldPercentLabel.text = discountText;
			break;
		}
		}
	}
	
	private void SetItemDisplay (MobileConfigVars.PromoBundles promoBundles, ProductRepository.ProductDef item, int index)
	{
		MobileConfigVars.PromoBundles.ExtraImage extraImage;
		
		if (item == null || !promoBundles.TryGetExtraImageById (item.Id, out extraImage))
		{
			return;
		}
		
		string textureUrl = MediaProvider.GetProShopUrl (extraImage.tallUrl);
		
		UITexture texture = null;

		switch(index)
		{
		case 0:
		{
			texture = item1Texture;
			break;
		}
		case 1:
		{
			texture = item2Texture;
			break;
		}
		case 2:
		{
			texture = item3Texture;
			break;
		}
		}

		// Passing this as the owner lets OnDestroy remove the request.
		ImageLoader.instance.Load(this, textureUrl, texture, ImageLoader.Flags.None);
	}

	private void OnDestroy() 
	{ 
		ImageLoader.instance.Remove(this);		
	}
}
