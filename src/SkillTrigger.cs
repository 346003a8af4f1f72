/*
 * Fires a unit's trigger skills in response to battle events. SetSkillTrigger sorts the unit's
 * trigger-type skills into per-type buckets holding each skill, its level and its position in the
 * unit's skill list, and it must run before any event method. Each Setting_ method checks its
 * event condition and hands matching bucket entries to PlayTriggerSkill. That method applies the
 * revive, cooldown and chance checks, resolves a target, and passes a SkillDmgInfo to the battle
 * manager and then to the unit's controlled game unit. SetActivate(false) silences every Setting_
 * method.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillTrigger
{
	private GameUnitInfo	m_pOrderUnit;
	private GameBattleManager m_pBattleMng;
	
	
	/// <summary>
	/// Arrays are sized Inferiority + 1 and indexed by trigger type; the three lists at one index
	/// run in parallel, so entry i in each describes the same skill.
	/// </summary>
	private List<SkillData>[] m_pTriggerSkillData = new List<SkillData>[(int)SkillTriggerType.ESkillTrigger_Inferiority+1];
	private List<int>[] m_nTriggerSkillLv = new List<int>[(int)SkillTriggerType.ESkillTrigger_Inferiority+1];
	/// <summary>
	/// Position of the skill in the unit's m_pUseSkill, used to index its m_fSkillUseTime cooldown.
	/// </summary>
	private List<int>[] m_nTriggerSkillIdx = new List<int>[(int)SkillTriggerType.ESkillTrigger_Inferiority+1];
	/// <summary>
	/// Set once a revive skill fires; it blocks further revive skills until Setting_Dead clears it.
	/// </summary>
	private bool m_bAbnormalType_Revive;
	private bool m_ActivateState = true;
	/// <summary>
	/// Per-type re-entry guard: it is nonzero while that type's skills are being played, so a
	/// nested call for the same type returns at once.
	/// </summary>
	private int[] TriggerFunctionCallCount = new int[(int)SkillTriggerType.ESkillTrigger_Inferiority+1];
	
	public SkillTrigger ()
	{
	}
	public void			SetActivate(bool State)
	{
		m_ActivateState = State;
	}
	/// <summary>
	/// Also resets every re-entry guard. Existing buckets are appended to rather than cleared.
	/// </summary>
	public void			SetSkillTrigger(GameUnitInfo pUnit)
	{
		m_pOrderUnit = pUnit;
		m_pBattleMng = pUnit.m_pBattleMgr;
		
		
		for(int i=0;i<(int)SkillTriggerType.ESkillTrigger_Inferiority+1;i++)
		{
			TriggerFunctionCallCount[i] = 0;
		}
		
		SkillData		SkillList;
		
		int		TriggerIdx = 0;
		for(int i =0; i< m_pOrderUnit.m_pUseSkill.Count; i++)
		{
			SkillList = m_pOrderUnit.m_pUseSkill[i];
			if(SkillList == null)
				continue;
			// Keeps only trigger skills whose type is strictly above None and at most Inferiority,
			// which keeps every index inside the arrays.
			if(SkillList.bySkillType == (byte)ESkillType.ESkill_Trigger && 
				SkillList.byTriggerType > (int)SkillTriggerType.ESkillTrigger_None &&
				SkillList.byTriggerType < (int)SkillTriggerType.ESkillTrigger_Inferiority+1)
			{
				TriggerIdx = SkillList.byTriggerType;
				if(m_pTriggerSkillData[TriggerIdx] == null)
				{
					m_pTriggerSkillData[TriggerIdx] = new List<SkillData>();
					m_nTriggerSkillLv[TriggerIdx] = new List<int>();
					m_nTriggerSkillIdx[TriggerIdx] = new List<int>();
				}
				m_pTriggerSkillData[TriggerIdx].Add(SkillList);
				// Levels are read at the same index i, so m_pUseSkillLevel must run parallel to
				// m_pUseSkill.
				m_nTriggerSkillLv[TriggerIdx].Add(m_pOrderUnit.m_pUseSkillLevel[i]);
				m_nTriggerSkillIdx[TriggerIdx].Add(i);
			}
		}
	}
	
	/// <summary>
	/// nSkillTriggerType must be a valid array index; an empty bucket or an out-of-range nListIdx
	/// returns quietly.
	/// </summary>
	public void			PlayTriggerSkill(int nSkillTriggerType, int nListIdx, int nTagetID = -1)
	{
		if(m_pOrderUnit.m_pControlGameUnit == null)
			return;
		
		if(m_pTriggerSkillData[nSkillTriggerType] == null || m_pTriggerSkillData[nSkillTriggerType].Count <= 0)
			return;
		
		if(m_pTriggerSkillData[nSkillTriggerType].Count <= nListIdx || nListIdx < 0)
			return;
		
		List<SkillData>	SkillList = m_pTriggerSkillData[nSkillTriggerType];
		SkillData	SeltSkill = SkillList[nListIdx];
		
		List<int>	UseSkillIdList = m_nTriggerSkillIdx[nSkillTriggerType];
		
		if(SeltSkill.byAbnormalType == (byte)SKILL_ABNORMAL_TYPE.EABNORMAL_TYPE_REVIVE && m_bAbnormalType_Revive == true)
			return;
		
		// Remaining cooldown blocks the skill only when the skill has a cooldown at all.
		if(m_pOrderUnit.m_fSkillUseTime[UseSkillIdList[nListIdx]] > 0 && SeltSkill.iCoolingTime > 0)
			return;
		
		int TriggerSkillLv = m_nTriggerSkillLv[nSkillTriggerType][nListIdx];
		
		// The use rate is out of 10000, and a rate of 0 or less always passes.
		// Random.Range(0,10000) returns 0 to 9999, so a rate of 2500 passes on 2501 of 10000
		// rolls, about 25%.
		if(SeltSkill.GetUseRate(TriggerSkillLv) > 0 &&
		   SeltSkill.GetUseRate(TriggerSkillLv) < Random.Range(0,10000))
		{
			return;
		}
		
		bool	bFriendAttack = m_pOrderUnit.IsFriendAttack();
		// Milliseconds become seconds, so 5000 becomes 5.0. This is set before the target is
		// resolved, so a skill whose target then fails still goes on cooldown.
		m_pOrderUnit.m_fSkillUseTime[UseSkillIdList[nListIdx]] = SeltSkill.iCoolingTime * 0.001f;
		
		// Party and ally skills start from the caster itself instead of the passed target.
		if(SeltSkill.byUseType == (int)SkillUseTargetType.EUSETARGET_PARTY || SeltSkill.byUseType == (int)SkillUseTargetType.EUSETARGET_ALLIES)
		{
			nTagetID = m_pOrderUnit.m_iUID;
		}
		
		GameUnitInfo	TagetUnit = m_pBattleMng.GetUnit(nTagetID);
		
		// The final target comes from HitTagetAutoSetting, and a null result ends the attempt.
		GameUnitInfo pTagetUnitInfo = m_pOrderUnit.HitTagetAutoSetting(SeltSkill, m_pOrderUnit, TagetUnit, bFriendAttack, false);
		
		if(pTagetUnitInfo == null)
			return;
		
		nTagetID = pTagetUnitInfo.m_iUID;
		
		GameUnit pTagetUnit = pTagetUnitInfo.m_pControlGameUnit;
		
		if(pTagetUnit == null)
			return;
		Vector3 vecTagetPos = pTagetUnit.GetPosition();
		
		SkillDmgInfo pSkillInfo = new SkillDmgInfo();
		
		pSkillInfo.pSkill = SeltSkill;
		pSkillInfo.iSkillLevel = TriggerSkillLv;
		pSkillInfo.SkillTarget = nTagetID;
		pSkillInfo.SkillTargetX = vecTagetPos.x;
		pSkillInfo.SkillTargetZ = vecTagetPos.z;
		
		if(SeltSkill.byAbnormalType == (byte)SKILL_ABNORMAL_TYPE.EABNORMAL_TYPE_REVIVE)
		{
			m_bAbnormalType_Revive = true;
		}
		
		// Damage is calculated first; then the controlled unit plays the skill with the same
		// filled-in info.
		m_pBattleMng.CalcSkillDmg(m_pOrderUnit.m_iUID, pSkillInfo, true);
		m_pOrderUnit.m_pControlGameUnit.ProcSkill(pSkillInfo);
	}
	
	/// <summary>
	/// Fires each HP-low skill whose threshold, max HP * param / 10000, the HP just crossed
	/// downward. With max HP 10000 and param 3000 the threshold is 3000, so a drop from 3500 to
	/// 2900 fires the skill and a drop from 2900 to 2500 does not.
	/// </summary>
	public void			Setting_HPPerDown(long nPrvHP, long nNowHP, int nTagetID = -1)
	{
		if(m_ActivateState == false)
			return;
		
		int nTriggerIndex = (int)SkillTriggerType.ESkillTrigger_HPLow;
		// The empty-bucket return below leaves this guard raised; SetSkillTrigger lowers all
		// guards again.
		if(TriggerFunctionCallCount[nTriggerIndex] != 0)
			return;
		TriggerFunctionCallCount[nTriggerIndex]++;
		
		float fBaseHPRate = 0;
		SkillData		SkillList;
		
		if(m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_HPLow] == null ||
			m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_HPLow].Count <= 0)
			return;
				
		for(int i = 0; i < m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_HPLow].Count; i++)
		{
			SkillList = m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_HPLow][i];
				
			fBaseHPRate = m_pOrderUnit.GetMaxHP() * (SkillList.GetActionBaseParam(m_nTriggerSkillLv[(int)SkillTriggerType.ESkillTrigger_HPLow][i]) / 10000.0f);
			
			if(fBaseHPRate < nPrvHP && fBaseHPRate >= nNowHP)
			{
				PlayTriggerSkill((int)SkillTriggerType.ESkillTrigger_HPLow, i, nTagetID);
			}
		}
		
		TriggerFunctionCallCount[nTriggerIndex] = 0;
	}
	
	/// <summary>
	/// Clears the revive flag first, so each death can fire a revive skill again, then tries every
	/// death skill in order.
	/// </summary>
	public void		Setting_Dead(int nTagetID = -1)
	{
		if(m_ActivateState == false)
			return;
		
		int nTriggerIndex = (int)SkillTriggerType.ESkillTrigger_Dead;
		if(TriggerFunctionCallCount[nTriggerIndex] != 0)
			return;
		TriggerFunctionCallCount[nTriggerIndex]++;
		
		if(m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Dead] == null ||
			m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Dead].Count <= 0)
			return;
		
		m_bAbnormalType_Revive = false;
		
		for(int i = 0; i < m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Dead].Count; i++)
		{
			PlayTriggerSkill((int)SkillTriggerType.ESkillTrigger_Dead, i, nTagetID);
		}
		
		TriggerFunctionCallCount[nTriggerIndex] = 0;
	}
	
	/// <summary>
	/// Tries each hit skill in bucket order, and each one passes PlayTriggerSkill's checks on its
	/// own.
	/// </summary>
	public void		Setting_Hit(int nTagetID = -1)
	{
		if(m_ActivateState == false)
			return;
		
		int nTriggerIndex = (int)SkillTriggerType.ESkillTrigger_Hit;
		if(TriggerFunctionCallCount[nTriggerIndex] != 0)
			return;
		
		TriggerFunctionCallCount[nTriggerIndex]++;
		
		if(m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Hit] == null ||
			m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Hit].Count <= 0)
			return;
		
		for(int i = 0; i < m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Hit].Count; i++)
		{
			PlayTriggerSkill((int)SkillTriggerType.ESkillTrigger_Hit, i, nTagetID);
		}
		
		TriggerFunctionCallCount[nTriggerIndex] = 0;
	}
	
	/// <summary>
	/// Same pattern as Setting_Hit, for kill skills.
	/// </summary>
	public void		Setting_Kill(int nTagetID = -1)
	{
		if(m_ActivateState == false)
			return;
		
		int nTriggerIndex = (int)SkillTriggerType.ESkillTrigger_Kill;
		if(TriggerFunctionCallCount[nTriggerIndex] != 0)
			return;
		
		TriggerFunctionCallCount[nTriggerIndex]++;
		
		if(m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Kill] == null ||
			m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Kill].Count <= 0)
			return;
		
		for(int i = 0; i < m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Kill].Count; i++)
		{
			PlayTriggerSkill((int)SkillTriggerType.ESkillTrigger_Kill, i, nTagetID);
		}
		
		TriggerFunctionCallCount[nTriggerIndex] = 0;
	}
	
	public void		Setting_Attack(int nTagetID = -1)
	{
		if(m_ActivateState == false)
			return;
		
		int nTriggerIndex = (int)SkillTriggerType.ESkillTrigger_Attack;
		if(TriggerFunctionCallCount[nTriggerIndex] != 0)
			return;
		
		TriggerFunctionCallCount[nTriggerIndex]++;
		
		if(m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Attack] == null ||
			m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Attack].Count <= 0)
			return;
		
		for(int i = 0; i < m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Attack].Count; i++)
		{
			PlayTriggerSkill((int)SkillTriggerType.ESkillTrigger_Attack, i, nTagetID);
		}
		
		TriggerFunctionCallCount[nTriggerIndex] = 0;
	}
	
	public void		Setting_RecoveryUse(int nTagetID = -1)
	{
		if(m_ActivateState == false)
			return;
		
		int nTriggerIndex = (int)SkillTriggerType.ESkillTrigger_Recovery_Use;
		if(TriggerFunctionCallCount[nTriggerIndex] != 0)
			return;
		
		TriggerFunctionCallCount[nTriggerIndex]++;
		
		if(m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Recovery_Use] == null ||
			m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Recovery_Use].Count <= 0)
			return;
		
		for(int i = 0; i < m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Recovery_Use].Count; i++)
		{
			PlayTriggerSkill((int)SkillTriggerType.ESkillTrigger_Recovery_Use, i, nTagetID);
		}
		
		TriggerFunctionCallCount[nTriggerIndex] = 0;
	}
	
	public void		Setting_RecoveryReceive(int nTagetID = -1)
	{
		if(m_ActivateState == false)
			return;
		
		int nTriggerIndex = (int)SkillTriggerType.ESkillTrigger_Recovery_Get;
		if(TriggerFunctionCallCount[nTriggerIndex] != 0)
			return;
		
		TriggerFunctionCallCount[nTriggerIndex]++;
		
		if(m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Recovery_Get] == null ||
			m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Recovery_Get].Count <= 0)
			return;
		
		for(int i = 0; i < m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Recovery_Get].Count; i++)
		{
			PlayTriggerSkill((int)SkillTriggerType.ESkillTrigger_Recovery_Get, i, nTagetID);
		}
		
		TriggerFunctionCallCount[nTriggerIndex] = 0;
	}
	
	public void		Setting_Miss(int nTagetID = -1)
	{
		if(m_ActivateState == false)
			return;
		
		int nTriggerIndex = (int)SkillTriggerType.ESkillTrigger_Miss;
		if(TriggerFunctionCallCount[nTriggerIndex] != 0)
			return;
		
		TriggerFunctionCallCount[nTriggerIndex]++;
		
		if(m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Miss] == null ||
			m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Miss].Count <= 0)
			return;
		
		for(int i = 0; i < m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Miss].Count; i++)
		{
			PlayTriggerSkill((int)SkillTriggerType.ESkillTrigger_Miss, i, nTagetID);
		}
		
		TriggerFunctionCallCount[nTriggerIndex] = 0;
	}
	
	/// <summary>
	/// Fires each move-distance skill whose threshold, param * 0.01, is below the current distance;
	/// param 500 gives 5.0, so a distance of 5.2 fires it. Unlike the HP check, this fires on every
	/// call while the distance stays above the threshold.
	/// </summary>
	public void		Setting_Move(float nPrvDist, float nNowDist, int nTagetID = -1)
	{
		if(m_ActivateState == false)
			return;
		
		int nTriggerIndex = (int)SkillTriggerType.ESkillTrigger_Move_Dist;
		if(TriggerFunctionCallCount[nTriggerIndex] != 0)
			return;
		
		TriggerFunctionCallCount[nTriggerIndex]++;
		
		float BaseDistRate = 0;
		SkillData	SkillList;
		
		if(m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Move_Dist] == null ||
			m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Move_Dist].Count <= 0)
			return;
		
		for(int i = 0; i < m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Move_Dist].Count; i++)
		{
			SkillList = m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Move_Dist][i];
				
			BaseDistRate = SkillList.GetActionBaseParam(m_nTriggerSkillLv[(int)SkillTriggerType.ESkillTrigger_Move_Dist][i])  * 0.01f;
			
			if(BaseDistRate < nNowDist)
			{
				PlayTriggerSkill((int)SkillTriggerType.ESkillTrigger_Move_Dist, i, nTagetID);
			}
		}
		
		TriggerFunctionCallCount[nTriggerIndex] = 0;
	}
	
	/// <summary>
	/// Beyond the activation and re-entry guards, this method checks no condition of its own before
	/// trying every inferiority skill.
	/// </summary>
	public void		Setting_Inferiority(int nTagetID = -1)
	{
		if(m_ActivateState == false)
			return;
		
		int nTriggerIndex = (int)SkillTriggerType.ESkillTrigger_Inferiority;
		if(TriggerFunctionCallCount[nTriggerIndex] != 0)
			return;
		
		TriggerFunctionCallCount[nTriggerIndex]++;
		
		if(m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Inferiority] == null ||
			m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Inferiority].Count <= 0)
			return;
		
		for(int i = 0; i < m_pTriggerSkillData[(int)SkillTriggerType.ESkillTrigger_Inferiority].Count; i++)
		{
			PlayTriggerSkill((int)SkillTriggerType.ESkillTrigger_Inferiority, i, nTagetID);
		}
		
		TriggerFunctionCallCount[nTriggerIndex] = 0;
	}
}
