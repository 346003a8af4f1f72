/*
 * Serializes a ranking reply: rank type and page as 4-byte integers, a 2-byte data count, and then
 * a fixed block of 6 rank records. Write, Read and Size all follow this one field order after the
 * base packet, and Set copies the same fields from another packet. Changing a field therefore
 * means changing all four methods together.
 */
using System;

/// <summary>
/// 랭킹 기록 전송
/// </summary>
public class JPPacketRankRecordAck : JPPacket
{
	public const short g_Type	= 17901;


    /// <summary>
    /// 랭킹 유형. EnumRankType을 참조하여 볼 수 있다.  
    /// </summary>

    public int m_RankType;


    /// <summary>
    /// 페이지 수  
    /// </summary>

    public int m_Page;


    /// <summary>
    /// 전송 데이터 수  
    /// </summary>

    public short m_DataCount;


    const int MAX_ARRAY0 = 6;
    /// <summary>
    /// Six slots are always sent and read; m_DataCount is carried as its own field and does not
    /// limit the loop.
    /// </summary>
    public RANKRECORD[] m_RankRecord = new RANKRECORD[MAX_ARRAY0];

	public JPPacketRankRecordAck()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);

		MUtil.Write(Write, m_RankType, iOffset);
		iOffset += 4;
		MUtil.Write(Write, m_Page, iOffset);
		iOffset += 4;
		MUtil.Write(Write, m_DataCount, iOffset);
		iOffset += 2;
		// A null array is replaced with a fresh 6-slot array before the loop indexes it.
		if(m_RankRecord == null)
		{
			m_RankRecord = new RANKRECORD[MAX_ARRAY0];
		}
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			m_RankRecord[i].Write(Write, iOffset);
			iOffset += m_RankRecord[i].Size();
		}
        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketRankRecordAck pIn)
	{
		int i;

		base.Set(pIn);

		m_RankType = pIn.m_RankType;
		m_Page = pIn.m_Page;
		m_DataCount = pIn.m_DataCount;
		if(m_RankRecord == null)
		{
			m_RankRecord = new RANKRECORD[MAX_ARRAY0];
		}
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			// pIn.m_RankRecord needs at least 6 entries, or the copy throws.
			m_RankRecord[i].Set(pIn.m_RankRecord[i]);
		}
    }

    /// <param name="Read">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);

		m_RankType = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_Page = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_DataCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		if(m_RankRecord == null)
		{
			m_RankRecord = new RANKRECORD[MAX_ARRAY0];
		}
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			m_RankRecord[i].Read(Read, iOffset);
			iOffset += m_RankRecord[i].Size();
		}
        return iOffset;
    }

    /// @return 해당 패킷의 전체 크기를 알려준다.

    public override int Size()
	{
		int iSize = base.Size();

		iSize += 4;
		iSize += 4;
		iSize += 2;
		if(m_RankRecord == null)
		{
			m_RankRecord = new RANKRECORD[MAX_ARRAY0];
		}
		// With record width w, the total is base + 10 + 6 × w; this holds only while every record
		// is as wide as record 0.
		iSize += m_RankRecord[0].Size() * MAX_ARRAY0;
        return iSize;
    }
}
