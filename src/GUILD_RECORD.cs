/*
 * Serializes a guild member's entry into a constant 119-byte layout: a 64-byte nickname slot, then
 * integers of mixed widths and six single-byte counters, with no alignment padding. Write and Read
 * touch fields in identical order and return the offset just past the record; Set copies each
 * field one by one. Adding or moving a field means changing Write, Read and Size together, or
 * every later field shifts.
 */
using System;

public struct GUILD_RECORD
{
	public string m_NickName;

	public int m_Level;

	public short m_MemberType;

	public byte m_Attendance;

	public short m_AttackCount;

	public int m_TodayDonatePoint;

	public int m_DonatePoint;

	public long m_LastLoginTime;

	public byte m_Newbie;

	public byte m_HelperCount;

	public byte m_ChallengeToday;

	public byte m_ChallengeWeek;

	public byte m_ChallengeDaily;

	public byte m_DamageRank;

	public long m_DamageToday;

	public long m_DamageWeek;

	public long m_LastAttackTime;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
		iOffset += 64;
		MUtil.Write(Write, this.m_Level, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_MemberType, iOffset);
		iOffset += 2;
		// The one-byte attendance at offset 70 puts the following short at the odd offset 71; the
		// layout has no padding.
		Write[iOffset] = this.m_Attendance;
		iOffset++;
		MUtil.Write(Write, this.m_AttackCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_TodayDonatePoint, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_DonatePoint, iOffset);
		iOffset += 4;
		// The last login time occupies offsets 81–88.
		MUtil.Write(Write, this.m_LastLoginTime, iOffset);
		iOffset += 8;
		// Six single-byte fields follow at offsets 89–94, each stored directly in the buffer.
		Write[iOffset] = this.m_Newbie;
		iOffset++;
		Write[iOffset] = this.m_HelperCount;
		iOffset++;
		Write[iOffset] = this.m_ChallengeToday;
		iOffset++;
		Write[iOffset] = this.m_ChallengeWeek;
		iOffset++;
		Write[iOffset] = this.m_ChallengeDaily;
		iOffset++;
		Write[iOffset] = this.m_DamageRank;
		iOffset++;
		// The three trailing 8-byte values sit at 95, 103 and 111, ending the record at byte 119.
		MUtil.Write(Write, this.m_DamageToday, iOffset);
		iOffset += 8;
		MUtil.Write(Write, this.m_DamageWeek, iOffset);
		iOffset += 8;
		MUtil.Write(Write, this.m_LastAttackTime, iOffset);
		iOffset += 8;
		return iOffset;
	}

	public void Set(GUILD_RECORD pIn)
	{
		this.m_NickName = pIn.m_NickName;
		this.m_Level = pIn.m_Level;
		this.m_MemberType = pIn.m_MemberType;
		this.m_Attendance = pIn.m_Attendance;
		this.m_AttackCount = pIn.m_AttackCount;
		this.m_TodayDonatePoint = pIn.m_TodayDonatePoint;
		this.m_DonatePoint = pIn.m_DonatePoint;
		this.m_LastLoginTime = pIn.m_LastLoginTime;
		this.m_Newbie = pIn.m_Newbie;
		this.m_HelperCount = pIn.m_HelperCount;
		this.m_ChallengeToday = pIn.m_ChallengeToday;
		this.m_ChallengeWeek = pIn.m_ChallengeWeek;
		this.m_ChallengeDaily = pIn.m_ChallengeDaily;
		this.m_DamageRank = pIn.m_DamageRank;
		this.m_DamageToday = pIn.m_DamageToday;
		this.m_DamageWeek = pIn.m_DamageWeek;
		this.m_LastAttackTime = pIn.m_LastAttackTime;
	}

	/// <summary>
	/// Read decodes with BitConverter in the running machine's byte order, so it matches Write only
	/// if MUtil.Write encodes in that same order.
	/// </summary>
	public int Read(byte[] Read, int iOffset)
	{
		this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		this.m_Level = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_MemberType = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_Attendance = Read[iOffset];
		iOffset++;
		this.m_AttackCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_TodayDonatePoint = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_DonatePoint = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_LastLoginTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		this.m_Newbie = Read[iOffset];
		iOffset++;
		this.m_HelperCount = Read[iOffset];
		iOffset++;
		this.m_ChallengeToday = Read[iOffset];
		iOffset++;
		this.m_ChallengeWeek = Read[iOffset];
		iOffset++;
		this.m_ChallengeDaily = Read[iOffset];
		iOffset++;
		this.m_DamageRank = Read[iOffset];
		iOffset++;
		this.m_DamageToday = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		this.m_DamageWeek = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		this.m_LastAttackTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		return iOffset;
	}

	/// <summary>
	/// 64 + 4 + 2 + 1 + 2 + 4 + 4 + 8 + 6 × 1 + 3 × 8 = 119 bytes.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num += 64;
		num += 4;
		num += 2;
		num++;
		num += 2;
		num += 4;
		num += 4;
		num += 8;
		num++;
		num++;
		num++;
		num++;
		num++;
		num++;
		num += 8;
		num += 8;
		return num + 8;
	}
}
