/*
 * Carries a single 4-byte int after the JPPacket base fields; Write, Read and Size each account
 * for those same four bytes.
 */
using System;
public class JPPacketGuildPointDataAck : JPPacket
{
	public const short g_Type = (short)17510;
	public int m_GuildExp;
	public JPPacketGuildPointDataAck() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_GuildExp, iOffset);
		iOffset += sizeof(int);

		return iOffset;
	}
	
	public void Set(JPPacketGuildPointDataAck pIn)
	{
		base.Set(pIn);
		this.m_GuildExp = pIn.m_GuildExp;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// Decoded with BitConverter in platform byte order; this throws if fewer than four bytes
		// remain at this offset.
		m_GuildExp = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(int);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		iSize += sizeof(int);
		return iSize;
	}

}
