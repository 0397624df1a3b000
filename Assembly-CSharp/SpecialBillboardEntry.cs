/*
 * Billboard panel, anchored at Init, holding the promo item SpecialBillboardCommand fills.
 */
using UnityEngine;

public class SpecialBillboardEntry : TopHomeMenuBillboard 
{
	public HomePromoItem promoItem;
	
	public void Init(Transform anchor)
	{
		Anchor(anchor);
		RemoveCloneFromName();
	}
}
