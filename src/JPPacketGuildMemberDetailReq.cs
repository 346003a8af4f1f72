/// <summary>
/// Sends one nickname in a fixed 64-byte slot after the JPPacket base, making the packet 64 bytes
/// larger than the base whatever the name's length.
/// </summary>
public class JPPacketGuildMemberDetailReq : JPPacket
{
	public const short g_Type = (short)17500;
	public string m_NickName;
	public JPPacketGuildMemberDetailReq() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.WriteString(Write, m_NickName, iOffset, 64);
		iOffset += 64;

		return iOffset;
	}
	
	public void Set(JPPacketGuildMemberDetailReq pIn)
	{
		base.Set(pIn);
		this.m_NickName = pIn.m_NickName;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// Decodes from the same 64-byte slot, and the offset then skips the whole slot.
		m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		iSize += 64;
		return iSize;
	}

}
