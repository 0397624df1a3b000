using UnityEngine;
using TORRIFEN.DAO.ProShop;

/// <summary>
/// The picture of a promotion on the home screen.
/// </summary>
public class HomePromoItem : MonoBehaviour
{
	public UITexture image;

	public void Init(PromoAsset promoAsset)
	{
		ImageLoader.instance.Load(this, MediaProvider.GetPromoUrl(promoAsset.assetUrl), image, ImageLoader.Flags.None);
	}

	private void OnDestroy()
	{
		ImageLoader.instance.Remove(this);
	}
}
