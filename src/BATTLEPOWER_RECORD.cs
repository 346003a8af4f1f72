/*
 * Serializes a 4-byte battle power followed by an embedded character record. The embedded record's
 * Write and Read return values are ignored; the offset moves by its Size() instead, so that Size
 * must equal the bytes those methods touch.
 */
using System;

public struct BATTLEPOWER_RECORD
{
	public int m_BattlePower;

	public DB_CHARACTER_DATA m_characterData;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_BattlePower, iOffset);
		iOffset += 4;
		this.m_characterData.Write(Write, iOffset);
		iOffset += this.m_characterData.Size();
		return iOffset;
	}

	public void Set(BATTLEPOWER_RECORD pIn)
	{
		this.m_BattlePower = pIn.m_BattlePower;
		this.m_characterData.Set(pIn.m_characterData);
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_BattlePower = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_characterData.Read(Read, iOffset);
		iOffset += this.m_characterData.Size();
		return iOffset;
	}

	public int Size()
	{
		int num = 0;
		num += 4;
		return num + this.m_characterData.Size();
	}
}
