/*
 * Lays out four fields after the JPPacket base: an int command type, a fixed 64-byte target
 * nickname, then the max page and page shorts, 72 bytes in all. Write, Read and Size must list
 * them in this order, and Set copies each one.
 */
using System;
public class JPPacketManageGuildMemberAck : JPPacket
{
	public const short g_Type = (short)17401;
	public int m_CommandType;
	public string m_TargetNickName;
	public short m_MaxPage;
	public short m_Page;
	public JPPacketManageGuildMemberAck() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_CommandType, iOffset);
		iOffset += sizeof(int);
		MUtil.WriteString(Write, m_TargetNickName, iOffset, 64);
		iOffset += 64;
		// The page fields start 68 bytes past the base: 4 for the command type plus 64 for the
		// nickname slot.
		MUtil.Write(Write, m_MaxPage, iOffset);
		iOffset += sizeof(short);
		MUtil.Write(Write, m_Page, iOffset);
		iOffset += sizeof(short);

		return iOffset;
	}
	
	public void Set(JPPacketManageGuildMemberAck pIn)
	{
		base.Set(pIn);
		this.m_CommandType = pIn.m_CommandType;
		this.m_TargetNickName = pIn.m_TargetNickName;
		this.m_MaxPage = pIn.m_MaxPage;
		this.m_Page = pIn.m_Page;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_CommandType = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(int);
		m_TargetNickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		m_MaxPage = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(short);
		m_Page = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(short);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		// 4 + 64 + 2 + 2 = 72 bytes beyond the base.
		iSize += sizeof(int);
		iSize += 64;
		iSize += sizeof(short);
		iSize += sizeof(short);
		return iSize;
	}

}
