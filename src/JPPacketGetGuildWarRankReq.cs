/*
 * Carries only a 4-byte page number after the JPPacket header, handled the same way by Write,
 * Read, Size and Set. JPPacketGetGuildWarRankAck uses the next type code, 16221.
 */
using System;

public class JPPacketGetGuildWarRankReq : JPPacket
{
	public const short g_Type = 16220;
	public int m_Page;

	public JPPacketGetGuildWarRankReq()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, this.m_Page, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public void Set(JPPacketGetGuildWarRankReq pIn)
	{
		base.Set(pIn);
		this.m_Page = pIn.m_Page;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		this.m_Page = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public override int Size()
	{
		int num = base.Size();
		return num + 4;
	}
}
