/*
 * Boolean option base: by default the value reads false, setting does nothing, and changes reach
 * OnChangeValue.
 */
using System;

public class IBooleanOption
{
	private static Action<bool> dps;

	/// <summary>
	/// The empty default lets OnChange invoke it with no subscribers.
	/// </summary>
	public Action<bool> OnChangeValue = delegate
	{
	};

	public virtual bool GetValue()
	{
		return false;
	}

	public virtual void SetValue(bool value)
	{
	}

	public void OnChange(bool changeValue)
	{
		OnChangeValue(changeValue);
	}
}
