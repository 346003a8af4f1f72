/// <summary>
/// Sends one nickname in a fixed 64-byte slot after the JPPacket base, so Size is always the base
/// plus 64.
/// </summary>
public class JPPacketSearchUserReq : JPPacket
{
	public const short g_Type = (short)17370;
	public string m_NickName;
	public JPPacketSearchUserReq() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		// The offset jumps the full 64 bytes whatever the nickname's length, matching Read.
		MUtil.WriteString(Write, m_NickName, iOffset, 64);
		iOffset += 64;

		return iOffset;
	}
	
	public void Set(JPPacketSearchUserReq pIn)
	{
		base.Set(pIn);
		this.m_NickName = pIn.m_NickName;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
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
