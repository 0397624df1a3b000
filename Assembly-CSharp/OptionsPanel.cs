using UnityEngine;

/// <summary>
/// The settings screen: the avatar's looks, shot pal and putter pal, the club pass use, custom
/// equipment, the language, the swing devices and the account buttons. Settings are written to
/// OptionsLogic as they change; the panel remembers what they were when it opened, so its owner
/// can tell what to save. The language is kept here until the owner saves it.
/// </summary>
public class OptionsPanel : BasePanel
{
	[Header("Avatar")]
	public AvatarSelectorEntry faceEntry;
	public AvatarSelectorEntry hairEntry;
	public AvatarSelectorEntry hairColorEntry;
	public AvatarSelectorEntry skinEntry;
	public AvatarSelectorEntry handEntry;
	public AvatarSelectorEntry genderEntry;

	[Header("Settings")]
	public UIToggle shotPalToggle;
	public UIToggle putterPalToggle;
	public UIToggle customEquipmentToggle;
	public UIButton passUseButton;
	public UILabel passUseLabel;
	public UIButton languageBackButton;
	public UIButton languageForwardButton;
	public UILabel languageLabel;

	[Header("Devices")]
	public UIToggle skyTrakToggle;
	public UIToggle evriTixToggle;
	public UIButton evriTixAvatarButton;
	public UIButton evriTixClubButton;
	public UIButton evriTixHandednessButton;
	public UIButton evriTixAutoPuttButton;

	[Header("Buttons")]
	public UIButton continueButton;
	public UIButton saveAccountButton;
	public UIButton Button_LogOut;
	public UIButton Button_FacebookConnected;
	public UIButton Button_FacebookDisconnected;
	public UIButton Button_Feedback;
	public UIButton Button_TermsAndPrivacy;
	public UIButton Button_Tutorial;
	public UIButton Button_GameCenter;

	private bool initialShotPal;
	private bool initialPutterPal;
	private bool initialCustomEquipment;
	private OptionsLogic.AutoActivateOption initialPassUse;
	private SwingDeviceType initialSwingDevice;
	private int languageIndex;
	private bool avatarChanged;

	/// <summary>
	/// The buttons carry the names OptionsCommand tells clicks apart by.
	/// </summary>
	private void Awake()
	{
		continueButton.name = "ButtonClose";
		saveAccountButton.name = "Button_Save";
		evriTixToggle.name = "01Evritix_On_Off";
		evriTixHandednessButton.name = "02EvritixHandedness";
		evriTixAvatarButton.name = "05Evritix_AvatarOptions";
	}

	/// <summary>
	/// Logging out and the account buttons are offered only from the main menu.
	/// </summary>
	public void Init(bool isMainMenu)
	{
		initialShotPal = OptionsLogic.shotPalEnabled.Get();
		initialPutterPal = OptionsLogic.putterPalEnabled.Get();
		initialCustomEquipment = OptionsLogic.customizeEquipmentOption.Get();
		initialPassUse = OptionsLogic.PassOption;
		initialSwingDevice = SwingDeviceLogic.startupSwingDevice;
		languageIndex = OptionsLogic.language.Get();

		faceEntry.Init(AvatarCustomizationConfig.BodyPart.Face);
		hairEntry.Init(AvatarCustomizationConfig.BodyPart.Hair);
		hairColorEntry.Init(AvatarCustomizationConfig.BodyPart.HairColor);
		skinEntry.Init(AvatarCustomizationConfig.BodyPart.Skin);
		handEntry.Init(AvatarCustomizationConfig.BodyPart.Hand);
		genderEntry.Init(AvatarCustomizationConfig.BodyPart.Gender);

		shotPalToggle.Set(initialShotPal, false);
		putterPalToggle.Set(initialPutterPal, false);
		customEquipmentToggle.Set(initialCustomEquipment, false);
		skyTrakToggle.Set(OptionsLogic.skyTrakOptIn.Get(), false);
		evriTixToggle.Set(OptionsLogic.evritixOptIn.Get(), false);
		EventDelegate.Set(shotPalToggle.onChange, delegate { OptionsLogic.shotPalEnabled.Set(shotPalToggle.value); });
		EventDelegate.Set(putterPalToggle.onChange, delegate { OptionsLogic.putterPalEnabled.Set(putterPalToggle.value); });
		EventDelegate.Set(customEquipmentToggle.onChange, delegate { OptionsLogic.customizeEquipmentOption.Set(customEquipmentToggle.value); });
		EventDelegate.Set(skyTrakToggle.onChange, delegate { OptionsLogic.SkyTrakOptIn = skyTrakToggle.value; });
		EventDelegate.Set(evriTixToggle.onChange, delegate { OptionsLogic.EvritixOptIn = evriTixToggle.value; });
		EventDelegate.Set(passUseButton.onClick, NextPassUse);
		EventDelegate.Set(languageBackButton.onClick, delegate { StepLanguage(-1); });
		EventDelegate.Set(languageForwardButton.onClick, delegate { StepLanguage(1); });
		EventDelegate.Set(evriTixAvatarButton.onClick, delegate { Flip(OptionsLogic.evritixAvatarEnabled); });
		EventDelegate.Set(evriTixClubButton.onClick, delegate { Flip(OptionsLogic.evritixUseRealClub); });
		EventDelegate.Set(evriTixAutoPuttButton.onClick, delegate { Flip(OptionsLogic.evritixAutoPuttEnabled); });

		Button_LogOut.gameObject.SetActive(isMainMenu);
		ShowPassUse();
		StepLanguage(0);
		OnUpdateFacebookSession();
	}

	public ClickListener CreateClickListener()
	{
		ClickListener click = new ClickListener();
		foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
		{
			click.Attach(button);
		}
		click.Attach(evriTixToggle);
		foreach (AvatarSelectorEntry entry in new AvatarSelectorEntry[] { faceEntry, hairEntry, hairColorEntry, skinEntry, handEntry, genderEntry })
		{
			click.Append(entry.CreateClicklistener());
		}
		return click;
	}

	public void LockInput()
	{
		EnableButtons(false);
	}

	public void UnlockInput()
	{
		EnableButtons(true);
	}

	/// <summary>
	/// Shows the Facebook button that fits whether a Facebook session is open.
	/// </summary>
	public void OnUpdateFacebookSession()
	{
		bool connected = PlayerLogic.HasFacebookSession();
		Button_FacebookConnected.gameObject.SetActive(connected);
		Button_FacebookDisconnected.gameObject.SetActive(!connected);
	}

	/// <summary>
	/// Each Change shows the option in its row; changed is true when the player picked it.
	/// </summary>
	public void ChangeFace(AvatarCustomizationConfig.ConfigOption.OptionValue option, bool changed)
	{
		faceEntry.ChangeOption(option, PlayerLogic.IsMale(ClientSession.instance.activePlayer));
		avatarChanged |= changed;
	}

	public void ChangeHair(AvatarCustomizationConfig.ConfigOption.OptionValue option, bool changed)
	{
		hairEntry.ChangeOption(option, PlayerLogic.IsMale(ClientSession.instance.activePlayer));
		avatarChanged |= changed;
	}

	public void ChangeHairColor(AvatarCustomizationConfig.ConfigOption.OptionValue option, bool changed)
	{
		hairColorEntry.ChangeOption(option);
		avatarChanged |= changed;
	}

	public void ChangeSkin(AvatarCustomizationConfig.ConfigOption.OptionValue option, bool changed)
	{
		skinEntry.ChangeOption(option);
		avatarChanged |= changed;
	}

	public void ChangeHand(AvatarCustomizationConfig.ConfigOption.OptionValue option, bool changed)
	{
		handEntry.ChangeOption(option);
		avatarChanged |= changed;
	}

	public void ChangeGender(AvatarCustomizationConfig.ConfigOption.OptionValue option, bool changed)
	{
		genderEntry.ChangeOption(option);
		avatarChanged |= changed;
	}

	/// <summary>
	/// The language id picked on this screen.
	/// </summary>
	public TORRIFEN.DAO.GameServer.LanguageId GetSelectedLanguage()
	{
		return LocalizationLogic.GetLanguageDefByIndex(languageIndex).languageId;
	}

	public bool ShotPalOption
	{
		get { return OptionsLogic.shotPalEnabled.Get(); }
	}

	public bool PutterPalOption
	{
		get { return OptionsLogic.putterPalEnabled.Get(); }
	}

	public bool ShotPalUnChanged
	{
		get { return ShotPalOption == initialShotPal; }
	}

	public bool PutterPalUnChanged
	{
		get { return PutterPalOption == initialPutterPal; }
	}

	public bool PassUseUnchanged
	{
		get { return OptionsLogic.PassOption == initialPassUse; }
	}

	public bool CustomEquipmentChanged
	{
		get { return OptionsLogic.customizeEquipmentOption.Get() != initialCustomEquipment; }
	}

	/// <summary>
	/// True once the player changed the avatar, the swing device or any setting kept on the server.
	/// </summary>
	public bool ChangeMade
	{
		get { return avatarChanged || !ShotPalUnChanged || !PutterPalUnChanged || !PassUseUnchanged || CustomEquipmentChanged || SwingDeviceLogic.startupSwingDevice != initialSwingDevice; }
	}

	/// <summary>
	/// Steps through None, UseOnly and PurchaseUse.
	/// </summary>
	private void NextPassUse()
	{
		OptionsLogic.PassOption = (OptionsLogic.AutoActivateOption)(((int)OptionsLogic.PassOption + 1) % 3);
		ShowPassUse();
	}

	private void ShowPassUse()
	{
		passUseLabel.text = StringTable.GetString("Options.PassUse." + OptionsLogic.PassOption);
	}

	/// <summary>
	/// Moves the picked language by step, wrapping round the list.
	/// </summary>
	private void StepLanguage(int step)
	{
		int count = LocalizationLogic.numberOfLanguages;
		languageIndex = (languageIndex + step + count) % count;
		languageLabel.text = LocalizationLogic.GetLanguageDefByIndex(languageIndex).displayName;
	}

	private void Flip(OptionsLogic.BoolOption option)
	{
		option.Set(!option.Get());
	}

	private void EnableButtons(bool enable)
	{
		foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
		{
			button.isEnabled = enable;
		}
	}
}
