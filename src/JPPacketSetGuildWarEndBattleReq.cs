/*
 * Carries only a 4-byte guild war index after the JPPacket header. Write, Read, Size and Set all
 * handle that one field, and Size is base.Size() plus 4.
 */
using System;

public class JPPacketSetGuildWarEndBattleReq : JPPacket
{
	public const short g_Type = 16214;
	public int m_GuildWarIndex;

	public JPPacketSetGuildWarEndBattleReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, this.m_GuildWarIndex, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public void Set(JPPacketSetGuildWarEndBattleReq pIn)
	{
		base.Set(pIn);
		this.m_GuildWarIndex = pIn.m_GuildWarIndex;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		this.m_GuildWarIndex = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public override int Size()
	{
		int num = base.Size();
		return num + 4;
	}
}
