/*
 * Fills the full purchase panel for a level-up bundle offer. Init sets the price, the discount,
 * and the class-specific header and title. The Set methods then fill the content sections: club
 * and ball details or spins and scratchers (both use the same slots), coin and credit amounts, and
 * the item list. UpdateTimer rewrites the expiry text each time it is called, and
 * CreateClickListener exposes the close and buy buttons. Images load through the shared
 * ImageLoader with this panel as owner and are released in OnDestroy.
 */
using System;
using UnityEngine;

public class LevelUpBundlePurchaseBillboardEntry : BasePanel
{
    [Header("Main Panel")]
    public UILabel titleLabel;

    public UILabel discountLabel;

    public UILabel priceLabel;

    public UILabel expiresLabel;

    public UILabel itemListLabel;

    public UIButton closeButton;

    public UIButton buyButton;

    public UITexture headerTexture;

    public GameObject clockSpriteParent;

    [Header("Club / Spins")]
    public UITexture clubTexture;

    public UILabel clubBrandLabel;

    public UILabel clubTypeLabel;

    [Header("Balls / Scratchers")]
    public UITexture ballTexture;

    public UILabel ballBrandLabel;

    public UILabel ballEtcLabel;

    [Header("Coins")]
    public UITexture coinsTexture;

    public UILabel coinsQuantityLabel;

    public UILabel coinsLabel;

    [Header("Credits")]
    public UITexture creditsTexture;

    public UILabel creditsQuantityLabel;

    public UILabel creditsLabel;

    public ClickListener CreateClickListener()
    {
        ClickListener clickListener = new ClickListener();
        clickListener.Attach(closeButton);
        clickListener.Attach(buyButton);
        return clickListener;
    }

    public void Init(MobileConfigVars.LevelUpBundle bundle, ProductRepository.ProductDef productDef)
    {
        priceLabel.text = productDef.FormattedPrice;
        discountLabel.text = string.Format(StringTable.GetString("levelUpPanel.discount"), bundle.discountPercentage.ToString());
        ApplyBundleClass(bundle.bundleClass);
    }

    public void SetItemDetails(string ballTextureUrl, string clubTextureUrl, string clubType)
    {
        ImageLoader.instance.Load(this, ballTextureUrl, ballTexture);
        ImageLoader.instance.Load(this, clubTextureUrl, clubTexture);
        clubTypeLabel.text = clubType;
    }

    public void SetItemBrands(string ballBrand, string clubBrand)
    {
        ballBrandLabel.text = ballBrand.ToUpper();
        clubBrandLabel.text = clubBrand.ToUpper();
    }

    public void SetCurrencyDetails(int coinsQty, int creditsQty)
    {
        MobileConfigVars.LevelUpBundles levelUpBundles = MobileConfigRepository.instance.MobileConfigVars.levelUpBundles;
        if (coinsQty > 0)
        {
            string promoBundleImageUrl = MediaProvider.GetPromoBundleImageUrl(levelUpBundles.coinsTexture);
            ImageLoader.instance.Load(this, promoBundleImageUrl, coinsTexture);
            coinsQuantityLabel.text = StringHelper.GetCommaDelimitedNumber(coinsQty);
        }
        else
        {
            coinsTexture.gameObject.SetActive(false);
            coinsQuantityLabel.gameObject.SetActive(false);
            coinsLabel.gameObject.SetActive(false);
        }
        if (creditsQty > 0)
        {
            string promoBundleImageUrl2 = MediaProvider.GetPromoBundleImageUrl(levelUpBundles.creditsTexture);
            ImageLoader.instance.Load(this, promoBundleImageUrl2, creditsTexture);
            creditsQuantityLabel.text = StringHelper.GetCommaDelimitedNumber(creditsQty);
        }
        else
        {
            creditsTexture.gameObject.SetActive(false);
            creditsQuantityLabel.gameObject.SetActive(false);
            creditsLabel.gameObject.SetActive(false);
        }
    }

    public void SetSpinsAndScratchers(int spinsQty, int scratchersQty)
    {
        MobileConfigVars.LevelUpBundles levelUpBundles = MobileConfigRepository.instance.MobileConfigVars.levelUpBundles;
        string promoBundleImageUrl = MediaProvider.GetPromoBundleImageUrl(levelUpBundles.spinsTexture);
        string promoBundleImageUrl2 = MediaProvider.GetPromoBundleImageUrl(levelUpBundles.scratchersTexture);
        ImageLoader.instance.Load(this, promoBundleImageUrl, clubTexture);
        ImageLoader.instance.Load(this, promoBundleImageUrl2, ballTexture);
        clubBrandLabel.text = GolfStrings.Spins;
        clubTypeLabel.text = spinsQty.ToString();
        ballBrandLabel.text = GolfStrings.Scratches;
        ballEtcLabel.text = scratchersQty.ToString();
    }

    public void SetItemsList(string itemsList)
    {
        itemListLabel.text = itemsList;
    }

    public void UpdateTimer(TimeSpan time)
    {
        int days = time.Days;
        int hours = time.Hours;
        int minutes = time.Minutes;
        int seconds = time.Seconds;
        // Values below 10 get a leading zero so each part shows two digits.
        string hoursText = ((hours >= 10) ? hours.ToString() : ("0" + hours));
        string minutesText = ((minutes >= 10) ? minutes.ToString() : ("0" + minutes));
        string secondsText = ((seconds >= 10) ? seconds.ToString() : ("0" + seconds));
        if (days > 0)
        {
            string daysText = days + ":";
            expiresLabel.text = string.Format(StringTable.GetString("levelUpPanel.expires"), daysText, hoursText, minutesText, secondsText);
        }
        else
        {
            expiresLabel.text = string.Format(GolfStrings.PromoExpiration, hoursText, minutesText, secondsText);
        }
    }

    private void ApplyBundleClass(MobileConfigVars.LevelUpBundle.BundleClass bundleClass)
    {
        MobileConfigVars.LevelUpBundles levelUpBundles = MobileConfigRepository.instance.MobileConfigVars.levelUpBundles;
        string headerTextureName = string.Empty;
        switch (bundleClass)
        {
            case MobileConfigVars.LevelUpBundle.BundleClass.Bronze:
                headerTextureName = levelUpBundles.bronzeHeaderTexture;
                titleLabel.text = StringTable.GetString("levelUpPanel.bundlediscount.clearance");
                break;
            case MobileConfigVars.LevelUpBundle.BundleClass.Silver:
                headerTextureName = levelUpBundles.silverHeaderTexture;
                titleLabel.text = StringTable.GetString("levelUpPanel.bundlevalue.clearance");
                break;
            case MobileConfigVars.LevelUpBundle.BundleClass.Gold:
                headerTextureName = levelUpBundles.goldHeaderTexture;
                titleLabel.text = StringTable.GetString("levelUpPanel.bundlepremium.clearance");
                break;
            case MobileConfigVars.LevelUpBundle.BundleClass.Holiday:
                headerTextureName = levelUpBundles.holidayHeaderTexture;
                titleLabel.text = StringTable.GetString("levelUpPanel.bundleholiday.clearance");
                break;
            default:
                headerTextureName = levelUpBundles.fallbackHeaderTexture;
                titleLabel.text = StringTable.GetString("levelUpPanel.bundlecache.clearance");
                break;
        }
        string promoBundleImageUrl = MediaProvider.GetPromoBundleImageUrl(headerTextureName);
        ImageLoader.instance.Load(this, promoBundleImageUrl, headerTexture);
    }

    private void OnDestroy()
    {
        ImageLoader.instance.Remove(this);
    }
}
