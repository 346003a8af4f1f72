/*
 * Serializes an event list reply: a 4-byte event count and then a fixed block of 10 event records,
 * written and read in the same order after the base packet fields. Size adds 4 plus ten times the
 * width of the first record, which matches the offsets that Write and Read move through.
 */
using System;


/// <summary>
/// 이벤트 리스트 전송
/// </summary>
public class JPPacketEventListAck : JPPacket
{
	public const short g_Type	= 16001;


    /// <summary>
    /// 이벤트 수  
    /// </summary>

    public int m_EventCount;


    const int MAX_ARRAY0 = 10;
    /// <summary>
    /// Write and Read always handle all 10 slots; m_EventCount does not shorten the block.
    /// </summary>
    public DB_EVENT_DATA[] m_EventData = new DB_EVENT_DATA[MAX_ARRAY0];

	public JPPacketEventListAck()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);

		MUtil.Write(Write, m_EventCount, iOffset);
		iOffset += 4;
		if(m_EventData == null)
		{
			m_EventData = new DB_EVENT_DATA[MAX_ARRAY0];
		}
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			m_EventData[i].Write(Write, iOffset);
			iOffset += m_EventData[i].Size();
		}
        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketEventListAck pIn)
	{
		int i;

		base.Set(pIn);

		m_EventCount = pIn.m_EventCount;
		if(m_EventData == null)
		{
			m_EventData = new DB_EVENT_DATA[MAX_ARRAY0];
		}
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			// Copies slot by slot through each record's Set, so pIn.m_EventData must hold at least
			// 10 entries.
			m_EventData[i].Set(pIn.m_EventData[i]);
		}
    }

    /// <param name="Read">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);

		m_EventCount = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		if(m_EventData == null)
		{
			m_EventData = new DB_EVENT_DATA[MAX_ARRAY0];
		}
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			// Each record reads itself from the running offset, and its Size moves the offset past
			// it.
			m_EventData[i].Read(Read, iOffset);
			iOffset += m_EventData[i].Size();
		}
        return iOffset;
    }

    /// @return 해당 패킷의 전체 크기를 알려준다.

    public override int Size()
	{
		int iSize = base.Size();

		iSize += 4;
		if(m_EventData == null)
		{
			m_EventData = new DB_EVENT_DATA[MAX_ARRAY0];
		}
		iSize += m_EventData[0].Size() * MAX_ARRAY0;
        return iSize;
    }
}
