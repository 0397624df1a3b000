/*
 * Fills the apparel part of a shop item's detail panel from the shop's selected item. Init runs
 * its steps in a fixed order: it first resolves the apparel record, which SetStats and SetInfo
 * later read, then sets the remaining count, the sold-out flag, the limited-item visuals, the
 * stats and the description. Limited items get a progress bar and stats built from a new
 * ApparelItem made from the item's path name. Other items hide the progress, sold-out and
 * remaining sections, and show stats only when an apparel record was found.
 */
using System.Collections.Generic;
using UnityEngine;
using TORRIFEN.DAO.ProShop;

public class ApparelAttributesEntry : ItemAttributesEntry
{
    [Header("Sections")]
    public GameObject soldOutSection;
    public GameObject remainingSection;
    public GameObject progressSection;

    [Header("Labels")]
    public UILabel remainingCount;
    public UILabel progressCount;

    [Header("Grids")]
    public UIGrid attributesGrid;

    [Header("Attributes")]
    public List<GearAttribute> attributes;

    [Header("Sliders")]
    public UIProgressBar progressSlider;

    /// <summary>
    /// Set by SetApparelItem at the start of Init and may be null, which SetStats and SetInfo check
    /// before use.
    /// </summary>
    private ApparelItem apparelItem;

    public override void Init(TopShopData shopData, GameObject infoPrefab)
    {
        // Must run first, because SetStats and SetInfo read apparelItem.
        SetApparelItem(shopData.selectedItem);
        SetRemainingCount(shopData.selectedItem);
        SetSoldOut(shopData.selectedItem);
        SetApparelData(shopData.selectedItem);
        SetStats(shopData.selectedItem);
        SetInfo(shopData.selectedItem, infoPrefab);
    }

    private void SetApparelItem(Item item)
    {
        apparelItem = TopShopLogic.ApparelItemFor(item);
    }

    private void SetRemainingCount(Item item)
    {
        remainingCount.text = item.itemsRemaining.ToString();
    }

    private void SetSoldOut(Item item)
    {
        if (soldOutSection != null)
        {
            soldOutSection.SetActive(ShowSoldOut(item));
        }
    }

    private void SetApparelData(Item item)
    {
        if (item.isLimitedApparelItem)
        {
            // Limited items are drawn from a new ApparelItem built from the path name, not from
            // the resolved apparelItem.
            ShowLimitedItemVisuals(new ApparelItem(item.pathName, string.Empty));
            ShowStats();

            return;
        }

        ShowNonLimitedVisuals();
    }

    private void SetStats(Item item)
    {
        // Limited items already had their stats built in SetApparelData.
        if (item.isLimitedApparelItem)
        {
            return;
        }

        if (apparelItem != null)
        {
            CreateStats(apparelItem);
        }
        else
        {
            HideStats();
        }
    }

    private void ShowStats()
    {
        attributesGrid.gameObject.SetActive(true);
    }

    private void HideStats()
    {
        attributesGrid.gameObject.SetActive(false);
    }

    private void ShowLimitedItemVisuals(ApparelItem apparelItem)
    {
        SetProgress(apparelItem);
        CreateStats(apparelItem);
    }

    private void ShowNonLimitedVisuals()
    {
        progressSection.SetActive(false);

        if (soldOutSection != null)
        {
            soldOutSection.SetActive(false);
        }

        remainingSection.SetActive(false);
    }

    private void SetProgress(ApparelItem apparelItem)
    {
        // A null upgrade cost counts as maxed, so the bar is full and the label reads Maxed.
        // Example: 3 cards against a cost of 10 gives a bar value of 0.3 and the label 3/10.
        bool maxed = apparelItem.UpgradeCost == null;

        progressSlider.value = maxed ? 1 : ((float)apparelItem.CardCount / apparelItem.UpgradeCost.cardCost);
        progressCount.text = maxed ? StringTable.GetExpandedString("Equipment.Maxed") : string.Format("{0}/{1}", apparelItem.CardCount, apparelItem.UpgradeCost.cardCost);

        if (maxed)
        {
            progressSlider.foregroundWidget.color = ColorLogic.GreenMaxedApparel;
        }
    }

    private void CreateStats(ApparelItem item)
    {
        GearLogic.SetAttributes(item, attributes, true);
    }

    private void SetInfo(Item item, GameObject infoPrefab)
    {
        // Items with a color, and apparel whose gear is not upgradeable, go through
        // CreateAndShowItemInfo. All other items go through CreateItemInfo.
        if (!string.IsNullOrEmpty(item.color))
        {
            CreateAndShowItemInfo(item.descriptionLong, infoPrefab, true);
        }
        else
        {
            if (apparelItem != null)
            {
                GearDef gearDef = GearLogic.GearDefFor(apparelItem.Gear.code);

                if (!gearDef.upgradeable)
                {
                    CreateAndShowItemInfo(item.descriptionLong, infoPrefab, true);
                    return;
                }
            }
                
            CreateItemInfo(item.descriptionLong, infoPrefab);
        }
    }

    private bool ShowSoldOut(Item item)
    {
        // Example: a limited item with itemsRemaining 0 is sold out, while a non-limited item
        // never is.
        return item.isLimitedApparelItem && item.itemsRemaining < 1;
    }
}
