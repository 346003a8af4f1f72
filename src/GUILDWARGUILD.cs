/*
 * Serializes a guild-war standing into a constant 120-byte record: four shorts, a 100-byte name
 * slot, four more shorts and a 4-byte point total. Write and Read handle fields in the same order
 * with no padding. Both return the offset past the record, so records can be packed back to back
 * and read back by chaining that offset.
 */
using System;

public struct GUILDWARGUILD
{
	public short m_GuildRank;

	public short m_League;

	public short m_RewardSymbolIndex;

	public short m_GuildMark;

	public string m_GuildName;

	public short m_WinCount;

	public short m_LoseCount;

	public short m_TotalWinCount;

	public short m_TotalLoseCount;

	public int m_WarPoint;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_GuildRank, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_League, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_RewardSymbolIndex, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_GuildMark, iOffset);
		iOffset += 2;
		// The guild name slot is 100 bytes wide, not the 64 used for nicknames elsewhere. It spans
		// offsets 8–107, and the offset moves by 100 regardless of the name's length.
		MUtil.WriteString(Write, this.m_GuildName, iOffset, 100);
		iOffset += 100;
		MUtil.Write(Write, this.m_WinCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_LoseCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_TotalWinCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_TotalLoseCount, iOffset);
		iOffset += 2;
		// The war point sits at offset 116, in the record's last four bytes.
		MUtil.Write(Write, this.m_WarPoint, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public void Set(GUILDWARGUILD pIn)
	{
		this.m_GuildRank = pIn.m_GuildRank;
		this.m_League = pIn.m_League;
		this.m_RewardSymbolIndex = pIn.m_RewardSymbolIndex;
		this.m_GuildMark = pIn.m_GuildMark;
		this.m_GuildName = pIn.m_GuildName;
		this.m_WinCount = pIn.m_WinCount;
		this.m_LoseCount = pIn.m_LoseCount;
		this.m_TotalWinCount = pIn.m_TotalWinCount;
		this.m_TotalLoseCount = pIn.m_TotalLoseCount;
		this.m_WarPoint = pIn.m_WarPoint;
	}

	/// <summary>
	/// Read decodes multi-byte fields with BitConverter, which uses the running machine's byte
	/// order.
	/// </summary>
	public int Read(byte[] Read, int iOffset)
	{
		this.m_GuildRank = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_League = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_RewardSymbolIndex = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_GuildMark = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_GuildName = MUtil.ReadString(Read, iOffset, 100);
		iOffset += 100;
		this.m_WinCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_LoseCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_TotalWinCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_TotalLoseCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_WarPoint = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}

	/// <summary>
	/// 2 × 4 + 100 + 2 × 4 + 4 = 120 bytes.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num += 2;
		num += 2;
		num += 2;
		num += 2;
		num += 100;
		num += 2;
		num += 2;
		num += 2;
		num += 2;
		return num + 4;
	}
}
