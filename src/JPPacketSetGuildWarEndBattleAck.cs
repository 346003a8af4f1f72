/*
 * Encodes and decodes a message of five 2-byte signed values after the JPPacket header, in the
 * same order in Write and Read. Size returns base.Size() plus 10, and Set copies all five fields.
 */
using System;

public class JPPacketSetGuildWarEndBattleAck : JPPacket
{
	public const short g_Type = 16215;
	/// <summary>
	/// Each field is a 16-bit short, so it takes exactly 2 bytes on the wire and Read yields signed
	/// values from -32768 to 32767.
	/// </summary>
	public short m_Win;
	public short m_RemainAttackCount;
	public short m_MaxAttackCount;
	public short m_MyTeamTotalHp;
	public short m_EnermyTotalHp;

	public JPPacketSetGuildWarEndBattleAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, this.m_Win, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_RemainAttackCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_MaxAttackCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_MyTeamTotalHp, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_EnermyTotalHp, iOffset);
		iOffset += 2;
		return iOffset;
	}

	public void Set(JPPacketSetGuildWarEndBattleAck pIn)
	{
		base.Set(pIn);
		this.m_Win = pIn.m_Win;
		this.m_RemainAttackCount = pIn.m_RemainAttackCount;
		this.m_MaxAttackCount = pIn.m_MaxAttackCount;
		this.m_MyTeamTotalHp = pIn.m_MyTeamTotalHp;
		this.m_EnermyTotalHp = pIn.m_EnermyTotalHp;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// BitConverter.ToInt16 decodes in the machine's byte order, which must match MUtil.Write's
		// encoding for a value to survive the round trip.
		this.m_Win = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_RemainAttackCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_MaxAttackCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_MyTeamTotalHp = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_EnermyTotalHp = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		return iOffset;
	}

	public override int Size()
	{
		int num = base.Size();
		num += 2;
		num += 2;
		num += 2;
		num += 2;
		return num + 2;
	}
}
