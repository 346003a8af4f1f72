using System;


/// <summary>
/// 일일 접속 보상 데이터
/// </summary>
public class JPPacketDailyConnectionRewardDataAck : JPPacket
{
	public const short g_Type	= 16011;


	/// <summary>
	/// 최종 접속 시간  
	/// </summary>
     public long m_DailyConnectionTime;


    public int m_DailyConnectionFlag;

	public JPPacketDailyConnectionRewardDataAck()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		// The time is an 8-byte long, so 8 bytes are skipped before the 4-byte flag.
		MUtil.Write(Write, m_DailyConnectionTime, iOffset);
		iOffset += 8;
		MUtil.Write(Write, m_DailyConnectionFlag, iOffset);
		iOffset += 4;
        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketDailyConnectionRewardDataAck pIn)
	{
		base.Set(pIn);

		m_DailyConnectionTime = pIn.m_DailyConnectionTime;
		m_DailyConnectionFlag = pIn.m_DailyConnectionFlag;
    }

    /// <param name="Read">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		// Read order and widths must mirror Write: 8 bytes then 4.
		m_DailyConnectionTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		m_DailyConnectionFlag = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
        return iOffset;
    }

    /// @return 해당 패킷의 전체 크기를 알려준다.

    public override int Size()
	{
		int iSize = base.Size();

		// 8 for the long and 4 for the int, 12 bytes after the header.
		iSize += 8;
		iSize += 4;
        return iSize;
    }
}
