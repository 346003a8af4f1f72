using System;

/// <summary>
/// One held material, 8 bytes: item table ID and count (0 or less means none left).
/// </summary>
public struct DB_MATERIAL_DATA
{
	public int m_TID;
	public int m_Count;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_TID, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_Count, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public void Set(DB_MATERIAL_DATA pIn)
	{
		this.m_TID = pIn.m_TID;
		this.m_Count = pIn.m_Count;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_TID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_Count = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public int Size()
	{
		return 8;
	}
}
