/*
 * Fills a home-menu billboard for a level-up bundle offer. Init anchors it, sets the title and
 * bundle artwork from the bundle class and the configured texture names, and shows the price and
 * discount; SetBundleItemDetails then adds the item text and images. Images load through the
 * shared ImageLoader with this component as owner, and OnDestroy releases them.
 */
using System;
using UnityEngine;

public class LevelUpBundleHomeBillboardEntry : TopHomeMenuBillboard
{
    public UIButton openBundleButton;

    public UILabel titleLabel;

    public UILabel subtitleLabel;

    public UILabel otherItemsLabel;

    public UILabel priceLabel;

    public UILabel discountLabel;

    public UITexture bundleTexture;

    public UITexture bundleItemTexture;

    public UITexture bundleBallTexture;

    public void Init(MobileConfigVars.LevelUpBundle bundle, ProductRepository.ProductDef productDef, Transform anchor)
    {
        Anchor(anchor);
        ApplyBundleClass(bundle.bundleClass);
        priceLabel.text = productDef.FormattedPrice;
        discountLabel.text = string.Format(StringTable.GetString("levelUpPanel.discount"), bundle.discountPercentage.ToString());
        if (SwingDeviceManager.IsDeviceMode)
        {
            GameObject gameObject = openBundleButton.gameObject;
            gameObject.transform.localPosition = new Vector3(0f, -440f, 0f);
        }
    }

    public ClickListener CreateClickListener()
    {
        ClickListener clickListener = new ClickListener();
        clickListener.Attach(openBundleButton);
        return clickListener;
    }

    public void UpdateTimer(TimeSpan time)
    {
        timerLabel.InitAndStartTimer(time, true);
    }

    public void SetBundleItemDetails(string primaryItem, int otherItemsCount, string clubImage, string ballImage)
    {
        subtitleLabel.text = primaryItem;
        otherItemsLabel.text = string.Format(StringTable.GetString("levelUpPanel.otheritems"), otherItemsCount.ToString());
        ImageLoader.instance.Load(this, clubImage, bundleItemTexture);
        ImageLoader.instance.Load(this, ballImage, bundleBallTexture);
    }

    private void ApplyBundleClass(MobileConfigVars.LevelUpBundle.BundleClass bundleClass)
    {
        MobileConfigVars.LevelUpBundles levelUpBundles = MobileConfigRepository.instance.MobileConfigVars.levelUpBundles;
        string text = levelUpBundles.fallbackBundleTexture;
        switch (bundleClass)
        {
            case MobileConfigVars.LevelUpBundle.BundleClass.Bronze:
                text = levelUpBundles.bronzeBundleTexture;
                titleLabel.text = StringTable.GetString("levelUpPanel.bundlediscount");
                break;
            case MobileConfigVars.LevelUpBundle.BundleClass.Silver:
                text = levelUpBundles.silverBundleTexture;
                titleLabel.text = StringTable.GetString("levelUpPanel.bundlevalue");
                break;
            case MobileConfigVars.LevelUpBundle.BundleClass.Gold:
                text = levelUpBundles.goldBundleTexture;
                titleLabel.text = StringTable.GetString("levelUpPanel.bundlepremium");
                break;
            case MobileConfigVars.LevelUpBundle.BundleClass.Holiday:
                text = levelUpBundles.holidayBundleTexture;
                titleLabel.text = StringTable.GetString("levelUpPanel.bundleholiday");
                break;
            default:
                text = levelUpBundles.fallbackBundleTexture;
                titleLabel.text = StringTable.GetString("levelUpPanel.bundlecache");
                subtitleLabel.gameObject.SetActive(false);
                otherItemsLabel.gameObject.SetActive(false);
                break;
        }
        string promoBundleImageUrl = MediaProvider.GetPromoBundleImageUrl(text);
        ImageLoader.instance.Load(this, promoBundleImageUrl, bundleTexture);
    }

    private void OnDestroy()
    {
        ImageLoader.instance.Remove(this);
    }
}
