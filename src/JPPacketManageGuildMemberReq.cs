/*
 * Encodes a command type, a target nickname and a page number after the JPPacket base as an int, a
 * fixed 64-byte string and a short, 70 bytes in all, and reads them back in the same order.
 */
using System;
public class JPPacketManageGuildMemberReq : JPPacket
{
	public const short g_Type = (short)17400;
	public int m_CommandType;
	public string m_TargetNickName;
	public short m_Page;
	public JPPacketManageGuildMemberReq() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_CommandType, iOffset);
		iOffset += sizeof(int);
		// Always advances the offset by 64 whatever the nickname's length, so m_Page sits at the
		// base end plus 68.
		MUtil.WriteString(Write, m_TargetNickName, iOffset, 64);
		iOffset += 64;
		MUtil.Write(Write, m_Page, iOffset);
		iOffset += sizeof(short);

		return iOffset;
	}
	
	public void Set(JPPacketManageGuildMemberReq pIn)
	{
		base.Set(pIn);
		this.m_CommandType = pIn.m_CommandType;
		this.m_TargetNickName = pIn.m_TargetNickName;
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
		// Throws if fewer than two bytes remain after the nickname slot.
		m_Page = BitConverter.ToInt16(Read, iOffset);
		iOffset += sizeof(short);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		iSize += sizeof(int);
		iSize += 64;
		iSize += sizeof(short);
		return iSize;
	}

}
