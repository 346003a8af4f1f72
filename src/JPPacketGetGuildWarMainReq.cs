using System;


/// <summary>
/// 길드 진형전 메인 요청
/// </summary>
public class JPPacketGetGuildWarMainReq : JPPacket
{
	public const short g_Type	= 16200;


    /// <summary>
    /// 길드 UID  
    /// </summary>

    public int m_GuildUID;


	public JPPacketGetGuildWarMainReq()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		// Written right after the header, so the body begins at the header's end offset.
		MUtil.Write(Write, m_GuildUID, iOffset);
		iOffset += 4;
        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketGetGuildWarMainReq pIn)
	{
		base.Set(pIn);

		m_GuildUID = pIn.m_GuildUID;
    }

    /// <param name="Read">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_GuildUID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
        return iOffset;
    }

    /// @return 해당 패킷의 전체 크기를 알려준다.

    public override int Size()
	{
		int iSize = base.Size();

		// One 4-byte field, so the body is 4 bytes.
		iSize += 4;
        return iSize;
    }
}
