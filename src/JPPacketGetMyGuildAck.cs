/*
 * Lays out five guild status fields after the JPPacket base with no padding: an int, a byte, a
 * long, a byte and a byte, 15 bytes in all. Write and Read walk the fields in the same order, each
 * advancing the offset by that field's width, and Size sums the same widths. Adding or changing a
 * field therefore means changing Write, Read, Size and Set together.
 */
using System;
public class JPPacketGetMyGuildAck : JPPacket
{
	public const short g_Type = (short)17351;
	public int m_GuildUID;
	public byte m_Attendance;
	public long m_RemainGuildWarTime;
	public byte m_DelegationState;
	public byte m_DelegatedBySystem;
	public JPPacketGetMyGuildAck() 
	{
	}


	public override int Write(
		byte[]		Write,
		int			iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_GuildUID, iOffset);
		iOffset += sizeof(int);
		// Single bytes go straight into the array. After the base, the UID takes bytes 0 to 3,
		// this byte sits at 4 and the long at 5 to 12.
		Write[iOffset] = m_Attendance;
		iOffset += sizeof(byte);
		MUtil.Write(Write, m_RemainGuildWarTime, iOffset);
		iOffset += sizeof(long);
		Write[iOffset] = m_DelegationState;
		iOffset += sizeof(byte);
		Write[iOffset] = m_DelegatedBySystem;
		iOffset += sizeof(byte);

		return iOffset;
	}
	
	public void Set(JPPacketGetMyGuildAck pIn)
	{
		base.Set(pIn);
		this.m_GuildUID = pIn.m_GuildUID;
		this.m_Attendance = pIn.m_Attendance;
		this.m_RemainGuildWarTime = pIn.m_RemainGuildWarTime;
		this.m_DelegationState = pIn.m_DelegationState;
		this.m_DelegatedBySystem = pIn.m_DelegatedBySystem;
	}

	public override int Read(
		byte[]		Read,
		int			iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_GuildUID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(int);
		m_Attendance = Read[iOffset];
		iOffset += sizeof(byte);
		m_RemainGuildWarTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += sizeof(long);
		m_DelegationState = Read[iOffset];
		iOffset += sizeof(byte);
		m_DelegatedBySystem = Read[iOffset];
		iOffset += sizeof(byte);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();

		iSize += sizeof(int);
		iSize += sizeof(byte);
		iSize += sizeof(long);
		iSize += sizeof(byte);
		iSize += sizeof(byte);
		return iSize;
	}

}
