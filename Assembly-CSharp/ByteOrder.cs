using System;

/// <summary>
/// Reverses the byte order of numbers, to read big-endian data on a little-endian machine.
/// </summary>
public static class ByteOrder
{
	public static short Swap(short value)
	{
		return (short)Swap((ushort)value);
	}

	public static ushort Swap(ushort value)
	{
		return (ushort)((value >> 8) | (value << 8));
	}

	public static int Swap(int value)
	{
		return (int)Swap((uint)value);
	}

	public static uint Swap(uint value)
	{
		return (value >> 24) | ((value >> 8) & 0xff00u) | ((value << 8) & 0xff0000u) | (value << 24);
	}

	public static long Swap(long value)
	{
		return (long)Swap((ulong)value);
	}

	public static ulong Swap(ulong value)
	{
		return ((ulong)Swap((uint)value) << 32) | Swap((uint)(value >> 32));
	}

	public static float Int32BitsToSingle(int value)
	{
		return BitConverter.Int32BitsToSingle(value);
	}
}
