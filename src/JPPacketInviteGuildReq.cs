/// <summary>
/// Sends a target nickname in a fixed 64-byte slot after the JPPacket base, so the packet is always
/// 64 bytes larger than the base.
/// </summary>
public class JPPacketInviteGuildReq : JPPacket
{
	public const short g_Type = (short)17420;
	public string m_TargetNickName;
	public JPPacketInviteGuildReq() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		// Advances by the whole 64-byte slot whatever the nickname's length, matching Read and
		// Size.
		MUtil.WriteString(Write, m_TargetNickName, iOffset, 64);
		iOffset += 64;

		return iOffset;
	}
	
	public void Set(JPPacketInviteGuildReq pIn)
	{
		base.Set(pIn);
		this.m_TargetNickName = pIn.m_TargetNickName;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_TargetNickName = MUtil.ReadString(Read, iOffset, 64);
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
