/*
 * Encodes two ints, a command type and a skill ID, followed by a fixed 130-byte text after the
 * JPPacket base, 138 bytes beyond the base. Write, Read and Size share one field order that must
 * stay the same across all three.
 */
using System;
public class JPPacketManageGuildReq : JPPacket
{
	public const short g_Type = (short)17410;
	public int m_CommandType;
	public int m_SkillID;
	public string m_Text;
	public JPPacketManageGuildReq() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_CommandType, iOffset);
		iOffset += sizeof(int);
		MUtil.Write(Write, m_SkillID, iOffset);
		iOffset += sizeof(int);
		// The text starts 8 bytes past the base, after both ints, and takes the full 130 bytes.
		MUtil.WriteString(Write, m_Text, iOffset, 130);
		iOffset += 130;

		return iOffset;
	}
	
	public void Set(JPPacketManageGuildReq pIn)
	{
		base.Set(pIn);
		this.m_CommandType = pIn.m_CommandType;
		this.m_SkillID = pIn.m_SkillID;
		this.m_Text = pIn.m_Text;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_CommandType = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(int);
		m_SkillID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(int);
		m_Text = MUtil.ReadString(Read, iOffset, 130);
		iOffset += 130;
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		iSize += sizeof(int);
		iSize += sizeof(int);
		iSize += 130;
		return iSize;
	}

}
