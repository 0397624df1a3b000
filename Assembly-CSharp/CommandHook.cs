using System;

/// <summary>
/// Console commands: a typed line is split into words and handed to every listener, which acts
/// on the words it knows (for example "log off" or "push local now").
/// </summary>
public static class CommandHook
{
	public static event Action<string[]> OnCommand;

	public static void Dispatch(string command)
	{
		string[] tokens = command.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (OnCommand != null)
			OnCommand(tokens);
	}
}
