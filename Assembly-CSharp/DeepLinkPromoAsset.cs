/*
 * Describes a promo deep link as a promo type plus either a target string or an item category with
 * brand codes; each constructor fills only its own fields and leaves the rest at their defaults.
 */
using System.Collections.Generic;

using TORRIFEN.DAO.ProShop;

public class DeepLinkPromoAsset
{
    public readonly PromoType type;

    public readonly string target;
	
	public readonly ItemCategory category;
    public List<string> selectedBrands = new List<string>();

    public DeepLinkPromoAsset( PromoType type, string target )
    {
        this.type = type;
        this.target = target;
    }

    public DeepLinkPromoAsset( PromoType type, ItemCategory category )
    {
        this.type = type;
        this.category = category;
    }

    public DeepLinkPromoAsset( PromoType type, Billboard billboard ) {
        this.type = type;
        this.category = billboard.category;
        // Shares the billboard's brand list rather than copying it, and Brands returns that same
        // list.
        this.selectedBrands = billboard.brandCodes;
    }

    public DeepLinkPromoAsset( PromoAsset promoAsset )
    {
        this.type = promoAsset.type;
        this.target = promoAsset.target;
    }

    public List<string> Brands
    {
        get
        {
            return selectedBrands;
        }
    }
}
