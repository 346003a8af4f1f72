using System;


/// <summary>
/// 랭킹 기록 요청
/// </summary>
public class JPPacketRankRecordReq : JPPacket
{
	/// <summary>
	/// Message id 17900; it pairs with JPPacketRankRecordAck, which uses 17901.
	/// </summary>
	public const short g_Type	= 17900;


    /// <summary>
    /// 랭킹 유형. EnumRankType을 참조하여 볼 수 있다.  
    /// </summary>

    public int m_RankType;
    /// <summary>
    /// 페이지 수  
    /// </summary>

    public int m_Page;


	public JPPacketRankRecordReq()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		// The base header is written first, and every field below sits at the offset the header
		// leaves behind.
		iOffset += base.Write(Write, iOffset);

		MUtil.Write(Write, m_RankType, iOffset);
		iOffset += 4;
		// Read takes the fields in this same order, so RankType must stay ahead of Page.
		MUtil.Write(Write, m_Page, iOffset);
		iOffset += 4;
        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketRankRecordReq pIn)
	{
		base.Set(pIn);

		m_RankType = pIn.m_RankType;
		m_Page = pIn.m_Page;
    }

    /// <param name="Read">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_RankType = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_Page = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
        return iOffset;
    }

    /// @return 해당 패킷의 전체 크기를 알려준다.

    public override int Size()
	{
		int iSize = base.Size();

		// Two 4-byte ints make 8 bytes after the header; this must match what Write advances.
		iSize += 4;
		iSize += 4;
        return iSize;
    }
}
