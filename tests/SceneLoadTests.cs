/*
 * Checks scene loading components by logging each loaded scene as name, load mode and frame count
 * from SceneManager.sceneLoaded, then comparing that log.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneLoadTests : EngineTest
{
	private readonly List<string> loads = new List<string>();

	public SceneLoadTests()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		loads.Add(scene.name + ":" + mode + "@" + Time.frameCount);
	}

	[Fact]
	public void MenuButtonReplacesOrAddsTheLevel()
	{
		GameObject button = new GameObject("Play");
		UIMainMenu menu = button.AddComponent<UIMainMenu>();
		menu.m_LevelName = "Lobby";
		button.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		EngineLoop.Frame();
		// The single-mode load lands on frame 1 and the button is destroyed with the old scene;
		// destroyed Unity objects compare false.
		Assert.Equal(new[] { "Lobby:Single@1" }, loads);
		Assert.False(button);

		GameObject other = new GameObject("Extra");
		menu = other.AddComponent<UIMainMenu>();
		menu.m_LevelName = "Shop";
		menu.m_Additive = true;
		menu.OnClick();
		EngineLoop.Frame();
		Assert.Equal("Shop:Additive@2", loads[1]);
		// An additive load keeps this object and adds Shop as the second scene.
		Assert.True(other);
		Assert.Equal("Shop", SceneManager.GetSceneAt(1).name);
	}

	[Fact]
	public void TimedLoadHappensOnceAfterTheDelay()
	{
		WaitLoadLevel wait = new GameObject("Splash").AddComponent<WaitLoadLevel>();
		wait.m_LevelName = "MainMenu";
		wait.m_Seconds = 0.5f;
		wait.m_Additive = true;
		EngineLoop.Frames(3, 0.25f);
		Assert.Empty(loads);
		EngineLoop.Frames(5, 0.25f);
		// At 0.25 seconds per frame the load is expected once, on frame 4, and not again over the
		// later frames.
		Assert.Equal(new[] { "MainMenu:Additive@4" }, loads);
	}

	[Fact]
	public void FrameRateIsCappedOnAwake()
	{
		// Cleared first so 60 can only come from the component's Awake when it is added.
		Application.targetFrameRate = -1;
		new GameObject("Globals").AddComponent<framerateControl>();
		Assert.Equal(60, Application.targetFrameRate);
	}
}

public class TORRIFENSceneLoadTests : EngineTest
{
	private class Host : MonoBehaviour
	{
	}

	[Fact]
	public void LoadAndWaitEndsAfterTheSceneLoadedAndRepeatsThrow()
	{
		TORRIFENSceneManager.Init();
		Host host = new GameObject("Host").AddComponent<Host>();
		// Kept across the load so the coroutine on it survives the scene change.
		UnityEngine.Object.DontDestroyOnLoad(host.gameObject);
		bool ended = false;
		host.StartCoroutine(Wait(() => ended = true));
		// Starting the coroutine begins the load at once, and a second load while it runs throws.
		Assert.True(TORRIFENSceneManager.IsLevelLoading());
		Assert.Throws<TORRIFENSceneManager.TORRIFENSceneManagerException>(() => TORRIFENSceneManager.LoadScene("MainMenu"));
		EngineLoop.Frame();
		Assert.False(TORRIFENSceneManager.IsLevelLoading());
		Assert.Equal("MainMenu", TORRIFENSceneManager.GetActiveScene().name);
		// The scene is active after one frame, but the wait coroutine only finishes within the
		// next two.
		Assert.False(ended);
		EngineLoop.Frames(2);
		Assert.True(ended);
	}

	private static System.Collections.IEnumerator Wait(System.Action done)
	{
		yield return TORRIFENSceneManager.LoadAndWaitForScene("MainMenu", "test");
		done();
	}
}
