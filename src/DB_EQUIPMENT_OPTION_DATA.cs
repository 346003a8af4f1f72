using System;

/// <summary>
/// One equipment option, 9 bytes: stat type (EQUIP_ADD_STAT, 0 = none), base value and the value
/// added per equipment level.
/// </summary>
public struct DB_EQUIPMENT_OPTION_DATA
{
	public byte m_Type;
	public int m_Base;
	public int m_Expand;

	public int Write(byte[] Write, int iOffset)
	{
		Write[iOffset] = m_Type;
		iOffset += 1;
		MUtil.Write(Write, this.m_Base, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_Expand, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public void Set(DB_EQUIPMENT_OPTION_DATA pIn)
	{
		this.m_Type = pIn.m_Type;
		this.m_Base = pIn.m_Base;
		this.m_Expand = pIn.m_Expand;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_Type = Read[iOffset];
		iOffset += 1;
		this.m_Base = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_Expand = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public int Size()
	{
		return 9;
	}
}
