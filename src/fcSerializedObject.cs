/*
 * Subclasses override Serialize and Deserialize and call the protected overloads field by field,
 * so the byte layout is simply the order of those calls and must match exactly on both sides.
 * Scalars go through BitConverter and are byte-reversed on big-endian hosts. Arrays carry no
 * length prefix, so the reader must allocate each array at its wire length before calling
 * Deserialize. A null array writes nothing and reads nothing.
 */
using System;

/// <summary>
/// Base of every packet and wire record. Values are little-endian; char is one UTF-16 code unit
/// (2 bytes); arrays are fixed-length, so exactly Length elements go each way. A short read leaves
/// zeros.
/// </summary>
public class fcSerializedObject
{
	/// <summary>
	/// A subclass that does not override these empty defaults writes and reads zero bytes.
	/// </summary>
	public virtual void Serialize(ref fcByteStream stream) {}
	public virtual void Deserialize(ref fcByteStream stream) {}

	private static void _Write(fcByteStream stream, byte[] bytes)
	{
		// BitConverter works in host byte order; reversing on big-endian hosts makes the wire
		// order little-endian either way, and GetBytes returns a new array each call, so reversing
		// in place touches nothing shared.
		if (!BitConverter.IsLittleEndian)
		{
			Array.Reverse(bytes);
		}
		stream.Write(bytes, bytes.Length);
	}

	private static byte[] _Read(fcByteStream stream, int size)
	{
		// Starts as a new zeroed buffer of exactly size bytes on every read.
		byte[] bytes = new byte[size];
		// A negative return from Read clears the whole buffer, so a failed read gives 0, false or
		// 0.0 instead of any bytes Read may have written.
		if (stream.Read(bytes, size) < 0)
		{
			Array.Clear(bytes, 0, size);
		}
		// Reversed after reading so that BitConverter, which decodes in host order, sees the bytes
		// the way it produced them.
		if (!BitConverter.IsLittleEndian)
		{
			Array.Reverse(bytes);
		}
		return bytes;
	}

	/// <summary>
	/// A single byte has no byte order, so it goes straight to the stream without _Write.
	/// </summary>
	protected void Serialize(ref fcByteStream stream, byte value)		{ stream.Write(new byte[] { value }, 1); }
	/// <summary>
	/// true is written as 1 and false as 0; on reading, any nonzero byte counts as true.
	/// </summary>
	protected void Serialize(ref fcByteStream stream, bool value)		{ Serialize(ref stream, (byte)(value ? 1 : 0)); }
	protected void Serialize(ref fcByteStream stream, short value)		{ _Write(stream, BitConverter.GetBytes(value)); }
	protected void Serialize(ref fcByteStream stream, ushort value)		{ _Write(stream, BitConverter.GetBytes(value)); }
	/// <summary>
	/// Written as its 16-bit code unit, so 'A' goes out as 0x41 0x00.
	/// </summary>
	protected void Serialize(ref fcByteStream stream, char value)		{ _Write(stream, BitConverter.GetBytes((ushort)value)); }
	protected void Serialize(ref fcByteStream stream, int value)		{ _Write(stream, BitConverter.GetBytes(value)); }
	protected void Serialize(ref fcByteStream stream, uint value)		{ _Write(stream, BitConverter.GetBytes(value)); }
	protected void Serialize(ref fcByteStream stream, long value)		{ _Write(stream, BitConverter.GetBytes(value)); }
	protected void Serialize(ref fcByteStream stream, ulong value)		{ _Write(stream, BitConverter.GetBytes(value)); }
	protected void Serialize(ref fcByteStream stream, float value)		{ _Write(stream, BitConverter.GetBytes(value)); }
	protected void Serialize(ref fcByteStream stream, double value)		{ _Write(stream, BitConverter.GetBytes(value)); }

	/// <summary>
	/// Raw bytes are written as given, with no reversal and no length prefix.
	/// </summary>
	protected void Serialize(ref fcByteStream stream, byte[] value)
	{
		if (value != null)
		{
			stream.Write(value, value.Length);
		}
	}

	protected void Serialize(ref fcByteStream stream, char[] value)		{ if (value != null) foreach (char v in value) Serialize(ref stream, v); }
	protected void Serialize(ref fcByteStream stream, bool[] value)		{ if (value != null) foreach (bool v in value) Serialize(ref stream, v); }
	protected void Serialize(ref fcByteStream stream, short[] value)	{ if (value != null) foreach (short v in value) Serialize(ref stream, v); }
	protected void Serialize(ref fcByteStream stream, ushort[] value)	{ if (value != null) foreach (ushort v in value) Serialize(ref stream, v); }
	protected void Serialize(ref fcByteStream stream, int[] value)		{ if (value != null) foreach (int v in value) Serialize(ref stream, v); }
	protected void Serialize(ref fcByteStream stream, uint[] value)		{ if (value != null) foreach (uint v in value) Serialize(ref stream, v); }
	protected void Serialize(ref fcByteStream stream, long[] value)		{ if (value != null) foreach (long v in value) Serialize(ref stream, v); }
	protected void Serialize(ref fcByteStream stream, ulong[] value)	{ if (value != null) foreach (ulong v in value) Serialize(ref stream, v); }
	protected void Serialize(ref fcByteStream stream, float[] value)	{ if (value != null) foreach (float v in value) Serialize(ref stream, v); }
	/// <summary>
	/// Rows are written back to back with no row lengths, so a row of 3 ints and a row of 2 ints
	/// give 20 bytes that the reader can split only if it already knows both lengths.
	/// </summary>
	protected void Serialize(ref fcByteStream stream, int[][] value)	{ if (value != null) foreach (int[] v in value) Serialize(ref stream, v); }
	protected void Serialize(ref fcByteStream stream, long[][] value)	{ if (value != null) foreach (long[] v in value) Serialize(ref stream, v); }
	protected void Serialize(ref fcByteStream stream, ulong[][] value)	{ if (value != null) foreach (ulong[] v in value) Serialize(ref stream, v); }

	/// <summary>
	/// Indexing [0] always has an element because _Read returns exactly the requested size.
	/// </summary>
	protected void Deserialize(ref fcByteStream stream, ref byte value)		{ value = _Read(stream, 1)[0]; }
	protected void Deserialize(ref fcByteStream stream, ref bool value)		{ value = _Read(stream, 1)[0] != 0; }
	protected void Deserialize(ref fcByteStream stream, ref short value)	{ value = BitConverter.ToInt16(_Read(stream, 2), 0); }
	protected void Deserialize(ref fcByteStream stream, ref ushort value)	{ value = BitConverter.ToUInt16(_Read(stream, 2), 0); }
	/// <summary>
	/// The two bytes are decoded as an unsigned 16-bit value and cast to char, so surrogate halves
	/// pass through unchanged.
	/// </summary>
	protected void Deserialize(ref fcByteStream stream, ref char value)		{ value = (char)BitConverter.ToUInt16(_Read(stream, 2), 0); }
	protected void Deserialize(ref fcByteStream stream, ref int value)		{ value = BitConverter.ToInt32(_Read(stream, 4), 0); }
	protected void Deserialize(ref fcByteStream stream, ref uint value)		{ value = BitConverter.ToUInt32(_Read(stream, 4), 0); }
	protected void Deserialize(ref fcByteStream stream, ref long value)		{ value = BitConverter.ToInt64(_Read(stream, 8), 0); }
	protected void Deserialize(ref fcByteStream stream, ref ulong value)	{ value = BitConverter.ToUInt64(_Read(stream, 8), 0); }
	protected void Deserialize(ref fcByteStream stream, ref float value)	{ value = BitConverter.ToSingle(_Read(stream, 4), 0); }
	protected void Deserialize(ref fcByteStream stream, ref double value)	{ value = BitConverter.ToDouble(_Read(stream, 8), 0); }

	/// <summary>
	/// Fills the caller's existing array with exactly value.Length bytes; the reference itself is
	/// never replaced.
	/// </summary>
	protected void Deserialize(ref fcByteStream stream, ref byte[] value)
	{
		if (value != null)
		{
			byte[] bytes = _Read(stream, value.Length);
			// Copies from the temporary buffer, so a failed read overwrites value with zeros, the
			// same as the scalar overloads.
			Array.Copy(bytes, value, value.Length);
		}
	}

	/// <summary>
	/// Each element goes through the scalar overload, so a char array reads 2 × Length bytes, the
	/// same per-element size its writer used.
	/// </summary>
	protected void Deserialize(ref fcByteStream stream, ref char[] value)	{ if (value != null) for (int i = 0; i < value.Length; i++) Deserialize(ref stream, ref value[i]); }
	protected void Deserialize(ref fcByteStream stream, ref bool[] value)	{ if (value != null) for (int i = 0; i < value.Length; i++) Deserialize(ref stream, ref value[i]); }
	protected void Deserialize(ref fcByteStream stream, ref short[] value)	{ if (value != null) for (int i = 0; i < value.Length; i++) Deserialize(ref stream, ref value[i]); }
	protected void Deserialize(ref fcByteStream stream, ref ushort[] value)	{ if (value != null) for (int i = 0; i < value.Length; i++) Deserialize(ref stream, ref value[i]); }
	protected void Deserialize(ref fcByteStream stream, ref int[] value)	{ if (value != null) for (int i = 0; i < value.Length; i++) Deserialize(ref stream, ref value[i]); }
	protected void Deserialize(ref fcByteStream stream, ref uint[] value)	{ if (value != null) for (int i = 0; i < value.Length; i++) Deserialize(ref stream, ref value[i]); }
	protected void Deserialize(ref fcByteStream stream, ref long[] value)	{ if (value != null) for (int i = 0; i < value.Length; i++) Deserialize(ref stream, ref value[i]); }
	protected void Deserialize(ref fcByteStream stream, ref ulong[] value)	{ if (value != null) for (int i = 0; i < value.Length; i++) Deserialize(ref stream, ref value[i]); }
	protected void Deserialize(ref fcByteStream stream, ref float[] value)	{ if (value != null) for (int i = 0; i < value.Length; i++) Deserialize(ref stream, ref value[i]); }
	/// <summary>
	/// Each row must already be allocated at its wire length; a null row is skipped and consumes no
	/// bytes, so rows that were null on the writer must also be null here.
	/// </summary>
	protected void Deserialize(ref fcByteStream stream, ref int[][] value)	{ if (value != null) for (int i = 0; i < value.Length; i++) Deserialize(ref stream, ref value[i]); }
	protected void Deserialize(ref fcByteStream stream, ref long[][] value)	{ if (value != null) for (int i = 0; i < value.Length; i++) Deserialize(ref stream, ref value[i]); }
	protected void Deserialize(ref fcByteStream stream, ref ulong[][] value)	{ if (value != null) for (int i = 0; i < value.Length; i++) Deserialize(ref stream, ref value[i]); }
}
