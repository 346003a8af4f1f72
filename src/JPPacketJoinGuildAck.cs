/*
 * Encodes a guild UID, a level and a name after the JPPacket base as a 4-byte int, a 2-byte short
 * and a fixed 100-byte string, 106 bytes in all. Read walks the same order, so the name always
 * starts 6 bytes past the base.
 */
using System;
public class JPPacketJoinGuildAck : JPPacket
{
	public const short g_Type = (short)17381;
	public int m_GuildUID;
	public short m_GuildLevel;
	public string m_GuildName;
	public JPPacketJoinGuildAck() 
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
		// The name slot is fixed at 100 bytes whatever the string's length, which lets Size add a
		// constant.
		MUtil.WriteString(Write, m_GuildName, iOffset, 100);
		iOffset += 100;

		return iOffset;
	}
	
	public void Set(JPPacketJoinGuildAck pIn)
	{
		base.Set(pIn);
		this.m_GuildUID = pIn.m_GuildUID;
		this.m_GuildLevel = pIn.m_GuildLevel;
		this.m_GuildName = pIn.m_GuildName;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_GuildUID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(int);
		m_GuildLevel = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(short);
		m_GuildName = MUtil.ReadString(Read, iOffset, 100);
		iOffset += 100;
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		iSize += sizeof(int);
		iSize += sizeof(short);
		iSize += 100;
		return iSize;
	}

}
