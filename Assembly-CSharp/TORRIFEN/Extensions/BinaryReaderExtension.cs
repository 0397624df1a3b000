/*
 * BinaryReader extensions for big-endian data. Each method reads a value of the same width in
 * BinaryReader's little-endian order and hands the raw value to ByteOrder.Swap for reordering.
 * Floating-point values are read as integer bits, swapped, and only then reinterpreted.
 */
using System;
using System.IO;

namespace TORRIFEN.Extensions
{
	public static class BinaryReaderExtension
	{
		public static Int16 ReadBeInt16(this BinaryReader reader)
		{
			return ByteOrder.Swap(reader.ReadInt16());
		}

		public static Int32 ReadBeInt32(this BinaryReader reader)
		{
			return ByteOrder.Swap(reader.ReadInt32());
		}

		public static Int64 ReadBeInt64(this BinaryReader reader)
		{
			return ByteOrder.Swap(reader.ReadInt64());
		}

		public static UInt16 ReadBeUInt16(this BinaryReader reader)
		{
			return ByteOrder.Swap(reader.ReadUInt16());
		}

		public static UInt32 ReadBeUInt32(this BinaryReader reader)
		{
			return ByteOrder.Swap(reader.ReadUInt32());
		}

		public static UInt64 ReadBeUInt64(this BinaryReader reader)
		{
			return ByteOrder.Swap(reader.ReadUInt64());
		}

		public static Single ReadBeSingle(this BinaryReader reader)
		{
			// The swap is done on Int32 bits before converting to float, so the value is
			// reinterpreted only after its bytes are reordered.
			return ByteOrder.Int32BitsToSingle(ByteOrder.Swap(reader.ReadInt32()));
		}

		public static Double ReadBeDouble(this BinaryReader reader)
		{
			return BitConverter.Int64BitsToDouble(ByteOrder.Swap(reader.ReadInt64()));
		}
	}
}
