/// <summary>
/// Wraps one GUILD_MEMBER_DETAIL value after the JPPacket base, handing its encoding, decoding,
/// copying and sizing to that value's own Write, Read, Set and Size.
/// </summary>
public class JPPacketGuildMemberDetailAck : JPPacket
{
	public const short g_Type = (short)17501;
	public GUILD_MEMBER_DETAIL m_GuildMemberInfo;
	public JPPacketGuildMemberDetailAck() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		// The return value of m_GuildMemberInfo.Write is ignored and the offset moves by its Size
		// instead, so the two must agree.
		this.m_GuildMemberInfo.Write(Write, iOffset);
		iOffset += this.m_GuildMemberInfo.Size();

		return iOffset;
	}
	
	public void Set(JPPacketGuildMemberDetailAck pIn)
	{
		base.Set(pIn);
		m_GuildMemberInfo.Set(pIn.m_GuildMemberInfo);
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// Decoding likewise advances by Size().
		this.m_GuildMemberInfo.Read(Read, iOffset);
		iOffset += m_GuildMemberInfo.Size();
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		iSize += m_GuildMemberInfo.Size();
		return iSize;
	}

}
