/*
 * Serializes a reply that carries a connection flag, a one-byte result, an item count and a fixed
 * block of 50 item records, laid out after the base packet fields. Write and Read go through the
 * fields in the same order and move the offset on by each field's width. Size adds up those
 * widths, so a buffer can be sized before Write is called.
 */
using System;


/// <summary>
/// 일일 접속 보상 전송 
/// </summary>
public class JPPacketDailyConnectionRewardAck : JPPacket
{
	public const short g_Type	= 16021;


    public int m_DailyConnectionFlag;


	/// <summary>
	/// 결과 값  
	/// </summary>
     public byte m_Result;


    /// <summary>
    /// 받은 아이템 수  
    /// </summary>

    public short m_DataCount;


    const int MAX_ARRAY0 = 50;
    /// <summary>
    /// Write and Read always handle all 50 slots, whatever m_DataCount holds; the count travels
    /// only as its own field.
    /// </summary>
    public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[MAX_ARRAY0];

	public JPPacketDailyConnectionRewardAck()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		int i;

		// The base fields come first, so every offset below counts from the end of the base
		// packet.
		iOffset += base.Write(Write, iOffset);

		MUtil.Write(Write, m_DailyConnectionFlag, iOffset);
		iOffset += 4;
		Write[iOffset] = m_Result;
		iOffset++;
		MUtil.Write(Write, m_DataCount, iOffset);
		iOffset += 2;
		if(m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[MAX_ARRAY0];
		}
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			// Each element writes itself at the running offset, and its own Size moves the offset
			// past it.
			m_Data[i].Write(Write, iOffset);
			iOffset += m_Data[i].Size();
		}
        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketDailyConnectionRewardAck pIn)
	{
		int i;

		base.Set(pIn);

		m_DailyConnectionFlag = pIn.m_DailyConnectionFlag;
		m_Result = pIn.m_Result;
		m_DataCount = pIn.m_DataCount;
		if(m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[MAX_ARRAY0];
		}
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			// pIn.m_Data needs at least 50 entries, or the copy throws.
			m_Data[i].Set(pIn.m_Data[i]);
		}
    }

    /// <param name="Read">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);

		m_DailyConnectionFlag = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_Result = Read[iOffset];
		iOffset++;
		m_DataCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		if(m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[MAX_ARRAY0];
		}
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			m_Data[i].Read(Read, iOffset);
			iOffset += m_Data[i].Size();
		}
        return iOffset;
    }

    /// @return 해당 패킷의 전체 크기를 알려준다.

    public override int Size()
	{
		int iSize = base.Size();

		iSize += 4;
		iSize += 1;
		iSize += 2;
		if(m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[MAX_ARRAY0];
		}
		// This assumes every element is as wide as element 0; with element width w, the total is
		// base + 7 + 50 × w.
		iSize += m_Data[0].Size() * MAX_ARRAY0;
        return iSize;
    }
}
