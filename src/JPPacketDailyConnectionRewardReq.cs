using System;


/// <summary>
/// 일일 접속 보상 요청
/// </summary>
public class JPPacketDailyConnectionRewardReq : JPPacket
{
	public const short g_Type	= 16020;


    public int m_ConnectionRewardIndex;


    public byte m_MaxCheck;


	public JPPacketDailyConnectionRewardReq()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		// A 4-byte index comes first, then a single byte.
		MUtil.Write(Write, m_ConnectionRewardIndex, iOffset);
		iOffset += 4;
		// Stored as one raw byte with no conversion call.
		Write[iOffset] = m_MaxCheck;
		iOffset++;
        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketDailyConnectionRewardReq pIn)
	{
		base.Set(pIn);

		m_ConnectionRewardIndex = pIn.m_ConnectionRewardIndex;
		m_MaxCheck = pIn.m_MaxCheck;
    }

    /// <param name="Read">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_ConnectionRewardIndex = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_MaxCheck = Read[iOffset];
		iOffset++;
        return iOffset;
    }

    /// @return 해당 패킷의 전체 크기를 알려준다.

    public override int Size()
	{
		int iSize = base.Size();

		iSize += 4;
		// The lone byte adds 1, so the body is 5 bytes and not aligned to 4.
		iSize += 1;
        return iSize;
    }
}
