/*
 * Keeps the game's option values and tells listeners when they change. It offers two parallel ways
 * to read and write them. The first is static methods and properties that read and write Unity
 * PlayerPrefs keys and invoke static Action callbacks. The second is Option objects (BoolOption,
 * FloatOption, IntOption, EnumOption subclasses) whose Set stores the value and raises a
 * per-object onChange. Not every value lives in PlayerPrefs: swing-device opt-ins live in
 * SwingDeviceLogic.startupSwingDevice, pass and sponsor choices in the active player's flags, and
 * SFX volume in NGUITools. SubscribeToOptionEvents forwards the opt-in objects' onChange to the
 * static callbacks, and ResetOptions deletes stored keys so getters fall back to their defaults.
 */
using System;
using UnityEngine;

public static class OptionsLogic
{
    public enum Unit
    {
        Standard,
        Metric,
    }

    public enum SwingMeterOption
    {
        Right,
        Left,
        None,
    }

    public enum OpenedIn
    {
        MainMenu,
        Game,
    }

    public enum AutoActivateOption
    {
        None,
        UseOnly,
        PurchaseUse,
    }

    /// <summary>
    /// Static initializers run in textual order, so this is already 0.70 when the volume option
    /// below copies it as its default. Later changes to this field still affect GetVolume, which
    /// reads it on each call, but not the float already copied into that option.
    /// </summary>
    public static float defaultVolume = 0.70f;

    /// <summary>
    /// Each BoolPrefOption reads and writes one PlayerPrefs key through PlayerPrefsHelper. Several
    /// key names here (CHATENABLED, SelectTipState, SHOTDISPLAYENABLED, PUTTINGPOWER,
    /// SLOWMETEROPTION, SHADOWS, SHOW_APPROACH_GRID, the evritix keys) are also used by the static
    /// properties further down, so both paths address the same stored entry.
    /// </summary>
    public static readonly BoolOption chatEnabled = new BoolPrefOption("CHATENABLED", true);
    public static readonly BoolOption clubSelectionTipsEnabled = new BoolPrefOption("SelectTipState", false);  // false == disabled
    public static readonly BoolOption holeInfoEnabled = new BoolPrefOption("HOLEINFO", true);
    public static readonly BoolOption customizeEquipmentOption = new CustomEquipmentOption("CUSTOMIZE_EQUIPMENT", false);
    public static readonly BoolOption shotDisplayEnabled = new BoolPrefOption("SHOTDISPLAYENABLED", true);
    /// <summary>
    /// The inverted option negates the default it is given and negates on both read and write, so
    /// the stored entry holds the opposite of what Get returns. SetShowHoleInOneChallenges likewise
    /// stores the opposite, writing 0 for show.
    /// </summary>
    public static readonly BoolOption holeInOneChallengesEnabled = new InvertedBoolPrefOption("SHOW_HIO_CHALLENGES", true);

    /// <summary>
    /// Neither opt-in object has a pref key; both read and write
    /// SwingDeviceLogic.startupSwingDevice, so at most one of them can report true at a time.
    /// </summary>
    public static readonly BoolOption skyTrakOptIn = new SkyTrakOptInOption();
    public static readonly BoolOption evritixOptIn = new EvritixOptInOption();
    public static readonly BoolOption evritixAvatarEnabled = new BoolPrefOption("evritix.showAvatar", true);
    public static readonly BoolOption evritixLeftHanded = new BoolPrefOption("evritix.lefthanded", false);
    public static readonly BoolOption evritixUseRealClub = new BoolPrefOption("evritix.realclub", false);
    public static readonly BoolOption evritixAutoPuttEnabled = new BoolPrefOption("evritix.autoputt", true);

    public static readonly BoolOption putterPalEnabled = new BoolPrefOption("PUTTERPAL", true);
    public static readonly BoolOption shotPalEnabled = new BoolPrefOption("SHOTPAL", true);
    public static readonly BoolOption puttingPowerEnabled = new BoolPrefOption("PUTTINGPOWER", true);

    public static readonly BoolOption approachGridEnabled = new BoolPrefOption("SHOW_APPROACH_GRID", true);
    public static readonly BoolOption slowMeterEnabled = new BoolPrefOption("SLOWMETEROPTION", true);

    public static readonly BoolOption shadowsEnabled = new ShadowsOption("SHADOWS", true);

    public static readonly EnumOption<Unit> unitMeasurement = new EnumPrefOption<Unit>("UNITMEASUREMENT", Unit.Standard);

    /// <summary>
    /// Backed by the active player's pass flags through the static PassOption property rather than
    /// by PlayerPrefs.
    /// </summary>
    public static readonly EnumOption<AutoActivateOption> ccPassOption = new CCPassOption();

    public static readonly BoolOption musicEnabled = new MusicOption("MUSICENABLED", true);

    public static readonly FloatOption volume = new FloatPrefOption("VOLUME", defaultVolume);
    public static readonly FloatOption commentaryVolume = new FloatPrefOption("COMVOLUME", 1.0f);
    public static readonly FloatOption soundEffectsVolume = new SFXVolumeOption();

    public static readonly BoolOption vibrationEnabled = new VibrationOption("VIBRATESTATE", true);

    /// <summary>
    /// Shares the SWINGMETERLEFT key with SwingMeterPosition; both store the enum's underlying int
    /// (Right 0, Left 1, None 2).
    /// </summary>
    public static readonly EnumOption<SwingMeterOption> swingMeterOption = new EnumPrefOption<SwingMeterOption>("SWINGMETERLEFT", SwingMeterOption.Right);

    public static readonly IntOption language = new LanguageOption();

    /// <summary>
    /// The three options listed here are declared above, so static initialization has already
    /// constructed them. Moving this array above their declarations would fill it with nulls, and
    /// ResetOptions would throw on the first Reset call.
    /// </summary>
    private static readonly Option[] resetOptions = new Option[] { shadowsEnabled, chatEnabled, vibrationEnabled };

    /// <summary>
    /// Every callback starts as a no-op delegate, so setters can invoke it before anyone
    /// subscribes. Subscribers should add with += rather than assign, since assigning drops every
    /// other listener.
    /// </summary>
    public static Action<float> OnVolumeChange = ( float a ) => { };
    public static Action<SwingMeterOption> OnSwingMeterChange = ( SwingMeterOption a ) => { };
    public static Action<bool> OnExpandedUIChange = ( bool a ) => { };
    public static Action OnShadowsChange = () => { };
    public static Action OnPuttingPowerChange = () => { };
    public static Action<bool> OnApproachGridChange = ( bool a ) => { };
    public static Action<bool> OnArrowDrawScreenChange = ( bool a ) => { };
    public static Action<AvatarCustomizationConfig.ConfigOption.OptionValue, AvatarCustomizationConfig.BodyPart> OnAvatarModelChange = ( AvatarCustomizationConfig.ConfigOption.OptionValue a, AvatarCustomizationConfig.BodyPart b ) => { };
    public static Action<bool> OnAvatarGenderChange = ( bool a ) => { };
    public static Action<bool> OnAvatarHandednessChange = ( bool a ) => { };
    public static Action OnSlowMeterChange = () => { };
    public static Action OnChatOptionChange = () => { };
    public static Action<bool> OnChatChange = ( bool a ) => { };
    public static Action<bool> OnSkyTrakOptInChange = ( bool a ) => { };
    public static Action<bool> OnEvritixOptInChange = ( bool a ) => { };
    public static Action<bool> OnEvritixClubTypeChange = ( bool a ) => { };
    public static Action<bool> OnEvritixShowAvatarChange = ( bool a ) => { };
    public static Action<bool> OnEvritixAutoPuttChange = ( bool a ) => { };
    public static Action OnShotDisplayOptionChange = () => { };
    public static Action OnOptionsSaved = () => { };
    public static Action<AutoActivateOption> OnPassOptionChange = ( AutoActivateOption a ) => { };
    public static Action<AutoActivateOption> OnSponsorActivateOptionChange = ( AutoActivateOption a ) => { };

    /// <summary>
    /// Read by AudioMusic to decide whether turning music on starts the UI track.
    /// </summary>
    public static OpenedIn openendIn = OpenedIn.MainMenu;

    /// <summary>
    /// Forwards the two opt-in objects' onChange events to the static OnEvritixOptInChange and
    /// OnSkyTrakOptInChange callbacks with the freshly read value. Each call adds another handler,
    /// so pair it with UnsubscribeFromOptionEvents and do not repeat it, or listeners are notified
    /// more than once per change.
    /// </summary>
    public static void SubscribeToOptionEvents()
    {
        evritixOptIn.onChange += OnEvritixChange;
        skyTrakOptIn.onChange += OnSkyTrakChange;
    }

    public static void UnsubscribeFromOptionEvents()
    {
        evritixOptIn.onChange -= OnEvritixChange;
        skyTrakOptIn.onChange -= OnSkyTrakChange;
    }

    /// <summary>
    /// Runs after the option has already written startupSwingDevice, so Get reports the new state.
    /// </summary>
    private static void OnEvritixChange()
    {
        OnEvritixOptInChange(evritixOptIn.Get());
    }

    private static void OnSkyTrakChange()
    {
        OnSkyTrakOptInChange(skyTrakOptIn.Get());
    }

    #region MUSIC
    /// <summary>
    /// Stores the flag first; then, if a music player exists, sets its volume to the saved master
    /// volume or to 0. Music restarts in UI mode only when turning on outside a game, so turning on
    /// during a game ends the current music, just as turning off does.
    /// </summary>
    public static void AudioMusic(bool turnOn)
    {
        PlayerPrefs.SetInt("MUSICAUDIO", turnOn ? 1 : 0);
        if (MusicCommand.Instance != null)
        {
            MusicCommand.Instance.SetVolume(turnOn ? GetVolume() : 0.0f);
            if (turnOn && openendIn != OpenedIn.Game)
            {
                MusicCommand.Instance.PlayMusic(MusicCommand.MusicMode.UI);
            }
            else
            {
                MusicCommand.Instance.EndMusic();
            }
        }
    }
    #endregion

    #region ARROW_DRAWING
    /// <summary>
    /// Persists and immediately informs OnArrowDrawScreenChange listeners; GetArrowDrawScreenOn
    /// reads a missing key as off.
    /// </summary>
    public static void SetArrowDrawScreen(bool on)
    {
        PlayerPrefs.SetInt("ARROW", on ? 1 : 0);
        OnArrowDrawScreenChange(on);
    }
    #endregion

    #region AVATAR_GENDER
    /// <summary>
    /// Gender is kept by PlayerLogic rather than PlayerPrefs, and listeners receive the same flag
    /// that was passed in.
    /// </summary>
    public static void SetAvatarMale(bool type)
    {
        PlayerLogic.SetGender(type);
        OnAvatarGenderChange(type);
    }
    #endregion

    #region AVATAR_HANDEDNESS
    public static void SetAvatarHandedness(bool left)
    {
        PlayerPrefs.SetInt("HANDEDNESS", left ? 1 : 0);
        OnAvatarHandednessChange(left);
    }
    #endregion

    #region APPROACH_GRID
    public static void SetShowApproachGrid(bool show)
    {
        PlayerPrefs.SetInt("SHOW_APPROACH_GRID", show ? 1 : 0);
        OnApproachGridChange(show);
    }
    #endregion

    #region HIO_CHALLENGES
    /// <summary>
    /// Stored inverted: showing writes 0 and hiding writes 1, matching GetShowHoleInOneChallenges,
    /// where 0 or a missing key means shown. No listener is notified.
    /// </summary>
    public static void SetShowHoleInOneChallenges(bool show)
    {
        PlayerPrefs.SetInt("SHOW_HIO_CHALLENGES", show ? 0 : 1);
    }
    #endregion

    #region SHOTPAL
    /// <summary>
    /// Unlike most setters here, the two pal setters raise no callback; readers only see the change
    /// on their next DoWeHave call.
    /// </summary>
    public static void SetShotPal(bool available)
    {
        PlayerPrefs.SetInt("SHOTPAL", available ? 1 : 0);
    }
    #endregion

    #region PUTTERPAL
    public static void SetPutterPal(bool available)
    {
        PlayerPrefs.SetInt("PUTTERPAL", available ? 1 : 0);
    }
    #endregion

    #region GETTERS

    public static bool GetArrowDrawScreenOn()
    {
        return PlayerPrefs.GetInt("ARROW", 0) == 1;
    }

    /// <summary>
    /// With no active player the avatar reads as male; otherwise PlayerLogic decides for that
    /// player.
    /// </summary>
    public static bool GetAvatarMale()
    {
        if (ClientSession.instance.activePlayer == null)
        {
            return true;
        }

        return PlayerLogic.IsMale(ClientSession.instance.activePlayer);
    }

    public static bool GetAvatarShirtStandard()
    {
        return PlayerPrefs.GetInt("AVATAR_SHIRT", 0) == 1;
    }

    public static bool GetAvatartHandednessLeft()
    {
        if (ClientSession.instance != null && GameLogic.IsActiveJalleViaGame())
        {
            // JalleVia only uses the right handedness
            return false;
        }

        // Outside JalleVia the stored flag decides. A missing key reads 0, so right-handed is the
        // default, and ResetAvatarOptions restores it by deleting the key.
        return PlayerPrefs.GetInt("HANDEDNESS", 0) == 1;
    }

    public static bool GetShowApproachGrid()
    {
        if (FTEStatusManager.isFTE && FTEStatusManager.CurrentMode == FTEStatusManager.FTEMode.Putting)
        {
            // Show the grid during this step so the player can see the shot pal readout
            return true;
        }

        // Outside that tutorial step a missing key reads as shown.
        return PlayerPrefs.GetInt("SHOW_APPROACH_GRID", 1) == 1;
    }

    public static bool GetShowHoleInOneChallenges()
    {
        // Reads the inverted storage written by SetShowHoleInOneChallenges: 0, including a missing
        // key, means shown.
        return PlayerPrefs.GetInt("SHOW_HIO_CHALLENGES", 0) == 0;
    }

    /// <summary>
    /// Returns the raw stored int (1 when missing) rather than a bool, so callers compare it
    /// themselves; it overloads the name of the AudioMusic(bool) setter.
    /// </summary>
    public static int AudioMusic()
    {
        return PlayerPrefs.GetInt("MUSICAUDIO", 1);
    }

    /// <summary>
    /// A missing key counts as available, as it does for PutterPal below.
    /// </summary>
    public static bool DoWeHaveShotPal()
    {
        int shotpal = PlayerPrefs.GetInt("SHOTPAL", 1);
        return (shotpal == 1);
    }

    public static bool DoWeHavePutterPal()
    {
        int putterpal = PlayerPrefs.GetInt("PUTTERPAL", 1);
        return (putterpal == 1);
    }
    #endregion

    #region VOLUME
    /// <summary>
    /// Out-of-range input is clamped before it is stored and before it reaches the music player;
    /// for example, 1.4 becomes 1.0 and -0.2 becomes 0.0.
    /// </summary>
    public static void SetVolume(float volume)
    {
        float clampedVolume = Mathf.Clamp01(volume);
        PlayerPrefs.SetFloat("VOLUME", clampedVolume);
        OnVolumeChange(volume);

        if (null != MusicCommand.Instance)
        {
            MusicCommand.Instance.SetVolume(clampedVolume);
        }
    }

    /// <summary>
    /// Clamped to 0..1 and written straight to NGUI's global sound volume. No PlayerPrefs key is
    /// written here, and GetSFXVolume reads the same NGUI value back.
    /// </summary>
    public static void SetSFXVolume(float volume)
    {
        float clampedVolume = Mathf.Clamp01(volume);
        NGUITools.soundVolume = clampedVolume;
    }

    /// <summary>
    /// Clamped like the master volume; GetCommentatorVolume falls back to full volume 1.0 when
    /// nothing is stored.
    /// </summary>
    public static void SetComVolume(float volume)
    {
        float clampedVolume = Mathf.Clamp01(volume);
        PlayerPrefs.SetFloat("COMVOLUME", clampedVolume);
    }

    public static float GetVolume()
    {
        return PlayerPrefs.GetFloat("VOLUME", defaultVolume);
    }

    public static float GetSFXVolume()
    {
        return NGUITools.soundVolume;
    }

    public static float GetCommentatorVolume()
    {
        return PlayerPrefs.GetFloat("COMVOLUME", 1.0f);
    }
    #endregion

    #region Misc

    /// <summary>
    /// Builds the feedback address from the environment config, the optional reference, the session
    /// username and the device id, then opens it with Application.OpenURL. Needs
    /// EnvironmentConfig.instance and ClientSession.instance to exist.
    /// </summary>
    public static void Feedback(string a_ref = "")
    {
        Application.OpenURL(EnvironmentConfig.instance.userInteraction.GetFeedbackUrl(a_ref, ClientSession.instance.username, LoginLogic.GetDeviceID()));
    }

    /// <summary>
    /// Applies new-account defaults through the setters, so OnSwingMeterChange and
    /// OnArrowDrawScreenChange listeners update at once.
    /// </summary>
    public static void HandleSignUpSuccess()
    {
        SwingMeterPosition = SwingMeterOption.Right;

        SetArrowDrawScreen(false);
    }

    #endregion

    #region local player prefs

    public static bool EquipmentBenefits
    {
        get
        {
            return PlayerPrefs.GetInt("EQUIPMENTBENEFITS", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("EQUIPMENTBENEFITS", value ? 1 : 0);
        }
    }

    public static bool SelectTipState
    {
        get
        {
            return PlayerPrefs.GetInt("SelectTipState", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("SelectTipState", value ? 1 : 0);
        }
    }

    /// <summary>
    /// In training the getter always reports Right, whatever is stored. Otherwise the stored int is
    /// mapped by IntToSwingOption, with a missing key read as 1 (Left).
    /// </summary>
    public static SwingMeterOption SwingMeterPosition
    {
        get
        {
            if (GameLogic.IsTraining)
            {
                return SwingMeterOption.Right;
            }

            return IntToSwingOption(PlayerPrefs.GetInt("SWINGMETERLEFT", 1));
        }
        set
        {
            // Stored as the enum's underlying int, which IntToSwingOption maps back.
            PlayerPrefs.SetInt("SWINGMETERLEFT", (int)value);

            OnSwingMeterChange(value);
        }
    }

    public static bool SwingMeterPositionLeft
    {
        get
        {
            // Follows SwingMeterPosition, so training reads Right and a missing key reads Left.
            return SwingMeterPosition == SwingMeterOption.Left;
        }
    }

    /// <summary>
    /// A missing key reads as expanded; the setter passes listeners the re-read value rather than
    /// the argument.
    /// </summary>
    public static bool ExpandedUI
    {
        get
        {
            return PlayerPrefs.GetInt("EXPANDEDUI", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("EXPANDEDUI", value ? 1 : 0);
            OnExpandedUIChange(ExpandedUI);
        }
    }

    /// <summary>
    /// On hardware without shadow support the getter always answers false and the setter always
    /// stores 0. For example, setting true on such a device writes 0, and OnShadowsChange still
    /// fires.
    /// </summary>
    public static bool Shadows
    {
        get
        {
            if (!TORRIFENUtilities.SupportsShadows())
            {
                return false;
            }
            return PlayerPrefs.GetInt("SHADOWS", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("SHADOWS", (value && TORRIFENUtilities.SupportsShadows()) ? 1 : 0);
            OnShadowsChange();
        }
    }

    public static bool PuttingPower
    {
        get
        {
            return PlayerPrefs.GetInt("PUTTINGPOWER", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("PUTTINGPOWER", value ? 1 : 0);
            OnPuttingPowerChange();
        }
    }

    /// <summary>
    /// Inverse of the int cast in the SwingMeterPosition setter; any value outside 0..2, such as a
    /// stored 7, falls back to Right.
    /// </summary>
    private static SwingMeterOption IntToSwingOption(int n)
    {
        switch (n)
        {
            case 0: return SwingMeterOption.Right;
            case 1: return SwingMeterOption.Left;
            case 2: return SwingMeterOption.None;
            default: return SwingMeterOption.Right;
        }
    }

    public static bool SlowMeter
    {
        get
        {
            return PlayerPrefs.GetInt("SLOWMETEROPTION", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("SLOWMETEROPTION", value ? 1 : 0);
            OnSlowMeterChange();
        }
    }

    /// <summary>
    /// Derived from SwingDeviceLogic.startupSwingDevice rather than a pref key, so it also reflects
    /// changes made through skyTrakOptIn or EvritixOptIn. The setter logs an event, writes the
    /// device, then notifies listeners with the re-read value.
    /// </summary>
    public static bool SkyTrakOptIn
    {
        get
        {
            return SwingDeviceLogic.startupSwingDevice == SwingDeviceType.SkyTrak;
        }
        set
        {
            EventLogic.LogEvent(value ? "SkyTrakOptIn" : "SkyTrakOptOut", "SkyTrak", "SkyTrakOptIn");

            if (value)
            {
                SwingDeviceLogic.startupSwingDevice = SwingDeviceType.SkyTrak;
            }
            else
            {
                // Turning off clears the startup device whatever it is, including a Evritix
                // selection.
                SwingDeviceLogic.startupSwingDevice = SwingDeviceType.None;
            }

            OnSkyTrakOptInChange(SkyTrakOptIn);
        }
    }

    // Setting to true is mutual exclusive with the SkyTrak opt in
    public static bool EvritixOptIn
    {
        // Turning on replaces a SkyTrak selection, and turning off clears the device even when it
        // is SkyTrak; both are how the exclusivity holds. OnEvritixOptInChange receives the
        // re-read state.
        get { return SwingDeviceLogic.startupSwingDevice == SwingDeviceType.Evritix; }
        set
        {
            EventLogic.LogEvent(value ? "EvritixOptIn" : "EvritixOptOut", "Evritix", "EvritixOptIn");

            if (value)
            {
                SwingDeviceLogic.startupSwingDevice = SwingDeviceType.Evritix;
            }
            else
            {
                SwingDeviceLogic.startupSwingDevice = SwingDeviceType.None;
            }

            OnEvritixOptInChange(EvritixOptIn);
        }
    }

    /// <summary>
    /// Shares its key with the evritixUseRealClub option. A missing key gives the same default that
    /// option is constructed with, and any nonzero stored int reads as true; the two properties
    /// below follow the same pattern.
    /// </summary>
    public static bool EvritixUseRealClub
    {
        get
        {
            if (PlayerPrefs.HasKey("evritix.realclub"))
            {
                return PlayerPrefs.GetInt("evritix.realclub") != 0;
            }
            return false;
        }
        set
        {
            PlayerPrefs.SetInt("evritix.realclub", value ? 1 : 0);
            OnEvritixClubTypeChange(EvritixUseRealClub);
        }
    }

    public static bool EvritixAutoPutt
    {
        get
        {
            if (PlayerPrefs.HasKey("evritix.autoputt"))
            {
                return PlayerPrefs.GetInt("evritix.autoputt") != 0;
            }
            return true;
        }
        set
        {
            PlayerPrefs.SetInt("evritix.autoputt", value ? 1 : 0);
            OnEvritixAutoPuttChange(EvritixAutoPutt);
        }
    }
    public static bool EvritixShowAvatar
    {
        get
        {
            if (PlayerPrefs.HasKey("evritix.showAvatar"))
            {
                return PlayerPrefs.GetInt("evritix.showAvatar") != 0;
            }
            return true;
        }
        set
        {
            PlayerPrefs.SetInt("evritix.showAvatar", value ? 1 : 0);
            OnEvritixShowAvatarChange(EvritixShowAvatar);
        }
    }

    /// <summary>
    /// The setter fires two callbacks in order: the parameterless OnChatOptionChange first, then
    /// OnChatChange with the re-read value.
    /// </summary>
    public static bool ChatEnabled
    {
        get
        {
            return PlayerPrefs.GetInt("CHATENABLED", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("CHATENABLED", value ? 1 : 0);
            OnChatOptionChange();
            OnChatChange(ChatEnabled);
        }
    }

    public static bool ShotDisplayEnabled
    {
        get
        {
            return PlayerPrefs.GetInt("SHOTDISPLAYENABLED", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("SHOTDISPLAYENABLED", value ? 1 : 0);
            OnShotDisplayOptionChange();
        }
    }
    /// <summary>
    /// Standard is also the unit option's default, so a missing key counts as standard.
    /// </summary>
    public static bool UsesStandardMeasurement
    {
        get { return (((Unit)unitMeasurement.Get()) == Unit.Standard); }
    }
    /// <summary>
    /// Clears stored values so the affected getters fall back to their defaults. Deleting keys
    /// raises no callback or onChange, so listeners keep their old values until they re-read. The
    /// three option objects delete their own keys through Reset, then the remaining keys follow,
    /// including saved sponsor, coin game, gifting and tip state.
    /// </summary>
    public static void ResetOptions()
    {
        foreach (Option option in resetOptions)
        {
            option.Reset();
        }
        PlayerPrefs.DeleteKey("SHOTDISPLAYENABLED");
        PlayerPrefs.DeleteKey("CHATENABLED");
        PlayerPrefs.DeleteKey("SLOWMETEROPTION");
        PlayerPrefs.DeleteKey("PUTTINGPOWER");
        PlayerPrefs.DeleteKey("PUTTERPAL");
        PlayerPrefs.DeleteKey("SHOTPAL");
        PlayerPrefs.DeleteKey("SHOW_APPROACH_GRID");
        PlayerPrefs.DeleteKey("SHOW_HIO_CHALLENGES");
        PlayerPrefs.DeleteKey("HOLEINFO");
        PlayerPrefs.DeleteKey("CCUSTOMIZE_EQUIPMENT");
        PlayerPrefs.DeleteKey("sponsor.lastSponsorCode");
        PlayerPrefs.DeleteKey("coingame.lastPlayedRoom");
        PlayerPrefs.DeleteKey("sponsor.lastSponsorActivationDate");
        PlayerPrefs.DeleteKey("gifting.giftBallDate");
        PlayerPrefs.DeleteKey("tip.blip.appearanceUnlockTip");

        ResetAvatarOptions();
    }

    /// <summary>
    /// Deleting HANDEDNESS makes GetAvatartHandednessLeft read right-handed again.
    /// </summary>
    public static void ResetAvatarOptions()
    {
        PlayerPrefs.DeleteKey("HANDEDNESS");
    }

    private static AutoActivateOption IntToPassUseOption(int n)
    {
        switch (n)
        {
            case 0: return AutoActivateOption.None;
            case 1: return AutoActivateOption.UseOnly;
            case 2: return AutoActivateOption.PurchaseUse;
            default: return AutoActivateOption.None;
        }
    }

    /// <summary>
    /// Base of every option object. onChange starts as a no-op, so NotifyChange can invoke it
    /// without subscribers. Reset does nothing here, so options not backed by a pref key (device
    /// opt-ins, SFX volume, pass, language) are left as they are when reset.
    /// </summary>
    public class Option
    {
        public event Action onChange = () => {};

        public virtual void Reset()
        {
        }

        protected void NotifyChange()
        {
            onChange();
        }
    }

    /// <summary>
    /// CanChange reports whether the option can be changed on this device; the default is true, and
    /// the vibration and shadows options override it with platform support.
    /// </summary>
    public abstract class BoolOption : Option
    {
        public abstract bool Get();
        public abstract void Set(bool value);

        public virtual bool CanChange()
        {
            return true;
        }
        /// <summary>
        /// Reads then writes through the subclass, so overrides of Get and Set apply. For example,
        /// on the hole-in-one option while it shows (Get true), Toggle calls Set(false), which
        /// stores true in the underlying entry.
        /// </summary>
        public void Toggle()
        {
            Set(!Get());
        }
    }

    public abstract class FloatOption : Option
    {
        public abstract float Get();
        public abstract void Set(float value);
    }

    public abstract class IntOption : Option
    {
        public abstract int Get();
        public abstract void Set(int value);
    }

    public abstract class EnumBaseOption : Option
    {
        public abstract void Prev();
        public abstract void Next();

        public abstract int GetIndex();
        public abstract void SetIndex(int index);
    }

    /// <summary>
    /// Prev, Next and SetIndex all write through the subclass's Set, so stepping is persisted at
    /// once and raises whatever notification Set raises; the stepping and index conversion come
    /// from EnumHelper.
    /// </summary>
    public abstract class EnumOption<T> : EnumBaseOption
    {
        public abstract T Get();
        public abstract void Set(T value);

        public override void Prev()
        {
            Set(EnumHelper.PrevValue(Get()));
        }

        public override void Next()
        {
            Set(EnumHelper.NextValue(Get()));
        }

        public override int GetIndex()
        {
            return EnumHelper.ToIndex<T>(Get());
        }

        public override void SetIndex(int index)
        {
            Set(EnumHelper.FromIndex<T>(index));
        }
    }

    /// <summary>
    /// Pref-backed flag: Set writes the value and raises onChange, and Reset deletes the key so Get
    /// returns the constructor default.
    /// </summary>
    private class BoolPrefOption : BoolOption
    {
        private string key;
        private bool defaultValue;

        public BoolPrefOption(string key, bool defaultValue)
        {
            this.key = key;
            this.defaultValue = defaultValue;
        }

        public override bool Get()
        {
            return PlayerPrefsHelper.GetBool(key, defaultValue);
        }

        public override void Set(bool value)
        {
            PlayerPrefsHelper.SetBool(key, value);
            NotifyChange();
        }

        public override void Reset()
        {
            PlayerPrefs.DeleteKey(key);
        }
    }

    /// <summary>
    /// Stores the negation of the visible value, with the default negated too, so a missing key
    /// still reads as the given default. For example, constructed with true, the base default is
    /// false and Get returns !false, which is true.
    /// </summary>
    private class InvertedBoolPrefOption : BoolPrefOption
    {
        public InvertedBoolPrefOption(string key, bool defaultValue)
            : base(key, !defaultValue)
        {
        }

        public override bool Get()
        {
            return !base.Get();
        }

        public override void Set(bool value)
        {
            base.Set(!value);
        }
    }

    /// <summary>
    /// Persists the enum as an int via Convert.ToInt32 and rebuilds it with Enum.ToObject, which
    /// does not check that the value is defined. A stored 5 for Unit therefore comes back as
    /// (Unit)5, not the default; the default is used only when the key is absent.
    /// </summary>
    private class EnumPrefOption<T> : EnumOption<T>
        where T : IConvertible
    {
        private string key;
        private T defaultValue;

        public EnumPrefOption(string key, T defaultValue)
        {
            this.key = key;
            this.defaultValue = defaultValue;
        }

        public override T Get()
        {
            if (PlayerPrefs.HasKey(key))
            {
                return (T)Enum.ToObject(typeof(T), PlayerPrefs.GetInt(key));
            }
            return defaultValue;
        }

        public override void Set(T value)
        {
            PlayerPrefs.SetInt(key, Convert.ToInt32(value));
            NotifyChange();
        }

        public override void Reset()
        {
            PlayerPrefs.DeleteKey(key);
        }
    }

    /// <summary>
    /// No clamping here. The volume option uses the VOLUME key, as SetVolume does, but its Set
    /// neither clamps nor updates the music player.
    /// </summary>
    private class FloatPrefOption : FloatOption
    {
        private string key;
        private float defaultValue;

        public FloatPrefOption(string key, float defaultValue)
        {
            this.key = key;
            this.defaultValue = defaultValue;
        }

        public override float Get()
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public override void Set(float value)
        {
            PlayerPrefs.SetFloat(key, value);
            NotifyChange();
        }

        public override void Reset()
        {
            PlayerPrefs.DeleteKey(key);
        }
    }

    /// <summary>
    /// Get masks the stored flag to false when the device cannot vibrate, while Set still stores
    /// what it is given, so the saved choice shows again wherever vibration is reported as
    /// supported.
    /// </summary>
    private class VibrationOption : BoolPrefOption
    {
        public VibrationOption(string key, bool defaultValue)
            : base(key, defaultValue)
        {
        }

        public override bool Get()
        {
            return TORRIFENUtilities.SupportsVibration() && base.Get();
        }

        public override bool CanChange()
        {
            return TORRIFENUtilities.SupportsVibration();
        }
    }

    /// <summary>
    /// Ignores its pref key for reads and writes: Get inverts PlayerLogic.IsSimpleEquipment, and
    /// Set hands the flag to PlayerLogic without raising onChange. Reset still deletes the key
    /// through the base class.
    /// </summary>
    private class CustomEquipmentOption : BoolPrefOption
    {
        public CustomEquipmentOption(string key, bool defaultValue)
            : base(key, defaultValue)
        {
        }

        public override bool Get()
        {
            return !PlayerLogic.IsSimpleEquipment;
        }

        public override void Set(bool value)
        {
            PlayerLogic.ShowCustomEquipment(value);
        }
    }

    /// <summary>
    /// Stores under MUSICENABLED through the base pref flag; AudioMusic uses the separate
    /// MUSICAUDIO key.
    /// </summary>
    private class MusicOption : BoolPrefOption
    {
        public MusicOption(string key, bool defaultValue)
            : base(key, defaultValue)
        {
        }

        public override bool Get()
        {
            return base.Get();
        }

        public override void Set(bool value)
        {
            base.Set(value);
            NotifyChange();
        }
    }

    /// <summary>
    /// Like vibration, Get reads false on devices without shadow support, and CanChange reports
    /// that support. Unlike the Shadows property, Set stores the requested value even when shadows
    /// are unsupported.
    /// </summary>
    private class ShadowsOption : BoolPrefOption
    {
        public ShadowsOption(string key, bool defaultValue)
            : base(key, defaultValue)
        {
        }

        public override bool CanChange()
        {
            return TORRIFENUtilities.SupportsShadows();
        }

        public override bool Get()
        {
            return TORRIFENUtilities.SupportsShadows() && base.Get();
        }
    }

    /// <summary>
    /// Clamps to 0..1 and writes NGUI's global volume, the same value SetSFXVolume writes; Reset is
    /// the base no-op.
    /// </summary>
    private class SFXVolumeOption : FloatOption
    {
        public SFXVolumeOption()
        {
        }

        public override float Get()
        {
            return NGUITools.soundVolume;
        }

        public override void Set(float value)
        {
            NGUITools.soundVolume = Mathf.Clamp01(value);
            NotifyChange();
        }
    }

    private class EvritixOptInOption : BoolOption
    {
        public EvritixOptInOption()
        {
        }

        public override bool Get()
        {
            return SwingDeviceLogic.startupSwingDevice == SwingDeviceType.Evritix;
        }

        /// <summary>
        /// Turning off sets no device even when the current one is SkyTrak; SkyTrakOptInOption uses
        /// this call to clear whatever device is set before selecting SkyTrak.
        /// </summary>
        public override void Set(bool value)
        {
            EventLogic.LogEvent(value ? "EvritixOptIn" : "EvritixOptOut", "Evritix", "EvritixOptIn");

            SwingDeviceLogic.startupSwingDevice = value ? SwingDeviceType.Evritix : SwingDeviceType.None;
            NotifyChange();
        }
    }

    private class SkyTrakOptInOption : BoolOption
    {
        public SkyTrakOptInOption()
        {
        }

        public override bool Get()
        {
            return SwingDeviceLogic.startupSwingDevice == SwingDeviceType.SkyTrak;
        }

        /// <summary>
        /// Turning on first calls evritixOptIn.Set(false) whenever any device is set, which logs an
        /// Evritix opt-out and raises the Evritix onChange, before selecting SkyTrak. Turning off
        /// clears the device only if it is SkyTrak, so an Evritix selection survives.
        /// </summary>
        public override void Set(bool value)
        {
            EventLogic.LogEvent(value ? "SkyTrakOptIn" : "SkyTrakOptOut", "SkyTrak", "SkyTrakOptIn");

            if (value)
            {
                // Before turning this on, set evritix off
                if (SwingDeviceLogic.startupSwingDevice != SwingDeviceType.None)
                {
                    evritixOptIn.Set(false);
                }
                SwingDeviceLogic.startupSwingDevice = SwingDeviceType.SkyTrak;
            }
            else if (SwingDeviceLogic.startupSwingDevice == SwingDeviceType.SkyTrak)
            {
                SwingDeviceLogic.startupSwingDevice = SwingDeviceType.None;
            }

            NotifyChange();
        }
    }

    /// <summary>
    /// Wraps the static PassOption: its setter fires OnPassOptionChange, and onChange follows.
    /// </summary>
    private class CCPassOption : EnumOption<AutoActivateOption>
    {
        public CCPassOption()
        {
        }

        public override AutoActivateOption Get()
        {
            return OptionsLogic.PassOption;
        }

        public override void Set(AutoActivateOption value)
        {
            OptionsLogic.PassOption = value;
            NotifyChange();
        }
    }

    private class LanguageOption : IntOption
    {
        public LanguageOption()
        {
        }

        /// <summary>
        /// A negative index from LocalizationLogic, such as for a language it does not find, is
        /// reported as index 0.
        /// </summary>
        public override int Get()
        {
            int option = LocalizationLogic.GetLanguageIndex (PlayerLogic.CurrentPlayer.prefferedLanguage);
            if (option < 0)
            {
                option = 0;
            }
            return option;
        }

        /// <summary>
        /// Writes the player's preferred language id for the given index without raising onChange;
        /// which indices are valid depends on LocalizationLogic.
        /// </summary>
        public override void Set(int value)
        {
            PlayerLogic.CurrentPlayer.prefferedLanguage = LocalizationLogic.GetLanguageDefByIndex(value).languageId;
        }
    }

    /// <summary>
    /// Derives the choice from two nullable flags on the active player, with null counting as 0.
    /// Activate 1 and fund 1 gives PurchaseUse, activate 1 and fund 0 gives UseOnly, and any other
    /// pair, such as activate 0 with fund 1, gives None. Needs a non-null
    /// ClientSession.instance.activePlayer.
    /// </summary>
    public static AutoActivateOption PassOption
    {
        get
        {
            if (ClientSession.instance.activePlayer.autoActivateCCPass.GetValueOrDefault() == 1 &&
                ClientSession.instance.activePlayer.autoAllowCCPassFund.GetValueOrDefault() == 1)
            {
                return AutoActivateOption.PurchaseUse;
            }
            else if (ClientSession.instance.activePlayer.autoActivateCCPass.GetValueOrDefault() == 1 &&
                     ClientSession.instance.activePlayer.autoAllowCCPassFund.GetValueOrDefault() == 0)
            {
                return AutoActivateOption.UseOnly;
            }
            return AutoActivateOption.None;
        }
        set
        {
            // Writes both flags so the getter maps them back to the same choice; a value outside
            // the three named cases writes nothing, but OnPassOptionChange still fires.
            switch (value)
            {
                case AutoActivateOption.None:
                    ClientSession.instance.activePlayer.autoActivateCCPass = 0;
                    ClientSession.instance.activePlayer.autoAllowCCPassFund = 0;
                    break;
                case AutoActivateOption.UseOnly:
                    ClientSession.instance.activePlayer.autoActivateCCPass = 1;
                    ClientSession.instance.activePlayer.autoAllowCCPassFund = 0;
                    break;
                case AutoActivateOption.PurchaseUse:
                    ClientSession.instance.activePlayer.autoActivateCCPass = 1;
                    ClientSession.instance.activePlayer.autoAllowCCPassFund = 1;
                    break;
            }

            OnPassOptionChange(value);
        }
    }

    /// <summary>
    /// Same two-flag mapping as PassOption, using the sponsorship flags and notifying
    /// OnSponsorActivateOptionChange.
    /// </summary>
    public static AutoActivateOption SponsorActivateOption
    {
        get
        {
            if (ClientSession.instance.activePlayer.autoActivateSponsorship.GetValueOrDefault() == 1 &&
                ClientSession.instance.activePlayer.autoAllowSponsorshipFund.GetValueOrDefault() == 1)
            {
                return AutoActivateOption.PurchaseUse;
            }
            else if (ClientSession.instance.activePlayer.autoActivateSponsorship.GetValueOrDefault() == 1 &&
                     ClientSession.instance.activePlayer.autoAllowSponsorshipFund.GetValueOrDefault() == 0)
            {
                return AutoActivateOption.UseOnly;
            }
            return AutoActivateOption.None;
        }
        set
        {
           
            switch (value)
            {
                case AutoActivateOption.None:
                    ClientSession.instance.activePlayer.autoActivateSponsorship = 0;
                    ClientSession.instance.activePlayer.autoAllowSponsorshipFund = 0;
                    break;
				case AutoActivateOption.UseOnly:
                    ClientSession.instance.activePlayer.autoActivateSponsorship = 1;
                    ClientSession.instance.activePlayer.autoAllowSponsorshipFund = 0;
                    break;
				case AutoActivateOption.PurchaseUse:
                    ClientSession.instance.activePlayer.autoActivateSponsorship = 1;
                    ClientSession.instance.activePlayer.autoAllowSponsorshipFund = 1;
                    break;
            }

            OnSponsorActivateOptionChange(value);
        }
    }
    #endregion
}
