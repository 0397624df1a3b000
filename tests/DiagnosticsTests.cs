/*
 * Tests the diagnostic helpers against the engine loop: a capped log panel that can open on
 * errors, low-memory warnings that free cached images and then show a panel, per-name instance
 * counts, panels hidden by console commands, a tracing XML reader, and console switches for log
 * types. Tests that need log output hook Capture into Application.logMessageReceived and unhook it
 * in a finally block, so no later test still feeds the list. EngineTest's constructor resets the
 * engine state before each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class DiagnosticsTests : EngineTest
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test starts with an empty list.
	/// </summary>
	private readonly List<string> logged = new List<string>();

	/// <summary>
	/// Matches the Application.logMessageReceived signature and keeps only the message text.
	/// </summary>
	private void Capture(string text, string stackTrace, LogType type)
	{
		logged.Add(text);
	}

	[Fact]
	public void LogPanelKeepsTheLatestLinesOpensOnAnErrorAndTogglesOnSpace()
	{
		GameObject go = new GameObject("LogPanel");
		LogPanelGui gui = go.AddComponent<LogPanelGui>();
		// The GUI starts disabled so the test can see an error turn it on.
		gui.enabled = false;
		LogPanel panel = go.AddComponent<LogPanel>();
		// With a cap of 2, logging one, two and three drops "one", which leaves two and three.
		panel.maxMessageCount = 2;
		panel.shouldOpenOnError = true;
		EngineLoop.Frame();
		panel.UpdateLogCapture(true);
		Debug.Log("one");
		Debug.Log("two");
		Debug.LogWarning("three");
		Assert.Equal(new[] { "two", "three" }, panel.messages.Select(m => m.message));
		Assert.False(gui.enabled);
		// An error with shouldOpenOnError set enables the GUI. It is also kept, pushing out "two",
		// so the list becomes three and bad shot.
		Debug.LogError("bad shot");
		Assert.True(gui.enabled);

		// Space is held for one frame only and then cleared in the finally block, so later frames
		// do not see a held key.
		Input.keyDown = KeyCode.Space;
		try
		{
			EngineLoop.Frame();
		}
		finally
		{
			Input.keyDown = KeyCode.None;
		}
		Assert.False(gui.enabled);
		// With capture off, a later error neither joins the list nor reopens the panel.
		panel.UpdateLogCapture(false);
		Debug.LogError("not kept");
		Assert.Equal(new[] { "three", "bad shot" }, panel.messages.Select(m => m.message));
		Assert.False(gui.enabled);
	}

	[Fact]
	public void ASecondLowMemoryWarningWithinTheCheckTimeFreesImagesAndShowsThePanel()
	{
		Boot();
		string image = new Uri(Path.Combine(AppContext.BaseDirectory, "Resources", "VersionNumber.txt")).AbsoluteUri;
		Texture2D cached = null;
		ImageLoader.instance.Load(this, image, (url, texture) => cached = texture);
		RunUntil(() => cached != null);
		GameObject globals = GameObject.Find("_Globals");
		globals.AddComponent<LowMemoryWarning>();

		// The first warning shows no panel but clears the image cache, so the next Load returns
		// nothing at once and later gives a new texture object.
		globals.SendMessage("ReceivedLowMemoryWarning", "", SendMessageOptions.RequireReceiver);
		EngineLoop.Frame();
		Assert.Null(GameObject.Find("LowMemoryWarningPanel"));
		Texture2D reloaded = null;
		ImageLoader.instance.Load(this, image, (url, texture) => reloaded = texture);
		Assert.Null(reloaded);
		RunUntil(() => reloaded != null);
		Assert.NotSame(cached, reloaded);

		// A second warning within the configured check time shows the panel.
		globals.SendMessage("ReceivedLowMemoryWarning", "", SendMessageOptions.RequireReceiver);
		EngineLoop.Frame();
		LowMemoryWarningPanel panel = GameObject.Find("LowMemoryWarningPanel").GetComponent<LowMemoryWarningPanel>();
		Assert.StartsWith("Your device is running low on memory.", panel.messageLabel.text);
		UICamera.Notify(panel.Button_Close.gameObject, "OnClick", null);
		// Two frames pass before the closed panel is gone.
		EngineLoop.Frames(2);
		Assert.Null(GameObject.Find("LowMemoryWarningPanel"));
	}

	[Fact]
	public void TrackGCCountsLiveInstancesByName()
	{
		// The third object is counted under the name of its type, as the "Version: 1" check shows.
		TrackGC[] tracked = { new TrackGC("ShotTrace"), new TrackGC("ShotTrace"), new TrackGC(new Version()) };
		Application.logMessageReceived += Capture;
		try
		{
			TrackGC.DumpInstanceCounts();
		}
		finally
		{
			Application.logMessageReceived -= Capture;
		}
		// Keeps all three instances reachable until after the dump, so collection cannot lower the
		// counts.
		GC.KeepAlive(tracked);
		string dump = Assert.Single(logged);
		Assert.Contains("ShotTrace: 2,", dump);
		Assert.Contains("Version: 1,", dump);
	}

	[Fact]
	public void PanelHiderFollowsTheUiHideAndShowCommands()
	{
		ProgressPanel panel = PanelFactory.Instance().CreateProgressPanel();
		// A UIPanel is added so that hiding the progress panel shows up in its alpha.
		UIPanel uiPanel = panel.gameObject.AddComponent<UIPanel>();
		PanelHider panelHider = new GameObject("ProgressHider").AddComponent<PanelHider>();
		panelHider.key = "progress";
		panelHider.panel = panel;
		UILabel label = new GameObject("DebugLabel").AddComponent<UILabel>();
		PanelHider labelHider = label.gameObject.AddComponent<PanelHider>();
		labelHider.key = "label";
		labelHider.target = label;
		try
		{
			EngineLoop.Frames(2);
			CommandHook.Dispatch("ui hide progress");
			EngineLoop.Frames(2);
			// Hiding "progress" sets only that panel's alpha to 0 and leaves the label enabled.
			Assert.Equal((0f, true), (uiPanel.alpha, label.enabled));
			// The uppercase "UI" is still obeyed. "hide all" then hides the label by disabling it
			// while its GameObject stays active.
			CommandHook.Dispatch("UI show progress");
			CommandHook.Dispatch("ui hide all");
			EngineLoop.Frames(2);
			Assert.Equal((0f, false), (uiPanel.alpha, label.enabled));
			Assert.True(label.gameObject.activeSelf);
		}
		finally
		{
			// Shows everything again even if an assertion failed, so hidden UI does not carry
			// over.
			CommandHook.Dispatch("ui show all");
		}
		EngineLoop.Frames(2);
		Assert.Equal((1f, true), (uiPanel.alpha, label.enabled));
	}

	[Fact]
	public void DebugXmlReaderTracesAParseAndItsSubtreesOnce()
	{
		Application.logMessageReceived += Capture;
		try
		{
			XmlReader reader = new DebugXmlReader(XmlReader.Create(new StringReader("<lowMemoryConfig><asset id=\"default\"><config checkTime=\"30\" maxShowCount=\"3\" /></asset></lowMemoryConfig>")));
			LowMemoryConfig config = (LowMemoryConfig)XmlHelper.GetXmlSerializer(typeof(LowMemoryConfig)).Deserialize(reader);
			Assert.Equal((30f, 3), (config.assets.Single().config.checkTime, config.assets.Single().config.maxShowCount));
			Assert.Contains("Read() -> True", logged);
			Assert.Contains("MoveToNextAttribute() -> True", logged);

			reader = new DebugXmlReader(XmlReader.Create(new StringReader("<a><b c=\"1\" /></a>")));
			reader.Read();
			// Clearing after the first Read leaves only the subtree's calls, each of which is
			// expected to appear once.
			logged.Clear();
			XmlReader subtree = reader.ReadSubtree();
			subtree.Read();
			subtree.Read();
			Assert.Equal("1", subtree.GetAttribute("c"));
		}
		finally
		{
			Application.logMessageReceived -= Capture;
		}
		Assert.Equal(new[] { "ReadSubtree", "Read() -> True", "Read() -> True", "GetAttribute(c) -> 1" }, logged);
	}

	[Fact]
	public void LogConsoleCommandsTurnTheLogTypesOffAndOn()
	{
		Boot();
		Application.logMessageReceived += Capture;
		try
		{
			DebugUtils.Log("neutron 1", DebugUtils.LogType.NEUTRON_REQUESTS);
			DebugUtils.Log("ads 1", DebugUtils.LogType.ADS);
			// "OFF" in capitals still disables typed logs. The untyped warning-level call is still
			// logged.
			CommandHook.Dispatch("log OFF");
			DebugUtils.Log("neutron 2", DebugUtils.LogType.NEUTRON_REQUESTS);
			DebugUtils.Log(DebugUtils.LogLevel.Warning, "always");
			CommandHook.Dispatch("log all");
			DebugUtils.Log("ads 2", DebugUtils.LogType.ADS);
			CommandHook.Dispatch("log none");
			DebugUtils.Log("neutron 3", DebugUtils.LogType.NEUTRON_REQUESTS);
			CommandHook.Dispatch("log on");
			DebugUtils.Log("neutron 4", DebugUtils.LogType.NEUTRON_REQUESTS);
			DebugUtils.Log("ads 3", DebugUtils.LogType.ADS);
		}
		finally
		{
			Application.logMessageReceived -= Capture;
			// Switches logging back on so the off state does not carry over.
			CommandHook.Dispatch("log on");
		}
		Assert.Equal(new[] { "neutron 1", "always", "ads 2", "neutron 4" }, logged);
	}
}
