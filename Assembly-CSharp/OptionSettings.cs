/*
 * Builds the rows of the options screen. Each static method makes a fresh OptionSetting, sets its
 * header from the string table and adds one selection per choice, passing an atlas, a sprite name
 * and a label. It then hands the setting to the given selector's Init, together with the
 * OptionsLogic value that the row edits. Boolean rows add exactly two selections, the enum rows
 * add two or three, and the language row adds none. The four rows that depend on evritixOptIn also
 * set their own visibility right after Init, and the atlas properties load their atlas from
 * Resources each time they are read.
 */
using UnityEngine;

/// <summary>
/// Every member is static, so callers build rows without needing an instance of this MonoBehaviour.
/// </summary>
public class OptionSettings : MonoBehaviour
{
    public static void CreateChatOptions(OptionSelectorBoolean boolSelector)
    {
        // Each builder starts from a new OptionSetting, so no header, color or selection carries
        // over from one row to the next.
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("Generic.Chat");
        // Off is added before On, and every Off/On row in this class keeps that order. The
        // greyscale atlas supplies the Off icon and the HD atlas supplies the On icon, both under
        // the same sprite name.
        setting.CreateSelection(GreyScaleAtlas, "options_chat", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(HDOptionsAtlas, "options_chat", StringTable.GetExpandedString("Generic.On"));
        // Every builder finishes filling the setting before calling Init. Init takes the completed
        // setting together with the OptionsLogic value that the selector reads and changes.
        boolSelector.Init(OptionsLogic.chatEnabled, setting);
    }

    public static void CreateHoleInfoOptions(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("Generic.HoleInfo");
        setting.CreateSelection(GreyScaleAtlas, "options_hole_info", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(HDOptionsAtlas, "options_hole_info", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.holeInfoEnabled, setting);
    }

    public static void CreateCustomEquipmentOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("Generic.CustomizeEquipment");
        // Both choices come from the HD atlas but use different sprites. The normal choice is
        // first and the advanced choice second, and the pair is bound to the boolean
        // customizeEquipmentOption.
        setting.CreateSelection(HDOptionsAtlas, "options_equipment_normal", StringTable.GetExpandedString("skytrak.normal"));
        setting.CreateSelection(HDOptionsAtlas, "options_equipment_Advanced", StringTable.GetExpandedString("Generic.Advanced"));
        boolSelector.Init(OptionsLogic.customizeEquipmentOption, setting);
    }

    public static void CreateShotDisplayOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.ShotData");
        setting.CreateSelection(GreyScaleAtlas, "options_teeshot_datapanel", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(GreyScaleAtlas, "options_teeshot_datapanel", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.shotDisplayEnabled, setting);
    }

    public static void CreateHIOChallengeOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.HIOChallenges");
        setting.CreateSelection(GreyScaleAtlas, "options_hole_in_one", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(HDOptionsAtlas, "options_hole_in_one", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.holeInOneChallengesEnabled, setting);
    }

    public static void CreateVibrationOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.Vibration");
        setting.CreateSelection(GreyScaleAtlas, "options_vibrate", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(HDOptionsAtlas, "options_vibrate", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.vibrationEnabled, setting);
    }

    public static void CreateUnitOption(OptionSelectorEnum enumSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("unit.Mode.Measurement");
        // Unlike the icon rows, null is passed for the atlas. An expanded info string goes in the
        // second argument, which is the slot the other rows fill with a sprite name.
        setting.CreateSelection(null, StringTable.GetExpandedString("unit.Mode.Standard.Info"), StringTable.GetExpandedString("unit.Mode.Standard"));
        setting.CreateSelection(null, StringTable.GetExpandedString("unit.Mode.Metric.Info"), StringTable.GetExpandedString("unit.Mode.Metric"));
        // The Standard and Metric choices are added in that order and go to an enum selector
        // rather than a boolean one.
        enumSelector.Init(OptionsLogic.unitMeasurement, setting);
    }

    public static void CreateCCPassOption(OptionSelectorEnum enumSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.AutomaticPassUse");
        // Here the sprite names are passed through GetExpandedString before use, whereas the
        // Off/On rows pass their sprite names to CreateSelection directly.
        setting.CreateSelection(TabletAtlas02, StringTable.GetExpandedString("cc_pass_large"), StringTable.GetExpandedString("Generic.None"));
        setting.CreateSelection(TabletAtlas02, StringTable.GetExpandedString("tutorial_glove"), StringTable.GetExpandedString("CC_OptionsPanel.CCPassUseOnly"));
        // There are three choices in this order: none, use only, and buy and use. All three come
        // from TabletAtlas02.
        setting.CreateSelection(TabletAtlas02, StringTable.GetExpandedString("icon_add_friends"), StringTable.GetExpandedString("CC_OptionsPanel.CCPassBuyAndUse"));
        // The pass price is fetched while the row is being built and is stored on the setting
        // before Init sees it.
        setting.price = ProShopLogic.GetPassPrice();
        enumSelector.Init(OptionsLogic.ccPassOption, setting);
    }

    public static void CreateSwingMeterOption(OptionSelectorEnum enumSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.SwingControls");
        // The swing controls row offers three choices: right side, left side and none. Each has
        // its own sprite name, expanded through the string table like the pass row's names.
        setting.CreateSelection(HDOptionsAtlas, StringTable.GetExpandedString("options_swing_controls_right"), StringTable.GetExpandedString("CC_OptionsPanel.RightSide"));
        setting.CreateSelection(HDOptionsAtlas, StringTable.GetExpandedString("options_swing_controls_left"), StringTable.GetExpandedString("CC_OptionsPanel.LeftSide"));
        setting.CreateSelection(HDOptionsAtlas, StringTable.GetExpandedString("options_swing_controls_hidden"), StringTable.GetExpandedString("Generic.None"));
        enumSelector.Init(OptionsLogic.swingMeterOption, setting);
    }

    public static void CreateLanguageOption(OptionSelectorLanguage languageSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("Generic.Language");
        // No selections are created here. The language selector receives a setting with only its
        // header set, alongside OptionsLogic.language.
        languageSelector.Init(OptionsLogic.language, setting);
    }

    public static void CreateShotPalOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.ShotPal");
        setting.CreateSelection(GreyScaleAtlas, "options_shot_pal", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(HDOptionsAtlas, "options_shot_pal", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.shotPalEnabled, setting);
    }

    public static void CreatePutterPalOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.PutterPal");
        setting.CreateSelection(GreyScaleAtlas, "options_putter_pal", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(HDOptionsAtlas, "options_putter_pal", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.putterPalEnabled, setting);
    }

    public static void CreatePuttPowerOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.PuttingPowerTip");
        setting.CreateSelection(GreyScaleAtlas, "options_putting_power_tip", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(HDOptionsAtlas, "options_putting_power_tip", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.puttingPowerEnabled, setting);
    }

    public static void CreateApproachGridOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.ApproachGrid");
        setting.CreateSelection(GreyScaleAtlas, "options_grid", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(HDOptionsAtlas, "options_grid", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.approachGridEnabled, setting);
    }

    public static void CreateShadowOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.Shadows");
        setting.CreateSelection(GreyScaleAtlas, "options_shadows", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(HDOptionsAtlas, "options_shadows", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.shadowsEnabled, setting);
    }

    public static void CreateSlowMeterOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.SlowMeterBoost");
        setting.CreateSelection(GreyScaleAtlas, "options_slow_meter_boost", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(HDOptionsAtlas, "options_slow_meter_boost", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.slowMeterEnabled, setting);
    }

    public static void CreateSkyTrakOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.SkyTrak");
        setting.CreateSelection(GreyScaleAtlas, "options_swing_controls_hidden", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(HDOptionsAtlas, "options_swing_controls_hidden", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.skyTrakOptIn, setting);
    }

    public static void CreateEvriTixOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.Evritix");
        // Evritix rows share a header color so they read as one group.
        setting.headerColor = ColorLogic.EvritixOptionsHeader;
        // Both choices use the same logo sprite from EvriTixAtlas, and the labels alone tell them
        // apart. The other rows with the same header color read evritixOptIn only when they are
        // built.
        setting.CreateSelection(EvriTixAtlas, "evritix_p_logo", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(EvriTixAtlas, "evritix_p_logo", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.evritixOptIn, setting);
    }

    /// <summary>
    /// Index 0 is the practice club and index 1 the real club, so true in evritixUseRealClub picks
    /// the real club.
    /// </summary>
    public static void CreateEvriTixClubOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.EvritixClubOptions");
        setting.headerColor = ColorLogic.EvritixOptionsHeader;
        // Fade tween is turned off for this row only; the other Evritix rows keep the default.
        setting.hasFadeTween = false;
        setting.CreateSelection(EvriTixAtlas, "evritix_p_logo", StringTable.GetExpandedString("CC_OptionsPanel.EvritixPracticeClub"));
        // The two choices come from different atlases, so the club row reads EvriTixAtlas for its
        // first choice and HDOptionsAtlas for its second.
        setting.CreateSelection(HDOptionsAtlas, "options_swing_controls_hidden", StringTable.GetExpandedString("CC_OptionsPanel.EvritixRealClub"));
        boolSelector.Init(OptionsLogic.evritixUseRealClub, setting);
        // Visibility is checked once at build time from evritixOptIn; turning the opt in on or off
        // later does not change it here.
        boolSelector.SetVisible(OptionsLogic.evritixOptIn.Get() == true);
    }

    public static void CreateEvriTixAutoPuttOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.EvritixAutoPutt");
        setting.headerColor = ColorLogic.EvritixOptionsHeader;
        setting.CreateSelection(HDOptionsAtlas, "options_evritix_autoput_on", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(HDOptionsAtlas, "options_evritix_autoput_on", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.evritixAutoPuttEnabled, setting);
        // This row follows the same rule as the club row: it is hidden unless evritixOptIn is true
        // at the moment the row is built.
        boolSelector.SetVisible(OptionsLogic.evritixOptIn.Get() == true);
    }

    public static void CreateEvriTixAvatarOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.EvritixAvatar");
        setting.headerColor = ColorLogic.EvritixOptionsHeader;
        setting.CreateSelection(HDOptionsAtlas, "options_shadows", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(HDOptionsAtlas, "options_shadows", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.evritixAvatarEnabled, setting);
        boolSelector.SetVisible(OptionsLogic.evritixOptIn.Get() == true);
    }

    /// <summary>
    /// Right comes first, so index 0 maps to false in evritixLeftHanded and Left to true; keep the
    /// order in step with that flag.
    /// </summary>
    public static void EvriTixHandednessOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.EvritixHandedness");
        setting.headerColor = ColorLogic.EvritixOptionsHeader;
        // Both hand choices come from the HD atlas, each with its own sprite name.
        setting.CreateSelection(HDOptionsAtlas, "options_hand_righty", StringTable.GetExpandedString("Generic.Right"));
        setting.CreateSelection(HDOptionsAtlas, "options_hand_lefty", StringTable.GetExpandedString("Generic.Left"));
        boolSelector.Init(OptionsLogic.evritixLeftHanded, setting);
        boolSelector.SetVisible(OptionsLogic.evritixOptIn.Get() == true);
    }
    
    public static void CreateMusicOption(OptionSelectorBoolean boolSelector)
    {
        var setting = new OptionSetting();
        setting.header = StringTable.GetExpandedString("CC_OptionsPanel.Music");
        // Music follows the Off/On pattern, with the audio sprite taken from the greyscale atlas
        // for Off and from the HD atlas for On.
        setting.CreateSelection(GreyScaleAtlas, "options_audio_on", StringTable.GetExpandedString("Generic.Off"));
        setting.CreateSelection(HDOptionsAtlas, "options_audio_on", StringTable.GetExpandedString("Generic.On"));
        boolSelector.Init(OptionsLogic.musicEnabled, setting);
    }

    /// <summary>
    /// Each read calls Atlas again and nothing is cached in this class. A row that adds two
    /// selections from one atlas therefore calls Resources.Load twice for the same path.
    /// </summary>
    static UIAtlas GreyScaleAtlas
    {
        get { return Atlas("Atlases/Reference/REF_Options_Icons_Greyscale"); }
    }

    static UIAtlas HDOptionsAtlas
    {
        get { return Atlas("Atlases/HD/HD_Options_Icons"); }
    }

    /// <summary>
    /// EvriTixAtlas is read by the evritixOptIn row and by the first choice of the club row.
    /// </summary>
    static UIAtlas EvriTixAtlas
    {
        get { return Atlas("Atlases/HD/HD_Evritix_Atlas"); }
    }
    /// <summary>
    /// TabletAtlas02 is read only by the pass row.
    /// </summary>
    static UIAtlas TabletAtlas02
    {
        get { return Atlas("Atlases/HD/HD_TORRIFEN_tablet_atlas02"); }
    }

    /// <summary>
    /// Loads the GameObject stored at a path under a Resources folder and returns its UIAtlas
    /// component. If nothing is found at the path, the cast yields null and the GetComponent call
    /// throws, which stops every row built from that atlas. If the object has no UIAtlas component,
    /// null is returned and passed on to CreateSelection.
    /// </summary>
    static UIAtlas Atlas(string atlasName)
    {
        GameObject atlasResource = Resources.Load(atlasName, typeof(GameObject)) as GameObject;
        return atlasResource.GetComponent<UIAtlas>();
    }
}
