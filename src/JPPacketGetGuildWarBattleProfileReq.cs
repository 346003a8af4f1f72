using System;


/// <summary>
/// 길드 진행전 전장 프로핀 요청
/// </summary>
public class JPPacketGetGuildWarBattleProfileReq : JPPacket
{
	public const short g_Type	= 16210;


    /// <summary>
    /// 길드 진형전 index  
    /// </summary>

    public int m_GuildWarIndex;


    /// <summary>
    /// 전장 index  
    /// </summary>

    public short m_BattleFieldIndex;


    /// <summary>
    /// 자기 팀  
    /// </summary>

    public short m_MyTeam;


	public JPPacketGetGuildWarBattleProfileReq()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		// Write and Read must share this order: index, battlefield, team.
		MUtil.Write(Write, m_GuildWarIndex, iOffset);
		iOffset += 4;
		MUtil.Write(Write, m_BattleFieldIndex, iOffset);
		iOffset += 2;
		MUtil.Write(Write, m_MyTeam, iOffset);
		iOffset += 2;
        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketGetGuildWarBattleProfileReq pIn)
	{
		base.Set(pIn);

		m_GuildWarIndex = pIn.m_GuildWarIndex;
		m_BattleFieldIndex = pIn.m_BattleFieldIndex;
		m_MyTeam = pIn.m_MyTeam;
    }

    /// <param name="Read">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_GuildWarIndex = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_BattleFieldIndex = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		m_MyTeam = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
        return iOffset;
    }

    /// @return 해당 패킷의 전체 크기를 알려준다.

    public override int Size()
	{
		int iSize = base.Size();

		// 4 + 2 + 2 = 8 bytes after the header.
		iSize += 4;
		iSize += 2;
		iSize += 2;
        return iSize;
    }
}
