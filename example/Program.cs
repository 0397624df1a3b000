// The engine's part for a person at the keyboard: builds the first scene's _Globals object with
// the boot class, starts the game-server stand-in on this machine, runs frames in real time and
// acts on lines read from standard input.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
	private const float kFrameSeconds = 1f / 60f;

	public static int Main(string[] args)
	{
		if (args.Length < 2)
		{
			Console.WriteLine("usage: NAME PASSWORD   (accounts on the stand-in server: player1 golf123, player2 birdie)");
			return 2;
		}
		StandIns.GameServer.Start();
		new GameObject("_Globals").AddComponent<TORRIFENBoot>();
		FrontEndCommand.SetLogin(args[0], args[1]);
		RunFor(2f);
		Console.WriteLine("commands: click NAME | type NAME TEXT | login NAME PASSWORD | back | place evritix|skytrak | wait [SECONDS] | show | quit");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			switch (words[0])
			{
				case "click":
					GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
					if (target == null)
						Console.WriteLine("no active object named " + (words.Length > 1 ? words[1] : ""));
					else
						UICamera.Notify(target, "OnClick", null);
					break;
				case "type":
					GameObject field = words.Length > 2 ? GameObject.Find(words[1]) : null;
					UIInput input = field != null ? field.GetComponent<UIInput>() : null;
					if (input == null)
						Console.WriteLine("no input named " + (words.Length > 1 ? words[1] : ""));
					else
						input.value = words[2];
					break;
				case "login":
					FrontEndCommand.SetLogin(words.Length > 1 ? words[1] : "", words.Length > 2 ? words[2] : "");
					break;
				case "back":
					ApplicationEventManager.OnBackKey();
					break;
				case "place":
					// Puts a swing sensor within the device's reach.
					if (words.Length > 1 && words[1] == "evritix")
						com.evritix.golfinunityplugin.PluginMain.PlaceDevice(new com.evritix.golfinunityplugin.PluginMain.Device());
					else if (words.Length > 1 && words[1] == "skytrak")
						MelriTix.SkyTrakSW.placedBox = new MelriTix.SkyTrakSW.Box();
					else
						Console.WriteLine("place evritix or skytrak");
					break;
				case "wait":
					RunFor(words.Length > 1 ? float.Parse(words[1]) : 1f);
					continue;
				case "show":
					Show();
					continue;
				case "quit":
					return 0;
				default:
					Console.WriteLine("unknown command " + words[0]);
					continue;
			}
			RunFor(1f);
		}
		return 0;
	}

	/// <summary>Runs frames in real time for the given seconds.</summary>
	private static void RunFor(float seconds)
	{
		for (float t = 0f; t < seconds; t += kFrameSeconds)
		{
			EngineLoop.Frame(kFrameSeconds);
			Thread.Sleep((int)(kFrameSeconds * 1000));
		}
	}

	/// <summary>Prints the active panels with their labels and buttons.</summary>
	private static void Show()
	{
		foreach (BasePanel panel in UnityEngine.Object.FindObjectsOfType<BasePanel>())
		{
			Console.WriteLine("[" + panel.name + "]");
			foreach (UILabel label in panel.GetComponentsInChildren<UILabel>())
				if (!string.IsNullOrEmpty(label.text))
					Console.WriteLine("  " + label.name + ": " + label.text);
			foreach (UIButton button in panel.GetComponentsInChildren<UIButton>())
				Console.WriteLine("  button " + button.name + (button.isEnabled ? "" : " (disabled)"));
		}
		Player player = PlayerLogic.CurrentPlayer;
		Console.WriteLine(player != null && SessionLogic.isSessionStarted ? "logged in as " + player.Username : "not logged in");
	}
}
