using System;


/// <summary>
/// 길드 진형전 메인 응답
/// </summary>
public class JPPacketGetGuildWarMainAck : JPPacket
{
	public const short g_Type	= 16201;


    /// <summary>
    /// 시즌  
    /// </summary>

    public short m_Season;


    /// <summary>
    /// 진행da 진형전 단계 [ EnumGuildWarStep ]  
    /// </summary>

    public short m_Step;


    /// <summary>
    /// 길드진형전 종료까지 남은 시간. 기획서 130줄 5번. 주간 길드 진형전 동작 흐름 참조.  
    /// </summary>

    public long m_RemainTime;


    /// <summary>
    /// 길드 진형전 index  
    /// </summary>

    public int m_GuildWarIndex;


    /// <summary>
    /// 길드들 아이템 수  
    /// </summary>

    public short m_DataCount;


    /// <summary>
    /// Two guild slots are always sent, one per side; m_DataCount does not change how many are
    /// written.
    /// </summary>
    const int MAX_ARRAY0 = 2;
    public GUILDWARGUILD[] m_Data = new GUILDWARGUILD[MAX_ARRAY0];

	public JPPacketGetGuildWarMainAck()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);

		MUtil.Write(Write, m_Season, iOffset);
		iOffset += 2;
		MUtil.Write(Write, m_Step, iOffset);
		iOffset += 2;
		// RemainTime is an 8-byte long and must be read with ToInt64 to stay in step.
		MUtil.Write(Write, m_RemainTime, iOffset);
		iOffset += 8;
		MUtil.Write(Write, m_GuildWarIndex, iOffset);
		iOffset += 4;
		MUtil.Write(Write, m_DataCount, iOffset);
		iOffset += 2;
		if(m_Data == null)
		{
			m_Data = new GUILDWARGUILD[MAX_ARRAY0];
		}
		// Both slots are written even if fewer guilds are filled, keeping the length fixed.
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			m_Data[i].Write(Write, iOffset);
			iOffset += m_Data[i].Size();
		}
        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketGetGuildWarMainAck pIn)
	{
		int i;

		base.Set(pIn);

		m_Season = pIn.m_Season;
		m_Step = pIn.m_Step;
		m_RemainTime = pIn.m_RemainTime;
		m_GuildWarIndex = pIn.m_GuildWarIndex;
		m_DataCount = pIn.m_DataCount;
		if(m_Data == null)
		{
			m_Data = new GUILDWARGUILD[MAX_ARRAY0];
		}
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			m_Data[i].Set(pIn.m_Data[i]);
		}
    }

    /// <param name="Read">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);

		m_Season = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		m_Step = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		// Width must match Write exactly; reading 4 bytes here would misplace every later field.
		m_RemainTime = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		m_GuildWarIndex = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_DataCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		if(m_Data == null)
		{
			m_Data = new GUILDWARGUILD[MAX_ARRAY0];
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

		iSize += 2;
		iSize += 2;
		iSize += 8;
		iSize += 4;
		iSize += 2;
		if(m_Data == null)
		{
			m_Data = new GUILDWARGUILD[MAX_ARRAY0];
		}
		// Header plus 2 + 2 + 8 + 4 + 2 = 18 bytes, plus two guild entries of equal size.
		iSize += m_Data[0].Size() * MAX_ARRAY0;
        return iSize;
    }
}
