using System;

/// <summary>
/// Steps through an enum's values in declaration order, wrapping at either end.
/// </summary>
public static class EnumHelper
{
	public static T PrevValue<T>(T value)
	{
		Array values = Enum.GetValues(typeof(T));
		int index = ToIndex(value);
		return (T)values.GetValue((index - 1 + values.Length) % values.Length);
	}

	public static T NextValue<T>(T value)
	{
		Array values = Enum.GetValues(typeof(T));
		int index = ToIndex(value);
		return (T)values.GetValue((index + 1) % values.Length);
	}

	/// <summary>
	/// The value's position among the enum's values; -1 for a value the enum does not declare.
	/// </summary>
	public static int ToIndex<T>(T value)
	{
		return Array.IndexOf(Enum.GetValues(typeof(T)), value);
	}

	public static T FromIndex<T>(int index)
	{
		return (T)Enum.GetValues(typeof(T)).GetValue(index);
	}
}
