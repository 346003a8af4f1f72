/*
 * Serializes a 64-bit m_FriendAccountUID, then a 32-bit random-reward count with 50 ITEM_BASE_DATA
 * slots, then a fixed-reward count with another 50 slots, all after the JPPacket header. It shares
 * JPPacketMineEndAck's reward layout but leads with the eight-byte UID instead of a one-byte
 * score. Every slot is written and read regardless of the counts, and each method rebuilds a null
 * array as 50 new slots before touching it.
 */
using System;

public class JPPacketMineStartAck : JPPacket
{
	public const short g_Type = (short)18171;
	public long m_FriendAccountUID;
	public int m_RandomRewardCount;
	/// <summary>
	/// Must keep at least 50 elements, since Write, Read and Set index slots 0 through 49 without
	/// checking Length.
	/// </summary>
	public ITEM_BASE_DATA[] m_RandomReward = new ITEM_BASE_DATA[50];
	public int m_FixedRewardCount;
	public ITEM_BASE_DATA[] m_FixedReward = new ITEM_BASE_DATA[50];
	
	public JPPacketMineStartAck ()
	{
	}
	
	public override int Write (byte[] Write, int iOffset)
	{
		int i = 0;
		iOffset += base.Write (Write, iOffset);
		
		MUtil.Write (Write, m_FriendAccountUID, iOffset);
		iOffset += sizeof(Int64);
		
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
	
	public void Set (JPPacketMineStartAck pIn)
	{
		int i = 0;
		base.Set (pIn);
		m_FriendAccountUID = pIn.m_FriendAccountUID;
		m_RandomRewardCount = pIn.m_RandomRewardCount;
		
		if (m_RandomReward == null) {
			m_RandomReward = new ITEM_BASE_DATA[50];
		}
		
		for (i = 0; i < 50; i++)
		{
			// Element-wise copy into this packet's own arrays; pIn's arrays must also hold 50
			// slots.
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
		
		m_FriendAccountUID = BitConverter.ToInt64(Read, iOffset);
		iOffset += sizeof(Int64);
		
		m_RandomRewardCount = BitConverter.ToInt32(Read, iOffset);
		iOffset += sizeof(Int32);
		
		if (m_RandomReward == null) {
			m_RandomReward = new ITEM_BASE_DATA[50];
		}
		
		for (i = 0; i < 50; i++)
		{
			// Each slot reads at the running offset and advances by its own Size, so a
			// variable-width element would shift every field after it.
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
		iSize += sizeof(Int64);
		iSize += sizeof(Int32);
		
		if (m_RandomReward == null) {
			m_RandomReward = new ITEM_BASE_DATA[50];
		}
		iSize += m_RandomReward[0].Size() * 50;
		
		iSize += sizeof(Int32);
		
		if (m_FixedReward == null) {
			m_FixedReward = new ITEM_BASE_DATA[50];
		}
		// Example: with an element size of 12 bytes the body is 8 + 4 + 600 + 4 + 600 = 1216 bytes
		// after the header.
		iSize += m_FixedReward[0].Size() * 50;
		
		return iSize;
	}
}
