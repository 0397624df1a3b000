/*
 * Static helpers that build Comparison delegates for sorting, by negating one or chaining several,
 * and turn an int into an enum value.
 */
using System;

public class PanelSortHelper
{
	public static Comparison<T> InvertComparison<T>(Comparison<T> c)
	{
		return (T x, T y) => -c(x, y);
	}

	public static Comparison<T> CompareMultiple<T>(params Comparison<T>[] comparisons)
	{
		return (T x, T y) =>
		{
			foreach (var comparison in comparisons)
			{
				int result = comparison(x, y);
				// The first non-zero result decides; if every comparison returns 0, or none are
				// given, the result is 0.
				if (result != 0)
				{
					return result;
				}
			}
			return 0;
		};
	}

	public static T GetSortType<T>(int sortType)
	{
		if (!Enum.IsDefined(typeof(T), sortType))
		{
			DebugUtils.LogError("Cannot find corresponding enum value for sortId : " + sortType);
			return default(T);
		}
		return (T)Enum.ToObject(typeof(T), sortType);
	}
}
