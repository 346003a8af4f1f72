/*
 * Turns two mission-package messages into bytes and back, on the same pattern as the other
 * packets. Each class extends JPPacket, handles the base part first and then its payload at a
 * running offset, and Size adds the payload widths to the base size. The data response sends a
 * 2-byte count followed by a fixed block of 50 entries. The receive request sends two 4-byte
 * integers, 8 bytes.
 */
using System;
using System.Net.Sockets;

//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketMissionPackageDataAck : JPPacket
{
	//미션 패키지 데이터
	public const Int16 g_Type = 0x00003A99;
	/// <summary>
	/// Written and read as 2 bytes, but never used to limit the loops, which always cover all 50
	/// slots.
	/// </summary>
	public Int16 m_DataCount;
	/// <summary>
	/// Indexed 0 to 49 without a length check; only a null array is replaced.
	/// </summary>
	public MISSION_PACKAGE_DATA[] m_Data = new MISSION_PACKAGE_DATA[50];

	//------------------------------------------------------------------------------------------
	public JPPacketMissionPackageDataAck()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		Int32	i;
		iOffset	+=base.Write(Write, iOffset);
		//Array with const Index
		MUtil.Write(Write, m_DataCount, iOffset);
		iOffset += 2;
		if (m_Data == null) { m_Data = new MISSION_PACKAGE_DATA[50]; }
		// Every slot is written, so the block length does not depend on m_DataCount. For example,
		// 30-byte entries give 1500 bytes.
		for (i = 0; i < 50; i++) { m_Data[i].Write(Write, iOffset); iOffset += m_Data[i].Size(); }
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketMissionPackageDataAck pIn)
	{
		Int32	i;
		base.Set(pIn);
		m_DataCount = pIn.m_DataCount;
		if (m_Data == null) { m_Data = new MISSION_PACKAGE_DATA[50]; }
		// pIn.m_Data must be non-null and hold at least 50 entries.
		for (i = 0; i < 50; i++) { m_Data[i].Set(pIn.m_Data[i]); }
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		Int32	i;
		iOffset	+=base.Read(Read, iOffset);
		m_DataCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		if (m_Data == null) { m_Data = new MISSION_PACKAGE_DATA[50]; }
		// Reads the 50 slots back in Write's order, each moving the offset by its own size.
		for (i = 0; i < 50; i++) { m_Data[i].Read(Read, iOffset); iOffset += m_Data[i].Size(); }
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
		iSize = base.Size();
		iSize += 2;													// m_DataCount
		if (m_Data == null) { m_Data = new MISSION_PACKAGE_DATA[50]; }
		// Payload is 2 + 50 × slot 0's size, matching Write only while all slots are the same
		// size.
		iSize += m_Data[0].Size() * 50;	// m_Data
		return iSize;
	}
	//------------------------------------------------------------------------------------------
}


//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
public class JPPacketMissionPackageReceiveReq : JPPacket
{
	//미션 패키지 보상 수령 요청
	public const Int16 g_Type = 0x00003AA2;
	public Int32 m_Group;
	public Int32 m_Index;

	//------------------------------------------------------------------------------------------
	public JPPacketMissionPackageReceiveReq()
	{ 
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Write(byte[] Write, Int32 iOffset)
	{
		iOffset	+=base.Write(Write, iOffset);
		// Group, then index, 4 bytes each; Read takes them in this order.
		MUtil.Write(Write, m_Group, iOffset);
		iOffset += 4;
		MUtil.Write(Write, m_Index, iOffset);
		iOffset += 4;
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public void Set(JPPacketMissionPackageReceiveReq pIn)
	{
		base.Set(pIn);
		m_Group = pIn.m_Group;
		m_Index = pIn.m_Index;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Read(byte[] Read, Int32 iOffset)
	{
		iOffset	+=base.Read(Read, iOffset);
		m_Group = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_Index = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}
	//------------------------------------------------------------------------------------------
	public override Int32 Size()
	{    
		Int32	iSize = 0;
		iSize = base.Size();
		// 4 + 4 = 8 payload bytes.
		iSize += 4;								// m_Group
		iSize += 4;								// m_Index
		return iSize;
	}
	//------------------------------------------------------------------------------------------
}
