/*
 * Encodes an int command type and a fixed 130-byte text field after the JPPacket base, 134 extra
 * bytes. Write and Read keep the int first.
 */
using System;
public class JPPacketManageGuildAck : JPPacket
{
	public const short g_Type = (short)17411;
	public int m_CommandType;
	public string m_Text;
	public JPPacketManageGuildAck() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_CommandType, iOffset);
		iOffset += sizeof(int);
		// The offset moves by the full 130 bytes whatever m_Text holds, which keeps Size constant.
		MUtil.WriteString(Write, m_Text, iOffset, 130);
		iOffset += 130;

		return iOffset;
	}
	
	public void Set(JPPacketManageGuildAck pIn)
	{
		base.Set(pIn);
		this.m_CommandType = pIn.m_CommandType;
		this.m_Text = pIn.m_Text;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// Decoded through BitConverter in platform byte order.
		m_CommandType = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(int);
		m_Text = MUtil.ReadString(Read, iOffset, 130);
		iOffset += 130;
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		iSize += sizeof(int);
		iSize += 130;
		return iSize;
	}

}
