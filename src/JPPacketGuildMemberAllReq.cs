/// <summary>
/// Carries one guild name in a fixed 100-byte field after the JPPacket base, so Size is always the
/// base size plus 100.
/// </summary>
public class JPPacketGuildMemberAllReq : JPPacket
{
	public const short g_Type = (short)17480;
	public string m_GuildName;
	public JPPacketGuildMemberAllReq() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.WriteString(Write, m_GuildName, iOffset, 100);
		iOffset += 100;

		return iOffset;
	}
	
	public void Set(JPPacketGuildMemberAllReq pIn)
	{
		base.Set(pIn);
		this.m_GuildName = pIn.m_GuildName;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// Reads exactly the 100-byte slot Write filled, then skips all of it regardless of the
		// decoded string's length.
		m_GuildName = MUtil.ReadString(Read, iOffset, 100);
		iOffset += 100;
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		iSize += 100;
		return iSize;
	}

}
