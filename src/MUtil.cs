using System;
using System.Buffers.Binary;
using System.Text;

/// <summary>
/// Byte helpers of the packet classes. Numbers are put little-endian at an offset, the order the
/// BitConverter reads on the other side expect; strings fill a fixed-width field as UTF-8, padded
/// with zero bytes. The caller advances its offset by the field's width.
/// </summary>
public static class MUtil
{
	public static void Write(byte[] Buffer, short sValue, int iOffset)
	{
		BinaryPrimitives.WriteInt16LittleEndian(Buffer.AsSpan(iOffset), sValue);
	}

	public static void Write(byte[] Buffer, int iValue, int iOffset)
	{
		BinaryPrimitives.WriteInt32LittleEndian(Buffer.AsSpan(iOffset), iValue);
	}

	public static void Write(byte[] Buffer, long lValue, int iOffset)
	{
		BinaryPrimitives.WriteInt64LittleEndian(Buffer.AsSpan(iOffset), lValue);
	}

	public static void Write(byte[] Buffer, float fValue, int iOffset)
	{
		BinaryPrimitives.WriteSingleLittleEndian(Buffer.AsSpan(iOffset), fValue);
	}

	/// <summary>
	/// Writes strValue into the iLength bytes at iOffset: its UTF-8 bytes, cut at iLength, then
	/// zeros. A null string leaves the field all zeros.
	/// </summary>
	public static void WriteString(byte[] Buffer, string strValue, int iOffset, int iLength)
	{
		Array.Clear(Buffer, iOffset, iLength);
		if (strValue == null)
			return;

		byte[] pBytes = Encoding.UTF8.GetBytes(strValue);
		Array.Copy(pBytes, 0, Buffer, iOffset, Math.Min(pBytes.Length, iLength));
	}

	/// <summary>
	/// Reads the iLength-byte string field at iOffset up to its first zero byte. An empty field
	/// reads as null, which is how the lists of named entries mark their unused rows.
	/// </summary>
	public static string ReadString(byte[] Buffer, int iOffset, int iLength)
	{
		int iEnd = Array.IndexOf(Buffer, (byte)0, iOffset, iLength);
		int iCount = (iEnd < 0 ? iLength : iEnd - iOffset);
		if (iCount == 0)
			return null;

		return Encoding.UTF8.GetString(Buffer, iOffset, iCount);
	}
}
