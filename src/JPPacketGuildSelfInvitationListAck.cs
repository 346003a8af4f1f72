/*
 * Sends a maximum page and a current page as two consecutive shorts after the JPPacket base. Size
 * adds 4 bytes, matching the 2 + 2 that Write and Read advance.
 */
using System;
public class JPPacketGuildSelfInvitationListAck : JPPacket
{
	public const short g_Type = (short)17451;
	public short m_MaxPage;
	public short m_Page;
	public JPPacketGuildSelfInvitationListAck() 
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
	
	/// <summary>
	/// Copies the base fields and then both page values from pIn.
	/// </summary>
	public void Set(JPPacketGuildSelfInvitationListAck pIn)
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
		// The first short read is m_MaxPage, mirroring Write; BitConverter uses the platform's
		// byte order.
		m_MaxPage = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(short);
		m_Page = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(short);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		iSize += sizeof(short);
		iSize += sizeof(short);
		return iSize;
	}

}
