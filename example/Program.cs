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
		Console.WriteLine("commands: click NAME [N] | type NAME [N] TEXT | login NAME PASSWORD | back | place evritix|skytrak | wait [SECONDS] | show | quit");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			switch (words[0])
			{
				case "click":
					GameObject target = Pick(words, out _);
					if (target != null)
						UICamera.Notify(target, "OnClick", null);
					break;
				case "type":
					GameObject field = Pick(words, out string text);
					UIInput input = field != null ? field.GetComponent<UIInput>() : null;
					if (input != null && text != null)
						input.value = text;
					else if (field != null)
						Console.WriteLine("no input named " + words[1]);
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
					float seconds = 1f;
					if (words.Length > 1 && !float.TryParse(words[1], out seconds))
						Console.WriteLine("not a number: " + words[1]);
					else
						RunFor(seconds);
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
					Console.WriteLine("  " + label.name + Number(label.gameObject) + ": " + label.text);
			foreach (UIButton button in panel.GetComponentsInChildren<UIButton>())
				Console.WriteLine("  button " + button.name + Number(button.gameObject) + (button.isEnabled ? "" : " (disabled)"));
			foreach (UIEventListener listener in panel.GetComponentsInChildren<UIEventListener>())
				if (listener.GetComponents<UIButton>().Length == 0)
					Console.WriteLine("  button " + listener.name + Number(listener.gameObject));
		}
		Player player = PlayerLogic.CurrentPlayer;
		Console.WriteLine(player != null && SessionLogic.isSessionStarted ? "logged in as " + player.Username : "not logged in");
	}

	/// <summary>
	/// The object that "click NAME [N]" or "type NAME [N] TEXT" names: the Nth active object of that
	/// name, as show numbers them, or the first; text is what follows. Prints a line where there is none.
	/// </summary>
	private static GameObject Pick(string[] words, out string text)
	{
		string[] rest = words.Length > 2 ? words[2].Split(' ', 2) : new string[0];
		int number = 1;
		bool numbered = rest.Length > (words[0] == "type" ? 1 : 0) && int.TryParse(rest[0], out number);
		number = numbered ? number : 1;
		text = numbered ? (rest.Length > 1 ? rest[1] : null) : (words.Length > 2 ? words[2] : null);
		GameObject[] named = Named(words.Length > 1 ? words[1] : "");
		if (words[0] == "click" && rest.Length > 0 && !numbered)
			Console.WriteLine("not a number: " + rest[0]);
		else if (number < 1 || number > named.Length)
			Console.WriteLine("no active object named " + (words.Length > 1 ? words[1] : "") + (numbered ? " " + number : ""));
		else
			return named[number - 1];
		return null;
	}

	/// <summary>The active objects of the name, in the order show lists them: each scene root as it was made, then its children in turn.</summary>
	private static GameObject[] Named(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).SelectMany(t => t.GetComponentsInChildren<Transform>()).Where(t => t.name == name).Select(t => t.gameObject).ToArray();
	}

	/// <summary>The object's number among the active objects of its name, where the name is repeated.</summary>
	private static string Number(GameObject go)
	{
		GameObject[] named = Named(go.name);
		return named.Length > 1 ? " " + (Array.IndexOf(named, go) + 1) : "";
	}
}
