/*
 * Fills one inventory row for an apparel item and an optional appearance item. Init stores the
 * items and the player, then resolves a wearable definition for each; the spinners, level text,
 * icon, brand, specs button and appearance section all read those definitions. Icons load
 * asynchronously through ImageLoader, and their callbacks hide the matching spinner and assign the
 * texture. The appearance area shows a locked panel only on the active player's own profile when
 * appearance is not unlocked.
 */
using UnityEngine;

public class AvatarProfileInventoryEntry : MonoBehaviour {
    [Header("Sections")]
    public GameObject appearanceLockedSection;

    [Header("Labels")]
    public UILabel itemName;
    public UILabel itemLevel;

    [Header("Buttons")]
    public UIButton viewSpecsButton;

    [Header("Textures")]
    public UITexture itemTexture;
    public UITexture brandTexture;
    public UITexture appearanceItemTexture;

    [Header("Sprites")]
    public UISprite itemRarity;

    [Header("Selectors")]
    public ApparelSpecSelector SpecSelector;

    [Header("GameObjects")]
    public GameObject noAssetOption;
    public GameObject noAssetAppearanceOption;

    public GameObject brandOption;
    public GameObject loader;
    public GameObject appearanceItemloader;
    /// <summary>
    /// Set by GetWearables, and null when no wearable id resolves. appearanceWearable is assigned
    /// only when an appearance item is passed.
    /// </summary>
    AvatarAssetConfig.WearableDef behaviorWearable;
    AvatarAssetConfig.WearableDef appearanceWearable;
    public ApparelItem Item { get; private set; }
    public ApparelItem AppearanceItem { get; private set; }

    Player player;

    public ClickListener CreateClicklistener() {
        var clickListener = new ClickListener();
        clickListener.Attach(viewSpecsButton);
        return clickListener;
    }

    public void Init(ApparelItem item, Player player, ApparelItem appearanceItem = null) {
        Item = item;
        AppearanceItem = appearanceItem;
        this.player = player;
        // This must run first, because every Set call after it reads behaviorWearable or
        // appearanceWearable.
        GetWearables();
        SetLoaders();
        SpecSelector.Item = item;
        SetName(item.Gear);
        SetLevel(item.GearLevel);
        SetTexture();
        SetBrand();
        SetRarity();
        SetVisibilityOfViewSpecsButton();
        SetAppearance(player);
    }

    /// <summary>
    /// Looks up the item's current gear level from its gear code and asks for the player-specific
    /// asset id at that level. An empty or null id yields null instead of a lookup.
    /// </summary>
    AvatarAssetConfig.WearableDef WearableFor(ApparelItem item) {
        var gearLevel = CurrentGearLevel(item);
        var wearableId = AssetId(gearLevel, item);

        if (!string.IsNullOrEmpty(wearableId))
            return AvatarLogic.GetWearableForPlayer(wearableId, player);

        return null;
    }

    /// <summary>
    /// This suffix is used only when building icon URLs for default wearables.
    /// </summary>
    string Gender => PlayerLogic.IsMale(player) ? GearLogic.kMaleDefaultIconSuffix : GearLogic.kFemaleDefaultIconSuffix;

    string AssetId(int level, ApparelItem item) {
        return GearLogic.GenderAssetIdForGearLevel(level, item.Gear, player);
    }

    /// <summary>
    /// A null wearable counts as having no asset, so its spinner, brand and icon are all skipped.
    /// </summary>
    bool HasNoAsset(AvatarAssetConfig.WearableDef wearable) {
        if (wearable == null) return true;
        return wearable.hasNoAsset;
    }

    /// <summary>
    /// A null wearable counts as default, which blanks the level and hides the specs button.
    /// </summary>
    bool IsDefaultItem(AvatarAssetConfig.WearableDef wearable) {
        if (wearable == null) return true;
        return wearable.isDefault;
    }

    int CurrentGearLevel(ApparelItem item) {
        return GearLogic.CurrentGearLevel(item.Gear.code);
    }

    void GetWearables() {
        behaviorWearable = WearableFor(Item);
        if (AppearanceItem != null)
            appearanceWearable = WearableFor(AppearanceItem);
    }

    void SetLoaders() {
        // A spinner shows only when an icon will be requested, and the load callback hides it
        // again.
        loader.SetActive(!HasNoAsset(behaviorWearable));
        appearanceItemloader.SetActive(!HasNoAsset(appearanceWearable));
    }

    void SetName(GearDef gearDef) {
        itemName.text = gearDef.DisplayName;
    }

    void SetLevel(GearDef.GearLevel gearLevel) {
        // The level text is blank when the gear has no level or the wearable is default. Otherwise
        // level 3 is formatted into the "gear.levelFull" string.
        if (gearLevel == null)
            itemLevel.text = string.Empty;
        else
            itemLevel.text = IsDefaultItem(behaviorWearable) ? string.Empty : string.Format(StringTable.GetExpandedString("gear.levelFull"), gearLevel.level);
    }

    void SetTexture() {
        if (HasNoAsset(behaviorWearable))
            return;

        // Default wearables use the gender-suffixed icon. All others pass an empty suffix.
        var iconUrl = IsDefaultItem(behaviorWearable)
            ? GearLogic.WearableIconSmallUrl(Item.AssetId, Gender)
            : GearLogic.WearableIconSmallUrl(Item.AssetId, string.Empty);

        LoadImage(iconUrl, OnImageLoaded);
    }

    void SetBrand() {
        var wearableHasNoAsset = HasNoAsset(behaviorWearable);
        // The no-asset placeholder and the brand block are mutually exclusive.
        noAssetOption.SetActive(wearableHasNoAsset);
        brandOption.SetActive(!wearableHasNoAsset);
        if (wearableHasNoAsset)
            return;

        var logoUrl = SponsorLogic.BrandLogoSmall(Item.Gear);
        // The logo loads straight into brandTexture. A missing logo URL hides that texture object.
        if (!string.IsNullOrEmpty(logoUrl))
            ImageLoader.instance.Load(this, logoUrl, brandTexture, ImageLoader.Flags.None);
        else
            brandTexture.gameObject.SetActive(false);
    }

    void SetRarity() {
        itemRarity.color = GearLogic.RarityColorWithTransparentCommon(Item.Gear.itemRarity);
    }

    void SetVisibilityOfViewSpecsButton() {
        viewSpecsButton.gameObject.SetActive(!IsDefaultItem(behaviorWearable));
    }

    void SetAppearance(Player player) {
        // The appearance shows if it is unlocked or if the row belongs to another player. Only the
        // active player's own locked profile gets the unlock panel.
        if (PlayerLogic.PlayerHasAppearanceUnlocked(player) || player.UserId != ClientSession.instance.activePlayer.UserId)
            ShowAppearance();
        else
            ShowAppearenceUnlock();
    }

    void ShowAppearance() {
        appearanceLockedSection.SetActive(false);
        SetAppearanceTexture();
    }

    void ShowAppearenceUnlock() {
        // The no-asset placeholder is hidden so it does not overlap the locked section.
        noAssetAppearanceOption.SetActive(false);
        appearanceLockedSection.SetActive(true);
    }

    void SetAppearanceTexture() {
        var hasNoAsset = HasNoAsset(appearanceWearable);

        noAssetAppearanceOption.SetActive(hasNoAsset);
        if (hasNoAsset)
            return;

        var apparelIconUrl = IsDefaultItem(appearanceWearable)
            ? GearLogic.WearableIconSmallUrl(AppearanceItem.AssetId, Gender)
            : GearLogic.WearableIconSmallUrl(AppearanceItem.AssetId, string.Empty);

        LoadImage(apparelIconUrl, OnAppearanceImageLoaded);
    }

    void LoadImage(string url, ImageLoader.TextureCallback callback) {
        // Requests are registered with this component as owner, which matches the Remove call in
        // OnDestroy.
        ImageLoader.instance.Load(this, url, callback);
    }

    void OnImageLoaded(string url, Texture2D texture) {
        loader.SetActive(false);
        itemTexture.mainTexture = texture;
    }

    void OnAppearanceImageLoaded(string url, Texture2D texture) {
        appearanceItemloader.SetActive(false);
        appearanceItemTexture.mainTexture = texture;
    }

    /// <summary>
    /// Unregisters every ImageLoader request owned by this entry, including the brand logo.
    /// </summary>
    void OnDestroy() {
        ImageLoader.instance.Remove(this);
    }
}
