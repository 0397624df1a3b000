using System;

/// <summary>
/// State of the swing meter as the shot is taken: whether it is active. Changes are announced to
/// the listeners of OnUpdate.
/// </summary>
public class SwingMeterParameters
{
	[Flags]
	public enum EventFlags
	{
		Inactive = 1,
		Active = 2
	}

	public delegate void UpdateHandler(SwingMeterParameters swingMeterParameters, EventFlags eventFlags);

	public event UpdateHandler OnUpdate;

	public void NotifyChanges(EventFlags eventFlags)
	{
		if (OnUpdate != null)
			OnUpdate(this, eventFlags);
	}
}
