/*
 * Encodes a guild identifier and level after the JPPacket base fields as a 4-byte int and then a
 * 2-byte short. Write, Read and Size must keep this same order, and together the two fields add 6
 * bytes to the base.
 */
using System;
public class JPPacketCreateGuildAck : JPPacket
{
	public const short g_Type = (short)17321;
	public int m_GuildUID;
	public short m_GuildLevel;
	public JPPacketCreateGuildAck() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_GuildUID, iOffset);
		iOffset += sizeof(int);
		MUtil.Write(Write, m_GuildLevel, iOffset);
		iOffset += sizeof(short);

		return iOffset;
	}
	
	public void Set(JPPacketCreateGuildAck pIn)
	{
		base.Set(pIn);
		this.m_GuildUID = pIn.m_GuildUID;
		this.m_GuildLevel = pIn.m_GuildLevel;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// BitConverter decodes in the platform's byte order, starting at the offset just past the
		// base fields.
		m_GuildUID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(int);
		m_GuildLevel = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(short);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		iSize += sizeof(int);
		iSize += sizeof(short);
		return iSize;
	}

}
