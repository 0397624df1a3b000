/*
 * Drives both settings screens through clicks and frames on a logged-in home screen: the tabbed
 * one opened from the home menu and the older one opened from the footer. The tests check the
 * stored preferences, the server operations sent on leaving, the saved-panel step and what comes
 * back after logging out and in again. The constructor boots, logs in through the front end and
 * waits until the home menu is loaded, not suspended and free of any settings command. Helpers
 * open each screen, find rows by header and wait for OptionsLogic.OnOptionsSaved after the saved
 * panel appears. One test scans the game's source for string ids and fails if any label shows one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class OptionsTests : EngineTest
{
	private const string kTerms = "https://community.localhost/terms";
	private const string kPrivacy = "https://community.localhost/privacy";

	public OptionsTests()
	{
		StandIns.GameServer.users.Remove("player1");
		Boot();
		FrontEndCommand.SetLogin("player1", "golf123");
		RunUntil(HomeListens);
		EngineLoop.Frames(3);
	}

	private static bool HomeListens()
	{
		TopHomeMenuCommand home = Find<TopHomeMenuCommand>();
		// Home counts as ready only when it is loaded, not suspended, and neither settings command
		// is present. Tests wait for this after every close.
		return home != null && home.loaded && !home.isSuspended && Find<TopOptionsCommand>() == null && Find<OptionsCommand>() == null;
	}

	private static void Click(Component target)
	{
		UICamera.Notify(target.gameObject, "OnClick", null);
		// Two frames follow each click, so its effects have run before the next check.
		EngineLoop.Frames(2);
	}

	/// <summary>The tabbed settings, opened from the home menu's button.</summary>
	private static TopOptionsPanel NewOptions()
	{
		Click(Find<TopHomeMenuPanel>().newOptionsButton);
		RunUntil(() => Find<TopOptionsPanel>() != null);
		EngineLoop.Frames(3);
		return Find<TopOptionsPanel>();
	}

	/// <summary>The older settings, opened from the footer's button.</summary>
	private static OptionsPanel OlderOptions()
	{
		Click(Find<TopFooterNavPanel>().buttonOptions);
		// The language label fills in later than the panel appears, so an empty label means the
		// screen is not ready yet.
		RunUntil(() => Find<OptionsPanel>() != null && Find<OptionsPanel>().languageLabel.text != "");
		EngineLoop.Frames(2);
		return Find<OptionsPanel>();
	}

	private static string[] Rows(TopOptionsPanel panel)
	{
		// Headers of every row on the current tab, in hierarchy order.
		return panel.GetComponentsInChildren<OptionSelector>().Select(row => row.header.text).ToArray();
	}

	private static T Row<T>(TopOptionsPanel panel, string header) where T : OptionSelector
	{
		// Single throws when no row, or more than one row, has that header.
		return panel.GetComponentsInChildren<T>().Single(row => row.header.text == header);
	}

	/// <summary>Runs frames until the saved panel has shown and OptionsLogic.OnOptionsSaved is raised.</summary>
	private static void RunUntilSaved()
	{
		bool saved = false;
		Action onSaved = () => saved = true;
		OptionsLogic.OnOptionsSaved += onSaved;
		RunUntil(() => Find<EquipmentSavedPanel>() != null);
		// The panel shows first and the event comes later; the event wait allows 20 seconds
		// instead of the default 10.
		RunUntil(() => saved, 20);
		OptionsLogic.OnOptionsSaved -= onSaved;
	}

	[Fact]
	public void TabbedSettingsStoreEachRowAndSendOnlyWhatChangedOnBack()
	{
		TopOptionsPanel panel = NewOptions();
		// The first tab holds ten rows; the graphics tab holds the six listed next.
		Assert.Equal(10, Rows(panel).Length);
		Click(panel.graphicButton.button);
		Assert.Equal(new[] { "Approach Grid", "Shot Pal", "Putter Pal", "Putting Power Tip", "Shadows", "Slow Meter Boost" }, Rows(panel));
		Click(Row<OptionSelectorBoolean>(panel, "Shot Pal"));
		// One click turns Shot Pal off and stores 0 under SHOTPAL at once.
		Assert.Equal(0, PlayerPrefs.GetInt("SHOTPAL"));
		Click(Row<OptionSelectorBoolean>(panel, "Putter Pal"));
		// Putter Pal is clicked twice, back to where it started, so it is not among the changes
		// sent.
		Click(Row<OptionSelectorBoolean>(panel, "Putter Pal"));

		OptionsLogic.evritixOptIn.Set(true);
		Click(panel.deviceButton.button);
		OptionSelectorBoolean handedness = Row<OptionSelectorBoolean>(panel, "Handedness");
		Assert.Equal("Right", handedness.stateMessage.text);
		Click(handedness);
		// Clicking flips the label to Left and stores left-handedness in OptionsLogic straight
		// away.
		Assert.Equal(("Left", true), (handedness.stateMessage.text, OptionsLogic.evritixLeftHanded.Get()));
		OptionsLogic.evritixOptIn.Set(false);

		Click(panel.homeButton.button);
		Click(Row<OptionSelectorEnum>(panel, "Units"));
		Click(panel.GetComponentInChildren<OptionSelectorLanguage>());
		// One Units click moves to Metric, and one language click moves to French.
		Assert.Equal((int)OptionsLogic.Unit.Metric, PlayerPrefs.GetInt("UNITMEASUREMENT"));
		Assert.Equal("Français", panel.GetComponentInChildren<OptionSelectorLanguage>().stateMessage.text);
		OptionSelectorBoolean equipment = Row<OptionSelectorBoolean>(panel, "Customize Equipment");
		Assert.Equal("Normal", equipment.stateMessage.text);
		Click(equipment);
		Click(Row<OptionSelectorEnum>(panel, "Automatic Pass Use"));
		Assert.True(OptionsLogic.customizeEquipmentOption.Get());

		int sent = StandIns.GameServer.received.Count;
		ApplicationEventManager.OnBackKey();
		RunUntilSaved();
		// Only changes are sent: the Shot Pal count, the language, and one SetPlayerPreferences
		// carrying equipment and pass use. Putter Pal and handedness add nothing.
		Assert.Equal(new[] { "SetCountShotPalShots", "SetLanguage", "SetPlayerPreferences" }, Operations(sent));
		Assert.Equal(2, StandIns.GameServer.users["player1"].languageId);
		// The server stores language id 2, and the string table switches to French as well.
		Assert.Equal("Fermer", StringTable.GetString("button.close"));
		Assert.Equal(1, StandIns.GameServer.users["player1"].customEquipment);
		Assert.Equal(1, StandIns.GameServer.users["player1"].autoActivateCCPass);
		Assert.True(PlayerLogic.CurrentPlayer.hasChangedToAdvancedEquipment);
		RunUntil(HomeListens);
	}

	[Fact]
	public void OlderSettingsSendOnlyWhatChangedAndTheMenuActsOnTheResult()
	{
		OptionsPanel panel = OlderOptions();
		Click(panel.putterPalToggle);
		Click(panel.passUseButton);
		Assert.Equal(OptionsLogic.AutoActivateOption.UseOnly, OptionsLogic.PassOption);

		int sent = StandIns.GameServer.received.Count;
		Click(panel.continueButton);
		RunUntilSaved();
		// Here Putter Pal changed once and is sent. Pass use goes with SetPlayerPreferences and is
		// stored as 1.
		Assert.Equal(new[] { "SetCountPutterPalPutts", "SetPlayerPreferences" }, Operations(sent));
		Assert.Equal(1, StandIns.GameServer.users["player1"].autoActivateCCPass);
		RunUntil(HomeListens);
	}

	[Fact]
	public void MenusAndBothSettingsShowNoStringIdTheCodeNames()
	{
		// The source root comes from this file's compile-time path: one folder up, then into
		// Assembly-CSharp.
		string Root([CallerFilePath] string path = "") => Path.Combine(Path.GetDirectoryName(path), "..");
		var table = StringTableConfig.GetStringDictionary("en");
		// Ids are the first argument of StringTable.GetString or GetExpandedString calls, plus any
		// quoted dotted identifier such as button.close. Ids whose English text equals the id
		// itself are left out, since their text cannot be told apart from the id.
		var ids = Directory.EnumerateFiles(Path.Combine(Root(), "Assembly-CSharp"), "*.cs", SearchOption.AllDirectories)
			.SelectMany(file => Regex.Matches(File.ReadAllText(file), @"(?:StringTable\.GetString|GetExpandedString)\s*\(\s*""([^""]+)""\s*[),]|""([A-Za-z]\w*(?:\.\w+)+)"""))
			.Select(match => match.Groups[1].Value + match.Groups[2].Value).Where(id => !table.TryGetValue(id, out string text) || text != id).ToHashSet();
		// A label counts as showing an id when its text is one of these ids or matches the
		// Account.<x>.FAQ.<y> pattern.
		Func<string[]> idsShown = () => UnityEngine.Object.FindObjectsOfType<UILabel>().Select(label => label.text)
			.Where(text => ids.Contains(text) || Regex.IsMatch(text, @"^Account\.\w+\.FAQ\.\w+$")).ToArray();
		Assert.Empty(idsShown());

		UICamera.Notify(Find<TopHomeMenuPanel>().playButton, "OnClick", null);
		RunUntil(() => Find<TopMenuPlayPanel>() != null && Find<TopMenuPlayPanel>().entries.Count > 0);
		Assert.Empty(idsShown());
		ApplicationEventManager.OnBackKey();
		RunUntil(() => HomeListens() && Find<TopMenuPlayCommand>() == null);

		TopOptionsPanel panel = NewOptions();
		foreach (DynamicButton tab in new[] { panel.homeButton, panel.graphicButton, panel.audioButton, panel.deviceButton, panel.accountButton, panel.faqButton })
		{
			Click(tab.button);
			Assert.Empty(idsShown());
		}
		// With the account bound, two FAQ entries have both a question and an answer. After
		// unbinding and reopening the tab there are three.
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<FAQEntry>().Count(entry => entry.question.text != "" && entry.answer.text != ""));
		PlayerPrefs.SetInt("PlayerAccountBound", 0);
		// The FAQ tab is left and opened again so the changed bound flag takes effect.
		Click(panel.homeButton.button);
		Click(panel.faqButton.button);
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<FAQEntry>().Count(entry => entry.question.text != "" && entry.answer.text != ""));
		Assert.Empty(idsShown());
		PlayerPrefs.SetInt("PlayerAccountBound", 1);
		ApplicationEventManager.OnBackKey();
		RunUntil(HomeListens);
		OlderOptions();
		Assert.Empty(idsShown());
	}

	[Fact]
	public void EquipmentSavedAloneAndTheOtherSettingsComeBackWithTheLevelAfterLoggingOutAndIn()
	{
		OptionsPanel panel = OlderOptions();
		Click(panel.customEquipmentToggle);
		int sent = StandIns.GameServer.received.Count;
		Click(panel.continueButton);
		RunUntilSaved();
		// A custom-equipment change on its own sends only SetPlayerPreferences.
		Assert.Equal(new[] { "SetPlayerPreferences" }, Operations(sent));
		Assert.Equal(1, StandIns.GameServer.users["player1"].customEquipment);
		RunUntil(HomeListens);

		// Both pal preferences are set to 0 before the screen opens, so the toggle clicks turn
		// them on.
		PlayerPrefs.SetInt("SHOTPAL", 0);
		PlayerPrefs.SetInt("PUTTERPAL", 0);
		panel = OlderOptions();
		Click(panel.shotPalToggle);
		Click(panel.putterPalToggle);
		Click(panel.passUseButton);
		Click(panel.continueButton);
		RunUntilSaved();
		RunUntil(HomeListens);
		Click(OlderOptions().Button_LogOut);
		Click(Find<LogoutConfirmPanel>().confirmButton);
		RunUntil(() => Find<TopMainMenuCommand>() == null && Find<FrontEndCommand>() != null);
		Assert.False(PlayerProgression.GetCompleted("tip.MigratedPlayerProgression_V1"));

		// The level is changed on the server between sessions, to show that the next login reads
		// it along with the saved pals, equipment and pass use.
		StandIns.GameServer.users["player1"].level = 7;
		FrontEndCommand.SetLogin("player1", "golf123");
		RunUntil(HomeListens);
		Player player = PlayerLogic.CurrentPlayer;
		Assert.Equal((true, true, true, 7), (player.CountShotPalShots, player.CountPutterPalPutts, player.customEquipment, player.Level));
		Assert.Equal(OptionsLogic.AutoActivateOption.UseOnly, OptionsLogic.PassOption);
	}

	[Fact]
	public void TutorialHandsTheMenuOverAndAnUnchangedCloseByTheHeadersBackSendsNothing()
	{
		TopMainMenuCommand menu = Find<TopMainMenuCommand>();
		Click(OlderOptions().Button_Tutorial);
		// The tutorial ends the main menu command, and the home screen comes back with no request
		// still running.
		RunUntil(() => menu == null && HomeListens() && Find<ExecuteRequestCommand>() == null);

		int sent = StandIns.GameServer.received.Count;
		OlderOptions();
		UIButton back = Find<HeaderPanelSubMenus>().backButton;
		Assert.True(back.gameObject.activeInHierarchy);
		Click(back);
		RunUntil(HomeListens);
		Assert.Null(Find<OptionsPanel>());
		// Leaving by the header's back button with nothing changed sends no operation and shows no
		// saved panel.
		Assert.Empty(Operations(sent));
		Assert.Null(Find<EquipmentSavedPanel>());
	}

	[Fact]
	public void LogOutAsksFirstAndTheResultTakesThePlayerBackToTheFrontEnd()
	{
		TopOptionsPanel panel = NewOptions();
		Click(panel.accountButton.button);
		TopAccountEntry account = panel.GetComponentInChildren<TopAccountEntry>();
		Click(account.logOutButton);
		Click(Find<LogoutConfirmPanel>().cancelButton);
		EngineLoop.Frames(1);
		// Cancel closes the confirm panel, and the session stays.
		Assert.Null(Find<LogoutConfirmPanel>());

		// Unticked, the notifications are removed before the log-out.
		Click(account.logOutButton);
		Find<LogoutConfirmPanel>().checkBox.value = false;
		Click(Find<LogoutConfirmPanel>().confirmButton);
		RunUntil(() => Find<TopMainMenuCommand>() == null);
		// After this log-out, the server holds no device tokens for the player.
		Assert.Empty(StandIns.GameServer.users["player1"].deviceTokens);
		Assert.False(SessionLogic.isSessionStarted);
		FrontEndCommand.SetLogin("player2", "birdie");
		RunUntil(HomeListens);
		// A different player can log in afterwards and becomes the current player.
		Assert.Equal("player2", PlayerLogic.CurrentPlayer.Username);
	}

	[Fact]
	public void OlderSettingsLogOutKeepingNotificationsEndsWithLogoutAndNoExceptionAndTheNextLogInReachesHome()
	{
		var exceptions = new List<string>();
		// Only exceptions are collected. The log event is global, so the handler is removed in
		// finally to keep it out of later tests.
		Application.LogCallback capture = (condition, stackTrace, type) => { if (type == LogType.Exception) exceptions.Add(condition); };
		Application.logMessageReceived += capture;
		try
		{
			Click(OlderOptions().Button_LogOut);
			Find<LogoutConfirmPanel>().checkBox.value = true;
			Click(Find<LogoutConfirmPanel>().confirmButton);
			RunUntil(() => Find<TopMainMenuCommand>() == null && Find<FrontEndCommand>() != null);
			Assert.False(SessionLogic.isSessionStarted);
			// Thirty idle frames run before the next login, so exceptions from work the log-out
			// started late are captured too.
			EngineLoop.Frames(30);
			FrontEndCommand.SetLogin("player1", "golf123");
			RunUntil(HomeListens);
		}
		finally
		{
			Application.logMessageReceived -= capture;
		}
		Assert.Empty(exceptions);
	}

	[Fact]
	public void UnboundPlayersSaveButtonRunsTheLogInAndTheSaveAccountLinkItsPrompt()
	{
		PlayerPrefs.SetInt("PlayerAccountBound", 0);
		OptionsPanel panel = OlderOptions();
		Assert.True(panel.saveAccountButton.gameObject.activeSelf);
		Click(panel.saveAccountButton);
		// The save-account button starts a LoginCommand at once and hides the settings panel.
		Assert.NotNull(Find<LoginCommand>());
		Assert.False(panel.gameObject.activeSelf);
		// The log-in screen is not in this tree: the log-in ends cancelled and the settings show again.
		RunUntil(() => panel.gameObject.activeSelf);
		EngineLoop.Frames(2);
		Assert.Null(Find<LoginCommand>());
		// Back on the settings screen, the header is in Sub mode again.
		Assert.Equal(HeaderPanel.Mode.Sub, HeaderCommand.instance.activeHandle.mode);
		Click(panel.continueButton);
		RunUntil(HomeListens);

		// A SaveAccountDeepLink pushed to the header opens the prompt and suspends home until the
		// prompt has ended.
		HeaderCommand.instance.onButtonPushed(new SaveAccountDeepLink());
		Assert.NotNull(Find<SaveAccountPromptCommand>());
		Assert.True(Find<TopHomeMenuCommand>().isSuspended);
		RunUntil(HomeListens);
		Assert.Null(Find<SaveAccountPromptCommand>());
	}

	[Fact]
	public void AvatarRockersChangeEachPartAndCloseSavesTheAvatar()
	{
		OptionsPanel panel = OlderOptions();
		// The controller is kept, to check that closing replaces it.
		AvatarMenuController before = AvatarManager.avatarController;
		foreach (AvatarSelectorEntry entry in new[] { panel.faceEntry, panel.hairEntry, panel.hairColorEntry, panel.skinEntry, panel.handEntry })
		{
			// One forward step each on face, hair, hair colour, skin and hand.
			Click(entry.rockerForward);
		}
		Assert.Equal(new[] { "Face 2", "Hair 2", "Black", "Skin 2", "Left-handed" },
			new[] { panel.faceEntry, panel.hairEntry, panel.hairColorEntry, panel.skinEntry, panel.handEntry }.Select(e => e.selection.text));
		Click(panel.genderEntry.rockerBack);
		Assert.Equal("Female", panel.genderEntry.selection.text);
		// Stepping gender back gives Female, and the face image switches to the female sprite.
		Assert.Equal("face_02_female", panel.faceEntry.selectionImage.spriteName);

		bool? genderChange = null;
		Action<bool> onGender = male => genderChange = male;
		OptionsLogic.OnAvatarGenderChange += onGender;
		Click(panel.continueButton);
		RunUntil(HomeListens);
		OptionsLogic.OnAvatarGenderChange -= onGender;
		// The handler's argument is named male, and the save passes false.
		Assert.False(genderChange);
		Assert.Equal("TORRIFEN_AVATAR_FEMALE", PlayerLogic.CurrentPlayer.MobileAvatarAssetId);
		Assert.NotSame(before, AvatarManager.avatarController);
		Assert.Equal(new[] { "Avatar.Face.2", "Avatar.Hair.2", "Avatar.HairColor.Black", "Avatar.Skin.2", "Avatar.Hand.Left" },
			new[] { AvatarLogic.CurrentFacialOption, AvatarLogic.CurrentHairOption, AvatarLogic.CurrentHairColorOption, AvatarLogic.CurrentSkinOption, AvatarLogic.CurrentHandOption }.Select(o => o.name));
		// The saved asset id and option names match the steps, and handedness is stored as left.
		Assert.True(OptionsLogic.GetAvatartHandednessLeft());
	}

	[Fact]
	public void ButtonsThatAreNoAvatarPickerLeaveTheAvatarWhileTheFacePickerStepsIt()
	{
		OptionsPanel panel = OlderOptions();
		Click(panel.passUseButton);
		Click(panel.evriTixToggle);
		Click(panel.Button_Feedback);
		// The pass-use, EvriTix and feedback clicks leave the face at Face 1; only the face rocker
		// moves it.
		Assert.Equal("Face 1", panel.faceEntry.selection.text);
		Click(panel.faceEntry.rockerForward);
		Assert.Equal("Face 2", panel.faceEntry.selection.text);
	}

	[Fact]
	public void HelpFeedbackAndTermsButtonsOpenTheirPages()
	{
		// The feedback URL carries the user as Base64 of the name, "#" and the device id. Its ref
		// names the button: Profile-SendFeedback or Contact on the older screen, empty for the FAQ
		// help.
		string feedback = "https://community.localhost/feedback?platform=Android&version=1.0.0&ref={0}&user=" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("player1#" + LoginLogic.GetDeviceID()));
		OptionsPanel older = OlderOptions();
		Click(older.Button_Feedback);
		Click(older.Button_TermsAndPrivacy);
		// The terms button opens two pages, terms then privacy, so four URLs open in this order.
		Assert.Equal(new[] { string.Format(feedback, "Profile-SendFeedback"), string.Format(feedback, "Contact"), kTerms, kPrivacy }, Application.openedURLs);
		Click(older.continueButton);
		RunUntil(HomeListens);

		// Cleared so the second list holds only the tabbed screen's pages.
		Application.openedURLs.Clear();
		TopOptionsPanel panel = NewOptions();
		Click(panel.faqButton.button);
		TopFAQEntry faq = panel.GetComponentInChildren<TopFAQEntry>();
		Assert.Equal(new[] { "How do I play on another device?", "What happens to my progress when I log out?" }, faq.GetComponentsInChildren<FAQEntry>().Select(e => e.question.text));
		Click(faq.helpButton);
		Click(panel.accountButton.button);
		Click(panel.GetComponentInChildren<TopAccountEntry>().termsAndPrivacyButton);
		Assert.Equal(new[] { string.Format(feedback, ""), kTerms, kPrivacy }, Application.openedURLs);
	}

	[Fact]
	public void AudioRowsStoreAndApplyMusicAndVolumes()
	{
		TopOptionsPanel panel = NewOptions();
		Click(panel.audioButton.button);
		AudioOption audio = panel.GetComponentInChildren<AudioOption>();
		// The music volume slider starts at 0.7.
		Assert.Equal(0.7f, audio.musicVolumeOption.slider.value);

		Click(audio.musicOption);
		Assert.Equal(0, PlayerPrefs.GetInt("MUSICENABLED"));
		audio.musicVolumeOption.slider.value = 0f;
		audio.soundFXVolumeOption.slider.value = 0.4f;
		audio.commentaryVolumeOption.slider.value = 0.2f;
		// Each slider stores its value at once: sound effects under Sound and commentary under
		// COMVOLUME.
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("Sound"));
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("COMVOLUME"));
		EngineLoop.Frames(90);
		Assert.False(MusicCommand.Instance.IsPlaying);
		// With music off, moving its slider to 0 leaves the player's volume at 0.7 through ninety
		// frames.
		Assert.Equal(0.7f, MusicCommand.Instance.volume);

		// Music turned on at no volume comes back at the default volume.
		Click(audio.musicOption);
		Assert.True(MusicCommand.Instance.IsPlaying);
		Assert.Equal(0.7f, audio.musicVolumeOption.slider.value);
		audio.musicVolumeOption.slider.value = 0.5f;
		// With music on, the slider writes both VOLUME and the player's volume.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("VOLUME"));
		Assert.Equal(0.5f, MusicCommand.Instance.volume);
	}
}
