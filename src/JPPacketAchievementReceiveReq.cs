/*
 * Carries three 32-bit integers after the JPPacket header: m_AchievementTID, m_AchievementMainType
 * and m_AchievementSubType, in that order for both Write and Read. Its g_Type of 18220 sits one
 * below JPPacketAchievementReceiveAck's 18221.
 */
using System;

public class JPPacketAchievementReceiveReq : JPPacket
{
	public const short g_Type = (short)18220;
	public int m_AchievementTID;
	public int m_AchievementMainType;
	public int m_AchievementSubType;
	
	public JPPacketAchievementReceiveReq ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		// base.Write's result is added to iOffset, so it is taken as the header byte count; the
		// value returned here is the offset just past the last field.
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_AchievementTID, iOffset);
		iOffset += sizeof(Int32);
		
		MUtil.Write (Write, m_AchievementMainType, iOffset);
		iOffset += sizeof(Int32);
		
		MUtil.Write (Write, m_AchievementSubType, iOffset);
		iOffset += sizeof(Int32);
		
		return iOffset;
	}
	
	public void Set (JPPacketAchievementReceiveReq pIn)
	{
		base.Set (pIn);
		m_AchievementTID = pIn.m_AchievementTID;
		m_AchievementMainType = pIn.m_AchievementMainType;
		m_AchievementSubType = pIn.m_AchievementSubType;
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		iOffset += base.Read (Read, iOffset);
		
		m_AchievementTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);
		
		m_AchievementMainType = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);
		
		m_AchievementSubType = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);
		
		return iOffset;
	}
	
    public override Int32 Size()
	{
		// Header plus 12 bytes, matching the three sizeof(Int32) steps in Write and Read.
		Int32 iSize = base.Size();
		iSize += sizeof(Int32);
		iSize += sizeof(Int32);
		iSize += sizeof(Int32);
		
		return iSize;
	}
}
