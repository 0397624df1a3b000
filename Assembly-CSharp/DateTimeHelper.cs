/*
 * Converts DateTime values to and from millisecond counts since the Unix epoch, always working in
 * UTC.
 */
using System;

/// <summary>
/// Dates sent as milliseconds since 1970-01-01 UTC.
/// </summary>
public static class DateTimeHelper
{
	private static readonly DateTime kUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static long EncodeUnixMillisecondsUtc(DateTime dateTime)
	{
		// Local times become UTC first; the cast drops any fractional millisecond.
		return (long)(dateTime.ToUniversalTime() - kUnixEpoch).TotalMilliseconds;
	}

	public static DateTime DecodeUnixMillisecondsUtc(long milliseconds)
	{
		return kUnixEpoch.AddMilliseconds(milliseconds);
	}
}
