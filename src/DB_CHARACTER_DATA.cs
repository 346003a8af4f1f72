using System;

/// <summary>
/// One owned character, always 366 bytes: TID 4, state 1, level 1, EXP 4, grade 1, rare 1, the
/// 60 play-slot bytes (indexed by EPlaySlotType, with conquest HP and SP at 35 and 48), 8 skill
/// levels, 6 requirements, then four 70-byte equipment records. A state of 0 or less in an
/// answer means the character is gone.
/// </summary>
public struct DB_CHARACTER_DATA
{
	public int m_TID;
	public byte m_State;
	public byte m_Level;
	public int m_EXP;
	public byte m_Grade;
	public byte m_Rare;
	/// <summary>
	/// The arrays always go out at their full widths; a default struct gets them on Write and
	/// Read.
	/// </summary>
	public byte[] m_PlaySlot;
	public byte[] m_SkillLevel;
	public byte[] m_Requirement;
	public DB_EQUIPMENT_DATA[] m_Equipment;

	public int Write(byte[] Write, int iOffset)
	{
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

		AllocArrays();
		Array.Copy(this.m_PlaySlot, 0, Write, iOffset, 60);
		iOffset += 60;
		Array.Copy(this.m_SkillLevel, 0, Write, iOffset, 8);
		iOffset += 8;
		Array.Copy(this.m_Requirement, 0, Write, iOffset, 6);
		iOffset += 6;
		for (int i = 0; i < 4; i++)
			iOffset = this.m_Equipment[i].Write(Write, iOffset);

		return iOffset;
	}

	public void Set(DB_CHARACTER_DATA pIn)
	{
		this.m_TID = pIn.m_TID;
		this.m_State = pIn.m_State;
		this.m_Level = pIn.m_Level;
		this.m_EXP = pIn.m_EXP;
		this.m_Grade = pIn.m_Grade;
		this.m_Rare = pIn.m_Rare;

		// The bytes are copied into this record's own arrays; pIn's must be at full width.
		AllocArrays();
		Array.Copy(pIn.m_PlaySlot, this.m_PlaySlot, 60);
		Array.Copy(pIn.m_SkillLevel, this.m_SkillLevel, 8);
		Array.Copy(pIn.m_Requirement, this.m_Requirement, 6);
		for (int i = 0; i < 4; i++)
			this.m_Equipment[i].Set(pIn.m_Equipment[i]);
	}

	public int Read(byte[] Read, int iOffset)
	{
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

		AllocArrays();
		Array.Copy(Read, iOffset, this.m_PlaySlot, 0, 60);
		iOffset += 60;
		Array.Copy(Read, iOffset, this.m_SkillLevel, 0, 8);
		iOffset += 8;
		Array.Copy(Read, iOffset, this.m_Requirement, 0, 6);
		iOffset += 6;
		for (int i = 0; i < 4; i++)
			iOffset = this.m_Equipment[i].Read(Read, iOffset);

		return iOffset;
	}

	public int Size()
	{
		return 12 + 60 + 8 + 6 + 4 * 70;
	}

	private void AllocArrays()
	{
		if (this.m_PlaySlot == null)
			this.m_PlaySlot = new byte[60];
		if (this.m_SkillLevel == null)
			this.m_SkillLevel = new byte[8];
		if (this.m_Requirement == null)
			this.m_Requirement = new byte[6];
		if (this.m_Equipment == null)
			this.m_Equipment = new DB_EQUIPMENT_DATA[4];
	}
}
