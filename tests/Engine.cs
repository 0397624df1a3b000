using System;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on an empty engine.</summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		EngineLoop.Reset();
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
}
