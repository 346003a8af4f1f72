/*
 * Adds one 2-byte page number after the JPPacket base fields; Write, Read and Size each account
 * for exactly those two extra bytes.
 */
using System;
public class JPPacketGuildInvitationListReq : JPPacket
{
	public const short g_Type = (short)17430;
	public short m_Page;
	public JPPacketGuildInvitationListReq() 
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
	
	public void Set(JPPacketGuildInvitationListReq pIn)
	{
		base.Set(pIn);
		this.m_Page = pIn.m_Page;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// BitConverter.ToInt16 reads two bytes from this offset and throws if fewer remain.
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
