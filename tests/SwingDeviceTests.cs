using System;
using System.Linq;
using com.evritix.golfinunityplugin;
using com.unity3d.player;
using TORRIFEN;
using TORRIFEN.DAO.Evritix;
using TORRIFEN.Scripts.Commands;
using TORRIFEN.Scripts.Requests.Neutron;
using UnityEngine;
using Xunit;

public class SwingDeviceTests : EngineTest
{
	private const string WritePermission = "android.permission.WRITE_EXTERNAL_STORAGE";

	/// <summary>
	/// xUnit builds a new instance for every test, so this constructor runs before each one and
	/// resets the static state an earlier test may have left behind.
	/// </summary>
	public SwingDeviceTests()
	{
		UnityPlayer.currentActivity = new UnityPlayerActivity();
		// With no sensor placed, the Evritix plugin finds nothing, so a test that needs a sensor
		// must place one before it boots.
		PluginMain.PlaceDevice(null);
		MelriTix.SkyTrakSW.placedBox = null;
		// A null check time makes the subscription check due at once for the next test.
		SwingDeviceLogic.lastEvritixSubscriptionCheck = null;
	}

	// Job 1: the settings' Evritix row chooses the start-up device; closing the settings connects it.
	[Fact]
	public void OptingInInSettingsStoresTheDeviceAndConnectsIt()
	{
		PluginMain.PlaceDevice(new PluginMain.Device());
		LogInToTheMainMenu();
		ToggleEvritixInSettings();
		Assert.Equal("Evritix", PlayerPrefs.GetString("SwingDevice"));
		// Both conditions are needed: the device can be ready before the game server has answered
		// with a session, and until then the session id is still Guid.Empty.
		RunUntil(() => SwingDeviceManager.isDeviceReady && ClientSession.instance.swingDeviceSession.Id != Guid.Empty);
		Assert.IsType<EvritixSwingDevice>(SwingDeviceManager.device);
		Assert.Equal(SwingDeviceType.Evritix, ClientSession.instance.swingDeviceSession.SwingDeviceType);
	}

	[Fact]
	public void FooterOptInShowsTheEvritixRowsAtOnceAndAnUnknownUserIsCheckedOnce()
	{
		PlayerPrefs.SetString("evritix.userId", "unknown-user");
		PluginMain.PlaceDevice(new PluginMain.Device());
		LogInToTheMainMenu();
		// C# binds | tighter than && and does not short-circuit it, so every frame tries both
		// clicks: first the footer button that opens the settings, then the Evritix row once it
		// exists. The loop only ends when the stored device has become Evritix.
		RunUntil(() => Click("buttonOptions") | Click("01Evritix_On_Off") && PlayerPrefs.GetString("SwingDevice") == "Evritix");
		// The avatar button is checked before the settings are closed, so it must show as soon as
		// the opt-in is stored.
		Assert.True(Find<OptionsPanel>().evriTixAvatarButton.gameObject.activeSelf);

		// The request count is kept so that Skip(sent) below looks only at requests made after the
		// opt-in.
		int sent = StandIns.GameServer.received.Count;
		// Clicking repeats until ButtonClose is gone, which means the settings have closed.
		RunUntil(() => !Click("ButtonClose"));
		RunUntil(() => Click("closeButton"));
		RunUntil(() => SwingDeviceManager.isDeviceReady && GameObject.Find("EvritixConnectPanel") == null);
		// The extra frames give a second subscription check or an error dialog time to appear, so
		// that the two assertions below can see them.
		EngineLoop.Frames(120);
		Assert.Null(GameObject.Find("ErrorDialogPanel"));
		// Assert.Single fails on zero and on two matches, so the unknown user must be posted to
		// the subscription endpoint exactly once.
		Assert.Single(StandIns.GameServer.received.Skip(sent), r => r == "POST /evritix/production");
	}

	[Fact]
	public void OptingOutInSettingsGoesBackToNoneAndRestarts()
	{
		// A stored preference of Evritix makes the login connect the sensor, so the device is
		// already ready before the toggle.
		PlayerPrefs.SetString("SwingDevice", "Evritix");
		PluginMain.PlaceDevice(new PluginMain.Device());
		LogInToTheMainMenu();
		Assert.True(SwingDeviceManager.isDeviceReady);
		ToggleEvritixInSettings();
		WaitForTheRestart();
		Assert.Equal("None", PlayerPrefs.GetString("SwingDevice"));
		Assert.Equal(SwingDeviceType.None, SwingDeviceManager.swingDeviceMode);
		Assert.Null(SwingDeviceManager.device);
	}

	// Job 2: the session check starts and ends the game server's swing device session.
	[Fact]
	public void SessionCheckStartsAndEndsTheSessionAsTheDeviceModeSays()
	{
		LogInWithAnEvritixSession();
		SwingDeviceSession evritix = ClientSession.instance.swingDeviceSession;
		Assert.Equal(SwingDeviceType.Evritix, evritix.SwingDeviceType);
		Assert.Equal(evritix.Id, StandIns.GameServer.users["player1"].swingDeviceSessionId);
		// The session already matches the selected mode, so the check has nothing left to do.
		Assert.False(CheckSwingDeviceSessionCommand.ShouldRun());

		SwingDeviceManager.SelectDevice(SwingDeviceType.SkyTrak);
		RunToEnd(CheckSwingDeviceSessionCommand.Create(null));
		Assert.Equal(SwingDeviceType.SkyTrak, ClientSession.instance.swingDeviceSession.SwingDeviceType);
		Assert.NotEqual(evritix.Id, ClientSession.instance.swingDeviceSession.Id);
		// The first start comes from the Evritix login. Changing the mode ends that session before
		// a SkyTrak session is started, in that order.
		Assert.Equal(new[] { "StartSwingDeviceSession", "EndSwingDeviceSession", "StartSwingDeviceSession" }, Operations().TakeLast(3));

		SwingDeviceManager.SelectDevice(SwingDeviceType.None);
		RunToEnd(CheckSwingDeviceSessionCommand.Create(null));
		// With no device selected, the old session is ended and no new one is started, so the
		// session id is empty on both the client and the server.
		Assert.Equal(Guid.Empty, ClientSession.instance.swingDeviceSession.Id);
		Assert.Equal(Guid.Empty, StandIns.GameServer.users["player1"].swingDeviceSessionId);
	}

	// Jobs 3 and 4: launched by the Evritix app, the game connects the sensor and checks the subscription,
	// which posts the user id and keeps the status and the time of the check.
	[Fact]
	public void EvritixLaunchConnectsTheSensorAndChecksTheSubscription()
	{
		StandIns.GameServer.evritixSubscriptions["evritix-user-2"] = "2";
		// The user id arrives as an extra on the launch intent, as it does when the Evritix app
		// starts the game.
		UnityPlayer.currentActivity.intent.extras["Evritix_UID"] = "evritix-user-2";
		PluginMain.PlaceDevice(new PluginMain.Device());
		int sent = StandIns.GameServer.received.Count;
		Boot();
		// The mode is set from the intent during boot, before any login.
		Assert.Equal(SwingDeviceType.Evritix, SwingDeviceManager.swingDeviceMode);
		FrontEndCommand.SetLogin("player1", "golf123");
		RunUntil(() => PanelTitle("EvritixConnectPanel") == "Connected");
		RunUntil(() => GameObject.Find("EvritixConnectPanel") == null && SwingDeviceLogic.lastEvritixSubscriptionCheck.HasValue);
		Assert.True(SwingDeviceManager.isDeviceReady);
		Assert.Contains("POST /evritix/production", StandIns.GameServer.received.Skip(sent));
		Assert.Equal(SubscriptionStatus.SubscriptionActive, SwingDeviceLogic.evritixSubscriptionStatus);
		// The stored check time must lie within the last minute, so it is set at the time of the
		// check itself.
		Assert.True(SwingDeviceLogic.lastEvritixSubscriptionCheck.Value > DateTime.UtcNow.AddMinutes(-1));
		Assert.True(SwingDeviceManager.canPlayAllCourses());
	}

	[Fact]
	public void AChargingSensorShowsChargingUntilItIsReady()
	{
		StandIns.GameServer.evritixSubscriptions["evritix-user-2"] = "2";
		UnityPlayer.currentActivity.intent.extras["Evritix_UID"] = "evritix-user-2";
		// No sensor is placed in this test, so the first search shows the panel as "Not found".
		Boot();
		FrontEndCommand.SetLogin("player1", "golf123");
		RunUntil(() => PanelTitle("EvritixConnectPanel") == "Not found");
		EvritixManager sensor = Find<EvritixManager>();
		// The sensor's replies are fed to the manager as raw event strings. The charging reply
		// moves the panel to "Charging", and the wake-up indication completes the connect.
		sensor.EventReceived("<REPLY_CHARGING></REPLY_CHARGING>");
		RunUntil(() => PanelTitle("EvritixConnectPanel") == "Charging");
		sensor.EventReceived("<IND_WAKEUP></IND_WAKEUP>");
		RunUntil(() => GameObject.Find("EvritixConnectPanel") == null);
		Assert.True(SwingDeviceManager.isDeviceReady);
	}

	// Job 5: a swing on the armed sensor goes into the shot parameters, stage by stage on the panel.
	[Fact]
	public void EvritixSwingPutsTheShotIntoTheShotParameters()
	{
		PluginMain.Device sensor = new PluginMain.Device();
		PluginMain.PlaceDevice(sensor);
		Boot();
		SwingDeviceManager.SelectDevice(SwingDeviceType.Evritix);
		ShotParameters shot = StartRound(100f);
		EvritixSwingCommand swing = EvritixSwingCommand.Create(null);
		swing.Run();
		RunUntil(() => swing.SwingMeterPanel != null && swing.SwingMeterPanel.statusLabel.text == "Swing the club");
		// StartRound selects the iron7 club, and the plugin is told to start play with the club
		// code "I7".
		Assert.Contains(PluginMain.Instance.calls, c => c.method == "startPlay" && (string)c.args[0] == "I7");

		PluginMain.Instance.PressButton();
		RunUntil(() => swing.SwingMeterPanel.statusLabel.text == "Turn the button to aim");
		PluginMain.Instance.TurnButton(40f);
		RunUntil(() => shot.AimPos.y != 100f);
		// The expected aim is the original point (0, 100) turned 10 degrees to the left: x =
		// -100·sin 10° = -17.36 and y = 100·cos 10° = 98.48.
		Assert.Equal(-17.36f, shot.AimPos.x, 2);
		Assert.Equal(98.48f, shot.AimPos.y, 2);

		// The test checks that the first two ball values come back as totalSpeedMPH 120 and
		// backSpin 3000.
		sensor.shots.Enqueue(new PluginMain.Shot { shotResultData = new double[] { 0, 0, 0, 0, 0, 0, 90 }, ballResultData = new double[] { 120, 3000, -200, 14, 2 } });
		PluginMain.Instance.Swing();
		RunUntil(() => swing.isComplete);
		Assert.Equal(50f, shot.Power, 3);
		Assert.Equal(120f, shot.skyTrakShotData.totalSpeedMPH);
		Assert.Equal(3000f, shot.skyTrakShotData.backSpin);
		// After the shot the panel returns to its waiting graphic and clears its label, and
		// stopPlay is the last call made to the plugin.
		Assert.True(swing.SwingMeterPanel.waitingGraphic.activeSelf);
		Assert.Equal("", swing.SwingMeterPanel.statusLabel.text);
		Assert.Equal("stopPlay", PluginMain.Instance.calls.Last().method);
	}

	// Job 6: the SkyTrak finds the placed box and connects to it; it never reports ready, so the connect gives up.
	[Fact]
	public void SkyTrakDiscoversAndConnectsThePlacedBox()
	{
		MelriTix.SkyTrakSW.placedBox = new MelriTix.SkyTrakSW.Box { boxName = "ST-1234" };
		Boot();
		SwingDeviceManager.SelectDevice(SwingDeviceType.SkyTrak);
		SkyTrakSwingDevice device = (SkyTrakSwingDevice)SwingDeviceManager.device;
		string found = null;
		bool connected = false;
		device.OnDiscover += names => found = string.Join(",", names);
		device.OnConnect += () => connected = true;
		SwingDeviceConnectCommand connect = SwingDeviceConnectCommand.Create(null);
		// With the restart turned off, the command just ends, and the test can read the reset
		// device state without waiting for a scene load.
		connect.restartApplication = false;
		RunToEnd(connect);
		Assert.Equal("ST-1234", found);
		Assert.True(connected);
		Assert.Equal(SwingDeviceType.None, SwingDeviceManager.swingDeviceMode);
		Assert.Equal("None", PlayerPrefs.GetString("SwingDevice"));
	}

	// Job 7: the debug panel's sliders make the shot it sends through the device.
	[Fact]
	public void DebugPanelSendsTheSliderShotThroughTheDevice()
	{
		Boot();
		SwingDeviceManager.SelectDevice(SwingDeviceType.Evritix);
		ShotParameters shot = StartRound(100f);
		ShotData sent = null;
		// The handler keeps the shot the device raises, so that it can be compared with the one
		// stored in the shot parameters.
		SwingDeviceManager.device.OnSwingEventSuccess += s => sent = s;
		SwingDeviceDebugPanel panel = Prefab<SwingDeviceDebugPanel>("Prefabs/Panels/SwingDeviceDebugPanel");
		// One frame lets the instantiated panel set up before its sliders are moved.
		EngineLoop.Frame();
		panel.speedSlider.value = 0.6f;
		panel.angleSlider.value = 0.2f;
		// The launch fires on press rather than on click. No frame runs before the assertions, so
		// the shot is delivered within this call.
		UICamera.Notify(panel.buttonLaunch.gameObject, "OnPress", true);
		Assert.Equal(120f, sent.totalSpeedMPH, 3);
		Assert.Equal(18f, sent.vertAngle, 3);
		// Assert.Same requires the device's own ShotData instance in the shot parameters, not a
		// copy.
		Assert.Same(sent, shot.skyTrakShotData);
		Assert.Equal(80f, shot.Power, 3);
		Assert.Equal(AccuracyRegion.Center, shot.AccuracyRegion);
	}

	// Job 8: inside a band the player takes the strokes, which the server records and the game holes out.
	[Fact]
	public void AutoPuttTakesTheStrokesAndHandsTheGimmeToTheGame()
	{
		LogInWithAnEvritixSession();
		StartRound(20f);
		SwingDeviceAutoPuttCommand autoPutt = SwingDeviceAutoPuttCommand.Create(null);
		autoPutt.Run();
		RunUntil(() => GameObject.Find("SkyTrakAutoPuttPanel") != null);
		// At 20 units from the pin the panel offers two strokes.
		Assert.Equal("Take 2 strokes", GameObject.Find("SkyTrakAutoPuttPanel").GetComponent<SkyTrakAutoPuttPanel>().strokesLabel.text);
		Click("ButtonStroke");
		RunUntil(() => autoPutt.isComplete);
		Assert.Equal(SwingDeviceAutoPuttCommand.Result.TakeStrokes, autoPutt.result);
		Assert.True(ClientSession.instance.activeGameSession.ActivePlayerHoleSession.IsComplete);
		// The server marks the hole under the key "gameId/1", which the finished-hole test below
		// reuses to make the server refuse.
		Assert.Contains(ClientSession.instance.activeGameSession.gameId + "/1", StandIns.GameServer.users["player1"].autoPuttHoles);
	}

	[Fact]
	public void InSessionRequestRefusedWith3126StartsANewSessionAndIsSentOnceMore()
	{
		LogInWithAnEvritixSession();
		// A fresh random id that the server never issued makes it refuse the auto putt. The
		// command then starts a new session and sends the same request again.
		ClientSession.instance.swingDeviceSession = new SwingDeviceSession(Guid.NewGuid(), SwingDeviceType.Evritix);
		StartRound(5f);
		SwingDeviceAutoPuttCommand autoPutt = SwingDeviceAutoPuttCommand.Create(null);
		autoPutt.Run();
		RunUntil(() => Click("ButtonStroke"));
		RunUntil(() => autoPutt.isComplete);
		Assert.Equal(SwingDeviceAutoPuttCommand.Result.TakeStrokes, autoPutt.result);
		Assert.Equal(new[] { "AutoPutt", "StartSwingDeviceSession", "AutoPutt" }, Operations().TakeLast(3));
		// The client ends up holding the session id the server now knows for player1.
		Assert.Equal(StandIns.GameServer.users["player1"].swingDeviceSessionId, ClientSession.instance.swingDeviceSession.Id);
	}

	[Fact]
	public void FailedSessionStartResetsTheDeviceToNone()
	{
		Boot();
		// No login happens here, so the session start fails. Because Evritix is the start-up
		// device, the failure leads to the error dialog and a restart.
		SwingDeviceLogic.startupSwingDevice = SwingDeviceType.Evritix;
		SwingDeviceManager.SelectDevice(SwingDeviceType.Evritix);
		StartSwingDeviceSessionCommand start = TypedBaseCommand<StartSwingDeviceSessionCommand>.Create(null);
		start.Run();
		RunUntil(() => Click("closeButton"));
		WaitForTheRestart();
		Assert.Equal(SwingDeviceType.None, SwingDeviceManager.swingDeviceMode);
		Assert.Equal("None", PlayerPrefs.GetString("SwingDevice"));
		Assert.Equal(Guid.Empty, ClientSession.instance.swingDeviceSession.Id);
	}

	[Fact]
	public void RefusedPermissionOrCancelledSearchResetsEvritixToNoneWithTheErrorDialog()
	{
		Boot();
		UnityPlayer.currentActivity.refusedPermissions.Add(WritePermission);
		EvritixConnectCommand refused = EvritixConnectCommand.Create(null);
		refused.restartApplication = false;
		RunToEnd(refused);
		// The refused command is destroyed and a frame is run, so its objects cannot affect the
		// second half of the test.
		refused.Destroy();
		EngineLoop.Frame();
		Assert.Equal(SwingDeviceType.None, SwingDeviceManager.swingDeviceMode);
		// When permission is refused, the command checks it, asks for it, and checks it again
		// before giving up.
		Assert.Equal(new[] { "checkSelfPermission", "requestPermissions", "checkSelfPermission" }, UnityPlayer.currentActivity.calls.Select(c => c.method).Where(m => m.Contains("Permission")));

		UnityPlayer.currentActivity.refusedPermissions.Clear();
		EvritixConnectCommand cancelled = EvritixConnectCommand.Create(null);
		cancelled.Run();
		RunUntil(() => PanelTitle("EvritixConnectPanel") == "Not found");
		// Button1 on the "Not found" panel cancels the search.
		Click("Button1");
		RunUntil(() => GameObject.Find("ErrorDialogPanel") != null);
		Assert.Equal("The Evritix sensor could not be connected. The game will restart.", GameObject.Find("ErrorDialogPanel").GetComponent<ErrorDialogPanel>().textLabel.text);
		Click("closeButton");
		WaitForTheRestart();
		Assert.Equal(SwingDeviceType.None, SwingDeviceManager.swingDeviceMode);
		Assert.Equal("None", PlayerPrefs.GetString("SwingDevice"));
	}

	[Fact]
	public void SubscriptionIsCheckedOnlyWhenDueAndAnErrorReplyKeepsTheStatus()
	{
		UnityPlayer.currentActivity.intent.extras["Evritix_UID"] = "unknown-user";
		Boot();
		SwingDeviceLogic.evritixSubscriptionStatus = SubscriptionStatus.SubscriptionExpired;
		EvritixSubscriptionCommand check = EvritixSubscriptionCommand.Create(null);
		check.Run();
		// An unknown user gets an error reply. Closing the dialog ends the check without changing
		// the status or recording a check time.
		RunUntil(() => Click("closeButton"));
		RunUntil(() => check.isComplete);
		Assert.Equal(SubscriptionStatus.SubscriptionExpired, SwingDeviceLogic.evritixSubscriptionStatus);
		Assert.False(SwingDeviceLogic.lastEvritixSubscriptionCheck.HasValue);

		SwingDeviceLogic.evritixSubscriptionStatus = SubscriptionStatus.SubscriptionActive;
		SwingDeviceLogic.lastEvritixSubscriptionCheck = DateTime.UtcNow.AddHours(-23);
		// A check 23 hours old is not due, while a check 25 hours old is. The interval therefore
		// lies between the two.
		Assert.False(EvritixSubscriptionCommand.ShouldRun());
		SwingDeviceLogic.lastEvritixSubscriptionCheck = DateTime.UtcNow.AddHours(-25);
		Assert.True(EvritixSubscriptionCommand.ShouldRun());
		SwingDeviceManager.SelectDevice(SwingDeviceType.None);
		// With no device selected, the check never runs, however old the last one is.
		Assert.False(EvritixSubscriptionCommand.ShouldRun());
	}

	[Fact]
	public void FailedEvritixSwingShowsTheFailureAndDropsThePower()
	{
		PluginMain.Device sensor = new PluginMain.Device();
		// The queued shot has no ball data, so the swing cannot be read.
		sensor.shots.Enqueue(new PluginMain.Shot { shotResultData = new double[] { 0, 0, 0, 0, 0, 0, 90 } });
		PluginMain.PlaceDevice(sensor);
		Boot();
		SwingDeviceManager.SelectDevice(SwingDeviceType.Evritix);
		ShotParameters shot = StartRound(100f);
		EvritixSwingCommand swing = EvritixSwingCommand.Create(null);
		swing.Run();
		RunUntil(() => swing.SwingMeterPanel != null && swing.SwingMeterPanel.statusLabel.text == "The swing could not be read");
		Assert.False(swing.isComplete);
		Assert.Null(shot.skyTrakShotData);
		// After the failure the command stays open and the power falls to zero over the following
		// frames.
		RunUntil(() => shot.Power == 0f);
	}

	[Fact]
	public void SkyTrakWithoutABoxGivesUpAndQueuesItsCommandsInTurn()
	{
		Boot();
		SwingDeviceManager.SelectDevice(SwingDeviceType.SkyTrak);
		SkyTrakSwingDevice device = (SkyTrakSwingDevice)SwingDeviceManager.device;
		int updates = 0;
		device.OnArmedDeviceUpdate += () => updates++;
		device.Arm();
		// Both calls are queued while no box is connected. The five frames yield just one
		// armed-device update, so the commands run one after another and do not merge.
		device.SetSwingMode(SwingMode.Putting, true);
		EngineLoop.Frames(5);
		Assert.Equal(1, updates);

		string failure = null;
		device.OnDiscoverFailed += e => failure = e;
		SwingDeviceConnectCommand connect = SwingDeviceConnectCommand.Create(null);
		connect.restartApplication = false;
		RunToEnd(connect);
		// With no placed box, discovery fails with this reason and the device mode returns to
		// None.
		Assert.Equal("BoxNotFound", failure);
		Assert.Equal(SwingDeviceType.None, SwingDeviceManager.swingDeviceMode);
	}

	[Fact]
	public void AutoPuttOutsideTheBandsOrOnAFinishedHoleEndsInError()
	{
		LogInWithAnEvritixSession();
		// 31 units lies outside every auto-putt band, so the command ends in error before it shows
		// any panel.
		StartRound(31f);
		SwingDeviceAutoPuttCommand far = SwingDeviceAutoPuttCommand.Create(null);
		RunToEnd(far);
		Assert.Equal(SwingDeviceAutoPuttCommand.Result.Error, far.result);
		Assert.Null(GameObject.Find("SkyTrakAutoPuttPanel"));

		StartRound(5f);
		SwingDeviceAutoPuttCommand tryPutt = SwingDeviceAutoPuttCommand.Create(null);
		tryPutt.Run();
		RunUntil(() => Click("ButtonTryPutt"));
		RunUntil(() => tryPutt.isComplete);
		Assert.Equal(SwingDeviceAutoPuttCommand.Result.TryPutt, tryPutt.result);

		// Recording the hole on the server in advance makes the stroke request fail. The error
		// dialog is closed, and the hole stays open on the client.
		StandIns.GameServer.users["player1"].autoPuttHoles.Add(ClientSession.instance.activeGameSession.gameId + "/1");
		SwingDeviceAutoPuttCommand finished = SwingDeviceAutoPuttCommand.Create(null);
		finished.Run();
		RunUntil(() => Click("ButtonStroke"));
		RunUntil(() => Click("closeButton"));
		RunUntil(() => finished.isComplete);
		Assert.Equal(SwingDeviceAutoPuttCommand.Result.Error, finished.result);
		Assert.False(ClientSession.instance.activeGameSession.ActivePlayerHoleSession.IsComplete);
	}

	/// <summary>Waits until the game has restarted: the scene is loaded again.</summary>
	private static void WaitForTheRestart()
	{
		// The restart command's object appears first. The restart is only finished once the scene
		// has loaded again.
		RunUntil(() => GameObject.Find("RestartApplicationCommand") != null);
		RunUntil(() => !TORRIFENSceneManager.IsLevelLoading());
	}

	/// <summary>Boots, logs player1 in and starts an Evritix swing device session with the game server.</summary>
	private static void LogInWithAnEvritixSession()
	{
		Boot();
		LogIn();
		SwingDeviceManager.SelectDevice(SwingDeviceType.Evritix);
		// The session check starts the Evritix session, because the selected mode no longer
		// matches the empty session.
		RunToEnd(CheckSwingDeviceSessionCommand.Create(null));
	}

	private static void LogInToTheMainMenu()
	{
		Boot();
		FrontEndCommand.SetLogin("player1", "golf123");
		// The footer's options button only exists once the main menu is up, which is the point
		// where the settings can be opened.
		RunUntil(() => GameObject.Find("buttonOptions") != null);
	}

	/// <summary>Opens the settings from the footer, clicks the Evritix row once the settings take it, and closes them, which hides the close button.</summary>
	private static void ToggleEvritixInSettings()
	{
		// The loop below stops on any change from this stored value, so the same helper serves
		// both opting in and opting out.
		string before = PlayerPrefs.GetString("SwingDevice");
		// The non-short-circuit | tries both clicks on every frame, just as in the footer test.
		RunUntil(() => Click("buttonOptions") | Click("01Evritix_On_Off") && PlayerPrefs.GetString("SwingDevice") != before);
		RunUntil(() => !Click("ButtonClose"));
	}

	/// <summary>Clicks the active object of that name, if there is one.</summary>
	private static bool Click(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target != null)
			UICamera.Notify(target, "OnClick", null);
		// The result lets RunUntil repeat a click until the object shows up, or repeat it until
		// the object is gone.
		return target != null;
	}

	/// <summary>A stroke-play round on one hole for the logged-in player, the ball that far from the pin.</summary>
	private static ShotParameters StartRound(float distanceToPin)
	{
		EquipmentDefRepository.Init();
		// The club definition gives StartRound's iron7 a label, which the swing tests rely on when
		// the club is sent to the plugin.
		EquipmentDefRepository.instance.Add(new ClubDef { Id = "iron7", clubSelectorDisplay = new ClubDef.ClubSelectorDisplay { buttonLabel = "7I" } });
		GameSession game = new GameSession { gameId = Guid.NewGuid().ToString("N"), gameType = GameType.StrokePlay, swingDeviceType = SwingDeviceManager.swingDeviceMode };
		game.HoleSessions.Add(new HoleSession());
		// The fallback player lets tests that never log in still build a round.
		PlayerGameSession player = new PlayerGameSession { Player = ClientSession.instance.activePlayer ?? new Player() };
		player.HoleSessions.Add(new PlayerHoleSession());
		player.ShotParameters.ClubId = "iron7";
		// The aim starts 100 units straight ahead. The aim test measures its turn from this point,
		// and others wait for y to leave 100.
		player.ShotParameters.AimPos = new Vector3(0f, 100f, 0f);
		player.ShotParameters.distanceToPin = distanceToPin;
		game.AddPlayerGameSession(player);
		game.ActivePlayerGameSession = player;
		game.ActiveHoleData = new HoleData { terrain = new Terrain() };
		ClientSession.instance.activeGameSession = game;
		return player.ShotParameters;
	}

	private static string PanelTitle(string panelName)
	{
		GameObject panel = GameObject.Find(panelName);
		// Returns null while the panel is absent, so a RunUntil that compares titles keeps waiting
		// until the panel shows.
		return panel != null ? panel.GetComponent<EvritixConnectPanel>().titleLabel.text : null;
	}
}
