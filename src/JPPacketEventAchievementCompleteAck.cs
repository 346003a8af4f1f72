/*
 * Frames a single 32-bit m_EventAchievementTID after the JPPacket header; Write, Read and Size
 * each add exactly four bytes, and Set copies the header through base.Set before the field.
 */
using System;

public class JPPacketEventAchievementCompleteAck : JPPacket
{
	public const short g_Type = (short)18231;
	public int m_EventAchievementTID;
	
	public JPPacketEventAchievementCompleteAck ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		// Starting from offset 0, the returned value equals Size(): the header plus 4.
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_EventAchievementTID, iOffset);
		iOffset += sizeof(Int32);
		
		return iOffset;
	}
	
	public void Set (JPPacketEventAchievementCompleteAck pIn)
	{
		base.Set (pIn);
		m_EventAchievementTID = pIn.m_EventAchievementTID;
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		iOffset += base.Read (Read, iOffset);
		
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
