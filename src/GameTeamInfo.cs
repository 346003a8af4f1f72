
/*
 * Tracks one team during a battle: its ID, its friendly team IDs, its units and a cached HP ratio.
 * IsFriend treats the team itself, and any ID added through AddFriendTeam, as friendly. CalTeamHP
 * sums current and max HP over all units and stores the clamped ratio in m_fTeamHPPer.
 * IsCheckReserveSummmonerSkillOtherUnit counts living units that either are their scene's
 * summoner-skill unit or, apart from the given UID, hold an active summon-skill reservation.
 */
using System.Collections.Generic;

public class GameTeamInfo
{
    public int m_iTeamID;
    public bool m_bPlayerTeam;
    public bool m_bAutoSkillUse;
    public float m_fGlobalCoolTime;
    public float m_fTeamHPPer;
    public int m_iSpawnGroup;

    public bool m_bOrderActive;
    public bool m_bAllUnitDie;

    public GameBattleManager m_pBattleMgr;

    public int m_iTotalDmg;

    public List<int> m_FriendTeamIDS = new List<int>();
    public List<GameUnitInfo> m_UnitInfos = new List<GameUnitInfo>();

    public GameTeamInfo()
    {
        // Starts at full HP, so readers see 100% until CalTeamHP first runs.
        m_fTeamHPPer = 1.0f;
    }

    public bool IsFriend(int iTeamID)
    {
        // A team counts as its own friend even if its ID was never added to the list.
        if (iTeamID == m_iTeamID)
        {
            return true;
        }

        int i = 0;

        for (i = 0; i < m_FriendTeamIDS.Count; ++i)
        {
            if (m_FriendTeamIDS[i] == iTeamID)
            {
                return true;
            }
        }

		return false;
	}

    public void AddFriendTeam(int iTeam)
    {
        // Duplicates are not checked, and IsFriend stops at the first match.
        m_FriendTeamIDS.Add(iTeam);
	}

    // 다른 유닛들이 용병단서포트를 예약중인지체크
    public int IsCheckReserveSummmonerSkillOtherUnit(int iUID)
    {
        int i = 0;

        int iReserveSummonerCount = 0;

        // 여기서 이미 사용중인애니 예약중인애 체크
        for(i = 0; i < m_UnitInfos.Count; ++i)
        {
            if (m_UnitInfos[i].m_iUnitState == (int)UNITSTATE.UNITSTATE_DEAD)
            {
                continue;
            }

            // This unit counts even when it has the passed UID, because the UID exclusion applies
            // only in the else branch.
            if(m_UnitInfos[i].m_pNowGameScene.m_pSummonerSkillUnit == m_UnitInfos[i])
            {
                iReserveSummonerCount++;
            }
            else if (m_UnitInfos[i].m_iUID != iUID)
            {
                if (m_UnitInfos[i].m_ReserveInfos[ReserveInfo.RESERVESUMMONSKILL].bActive == true)
                {
                    iReserveSummonerCount++;
                }
            }
        }

        return iReserveSummonerCount;
    }

    public void CalTeamHP()
    {
        double dMaxHP = 0.0f;
        double dNowHP = 0.0f;

        for (int i = 0; i < m_UnitInfos.Count; ++i)
        {
            dMaxHP += m_UnitInfos[i].m_pControlGameUnit.GetMaxHP();

            // Negative HP is skipped, not subtracted. For example, units at 50/100 and -20/100
            // give 50/200 = 0.25.
            if (m_UnitInfos[i].m_pControlGameUnit.GetHP() >= 0)
            {
                dNowHP += m_UnitInfos[i].m_pControlGameUnit.GetHP();
            }
        }

        if (dMaxHP <= 0)
        {
            dMaxHP = 0.0f;
        }

        if (dNowHP <= 0)
        {
            dNowHP = 0.0f;
        }

        if (dMaxHP <= dNowHP)
        {
            dNowHP = dMaxHP;
        }

        // An empty team or a zero total max HP gives 0 instead of dividing by zero.
        if (dMaxHP > 0)
        {
            m_fTeamHPPer = (float)(dNowHP / dMaxHP);
        }
        else
        {
            m_fTeamHPPer = 0.0f;
        }
    }

}
