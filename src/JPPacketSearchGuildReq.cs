/// <summary>
/// Sends one guild name in a fixed 100-byte slot after the JPPacket base, 100 bytes beyond the base
/// whatever the name's length.
/// </summary>
public class JPPacketSearchGuildReq : JPPacket
{
	public const short g_Type = (short)17360;
	public string m_GuildName;
	public JPPacketSearchGuildReq() 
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
	
	public void Set(JPPacketSearchGuildReq pIn)
	{
		base.Set(pIn);
		this.m_GuildName = pIn.m_GuildName;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// Decodes the whole 100-byte slot Write filled, then skips all of it.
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
