/*
 * Encodes and decodes a fixed-layout message made of twelve scalar fields followed by two
 * fixed-length tables, one of 32 reward entries and one of 31 special-reward entries. Write and
 * Read walk the fields in one shared order after the JPPacket header, moving the offset by each
 * field's width, so Write, Read and Size must be changed together. Set copies every field from
 * another instance and hands array elements to their own Set. All four methods replace a null
 * table with a new one of the fixed length before using it.
 */
using System;

public class JPPacketGetGuildMazeLobbyInfoAck : JPPacket
{
	/// <summary>
	/// Type code of this message; JPPacketGetGuildMazeLobbyInfoReq uses 16240, one less.
	/// </summary>
	public const short g_Type = 16241;
	public int m_MazeLevel;
	public int m_BossTID;
	public long m_MaxHP;
	public long m_CurHP;
	public byte m_ReceiveReward;
	public byte m_GuildChallengeCount;
	public long m_PastTimeLastAttack;
	public byte m_MyChallengeCount;
	public long m_MyTotalDamage;
	public byte m_MyRank;
	public long m_NextEnterTime;
	public long m_ChallengableTime;
	/// <summary>
	/// This table and the next are always serialized as exactly 32 and 31 entries. A shorter array
	/// makes the loops throw IndexOutOfRangeException, and entries past those counts are ignored.
	/// </summary>
	public GUILD_MAZE_REWARD_DATA[] m_RewardList = new GUILD_MAZE_REWARD_DATA[32];
	public GUILD_MAZE_SPECIAL_REWARD_INFO[] m_SpecialRewardInfo = new GUILD_MAZE_SPECIAL_REWARD_INFO[31];

	public JPPacketGetGuildMazeLobbyInfoAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		int num = 0;
		// The base header goes first and its return value is added to iOffset. This method returns
		// the offset just past the last byte it wrote, not a byte count.
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, this.m_MazeLevel, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_BossTID, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_MaxHP, iOffset);
		iOffset += 8;
		MUtil.Write(Write, this.m_CurHP, iOffset);
		iOffset += 8;
		// Byte fields go out as one raw byte each, with no conversion.
		Write[iOffset] = this.m_ReceiveReward;
		iOffset++;
		Write[iOffset] = this.m_GuildChallengeCount;
		iOffset++;
		MUtil.Write(Write, this.m_PastTimeLastAttack, iOffset);
		iOffset += 8;
		Write[iOffset] = this.m_MyChallengeCount;
		iOffset++;
		MUtil.Write(Write, this.m_MyTotalDamage, iOffset);
		iOffset += 8;
		Write[iOffset] = this.m_MyRank;
		iOffset++;
		MUtil.Write(Write, this.m_NextEnterTime, iOffset);
		iOffset += 8;
		MUtil.Write(Write, this.m_ChallengableTime, iOffset);
		iOffset += 8;
		// A null table is replaced here, so even writing can change the packet's fields.
		if (this.m_RewardList == null)
		{
			this.m_RewardList = new GUILD_MAZE_REWARD_DATA[32];
		}
		for (num = 0; num < 32; num++)
		{
			this.m_RewardList[num].Write(Write, iOffset);
			// The cursor moves by each element's own Size. Size() below instead multiplies element
			// 0's size by 32, so every entry must report the same size for the two to agree.
			iOffset += this.m_RewardList[num].Size();
		}
		if (this.m_SpecialRewardInfo == null)
		{
			this.m_SpecialRewardInfo = new GUILD_MAZE_SPECIAL_REWARD_INFO[31];
		}
		for (num = 0; num < 31; num++)
		{
			this.m_SpecialRewardInfo[num].Write(Write, iOffset);
			iOffset += this.m_SpecialRewardInfo[num].Size();
		}
		return iOffset;
	}

	/// <summary>
	/// Copies each field from pIn. pIn's tables must be non-null and hold at least 32 and 31
	/// entries. Entries are copied through each element's Set into this packet's own arrays, not by
	/// taking pIn's arrays.
	/// </summary>
	public void Set(JPPacketGetGuildMazeLobbyInfoAck pIn)
	{
		int num = 0;
		base.Set(pIn);
		this.m_MazeLevel = pIn.m_MazeLevel;
		this.m_BossTID = pIn.m_BossTID;
		this.m_MaxHP = pIn.m_MaxHP;
		this.m_CurHP = pIn.m_CurHP;
		this.m_ReceiveReward = pIn.m_ReceiveReward;
		this.m_GuildChallengeCount = pIn.m_GuildChallengeCount;
		this.m_PastTimeLastAttack = pIn.m_PastTimeLastAttack;
		this.m_MyChallengeCount = pIn.m_MyChallengeCount;
		this.m_MyTotalDamage = pIn.m_MyTotalDamage;
		this.m_MyRank = pIn.m_MyRank;
		this.m_NextEnterTime = pIn.m_NextEnterTime;
		this.m_ChallengableTime = pIn.m_ChallengableTime;
		if (this.m_RewardList == null)
		{
			this.m_RewardList = new GUILD_MAZE_REWARD_DATA[32];
		}
		for (num = 0; num < 32; num++)
		{
			this.m_RewardList[num].Set(pIn.m_RewardList[num]);
		}
		if (this.m_SpecialRewardInfo == null)
		{
			this.m_SpecialRewardInfo = new GUILD_MAZE_SPECIAL_REWARD_INFO[31];
		}
		for (num = 0; num < 31; num++)
		{
			this.m_SpecialRewardInfo[num].Set(pIn.m_SpecialRewardInfo[num]);
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		int num = 0;
		iOffset += base.Read(Read, iOffset);
		// BitConverter decodes in the machine's byte order, so Read reproduces what Write stored
		// only if MUtil.Write encodes in that same order.
		this.m_MazeLevel = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_BossTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_MaxHP = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		this.m_CurHP = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		this.m_ReceiveReward = Read[iOffset];
		iOffset++;
		this.m_GuildChallengeCount = Read[iOffset];
		iOffset++;
		this.m_PastTimeLastAttack = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		this.m_MyChallengeCount = Read[iOffset];
		iOffset++;
		this.m_MyTotalDamage = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		this.m_MyRank = Read[iOffset];
		iOffset++;
		this.m_NextEnterTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		this.m_ChallengableTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		if (this.m_RewardList == null)
		{
			this.m_RewardList = new GUILD_MAZE_REWARD_DATA[32];
		}
		for (num = 0; num < 32; num++)
		{
			this.m_RewardList[num].Read(Read, iOffset);
			iOffset += this.m_RewardList[num].Size();
		}
		if (this.m_SpecialRewardInfo == null)
		{
			this.m_SpecialRewardInfo = new GUILD_MAZE_SPECIAL_REWARD_INFO[31];
		}
		for (num = 0; num < 31; num++)
		{
			this.m_SpecialRewardInfo[num].Read(Read, iOffset);
			iOffset += this.m_SpecialRewardInfo[num].Size();
		}
		return iOffset;
	}

	/// <summary>
	/// The scalar fields add 60 bytes on top of base.Size(): 4+4+8+8+1+1+8+1+8+1+8+8. The tables
	/// then add 32 and 31 times the size of their first element.
	/// </summary>
	public override int Size()
	{
		int num = base.Size();
		num += 4;
		num += 4;
		num += 8;
		num += 8;
		num++;
		num++;
		num += 8;
		num++;
		num += 8;
		num++;
		num += 8;
		num += 8;
		if (this.m_RewardList == null)
		{
			this.m_RewardList = new GUILD_MAZE_REWARD_DATA[32];
		}
		num += this.m_RewardList[0].Size() * 32;
		if (this.m_SpecialRewardInfo == null)
		{
			this.m_SpecialRewardInfo = new GUILD_MAZE_SPECIAL_REWARD_INFO[31];
		}
		return num + this.m_SpecialRewardInfo[0].Size() * 31;
	}
}
