/*
 * Follows the JPPacket base with two shorts, max page and then page, 4 extra bytes in all. Write
 * and Read must keep that order or the two values swap on the other side.
 */
using System;
public class JPPacketGuildRankingAck : JPPacket
{
	public const short g_Type = (short)17471;
	public short m_MaxPage;
	public short m_Page;
	public JPPacketGuildRankingAck() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_MaxPage, iOffset);
		iOffset += sizeof(short);
		MUtil.Write(Write, m_Page, iOffset);
		iOffset += sizeof(short);

		return iOffset;
	}
	
	public void Set(JPPacketGuildRankingAck pIn)
	{
		base.Set(pIn);
		this.m_MaxPage = pIn.m_MaxPage;
		this.m_Page = pIn.m_Page;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_MaxPage = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(short);
		m_Page = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(short);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		// Two 2-byte fields give the base size plus 4; for example, a 10-byte base gives 14.
		iSize += sizeof(short);
		iSize += sizeof(short);
		return iSize;
	}

}
