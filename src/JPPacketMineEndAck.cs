/*
 * Encodes a one-byte m_Score, then a 32-bit count and 50 ITEM_BASE_DATA slots for random rewards,
 * then another count and 50 slots for fixed rewards, all after the JPPacket header. Read walks
 * exactly the same sequence, so the fixed-reward count sits after all 50 random slots whatever
 * m_RandomRewardCount holds. Write, Read, Set and Size each recreate either array as 50 fresh
 * slots when it is null.
 */
using System;

public class JPPacketMineEndAck : JPPacket
{
	public const short g_Type = (short)18181;
	public byte m_Score;
	/// <summary>
	/// Sent as a full 32-bit value even though m_Score beside it is one byte; neither count limits
	/// how many slots go out.
	/// </summary>
	public int m_RandomRewardCount;
	public ITEM_BASE_DATA[] m_RandomReward = new ITEM_BASE_DATA[50];
	public int m_FixedRewardCount;
	public ITEM_BASE_DATA[] m_FixedReward = new ITEM_BASE_DATA[50];
	
	public JPPacketMineEndAck ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		int i = 0;
		iOffset += base.Write (Write, iOffset);
		
		Write[iOffset] = m_Score;
		iOffset += sizeof(byte);
		
		MUtil.Write (Write, m_RandomRewardCount, iOffset);
		iOffset += sizeof(Int32);
		
		if (m_RandomReward == null) {
			m_RandomReward = new ITEM_BASE_DATA[50];
		}
		
		for (i = 0; i < 50; i++)
		{
			m_RandomReward[i].Write(Write, iOffset);
			iOffset += m_RandomReward[i].Size();
		}
		
		// The fixed-reward block begins only after the offset has advanced past every random slot,
		// so Write and Read must use the same element count for the first loop.
		MUtil.Write (Write, m_FixedRewardCount, iOffset);
		iOffset += sizeof(Int32);
		
		if (m_FixedReward == null) {
			m_FixedReward = new ITEM_BASE_DATA[50];
		}
		
		for (i = 0; i < 50; i++)
		{
			m_FixedReward[i].Write(Write, iOffset);
			iOffset += m_FixedReward[i].Size();
		}
		return iOffset;
	}
	
	public void Set (JPPacketMineEndAck pIn)
	{
		int i = 0;
		base.Set (pIn);
		m_Score = pIn.m_Score;
		m_RandomRewardCount = pIn.m_RandomRewardCount;
		
		if (m_RandomReward == null) {
			m_RandomReward = new ITEM_BASE_DATA[50];
		}
		
		for (i = 0; i < 50; i++)
		{
			m_RandomReward[i].Set(pIn.m_RandomReward[i]);
		}
		
		m_FixedRewardCount = pIn.m_FixedRewardCount;
		
		if (m_FixedReward == null) {
			m_FixedReward = new ITEM_BASE_DATA[50];
		}
		
		for (i = 0; i < 50; i++)
		{
			m_FixedReward[i].Set(pIn.m_FixedReward[i]);
		}
	}
	
	public override int Read (byte[] Read, int iOffset)
	{
		int i = 0;
		iOffset += base.Read (Read, iOffset);
		
		m_Score = Read[iOffset];
		iOffset += sizeof(byte);
		
		m_RandomRewardCount = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);
		
		if (m_RandomReward == null) {
			m_RandomReward = new ITEM_BASE_DATA[50];
		}
		
		for (i = 0; i < 50; i++)
		{
			m_RandomReward[i].Read(Read, iOffset);
			iOffset += m_RandomReward[i].Size();
		}
		
		m_FixedRewardCount = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);
		
		if (m_FixedReward == null) {
			m_FixedReward = new ITEM_BASE_DATA[50];
		}
		
		for (i = 0; i < 50; i++)
		{
			m_FixedReward[i].Read(Read, iOffset);
			iOffset += m_FixedReward[i].Size();
		}
		return iOffset;
	}
	
    public override Int32 Size()
	{
		Int32 iSize = base.Size();
		iSize += sizeof(byte);
		iSize += sizeof(Int32);
		
		if (m_RandomReward == null) {
			m_RandomReward = new ITEM_BASE_DATA[50];
		}
		// Every slot is assumed to be as wide as slot 0.
		iSize += m_RandomReward[0].Size() * 50;
		
		iSize += sizeof(Int32);
		
		if (m_FixedReward == null) {
			m_FixedReward = new ITEM_BASE_DATA[50];
		}
		// Example: with an element size of 12 bytes the total is header + 1 + 4 + 600 + 4 + 600 =
		// header + 1209.
		iSize += m_FixedReward[0].Size() * 50;
		
		return iSize;
	}
}
