using System;
using System.Collections;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on an empty engine, with the game-server stand-in's players as new.</summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		EngineLoop.Reset();
		StandIns.GameServer.users.Clear();
		Prime31.GoogleIAB.Reset();
		Application.openedURLs.Clear();
		PlayerPrefs.DeleteAll();
		SessionLogic.HandleLogout();
	}

	/// <summary>
	/// Starts the game as the first scene would: the game-server stand-in, _Globals with the boot
	/// class, and one frame.
	/// </summary>
	protected static void Boot()
	{
		StandIns.GameServer.Start();
		new GameObject("_Globals").AddComponent<TORRIFENBoot>();
		EngineLoop.Frame();
	}

	/// <summary>Runs frames until the condition holds, giving replies from the server time to come in.</summary>
	protected static void RunUntil(Func<bool> condition, float timeoutSeconds = 10f)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(timeoutSeconds);
		while (!condition())
		{
			Assert.True(DateTime.UtcNow < end, "timed out");
			EngineLoop.Frame();
			Thread.Sleep(1);
		}
	}

	/// <summary>Runs a command to its end.</summary>
	protected static void RunToEnd(BaseCommand command)
	{
		command.Run();
		RunUntil(() => command.isComplete);
	}

	/// <summary>Runs the routine, then the given step.</summary>
	protected static IEnumerator Then(IEnumerator routine, Action after)
	{
		yield return routine;
		after();
	}

	/// <summary>A prefab made and shown, as the scene would hold it.</summary>
	protected static T Prefab<T>(string path) where T : Component
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path, typeof(GameObject)));
		go.SetActive(true);
		return go.GetComponent<T>();
	}

	/// <summary>A component on the blank placeholder the engine gives for a prefab that is not built, made active.</summary>
	protected static T Placeholder<T>() where T : Component
	{
		return Prefab<T>("Prefabs/" + typeof(T).Name);
	}

	/// <summary>The first object of the type, or null.</summary>
	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
	}

	/// <summary>Sends the request as the commands do and waits for the reply.</summary>
	protected static T Send<T>(T request) where T : Request
	{
		RunToEnd(ExecuteRequestCommand.Create(null, request, null));
		return request;
	}

	/// <summary>The game-server operations received since the given count.</summary>
	protected static string[] Operations(int since = 0)
	{
		return StandIns.GameServer.received.Skip(since).Where(r => r.Contains("op=")).Select(r => r.Split("op=")[1].Split('&')[0]).ToArray();
	}

	/// <summary>Logs the player in through the front end and waits for the home menu.</summary>
	protected static TopHomeMenuCommand LogInToHome(string name = "player1", string password = "golf123")
	{
		FrontEndCommand.SetLogin(name, password);
		RunUntil(() => Find<TopHomeMenuCommand>() != null && Find<TopHomeMenuCommand>().loaded);
		return Find<TopHomeMenuCommand>();
	}

	/// <summary>Logs the player in by user name.</summary>
	protected static void LogIn(string name = "player1", string password = "golf123")
	{
		RunToEnd(UserNameLoginCommand.Create(null, name, password));
	}
}
