/// <summary>
/// How a purchase of credits ended, with the message to show.
/// </summary>
public class PurchaseResult
{
	public enum State
	{
		Success,
		Failed,
		Canceled
	}

	public State state;

	public string message;
}
