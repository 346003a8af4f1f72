/*
 * Encodes and decodes a message of a 4-byte guild war index followed by three 2-byte values, after
 * the JPPacket header. The three shorts come in the same order as the first three fields of
 * JPPacketSetGuildWarStartBattleAck, type 16213.
 */
using System;

public class JPPacketSetGuildWarStartBattleReq : JPPacket
{
	public const short g_Type = 16212;
	public int m_GuildWarIndex;
	public short m_AttackSlot;
	public short m_BattleFieldIndex;
	public short m_DefenseSlot;

	public JPPacketSetGuildWarStartBattleReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, this.m_GuildWarIndex, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_AttackSlot, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_BattleFieldIndex, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_DefenseSlot, iOffset);
		iOffset += 2;
		return iOffset;
	}

	public void Set(JPPacketSetGuildWarStartBattleReq pIn)
	{
		base.Set(pIn);
		this.m_GuildWarIndex = pIn.m_GuildWarIndex;
		this.m_AttackSlot = pIn.m_AttackSlot;
		this.m_BattleFieldIndex = pIn.m_BattleFieldIndex;
		this.m_DefenseSlot = pIn.m_DefenseSlot;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		this.m_GuildWarIndex = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_AttackSlot = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_BattleFieldIndex = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_DefenseSlot = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		return iOffset;
	}

	/// <summary>
	/// The total is base.Size() plus 10: 4 for the index and 2 for each of the three shorts,
	/// matching how far Write and Read move the offset.
	/// </summary>
	public override int Size()
	{
		int num = base.Size();
		num += 4;
		num += 2;
		num += 2;
		return num + 2;
	}
}
