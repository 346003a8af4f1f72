using System;


/// <summary>
/// 길드 진형전 전장 요청
/// </summary>
public class JPPacketGetGuildWarBattleFieldReq : JPPacket
{
	public const short g_Type	= 16208;


    /// <summary>
    /// 길드 진형전 index  
    /// </summary>

    public int m_GuildWarIndex;


    /// <summary>
    /// 자기 팀  
    /// </summary>

    public short m_MyTeam;


	public JPPacketGetGuildWarBattleFieldReq()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		// Order is index then team; Read must match this.
		MUtil.Write(Write, m_GuildWarIndex, iOffset);
		iOffset += 4;
		MUtil.Write(Write, m_MyTeam, iOffset);
		iOffset += 2;
        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketGetGuildWarBattleFieldReq pIn)
	{
		base.Set(pIn);

		m_GuildWarIndex = pIn.m_GuildWarIndex;
		m_MyTeam = pIn.m_MyTeam;
    }

    /// <param name="Read">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_GuildWarIndex = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_MyTeam = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
        return iOffset;
    }

    /// @return 해당 패킷의 전체 크기를 알려준다.

    public override int Size()
	{
		int iSize = base.Size();

		// 4 + 2 = 6 bytes after the header.
		iSize += 4;
		iSize += 2;
        return iSize;
    }
}
