/*
 * Appends one 2-byte page number to the JPPacket base; the three serialization methods and Set
 * handle only that field.
 */
using System;
public class JPPacketGuildRankingReq : JPPacket
{
	public const short g_Type = (short)17470;
	public short m_Page;
	public JPPacketGuildRankingReq() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		// Written at the offset base.Write left, after which the offset moves past its two bytes.
		MUtil.Write(Write, m_Page, iOffset);
		iOffset += sizeof(short);

		return iOffset;
	}
	
	public void Set(JPPacketGuildRankingReq pIn)
	{
		base.Set(pIn);
		this.m_Page = pIn.m_Page;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_Page = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(short);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		iSize += sizeof(short);
		return iSize;
	}

}
