/*
 * Holds one 32-bit m_EventAchievementTID after the JPPacket header, with the same layout as
 * JPPacketEventAchievementCompleteAck but g_Type 18230 instead of 18231.
 */
using System;

public class JPPacketEventAchievementCompleteReq : JPPacket
{
	public const short g_Type = (short)18230;
	public int m_EventAchievementTID;
	
	public JPPacketEventAchievementCompleteReq ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_EventAchievementTID, iOffset);
		iOffset += sizeof(Int32);
		
		return iOffset;
	}
	
	public void Set (JPPacketEventAchievementCompleteReq pIn)
	{
		base.Set (pIn);
		m_EventAchievementTID = pIn.m_EventAchievementTID;
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		iOffset += base.Read (Read, iOffset);
		
		// Reading needs at least four bytes past the header in the buffer, or BitConverter.ToInt32
		// throws.
		m_EventAchievementTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);
		
		return iOffset;
	}
	
    public override Int32 Size()
	{
		Int32 iSize = base.Size();
		iSize += sizeof(Int32);
		
		return iSize;
	}
}
