using System;


/// <summary>
/// 길드 진형전 전장 응답
/// </summary>
public class JPPacketGetGuildWarBattleFieldAck : JPPacket
{
	public const short g_Type	= 16209;


    /// <summary>
    /// 자기 팀  
    /// </summary>

    public short m_MyTeam;


    /// <summary>
    /// 자기 공격 횟수  
    /// </summary>

    public short m_MyAttackCount;


    /// <summary>
    /// 최대 공격 횟수  
    /// </summary>

    public short m_MaxAttackCount;


    /// <summary>
    /// 자기 팀 완료 공격 횟수  
    /// </summary>

    public short m_MyTeamFinishAttackCount;


    /// <summary>
    /// 자기 팀 총 멤버 수  
    /// </summary>

    public short m_MyTeamTotalCount;


    /// <summary>
    /// 자기 팀 총 체력 퍼센트  
    /// </summary>

    public short m_MyTeamTotalHp;


    /// <summary>
    /// 적 팀 완료 공격 횟수  
    /// </summary>

    public short m_EnermyFinishAttackCount;


    /// <summary>
    /// 적 팀 총 멤버 수  
    /// </summary>

    public short m_EnermyTotalCount;


    /// <summary>
    /// 적 팀 총 체력 퍼센트  
    /// </summary>

    public short m_EnermyTotalHp;


    /// <summary>
    /// 길드멤버 수  
    /// </summary>

    public short m_DataCount;


    /// <summary>
    /// Fifty member slots are always sent; m_DataCount says how many members are actually valid.
    /// </summary>
    const int MAX_ARRAY0 = 50;
    public GUILDWARMEBER[] m_Data = new GUILDWARMEBER[MAX_ARRAY0];

	public JPPacketGetGuildWarBattleFieldAck()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);

		// Write, Read and Size must keep these ten shorts in the same order; swapping two would
		// silently mix up the values.
		MUtil.Write(Write, m_MyTeam, iOffset);
		iOffset += 2;
		MUtil.Write(Write, m_MyAttackCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, m_MaxAttackCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, m_MyTeamFinishAttackCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, m_MyTeamTotalCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, m_MyTeamTotalHp, iOffset);
		iOffset += 2;
		MUtil.Write(Write, m_EnermyFinishAttackCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, m_EnermyTotalCount, iOffset);
		iOffset += 2;
		MUtil.Write(Write, m_EnermyTotalHp, iOffset);
		iOffset += 2;
		MUtil.Write(Write, m_DataCount, iOffset);
		iOffset += 2;
		if(m_Data == null)
		{
			m_Data = new GUILDWARMEBER[MAX_ARRAY0];
		}
		// All fifty members are written whatever m_DataCount is, keeping the size fixed.
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			m_Data[i].Write(Write, iOffset);
			iOffset += m_Data[i].Size();
		}
        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketGetGuildWarBattleFieldAck pIn)
	{
		int i;

		base.Set(pIn);

		m_MyTeam = pIn.m_MyTeam;
		m_MyAttackCount = pIn.m_MyAttackCount;
		m_MaxAttackCount = pIn.m_MaxAttackCount;
		m_MyTeamFinishAttackCount = pIn.m_MyTeamFinishAttackCount;
		m_MyTeamTotalCount = pIn.m_MyTeamTotalCount;
		m_MyTeamTotalHp = pIn.m_MyTeamTotalHp;
		m_EnermyFinishAttackCount = pIn.m_EnermyFinishAttackCount;
		m_EnermyTotalCount = pIn.m_EnermyTotalCount;
		m_EnermyTotalHp = pIn.m_EnermyTotalHp;
		m_DataCount = pIn.m_DataCount;
		if(m_Data == null)
		{
			m_Data = new GUILDWARMEBER[MAX_ARRAY0];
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

		m_MyTeam = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		m_MyAttackCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		m_MaxAttackCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		m_MyTeamFinishAttackCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		m_MyTeamTotalCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		m_MyTeamTotalHp = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		m_EnermyFinishAttackCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		m_EnermyTotalCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		m_EnermyTotalHp = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		m_DataCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		if(m_Data == null)
		{
			m_Data = new GUILDWARMEBER[MAX_ARRAY0];
		}
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			// Reads fifty entries, each advancing by its own Size().
			m_Data[i].Read(Read, iOffset);
			iOffset += m_Data[i].Size();
		}
        return iOffset;
    }

    /// @return 해당 패킷의 전체 크기를 알려준다.

    public override int Size()
	{
		int iSize = base.Size();

		// These ten lines add 20 bytes, one per short field.
		iSize += 2;
		iSize += 2;
		iSize += 2;
		iSize += 2;
		iSize += 2;
		iSize += 2;
		iSize += 2;
		iSize += 2;
		iSize += 2;
		iSize += 2;
		if(m_Data == null)
		{
			m_Data = new GUILDWARMEBER[MAX_ARRAY0];
		}
		// Member size comes from element 0, so every entry must be the same size; body is 20 +
		// fifty members.
		iSize += m_Data[0].Size() * MAX_ARRAY0;
        return iSize;
    }
}
