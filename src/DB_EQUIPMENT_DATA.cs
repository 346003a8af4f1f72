using System;

/// <summary>
/// One owned equipment item, always 70 bytes: 4 + 4 + 1 + 1 + 4 + 1 + 1, then three default and
/// three expand options of 9 bytes. A state of 0 or less in an answer means the item is gone.
/// </summary>
public struct DB_EQUIPMENT_DATA
{
	public int m_UID;
	public int m_TID;
	public byte m_State;
	public byte m_Level;
	public int m_EXP;
	public byte m_Grade;
	public byte m_Rare;
	/// <summary>
	/// Three entries each on the wire; a default struct gets them on Write and Read.
	/// </summary>
	public DB_EQUIPMENT_OPTION_DATA[] m_DefaultOption;
	public DB_EQUIPMENT_OPTION_DATA[] m_ExpandOption;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_UID, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_TID, iOffset);
		iOffset += 4;
		Write[iOffset] = this.m_State;
		iOffset += 1;
		Write[iOffset] = this.m_Level;
		iOffset += 1;
		MUtil.Write(Write, this.m_EXP, iOffset);
		iOffset += 4;
		Write[iOffset] = this.m_Grade;
		iOffset += 1;
		Write[iOffset] = this.m_Rare;
		iOffset += 1;

		if (this.m_DefaultOption == null)
			this.m_DefaultOption = new DB_EQUIPMENT_OPTION_DATA[3];
		if (this.m_ExpandOption == null)
			this.m_ExpandOption = new DB_EQUIPMENT_OPTION_DATA[3];
		for (int i = 0; i < 3; i++)
			iOffset = this.m_DefaultOption[i].Write(Write, iOffset);
		for (int i = 0; i < 3; i++)
			iOffset = this.m_ExpandOption[i].Write(Write, iOffset);

		return iOffset;
	}

	public void Set(DB_EQUIPMENT_DATA pIn)
	{
		this.m_UID = pIn.m_UID;
		this.m_TID = pIn.m_TID;
		this.m_State = pIn.m_State;
		this.m_Level = pIn.m_Level;
		this.m_EXP = pIn.m_EXP;
		this.m_Grade = pIn.m_Grade;
		this.m_Rare = pIn.m_Rare;

		if (this.m_DefaultOption == null)
			this.m_DefaultOption = new DB_EQUIPMENT_OPTION_DATA[3];
		if (this.m_ExpandOption == null)
			this.m_ExpandOption = new DB_EQUIPMENT_OPTION_DATA[3];
		// pIn's option arrays must hold three entries each.
		for (int i = 0; i < 3; i++)
		{
			this.m_DefaultOption[i].Set(pIn.m_DefaultOption[i]);
			this.m_ExpandOption[i].Set(pIn.m_ExpandOption[i]);
		}
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_UID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_TID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_State = Read[iOffset];
		iOffset += 1;
		this.m_Level = Read[iOffset];
		iOffset += 1;
		this.m_EXP = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_Grade = Read[iOffset];
		iOffset += 1;
		this.m_Rare = Read[iOffset];
		iOffset += 1;

		if (this.m_DefaultOption == null)
			this.m_DefaultOption = new DB_EQUIPMENT_OPTION_DATA[3];
		if (this.m_ExpandOption == null)
			this.m_ExpandOption = new DB_EQUIPMENT_OPTION_DATA[3];
		for (int i = 0; i < 3; i++)
			iOffset = this.m_DefaultOption[i].Read(Read, iOffset);
		for (int i = 0; i < 3; i++)
			iOffset = this.m_ExpandOption[i].Read(Read, iOffset);

		return iOffset;
	}

	public int Size()
	{
		return 16 + 6 * 9;
	}
}
