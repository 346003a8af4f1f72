/*
 * Sends the end-of-battle request body after the JPPacket header: battle type, battle power and
 * m_Win, in that order for both Write and Read.
 */
using System;

public class JPPacketExploreEndBattleReq : JPPacket
{
	
	public const short g_Type = 17820;
	public Int32 m_BattleType;
	public Int32 m_BattlePower;
	public Int16 m_Win;
	
	public JPPacketExploreEndBattleReq()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_BattleType, iOffset); iOffset += 4;
		MUtil.Write(Write, m_BattlePower, iOffset); iOffset += 4;
		MUtil.Write(Write, m_Win, iOffset); iOffset += 2;
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreEndBattleReq pIn)
	{
		base.Set(pIn);
		m_BattleType = pIn.m_BattleType;
		m_BattlePower = pIn.m_BattlePower;
		m_Win = pIn.m_Win;
	}
	
	/// <summary>
	/// Each value is assigned as soon as it is read, so if the buffer runs short and BitConverter
	/// throws, the fields read before it stay updated.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_BattleType = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_BattlePower = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		m_Win = BitConverter.ToInt16(Read, iOffset); iOffset += 2;
		
		return iOffset;	
	}
	
	public override int Size()
	{
		// 4 + 4 + 2 = 10 bytes past the header, one term per field written.
		int temp = base.Size();
		temp += 4;
		temp += 4;
		temp += 2;
		
		return temp;
	}
}
