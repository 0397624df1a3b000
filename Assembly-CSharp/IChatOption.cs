/// <summary>
/// Exposes the chat-enabled flag of OptionsLogic as a boolean option.
/// </summary>
public class IChatOption : IBooleanOption
{
	public override bool GetValue()
	{
		return OptionsLogic.ChatEnabled;
	}

	public override void SetValue(bool value)
	{
		OptionsLogic.ChatEnabled = value;
	}
}
