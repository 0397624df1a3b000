using System;

/// <summary>
/// Prompts an unbound player to save the account. OnSaveAccountDisplay tells when the prompt opens
/// (true) and closes (false). It ends at once without showing.
/// </summary>
public class SaveAccountPromptCommand : TypedBaseCommand<SaveAccountPromptCommand>
{
	public enum DialogVariation
	{
		Default
	}

	public static event Action<bool> OnSaveAccountDisplay;

	public DialogVariation variation;

	public static SaveAccountPromptCommand Create(BaseCommand parent, DialogVariation variation)
	{
		SaveAccountPromptCommand command = Create(parent);
		command.variation = variation;
		return command;
	}
}
