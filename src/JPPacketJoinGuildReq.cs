/// <summary>
/// Sends a guild name in a fixed 100-byte slot followed by one byte, m_Join, after the JPPacket
/// base, 101 bytes beyond the base.
/// </summary>
public class JPPacketJoinGuildReq : JPPacket
{
	public const short g_Type = (short)17380;
	public string m_GuildName;
	public byte m_Join;
	public JPPacketJoinGuildReq() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.WriteString(Write, m_GuildName, iOffset, 100);
		iOffset += 100;
		// The byte lands directly after the name slot, at the base end plus 100.
		Write[iOffset] = m_Join;
		iOffset += sizeof(byte);

		return iOffset;
	}
	
	public void Set(JPPacketJoinGuildReq pIn)
	{
		base.Set(pIn);
		this.m_GuildName = pIn.m_GuildName;
		this.m_Join = pIn.m_Join;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_GuildName = MUtil.ReadString(Read, iOffset, 100);
		iOffset += 100;
		// Read from the same position Write used.
		m_Join = Read[iOffset];
		iOffset += sizeof(byte);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		iSize += 100;
		iSize += sizeof(byte);
		return iSize;
	}

}
