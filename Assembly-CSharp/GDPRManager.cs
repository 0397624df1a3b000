using System;

/// <summary>
/// The player's privacy-consent state and the listeners told when it changes. The state stays
/// UNINITIALIZED until a consent check sets it.
/// </summary>
public static class GDPRManager
{
	public enum State
	{
		UNINITIALIZED,
		UNKNOWN,
		CONSENT_REQUIRED,
		NO_CONSENT_REQUIRED,
		CONSENT_DENIED,
		CONSENT_GRANTED
	}

	private static State state = State.UNINITIALIZED;
	private static event Action<State> onStateChanged;

	/// <summary>
	/// The listener hears later changes; read GetState for the current one.
	/// </summary>
	public static void Register(Action<State> listener)
	{
		onStateChanged += listener;
	}

	public static State GetState()
	{
		return state;
	}
}
