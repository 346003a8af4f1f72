/*
 * Adds a single 2-byte page number after the JPPacket base fields, and nothing else.
 */
using System;
public class JPPacketGuildSelfInvitationListReq : JPPacket
{
	public const short g_Type = (short)17450;
	public short m_Page;
	public JPPacketGuildSelfInvitationListReq() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_Page, iOffset);
		iOffset += sizeof(short);

		return iOffset;
	}
	
	public void Set(JPPacketGuildSelfInvitationListReq pIn)
	{
		base.Set(pIn);
		this.m_Page = pIn.m_Page;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// Throws if fewer than two bytes remain, since BitConverter.ToInt16 reads two bytes from
		// this offset.
		m_Page = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(short);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		// Two bytes for m_Page.
		iSize += sizeof(short);
		return iSize;
	}

}
