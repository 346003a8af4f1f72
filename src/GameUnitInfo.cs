/*
 * Keeps one unit's battle state (HP and stats held XORed with keys, rage and force gauges, buffs
 * and debuffs, aggro, skill cooldowns and reserved actions) and runs its behaviour each frame.
 * Update drives a state machine: in stand, FindUseSkill or FindUseRaidBossSkill fills a
 * ReserveInfo slot. UpdateMove then walks toward a usable spot and starts PlayCasting or
 * PlaySkill, and UpdateCasting or UpdateSkill finish the action before PlayStop returns to stand.
 * PlayDmg applies a single hit or heal, handling reflection, buff changes, gauges, triggers, death
 * and rewards. UpdateBuff rebuilds every flag and modifier from m_Buffs, and the other methods
 * read those flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class GameUnitInfo
{	
	/// <summary>
	/// State codes for m_iUnitState. Update dispatches on them each frame, and most effect code
	/// tests UNITSTATE_DYING to leave a dead unit alone; Dead sets it, and the revival case in
	/// PlaySkillExceptDmg puts the unit back to stand.
	/// </summary>
	const int UNITSTATE_STAND		= 1;
	const int UNITSTATE_MOVE		= 2;
	const int UNITSTATE_CASTING		= 3;
	const int UNITSTATE_PLAY_SKILL	= 4;
	const int UNITSTATE_DYING		= 5;

	/// <summary>
	/// Scene-side counterpart that plays animations and effects and receives positions. Several
	/// paths (Dead, CalDmgaboutBuf, the hiding case in UpdateBuff, the immunity effects in AddBuff)
	/// call it without a null check, so it has to be assigned before the unit takes part in battle.
	/// </summary>
	public GameUnit m_pControlGameUnit;
	/// <summary>
	/// Owner unit for summoned or spawned units. When set, Update kills this unit once the parent's
	/// control unit reports dead, and IsFriendAttack inherits the parent's charm.
	/// </summary>
	public GameUnitInfo m_pParentUnit;
    public int m_iUnitState = UNITSTATE_STAND;
    /// <summary>
    /// Remaining lifetime in milliseconds for a unit that has a parent; Update subtracts
    /// deltaTime*1000 and kills the unit when it reaches zero. A value of zero or below means no
    /// time limit is running.
    /// </summary>
    public float m_fSummerTime;
    /// <summary>
    /// Units that named this one as parent through SetParentUnit; nothing in this class removes
    /// entries.
    /// </summary>
    public List<GameUnitInfo> m_lstChildUnit = new List<GameUnitInfo>();


	// Base User Value
	public int m_iUID;
	public int m_iTID;
	public int m_iTeamID;
	public int m_iLV;
	public int m_iRare;
	public int m_iGrade;
    public int m_iCreatePhase;
    public int m_iCostumeID;
	/// <summary>
	/// Base stats, indexed by stat type minus one and stored XORed with m_pBattleMgr.m_iXorKeys at
	/// the same index. Read through GetStatus or GetOriginStatus and written through
	/// SetOriginStatus, never directly.
	/// </summary>
	public int[] m_iOriginStats = new int[ServiceStatData.STAT_ARRAY_CNT];

    /// <summary>
    /// Snapshot written by SaveXorStat: the first nine origin stats re-encoded with the random keys
    /// in m_iSaveXorKeys. It stays null until SaveXorStat runs, and while null
    /// IsCheckGameEndSameStat passes.
    /// </summary>
    public int[] m_iSaveOriginStats;
    public int[] m_iSaveXorKeys;


	// Base Calc Value
	public float m_fMoveSpeed;							// 이동속도
	/// <summary>
	/// Per-stat percentage modifiers in units of 1/10000, stored XORed with the same battle keys as
	/// m_iOriginStats. UpdateBuff zeroes slots 1 to 9 every frame (except STAT_FAKE_HP) and re-adds
	/// each buff's share through AddAbnomalStat.
	/// </summary>
	public int[] m_iAbnormalStats = new int[ServiceStatData.STAT_ARRAY_CNT];		// 능력치 비율
	public float m_fAbnormalMoveSpeed;					// 상태이상이에 따른 이동속도 비율 - 이동속도에 곱해짐
	public float m_fAbnormalAttackSpeed;					// 상태이상이에따른 공격속도 비율
	public int m_iAbnormalAddHP;							// HP 최대HP에 더해짐
	public int m_iAbnormalAutoSkillUseRate;				// 스킬등장확율
	public int m_iAbnormalPhysicalDmgRefrection;			// 받은 물리데미지량의 비율만큼 공격자에게 피해를 입힘
	public int m_iAbnormalMagicalDmgRefrection;			// 받은 마법데미지량의 비율만큼 공격자에게 피해를 입힘
	public int m_iAbnormalDmgRefrection;					// 받은 데미지량의 비율만큼 공격자에게 피해를 입힘
	public int m_iAbnormalBlood;							// 가한 데미지량의 비율만큼 체력을 회복함
	public int m_iAbnormalTaunt;							// 어그로 비율
	/// <summary>
	/// Debuff states indexed by DebuffType. UpdateBuff clears and rebuilds them from m_Buffs on
	/// every call, so writing a flag by hand lasts only until the next rebuild.
	/// </summary>
	public bool[] m_DebuffFlag = new bool[(int)DebuffType.MAX_COUNT];
	/// <summary>
	/// Last four sides of the panic box that UpdateMove picked, written at index count%4; the two
	/// most recent are excluded from the next pick.
	/// </summary>
	public int[] m_iAbnormalPanicRandomPointIdx = new int[4];
	/// <summary>
	/// Buff states indexed by BuffType, rebuilt in UpdateBuff the same way as m_DebuffFlag.
	/// </summary>
	public bool[] m_BuffFlg = new bool[(int)BuffType.MAX_COUNT];
	public int m_iAbnormalBarrierPhysical;				// 대미지 방벽 물리
	public int m_iAbnormalBarrierMagical;					// 대미지 방벽 마법
	public int m_iAbnormalBarrierAll;						// 대미지 방벽 모두
	/// <summary>
	/// Indexed by DebuffMissType; summed from buff abnormal types 64 to 76 on each UpdateBuff and
	/// compared with a dice in [0, PROBABILITY_BASE) by GetDebuffMiss.
	/// </summary>
	public int[] m_DebuffMissRate = new int[(int)DebuffMissType.MAX_COUNT] ;	// 상태이상 저항력 
	public int m_iAdnormalSkillCooltime;					// 스킬 쿨타임 조절
	public int m_iAdnormalRageUpDown;						// 광폭 상승률
	public int m_iAdnormalForceUpDown;						// 기력 상승률
	public int m_iAdnormalHealAmountUpDown;				// 회복력 상승 비율.
	public int m_iAbnormalDoubleEdgedeSwordPhysicalPower;	// 자신의 공격력
	public int m_iAbnormalDoubleEdgedeSwordPhysicalDefence;// 자신의 방어력 
	public int m_iAbnormalDoubleEdgedeSwordMagicalPower;	// 자신의 주력
	public int m_iAbnormalDoubleEdgedeSwordMagicalDefence;// 자신의 저항력 
	public Vector3 m_vecAbnormalPanicStartPoint;				// 주인 공허로 부터 멀어짐
	public int m_iAbnormalPanicRandomPointCnt;


	//Battle Serial Value
	public List<SBuffInfo>		m_Buffs = new List<SBuffInfo>();
	/// <summary>
	/// Current HP XORed with m_pBattleMgr.m_iXorKeys[0]. It sits in a one-element array so
	/// ChangeXorStat can replace the storage; read and write it only through GetHP, SetHP,
	/// SetCompulsionHP and AddHP.
	/// </summary>
	long[]						m_iNowHP = new long[1];
	/// <summary>
	/// Maximum HP XORed with the constant 1982L. Zero means SetMaxHP was never called, and GetMaxHP
	/// then falls back to the HP stat.
	/// </summary>
	long						m_iMaxHP = 0L;
	/// <summary>
	/// Rage and force gauges. Skills with iUseRagePoint or iUseForcePoint spend the whole gauge in
	/// PlayCasting or PlaySkill, SetSummonerSkillPoint rewrites them as a fraction of the commander
	/// skill's cost, and Dead zeroes both.
	/// </summary>
	public int	m_iRagePoint;
	public int m_iForcePoint;
    public int m_iAccumulateDmg;
    public int m_iAccumulateHeal;
	public int m_iNowTargetUnit;
	public List<AggroInfo> m_AggravationList = new List<AggroInfo>();
	/// <summary>
	/// Action slots indexed by ReserveInfo constants: RESERVEORDER (forced move or ordered target),
	/// RESERVESKILL (automatic pick), RESERVESUMMONSKILL (summoner skill) and MEMORYSKILLINFO
	/// (skill being cast or played). The elements are null until Create runs.
	/// </summary>
	public ReserveInfo[] m_ReserveInfos = new ReserveInfo[ReserveInfo.RESERVEMAX];
	/// <summary>
	/// m_pUseSkill, m_pUseSkillLevel and m_fSkillUseTime are parallel lists: one index gives a
	/// skill, its level and its remaining cooldown in seconds. Every skill index used in this class
	/// (reserve slots, m_iPlaySkillID, base-attack slots, raid boss selection) points into them.
	/// </summary>
	public List<SkillData> m_pUseSkill = new List<SkillData>();
	public List<int> m_pUseSkillLevel = new List<int>();
	public List<float> m_fSkillUseTime = new List<float>();
	public SkillTrigger m_pSkillTrigger = new SkillTrigger();	
	public int[] m_iUseBaseAttackSkillID = new int[3];		// 0번째는 항상 비어있으며 1~2 번은 일반공격 스킬의 TID가 들어간다		
	public int[] m_iRewardIndex = new int[10];				// 0부터 아이템 최대 8개까지 + 골드
	public float m_fPosX;							// 현재 X
	public float m_fPosZ;							// 현재 Z
	public float m_fStartPosX;						// 시작 X
	public float m_fStartPosZ;						// 시작 Z
	
	public float m_fBodySize;						// 몸크기
	public float m_fScaleRate;							// 차감 스케일 비율
	
	public float m_fActionEndTime;					// 동작 종료 체크
	public int m_iRaidBossSelectSkill = -1;						// 현재 레이드 스킬선택
    
	public int m_iHaveBaseAttackCount;				// 일반 공격 스킬 갯수 보유 (0,2,3)
	/// <summary>
	/// Incremented by PlaySkill for each attack-type skill and wrapped from 3 back to 0;
	/// FindUseSkill uses it to force the base attack at m_iUseBaseAttackSkillID[1] or [2] on the
	/// matching step.
	/// </summary>
	public int m_iPlayBaseAttackCount;				// 오리 묵직재너 아무나 0 그니깐 1 묵직 2 재너
	
	public GameScene m_pNowGameScene;					// 현재 게임씬
	public GameBattleManager m_pBattleMgr;				// 전투 메니져
	public GameTeamInfo m_pTeam;						// 팀 정보

	public List<SkillData>	m_AddtivePassiveSkillIDs	= new List<SkillData>();		// 추가 패시브 스킬 아이티들 애초에 소환수나 엑토플라즘 메인 조각들 용으로 만들어졌다.
	public int	m_iSpawnID				= -1;			//  몬스터 스폰 카운트
	
	//Battle Not Serial Value
	public int		m_iActorMoveBefore;					// 이동 전에 이미 적이 스킬 사거리에 들어와 있는지 체크		
	public float	m_fBeforeRot;							// 이전에 바라봤던 회전각 방어구 파괴 상태이상에 적용됨
	public int		m_iPlaySkillID;						// 현재 사용중인 스킬 아이디
	public float	m_fPlaySkillTargetX;					// 현재 사용중인 스킬 타겟지점 X
	public float	m_fPlaySkillTargetZ;					// 현재 사용중인 스킬 타겟지점 Z
	public float	m_fPlaySkillMoveSpeed;				// 현재 사용중인 스킬 이동 속도
	public float	m_fPlaySkillAnimTime;					// 현재 사용중인 스킬 애니메이션 타임
	public float	m_fRemainSubAggravationTime;			// 타겟 어그로 지속 체크 시간
	public bool	m_bMakeReward;						// 보상처리 완료했는지 체크
	
	/// <summary>
	/// Destination throttling used by IsSkillUseableByMove: the unit chased last and the
	/// realtimeSinceStartup of the last destination update.
	/// </summary>
	protected GameUnitInfo m_pMoveTargetUnit;
	/// <summary>
	/// Holds the last computed destination while chasing (IsSkillUseableByMove) and is reset to the
	/// current position whenever UpdateMove ends up not moving.
	/// </summary>
	public Vector2 m_BeginMovePos;
	protected float m_fMoveCheckTime;				// 페이지 이동 체크 특정 시간지나면 다른 타겟 잡게함

	protected int m_iSkillLoopCount;				// 버프 작동 카운트
	public float m_fFriendPlayRemainTime;			// 진영변경 공격 자동남은시간
	public bool m_isFriendUnit;			
	public bool m_bSpawnMyUnit;

	public bool m_bBoss;							// 보스 유닛
	public bool	m_bRaidBoss;						// 레이드 보스
	public int		m_iBeforeRaidBossSkill;			// 이전 보스 스킬 번호
	public float	m_fRaidBossSkillTime;				// 이전 스킬 중첩 사용 막기
	
	//======================================토탈컨퀘스트 멀티======================================
	public bool m_bFriendUnit;						// 아군 유닛	진영스킬과 다름 토탈컨퀘2 1P2P구분용임
	//======================================토탈컨퀘스트 멀티======================================

	public bool	m_bSkillHit;
	public bool m_bHavePhaseSkill;
	public bool m_bUsePhaseSkill;
	
	public int			m_nRewardGold;
    /// <summary>
    /// Total distance walked since NextPhaseStart; UpdateMove passes the before and after values of
    /// each step to the skill trigger's Setting_Move.
    /// </summary>
    private float m_PageMoveDist;

	public bool m_bRefreshPassiveSkillHP = true;
	public float m_fStartHPPercent = 1.0f;

	
	/// <summary>
	/// Vertical launch state read by UpdateAirBorne. Height rises over fAirBorneUpTime, holds, then
	/// falls over fAirBorneDownTime within fAirBorneTime seconds; SetKnockbackOrJerkOrAirborne
	/// overwrites the defaults on each launch.
	/// </summary>
	public class AirBorneInfo
	{
		public bool	bAirBorne;	
		public float	fAirBorneRemainTime;	
		public float	fAirBorneHighY = 1.0f;
		public float	fAirBorneUpTime = 0.2f;
		public float	fAirBorneDownTime =	0.2f;
		public float	fY;
		public float	fAirBorneTime;
	}
	AirBorneInfo m_AirBorneInfo = new AirBorneInfo();
	
	/// <summary>
	/// Horizontal forced motion from the start point (fPosX, fPosZ) along fMovingRot degrees,
	/// reaching fMovingDist after fMovingTime seconds.
	/// </summary>
	public class KnockbackOrJerkInfo
	{
		public bool	bMoving;				
		public float fMovingDist;						// 넉백 이동거리					
		public float fMovingRemainTime;					// 넉백 잔여시간
		public float fMovingTime;						// 넉백 시간
		public float fMovingRot;						// 넉백 각도
		public float fPosX;							// 시작 지점
		public float fPosZ;							// 시작 지점
	}

	/// <summary>
	/// One attacker's accumulated aggro toward this unit, keyed by the attacker's UID.
	/// </summary>
	public class AggroInfo
	{
		public int iUID;
		public int iAggro;
	}

	/// <summary>
	/// Slot indices into m_KnockbackOrJerkInfo; MAXCNT is the slot count and sizes the array.
	/// </summary>
	public enum EKNOCKBACKORJERK
	{
		KNOCKBACK = 0,
		JERK,
		MAXCNT
	}

	/// <summary>
	/// Entries stay null until the first knockback or jerk creates them; every reader skips null
	/// slots.
	/// </summary>
	KnockbackOrJerkInfo[] m_KnockbackOrJerkInfo = new KnockbackOrJerkInfo[(int)EKNOCKBACKORJERK.MAXCNT];


	/// <summary>
	/// Indexes m_BuffFlg; MAX_COUNT sizes the array, so new entries have to go before it.
	/// </summary>
	public enum BuffType
	{
		BLOOD_BUFF,
		PDMGIMU_BUFF,
		MDMGIMU_BUFF,
		DMGIMU_BUFF,
		MESIMU_BUFF,
		STURNIMMU_BUFF,
		SHOCKIMMU_BUFF,
		FREEZEIMMU_BUFF,
		BLEEDINGIMMU_BUFF,
		BURNIMMU_BUFF,
		POISONIMMU_BUFF,
		SILENTIMMU_BUFF,
		STONEIMMU_BUFF,
		CLEARDEBUFF_BUFF,
		BARRIERPHYSICAL_BUFF,
		BARRIERMAGICAL_BUFF,
		BARRIERALL_BUFF,
		CHARMIMMU_BUFF,
		PANICIMMU_BUFF,
		AIBORNEIMMU_BUFF,
		KNOCKBACKIMMU_BUFF,
		JERKIMMU_BUFF,
		PHYSICSDAMAGEBLOOD_BUFF,
		MAGICDAMAGEBLOOD_BUFF,
		EXCEPTIONIMMUNE_BUFF,
		GUIDEDATTACK_BUFF,
		SUPPRESSIONIMMUNE_BUFF,
		GENERALSKILLUNABLEIMMUNE_BUFF,
		HIDING_BUFF,
		MAX_COUNT
	}
	/// <summary>
	/// Indexes m_DebuffFlag; MAX_COUNT sizes the array.
	/// </summary>
	public enum DebuffType
	{
		STURN_DEBUFF,
		SHOCK_DEBUFF,
		STONE_DEBUFF,
		FREEZE_DEBUFF,
		SILENT_DEBUFF,
		CANTMOVE_DEBUFF,
		KNOCKBACK_DEBUFF,
		AIRBORNE_DEBUFF,
		CLEARBUFF_DEBUFF,
		CHARM_DEBUFF,
		PANIC_DEBUFF,
		JECK_DEBUFF,
		PHYSICALMAGICALDMGCHANGE_DEBUFF,
		MAGICALPHYSICALDMGCHANGE_DEBUFF,
		PHYSICALMAGICALDEFCHANGE_DEBUFF,
		MAGICALPHYSICALDEFCHANGE_DEBUFF,
		EXCEPTION_DEBUFF,
		SUPPRESSION_DEBUFF,
		GENERALSKILLUNABLE_DEBUFF,
		HIDINGDETECTION_DEBUFF,
		MAX_COUNT
	}
	/// <summary>
	/// Indexes m_DebuffMissRate; GetDebuffMiss maps each resisted abnormal type to one entry.
	/// </summary>
	public enum DebuffMissType
	{
		STURN_MISSRATE,
		SHOCK_MISSRATE,
		STONE_MISSRATE,
		FREEZE_MISSRATE,
		SILENT_MISSRATE,
		CANTMOVE_MISSRATE,
		AIRBORNE_MISSRATE,
		KNOCKBACK_MISSRATE,
		CHARM_MISSRATE,
		PANIC_MISSRATE,
		BLEEDING_MISSRATE,
		BURN_MISSRATE,
		POISON_MISSRATE,
		MAX_COUNT
	}
	
	/// <summary>
	/// How the summoner (commander) skill recharges, as reported by GetSummonerSkillCoolType and
	/// checked by the gauge charge and steal effects.
	/// </summary>
	public enum SkillCoolType
	{
		None,
		Force,
		Rage,
		Time,
	}
	

	/// <summary>
	/// Must run before any method that touches m_ReserveInfos, since the array elements start null.
	/// Also caches the game scene used by the panic movement and the summoner skill code.
	/// </summary>
	public void Create()
	{
		for( int i = 0 ; i < ReserveInfo.RESERVEMAX ; i++ )
			m_ReserveInfos[i] = new ReserveInfo();
		
		m_pNowGameScene = SceneManager.Instance().GetScene( SceneType.EScene_Game ) as GameScene;
	}
	
	public void SetParentUnit( GameUnitInfo pParentUnit )
	{
		m_pParentUnit = pParentUnit;
		m_pParentUnit = pParentUnit;

		// Registers this unit in the parent's child list; passing null only clears the link and
		// registers nothing.
		if(m_pParentUnit != null)
			m_pParentUnit.m_lstChildUnit.Add(this);
		
	}
	
	//------------------------------------
	public long GetHP()
	{
		// Unmasks the stored HP with the battle manager's first key; m_pBattleMgr must already be
		// set.
		return ( m_iNowHP[0] ^ m_pBattleMgr.m_iXorKeys[0]);
	}
	//------------------------------------
    public long GetMaxHP()
	{
		// Uses the SetMaxHP value when the stored field is above zero, otherwise the buffed HP
		// stat from GetStatus.
		if(m_iMaxHP > 0)
			return ( m_iMaxHP^1982L );

		return GetStatus((int)MeState.MESTATE_HP);
	}
	//------------------------------------
	public void SetCompulsionHP( long iHP )
	{
		// Writes HP without the upper clamp, so it can exceed GetMaxHP; only negative input is
		// raised to zero. ClearAbnormalStatHP relies on the missing upper clamp.
		if(iHP < 0)
			iHP = 0;
        
		m_iNowHP[0] = iHP ^ m_pBattleMgr.m_iXorKeys[0];
	}
	//------------------------------------
	public void SetHP( long iHP )
	{
		// Clamps into [0, GetMaxHP()] before masking; with max 1000, SetHP(1200) stores 1000 and
		// SetHP(-5) stores 0.
		if(iHP > GetMaxHP())
			iHP = GetMaxHP();
		else if(iHP < 0)
			iHP = 0;
		
		m_iNowHP[0] = iHP ^ m_pBattleMgr.m_iXorKeys[0];
	}
    //------------------------------------
    public void AddHP(long iAddHP)
    {
        // Healing is positive and damage negative; the sum goes through SetHP, so it is clamped to
        // [0, max].
        long iNowHP = GetHP();
        iNowHP += iAddHP;
        
        SetHP(iNowHP);
    }
	//------------------------------------
    public void SetMaxHP( long iHP )
	{
        m_iMaxHP = iHP ^ 1982L;
	}
	
	public  void SetCompulsionHPByPercent(float fPercent)
	{
		// fPercent is a fraction where 1.0 is full. The product is taken in double before
		// truncating to long; with a fraction above 1.0 this variant stores more than max HP.
		double fHP = (double)GetMaxHP()*fPercent;

		SetCompulsionHP((long)fHP);
	}
	public  void SetHPByPercent(float fPercent)
	{
		double fHP = (double)GetMaxHP()*fPercent;
		
		SetHP((long)fHP);
	}

	public void SetStartHP()
	{
		// Fills HP up to the HP stat including current HP modifiers, not up to a value stored by
		// SetMaxHP.
		int iMaxHP = GetStatus((int)MeState.MESTATE_HP);
		SetHP(iMaxHP);
	}
	//------------------------------------
	public void AddRagePoint( int iRagePoint )
	{
		// Adds a bonus from m_iAdnormalRageUpDown in units of 1/10000. A gain of 100 with modifier
		// 2000 adds 100 + (int)(100*2000*0.0001) = 120; a negative modifier shrinks the gain the
		// same way.
		float fAbnormalBuffAddRagePoint = 0;
		if( m_iAdnormalRageUpDown != 0.0f )
		{
			fAbnormalBuffAddRagePoint = (iRagePoint*m_iAdnormalRageUpDown)*0.0001f;
		}
		m_iRagePoint += iRagePoint + (int)fAbnormalBuffAddRagePoint;
	}
	//------------------------------------
	public void AddForcePoint( int iForcePoint  )
	{
		// Same scaling as AddRagePoint, using m_iAdnormalForceUpDown.
		float fAbnormalBuffAddForcePoint = 0;
		if( m_iAdnormalForceUpDown != 0.0f )
		{
			fAbnormalBuffAddForcePoint = (iForcePoint*m_iAdnormalForceUpDown)*0.0001f;
		}
		m_iForcePoint += iForcePoint + (int)fAbnormalBuffAddForcePoint;
	}
	//------------------------------------
	public int GetForcePoint()
	{
		return m_iForcePoint;
	}
	//------------------------------------
	public int GetRagePoint( )
	{
		return m_iRagePoint;
	}
	//------------------------------------
	public void AddAdditivePassiveSkill( int iSkillID )
	{
		// Zero and unknown skill IDs are ignored; the same skill can be added more than once.
		if( iSkillID == 0 )
			return;

		SkillData pSkillData = DataManager.Instance().GetSkillData( iSkillID );
		if( pSkillData == null )
			return;

		m_AddtivePassiveSkillIDs.Add( pSkillData );
	}
	//------------------------------------
	private SkillData GetUseSkill(int AbnormalType)
	{
		// Returns the first learned skill whose abnormal type matches, or null.
		for( int i = 0 ; i < m_pUseSkill.Count ; i++ )
		{
			if( m_pUseSkill[i].byAbnormalType == AbnormalType )
				return m_pUseSkill[i];
		}
		return null;
	}
	//------------------------------------
	private int GetUseSkillLevel(int AbnormalType)
	{
		// Level of the first matching skill, found by the same scan as GetUseSkill so the two
		// always refer to the same entry; 0 when nothing matches.
		for( int i = 0 ; i < m_pUseSkill.Count ; i++ )
		{
			if( m_pUseSkill[i].byAbnormalType == AbnormalType )
				return m_pUseSkillLevel[i];
		}
		return 0;
	}
	//------------------------------------
	public int CalDmgaboutBuf(int nDmg, int nAbnoramlType)		// 서버 대미지 이외 변화 되는 대미지들
	{
		// Adjusts a hit by this unit's defensive buffs. The conditions form one else-if chain, so
		// only the first matching rule applies: full immunities zero the hit, barriers absorb it,
		// the exception debuff zeroes it, damage-blood buffs turn it into healing, and abnormal
		// type 148 spreads part of it over the team.
		int DamageType = DataManager.Instance().GetSkillDamageType(nAbnoramlType);
		
		// Immunity order: blanket damage immunity, then physical and magic by damage type, then
		// the bleeding, burn and poison immunities, which are matched against abnormal types 3, 4
		// and 5 directly.
		if( m_BuffFlg[(int)BuffType.DMGIMU_BUFF] )				
		{	nDmg = 0;	m_pControlGameUnit.PlayBuffEffect(BuffType.DMGIMU_BUFF);	}
		else if( m_BuffFlg[(int)BuffType.PDMGIMU_BUFF] && DamageType == DataDefine.DamageType_Physical)		
		{	nDmg = 0;	m_pControlGameUnit.PlayBuffEffect(BuffType.PDMGIMU_BUFF);	}
		else if( m_BuffFlg[(int)BuffType.MDMGIMU_BUFF] &&  DamageType == DataDefine.DamageType_Magic)			
		{	nDmg = 0;	m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);	}
		else if( m_BuffFlg[(int)BuffType.BLEEDINGIMMU_BUFF] && nAbnoramlType == 3)					
		{	nDmg = 0;	m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);	}
		else if( m_BuffFlg[(int)BuffType.BURNIMMU_BUFF] && nAbnoramlType == 4)					
		{	nDmg = 0;	m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);	}
		else if( m_BuffFlg[(int)BuffType.POISONIMMU_BUFF] && nAbnoramlType == 5)					
		{	nDmg = 0;	m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);	}
		else if( nDmg < 0 && m_BuffFlg[(int)BuffType.BARRIERPHYSICAL_BUFF] && DamageType == DataDefine.DamageType_Physical )	
		{	
			// Barriers only act on negative values. The hit is added to what is left of the
			// barrier: with 500 left, a -300 hit leaves 200 and deals 0; a -700 hit drives it to
			// -200, which becomes the damage dealt, and the barrier is set to 0. UpdateBuff
			// removes the barrier buff once it is 0.
			m_iAbnormalBarrierPhysical += nDmg;
			if( m_iAbnormalBarrierPhysical >= 0 )
			{	nDmg = 0;								}
			else
			{	nDmg = m_iAbnormalBarrierPhysical;m_iAbnormalBarrierPhysical = 0;	}
			
			m_pControlGameUnit.PlayBuffEffect(BuffType.BARRIERPHYSICAL_BUFF);
		}
		else if( nDmg < 0 && m_BuffFlg[(int)BuffType.BARRIERMAGICAL_BUFF] && ( DamageType == DataDefine.DamageType_Magic || DamageType == DataDefine.DamageType_Penalty ) )	
		{	
			// The magic barrier absorbs both magic and penalty damage types, with the same
			// arithmetic as the physical one.
			m_iAbnormalBarrierMagical += nDmg;
			if(m_iAbnormalBarrierMagical >= 0)
			{	
				nDmg = 0;								
			}
			else
			{	
				nDmg = m_iAbnormalBarrierMagical;
				m_iAbnormalBarrierMagical = 0;	
			}	
			m_pControlGameUnit.PlayBuffEffect(BuffType.BARRIERMAGICAL_BUFF);
		}
		else if( nDmg < 0 && m_BuffFlg[(int)BuffType.BARRIERALL_BUFF] )			
		{	
			// Because of the else-if chain, a hit that matched the physical or magic barrier never
			// drains this all-type barrier.
			m_iAbnormalBarrierAll += nDmg;
			if( m_iAbnormalBarrierAll >= 0 )
			{	
				nDmg = 0;								
			}
			else
			{	
				nDmg = m_iAbnormalBarrierAll;
				m_iAbnormalBarrierAll = 0;
			}	
			m_pControlGameUnit.PlayBuffEffect(BuffType.BARRIERALL_BUFF);
		}
		else if( m_DebuffFlag[(int)DebuffType.EXCEPTION_DEBUFF] )	
		{
			// With no immunity or barrier matching, the exception debuff makes this unit take
			// nothing.
			nDmg = 0;
		}
		else if( m_BuffFlg[(int)BuffType.PHYSICSDAMAGEBLOOD_BUFF] && DamageType == DataDefine.DamageType_Physical )
		{
			// Turns physical damage into healing scaled by the parameter of this unit's own
			// learned skill of abnormal type 93, in 1/10000: a -1000 hit with 5000 becomes +500.
			nDmg = System.Math.Abs(nDmg);
			nDmg = (int)((nDmg*GetActionBaseParam(93))*0.0001f);
		}
		else if( m_BuffFlg[(int)BuffType.MAGICDAMAGEBLOOD_BUFF] && DamageType == DataDefine.DamageType_Magic )
		{
			nDmg = System.Math.Abs(nDmg);
			nDmg = (int)((nDmg*GetActionBaseParam(94))*0.0001f);
		}
		else if( IsBuff( 148 ) )		// TID 148 일경우 공격을 받으면 대미지를 감소대신 팀에게 동일 한 대미지 공유 
		{
			// Team size is the divisor, so an empty team list would throw. Every other unit takes
			// its share through AddHP; this one takes it in the returned damage.
			int SahreDmg = (int)((nDmg*GetActionBaseParam(148))*0.0001f)/m_pTeam.m_UnitInfos.Count;	// 대미지 공유량
			
			// Every other unit in the team takes SahreDmg through AddHP plus a damage number. With
			// a -1000 hit, parameter 4000 and four units: SahreDmg = (int)(-400) / 4 = -100.
			for( int i = 0 ; i < m_pTeam.m_UnitInfos.Count ; i++ )
			{
				if( m_pTeam.m_UnitInfos[i].m_iUID == m_iUID )	// 자신은 패스
					continue;
				m_pTeam.m_UnitInfos[i].AddHP( SahreDmg );

				m_pTeam.m_UnitInfos[i].m_pControlGameUnit.PlayDmg( SahreDmg );
			}

			// This unit's own part is the hit reduced by the shared fraction, -1000 * (1 - 0.4) =
			// -600; adding SahreDmg returns -700.
			nDmg = (int)(nDmg*(1.0f-(GetActionBaseParam(148)*0.0001f)));		// 자신의 대미지
			nDmg +=  SahreDmg; // 감소된 대미지에 -로 셋팅되어 있으므로 +해주면 한번에 계산된다.
		}
			
		return nDmg;
	}
	//------------------------------------
	public float GetActionBaseParam(int nAbnoramlType)
	{
		// Reads the base parameter of this unit's own learned skill of that abnormal type at its
		// learned level; 0 when none is learned.
		SkillData pSkill = GetUseSkill(nAbnoramlType);
		if( pSkill == null )
			return 0.0f;
		
		return pSkill.GetActionBaseParam(GetUseSkillLevel(nAbnoramlType));
	}
	//------------------------------------
	public float GetActionBaseParam2(int nAbnoramlType)
	{
		SkillData pSkill = GetUseSkill(nAbnoramlType);
		if( pSkill == null )
			return 0.0f;
		
		return pSkill.GetActionBaseParam2(GetUseSkillLevel(nAbnoramlType));
	}
	//------------------------------------
	public float GetBuffActionBaseParam(int nAbnoramlType)
	{
		// Same lookup over active buffs instead: the first buff of that abnormal type, at the
		// level it was applied with.
		SBuffInfo buffInfo = GetBuffer(nAbnoramlType);

		if( buffInfo == null )
			return 0.0f;
		
		SkillData pSkill = buffInfo.pBuffSkill;
		if( pSkill == null )
			return 0.0f;
		
		return pSkill.GetActionBaseParam(buffInfo.iSkillLevel);
	}
	//------------------------------------
	public SBuffInfo GetBuffer(int nAbnoramlType)
	{
		// First active buff whose skill has the abnormal type; every entry is expected to carry a
		// pBuffSkill.
		for( int i = 0 ; i < m_Buffs.Count ; i++ )
		{
			if( m_Buffs[i].pBuffSkill.byAbnormalType == nAbnoramlType )
			{
				return m_Buffs[i];
			}
		}
		return null;
	}
	//------------------------------------
	public int PlayDmg(int iDmg, GameUnitInfo pActor, SkillData pSkill, int iSkillLevel, int iDmgType, bool bFirstStrike, bool bRefrectionDmg = false, int DamageType = DataDefine.DamageType_None)
	{
		// Snapshot used for the HP-drop trigger, the death check and the kill trigger further
		// down.
		long iBeforeHP = GetHP();
		// Resolves abnormal and damage type. With a skill, the type table decides, falling back to
		// physical for AbnormalType_Real and magic otherwise, and the attacker's damage-change
		// debuffs can swap physical and magic. Without a skill, the caller's DamageType is used
		// and defaults to physical.
		int AbnormalType = DataDefine.AbnormalType_Real;
		if( pSkill != null )
		{
			AbnormalType = pSkill.byAbnormalType;
			DamageType = DataManager.Instance().GetSkillDamageType(AbnormalType);
			if(DamageType == DataDefine.DamageType_None)
			{
				DamageType = AbnormalType==DataDefine.AbnormalType_Real?DataDefine.DamageType_Physical:DataDefine.DamageType_Magic;
			}

			if( pActor != null )
			{
				if( DamageType == DataDefine.DamageType_Physical && pActor.m_DebuffFlag[(int)DebuffType.PHYSICALMAGICALDMGCHANGE_DEBUFF] )	// 가해자가 물리 이상일때 마법으로 전화
				{
					DamageType = DataDefine.DamageType_Magic;
				}
				else if( (DamageType == DataDefine.DamageType_Magic || DamageType == DataDefine.DamageType_Penalty) && pActor.m_DebuffFlag[(int)DebuffType.MAGICALPHYSICALDMGCHANGE_DEBUFF] )
				{
					DamageType = DataDefine.DamageType_Physical;	// 가해자가 마법 이상일때 물리으로 전화
				}
			}
		}
		else if( pSkill == null )
		{
			if(  DamageType == DataDefine.DamageType_None )
			{
				DamageType = DataDefine.DamageType_Physical;
			}
			else
			{
				// Without a skill, a given damage type picks the abnormal type: AbnormalType_Real
				// for physical, 2 for anything else.
				AbnormalType = DamageType==DataDefine.DamageType_Physical?DataDefine.AbnormalType_Real:2;
			}
		}

		// A zero amount skips HP, gauges, triggers and death handling, but the skill effect roll
		// at the end still runs.
		if( iDmg != 0 )
		{
			if( iDmg < 0 )
			{
				// Reflection is worked out on the hit before buff adjustment. Skill-less hits and
				// hits flagged bRefrectionDmg (reflected damage, lifesteal, damage-over-time
				// ticks) never reflect, which keeps two reflecting units from bouncing damage
				// forever.
				if( !bRefrectionDmg && pSkill != null )
				{
					int TargetDmg = 0;
					int iKind = 0;

					// Only the first nonzero reflection rate applies, the all-type rate first.
					// Rates are in 1/10000: a -800 hit with rate 2500 sends -max(1, 200) = -200 to
					// the attacker, and any positive rate sends at least 1.
					if( m_iAbnormalDmgRefrection > 0 )						// 모두
					{	TargetDmg = -System.Math.Max(1, (int)((float)(-iDmg)*m_iAbnormalDmgRefrection*0.0001f)); iKind = 0;	}
					else if( m_iAbnormalPhysicalDmgRefrection > 0 && DamageType== DataDefine.DamageType_Physical )	// 물리
					{	TargetDmg = -System.Math.Max(1, (int)((float)(-iDmg)*m_iAbnormalPhysicalDmgRefrection*0.0001f));iKind =1;		}
					else if( m_iAbnormalMagicalDmgRefrection > 0 && DamageType == DataDefine.DamageType_Magic)	// 마법
					{	TargetDmg = -System.Math.Max(1, (int)((float)(-iDmg)*m_iAbnormalMagicalDmgRefrection*0.0001f));iKind =2;		}
					
					if( TargetDmg != 0 && pActor != null)
						PlayRefrectionDmg(TargetDmg,pActor,iKind,DamageType);			// 대미지 반사
				}
				
				// Taking damage breaks hiding, including hiding granted by passive skills.
				RemoveHiding( true );
				iDmg = CalDmgaboutBuf( iDmg, AbnormalType );			// 각종 버프로 인한 대미지 계산

				// Lifesteal for the attacker uses the damage left after buffs. PlayBloodDmg heals
				// the attacker with a positive amount through the attacker's own PlayDmg; at least
				// 1 is stolen whenever the blood buff or the Dreki bite skill applies.
				if( !bRefrectionDmg && iDmg != 0 )
				{
					int iBlood = 0;					
					if( pActor.m_BuffFlg[(int)BuffType.BLOOD_BUFF] )	// 피해를 입힌 자의 대미지 비율만큼 흡혈
					{
						if( iDmg < 0 && pActor != null )
						{
							iBlood = System.Math.Max( 1, (int)(-iDmg*(pActor.m_iAbnormalBlood*0.0001f ) ) );
							if(iBlood > 0 && pActor != null)
							{
								PlayBloodDmg( iBlood,pActor);
								m_pControlGameUnit.PlayBuffEffect(BuffType.BLOOD_BUFF);
							}
						}
					}	
					if( pSkill.byAbnormalType == DataDefine.AbnormalType_Dreki_Ripping_Bite_Attack )
					{
						if( iDmg < 0 && pActor != null )
						{
							iBlood = System.Math.Max( 1, (int)(-iDmg*(pSkill.GetActionBaseParam2(iSkillLevel)*0.0001f ) ) );
							if(iBlood > 0 && pActor != null)
							{
								PlayBloodDmg(iBlood,pActor);
								m_pControlGameUnit.PlayBuffEffect(BuffType.BLOOD_BUFF);
							}
						}
					}
				}

				if( pActor != null )
				{
					// Attackers holding abnormal types 131, 132 or 133 drain this unit's summoner
					// gauge; SkillCoolTimeExtortion only acts when the hitting skill's steal type
					// matches this unit's recharge kind.
					if( pActor.IsBuff(131) || pActor.IsBuff(132) || pActor.IsBuff(133) )				// 스킬쿨 타임 빼앗기 
					{
						SkillCoolTimeExtortion( pSkill, iSkillLevel, pActor);
					}
				}
			}

			ClientConfig pConfig = DataManager.Instance().m_pClientCofing;
			// Gauge gains on a first strike that dealt damage. The victim gains rage per hit (a
			// larger amount on a critical, a separate amount for non-attack skills); the attacker
			// gains force only from attack-type skills and always gains m_iRageAttackPoint.
			if( pActor != null && iDmg < 0 && bFirstStrike )
			{
				if( pSkill.bySkillType == DataDefine.SkillType_Attack )
				{
					if( iDmgType == DataDefine.DAMAGETYPE_CRITICAL )
					{
						AddRagePoint( pConfig.m_iRageCriticalHitPoint );			
						pActor.AddForcePoint( pConfig.m_iForceCriticalAttackPoint );		
					}
					else
					{
						AddRagePoint( pConfig.m_iRageHitPoint );
						pActor.AddForcePoint( pConfig.m_iForceAttackPoint );
					}					
				}
				else
				{
					AddRagePoint( pConfig.m_iRageSkillHitPoint );
				}

				pActor.AddRagePoint( pConfig.m_iRageAttackPoint );
			}
			
			// During a phase transition or after the game ends, damage is ignored but healing
			// still applies.
			if( m_iUnitState != UNITSTATE_DYING ) 
			{
				if( !m_pBattleMgr.m_bNextPhaseUpdate && !m_pBattleMgr.m_bEndGame )
				{
					AddHP( iDmg );
				}
				else if( iDmg > 0 )
				{
					AddHP( iDmg );
				}

				// The HP-drop trigger fires only for a unit that survived a damaging hit whose HP
				// really changed.
				long iAfterHP = GetHP();
				if(iAfterHP > 0 && iDmg < 0 && iBeforeHP != iAfterHP && pActor != null)
				{
					m_pSkillTrigger.Setting_HPPerDown(iBeforeHP, iAfterHP, pActor.m_iUID);
				}

				if(iBeforeHP > 0 && iAfterHP <= 0)
					SetHP(0);

				// Hit and attack triggers fire only while the attacker is still alive.
				if( bFirstStrike && iDmg < 0 && pActor != null && pActor.m_iUnitState != UNITSTATE_DYING )
				{
					m_pSkillTrigger.Setting_Hit( pActor.m_iUID );
					pActor.m_pSkillTrigger.Setting_Attack( pActor.m_iUID );
				}
				
			}
			else
			{
				// A dying unit is held at 0 whatever the amount, so healing cannot raise it here.
				SetHP(0);
			}

			// Every nonzero result after adjustment, damage or heal, is logged with the battle
			// manager.
			if( iDmg != 0 )
				m_pBattleMgr.AddBattlePlayInfo( this, pActor, pSkill, iDmg );
			
			if( GetHP() <= 0 )
			{
				// The unit currently performing the summoner skill cannot die from this hit; it is
				// held at 1 HP.
				if( (m_pBattleMgr.m_iUseSummonerID != 0) &&  (m_pBattleMgr.m_iUseSummonerID == m_iUID) )
				{	// 소환수 사용 중 소환수 이면 죽지 않는다
					SetHP(1);
				}
				else
				{		
					// The gauges are saved before Dead zeroes them; if something during the death
					// handling brings HP back above 0, they are restored below.
					long tCheckHP = m_iRagePoint;
					long fCheckForce = m_iForcePoint;

					// Dead runs only for a unit not already dying. The dead and kill triggers also
					// need HP above 0 before this hit, so hitting an empty unit never counts as a
					// kill.
					if( m_iUnitState != UNITSTATE_DYING )
					{
						Dead();

						if( iBeforeHP > 0 )
						{
							if( pActor != null )
								m_pSkillTrigger.Setting_Dead( pActor.m_iUID );

							if( pActor != null && pActor.m_iUnitState != UNITSTATE_DYING )
							{
								pActor.m_pSkillTrigger.Setting_Kill( m_iUID );
							}
						}
						
						if( GetHP() <= 0 && pActor != null )
						{
							pActor.AddForcePoint( pConfig.m_iForceDeadPoint );
							pActor.AddRagePoint( pConfig.m_iRageDeadPoint );
						}
						
					}

					if( GetHP() <= 0 )
					{
                        // m_bMakeReward makes the reward drop at most once per unit.
                        if ( !m_bMakeReward )
						{
							m_bMakeReward = true;
							
							m_pBattleMgr.MakeReward( this, m_iRewardIndex);
							
							if( m_pControlGameUnit != null )
								m_pControlGameUnit.DeadReward();
						}
					}
					else
					{	// 타 유닛들이 쓴 스킬에 의해서 부활 될시 광폭수치 및 기력수치 보존
						m_iRagePoint = (int)tCheckHP;
						m_iForcePoint = (int)fCheckForce;
					}
				}
			}
			else
			{
				if( GetHP() >= GetMaxHP() )
					SetHP( GetMaxHP() );
				
				if( iDmg != 0 )
				{
					if( iDmg < 0 )
					{	// 어그로 증가
						if( pActor != null && !m_pTeam.IsFriend(pActor.m_pTeam.m_iTeamID) )
						{
							// Aggro is the hit as a percent of max HP, truncated: 500 damage on
							// 10000 max HP gives 5. The attacker's taunt is divided by 100 as an
							// integer, so it scales in whole steps: 100 doubles the value, 200
							// triples it. Only enemies add aggro, and phase skills never do.
							int iPer =  (int)( (float)(-iDmg)/(float)GetMaxHP() *100.0f  );
							if( pActor.m_iAbnormalTaunt != 0 )
							{
								iPer += iPer*(pActor.m_iAbnormalTaunt/100);
							}

							if( iPer > 0 )
							{
								if ( pSkill== null || pSkill.bySkillType != DataDefine.SkillType_Phase )
									AddAggravation( pActor.m_iUID, iPer);
							}
						}
					}
				}
			}
			// Running totals: damage sums as a negative number, healing as a positive one.
			if( iDmg < 0 )
				m_iAccumulateDmg += iDmg;
			else
				m_iAccumulateHeal += iDmg;
		}
		//펜던트 효과
		if( bFirstStrike && pSkill != null )
		{
			// After a first strike that did not miss, the skill's extra effect fires when its play
			// rate is at least a roll in [0, 9999], so a rate of 10000 always fires.
			if( iDmgType != DataDefine.DAMAGETYPE_MISS )
			{
				int fCheckNum = pSkill.GetActionPlayRate(iSkillLevel);
				int fCheckRand = UnityEngine.Random.Range(0,10000);

				if( fCheckNum >= fCheckRand )
				{
					PlayFirstSkillEffect( pSkill , iSkillLevel , pActor , null );
				}
			}
		}
				
		return iDmg;
	}
	//------------------------------------
	public bool GetDebuffMiss(SkillData pSkill)
	{
		// Rolls once in [0, PROBABILITY_BASE) and misses when the roll is below this unit's
		// resistance for the type. Abnormal types without a case here never miss.
		int dice = UnityEngine.Random.Range(0,DataDefine.PROBABILITY_BASE);
		switch( pSkill.byAbnormalType )
		{
			case DataDefine.AbnormalType_STurn:
				if( dice < m_DebuffMissRate[(int)DebuffMissType.STURN_MISSRATE] )		{	return true;	}
				break;
			case DataDefine.AbnormalType_Shock:
				if( dice < m_DebuffMissRate[(int)DebuffMissType.SHOCK_MISSRATE] )		{	return true;	}
				break;
			case DataDefine.AbnormalType_Freeze:
				if( dice < m_DebuffMissRate[(int)DebuffMissType.FREEZE_MISSRATE] )		{	return true;	}
				break;
			case DataDefine.AbnormalType_Stone:
				if( dice < m_DebuffMissRate[(int)DebuffMissType.STONE_MISSRATE] )		{	return true;	}
				break;
			case DataDefine.AbnormalType_Silent:
				if( dice < m_DebuffMissRate[(int)DebuffMissType.SILENT_MISSRATE] )		{	return true;	}
				break;
			case DataDefine.AbnormalType_Airborne:
				if( dice < m_DebuffMissRate[(int)DebuffMissType.AIRBORNE_MISSRATE] )		{	return true;	}
				break;
			case DataDefine.AbnormalType_Cantmove:
				if( dice < m_DebuffMissRate[(int)DebuffMissType.CANTMOVE_MISSRATE] )	{	return true;	}
				break;
			case DataDefine.AbnormalType_KnockBack:
				if( dice < m_DebuffMissRate[(int)DebuffMissType.KNOCKBACK_MISSRATE] )	{	return true;	}
				break;
			case DataDefine.AbnormalType_Charm:
				if( dice < m_DebuffMissRate[(int)DebuffMissType.CHARM_MISSRATE] )	{	return true;	}
				break;
			case DataDefine.AbnormalType_Panic:
				if( dice < m_DebuffMissRate[(int)DebuffMissType.PANIC_MISSRATE] )	{	return true;	}
				break;
			case DataDefine.AbnormalType_Bleeding:
				if( dice < m_DebuffMissRate[(int)DebuffMissType.BLEEDING_MISSRATE] )	{	return true;	}
				break;
			case DataDefine.AbnormalType_Burn:
				if( dice < m_DebuffMissRate[(int)DebuffMissType.BURN_MISSRATE] )		{	return true;	}
				break;
			case DataDefine.AbnormalType_Poison:
				if( dice < m_DebuffMissRate[(int)DebuffMissType.POISON_MISSRATE] )		{	return true;	}
				break;
		}
		
		return false;
	}
	//------------------------------------
	public void PlayFirstSkillEffect( SkillData pSkill , int iSkillLevel , GameUnitInfo pActor , SkillAdditionalData pAdditional )
	{
		// Applies a skill's non-damage effect to this unit, then follows its link chain by
		// recursion.
		if( pSkill == null )
			return;
		
		// Base 스킬
		if( pSkill.GetHoldingTime(iSkillLevel) > 0 )
		{
			// Timed skills become buffs on a living unit, and suppression is also put on the
			// caster. On a dying unit only knockback, jerk and airborne still move it.
			if( m_iUnitState != UNITSTATE_DYING )
			{
				AddBuff( pActor, pSkill, iSkillLevel );
				if( pActor != null && pSkill.byAbnormalType == DataDefine.AbnormalType_Suppression )
					pActor.AddBuff( pActor, pSkill, iSkillLevel );
			}
			else
			{
				if( pSkill.byAbnormalType == DataDefine.AbnormalType_Airborne || pSkill.byAbnormalType == DataDefine.AbnormalType_KnockBack || pSkill.byAbnormalType == DataDefine.AbnormalType_Jeck )
					SetKnockbackOrJerkOrAirborne( pActor, pSkill , iSkillLevel , pAdditional );
			}
		}
		else
		{
			// Skills without a holding time run their effect at once.
			PlaySkillExceptDmg(pSkill, iSkillLevel, pActor);
		}
		
		// Link 스킬
		SkillData pLinkSkill = DataManager.Instance().GetSkillData(pSkill.iLinkSkillTID );
		// The link skill triggers only when its byUseType is 0 and it wins its own play-rate roll
		// at the parent's skill level. For displacement links, the link's additional data replaces
		// pAdditional in the recursive call.
		if( pLinkSkill != null && pLinkSkill.byUseType == 0 && pLinkSkill.GetActionPlayRate(iSkillLevel) >= UnityEngine.Random.Range(0,10000) )
		{
			if( pLinkSkill.GetHoldingTime(iSkillLevel) > 0 )
			{
				if( pLinkSkill.byAbnormalType == DataDefine.AbnormalType_KnockBack || pLinkSkill.byAbnormalType == DataDefine.AbnormalType_Jeck ||  pLinkSkill.byAbnormalType == DataDefine.AbnormalType_Airborne ) 
					pAdditional = DataManager.Instance().GetSkillAdditionalData( pLinkSkill.iSkillAdditionalTID );
			}

			PlayFirstSkillEffect(pLinkSkill, iSkillLevel, pActor, pAdditional );
		}
	}
	//------------------------------------
    public void Dead()
    {
		// HP and gauges go to zero and the state turns dying before the battle manager cleanup, so
		// any check of UNITSTATE_DYING made during that cleanup already sees the unit as dead.
		SetHP(0);
		m_iRagePoint = 0;
		m_iForcePoint = 0;
        m_iUnitState = UNITSTATE_DYING;

		// When this unit's team is friendly with team 1, the game UI drops the reserved skill
		// markers for this unit.
		if( m_pTeam.IsFriend( 1 ) )
		{
			GameUI pUI = UIManager.Instance().GetUI("GameUI") as GameUI;
			if( pUI != null )
				pUI.ReserveSkillRemove(this);
		}
		
        m_pBattleMgr.DeleteAggravation(this);
		m_pBattleMgr.RemoveUnitPassiveSkill( this );
		m_pBattleMgr.SetDeadUnit( m_pControlGameUnit );		
		ResetBuff();
		ResetAggravation();
        m_pControlGameUnit.PlayDead();
		
		// Frees the battle-wide summoner slot if this unit held it.
		if( m_pBattleMgr.m_iUseSummonerID == m_iUID )
			m_pBattleMgr.m_iUseSummonerID = 0;
    }
	//------------------------------------
	public void SceneStartPoint( float x, float y)
	{
		m_fStartPosX = x;
        m_fStartPosZ = y;     
	}
	//------------------------------------
	public void ResetAggravation()
	{
		m_iNowTargetUnit = 0;
		m_AggravationList.Clear();
	}
	//------------------------------------
	public void ResetOrder()
	{
		// Turns off every reserve slot, including MEMORYSKILLINFO, which holds the skill being
		// cast.
		for( int i = 0 ; i < ReserveInfo.RESERVEMAX ; i++ )
			m_ReserveInfos[i].bActive = false;
	}
	//------------------------------------
	public void AddAggravation( int iUID, int iAggravationPercent )
	{
		// The decay timer restarts when the first entry is added; Update then subtracts
		// m_iAggravationSubValue from each entry every time the timer runs out.
		if( m_AggravationList.Count == 0 )
			m_fRemainSubAggravationTime = DataManager.Instance().m_pClientCofing.m_fAggravationCheckTime;
		
		for( int i = 0 ; i < m_AggravationList.Count ; i++ )
		{
			if( m_AggravationList[i].iUID == iUID )
			{				
				// Entries already above 100 grow at half rate: 120 plus 10 becomes 125, while 80
				// plus 10 becomes 90.
				if( m_AggravationList[i].iAggro > 100 )
				{
					m_AggravationList[i].iAggro += iAggravationPercent/2;
				}
				else
				{
					m_AggravationList[i].iAggro += iAggravationPercent;
				}
				return;
			}
		}
		
		AggroInfo kInfo = new AggroInfo();
		kInfo.iUID = iUID;
		kInfo.iAggro = iAggravationPercent;
		m_AggravationList.Add(kInfo);
	}
	//------------------------------------
	public bool RemoveAggravation( int iUID)
	{
		for( int i = 0 ; i < m_AggravationList.Count ; i++ )
		{
			if( m_AggravationList[i].iUID == iUID )
			{	
				m_AggravationList.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
	//------------------------------------
	public void SubAggravation( int iUID, int iAggravationPercent )
	{
		for( int i = 0 ; i < m_AggravationList.Count ; i++ )
		{
			if( m_AggravationList[i].iUID == iUID )
			{	
				// An entry is removed once it drops below zero; one at exactly zero stays in the
				// list.
				m_AggravationList[i].iAggro -= iAggravationPercent;
				if( m_AggravationList[i].iAggro < 0 )
				{
					m_AggravationList.RemoveAt(i);
					return;
				}
			}
		}
	}
	//------------------------------------
	public void PlayRefrectionDmg( int iDmg, GameUnitInfo pTarget, int iType, int iDamageType)
	{
		// Sends the reflected amount through the attacker's PlayDmg with bRefrectionDmg set and no
		// first strike, so it is not reflected again and gives no gauges.
		iDmg = pTarget.PlayDmg( iDmg, this, null, 1, 0, false , true, iDamageType );
		if( iDmg != 0 && pTarget.m_pControlGameUnit != null)
		{
			pTarget.m_pControlGameUnit.PlayDmg( iDmg );
		}
		
		m_pControlGameUnit.PlayRefrectionBuffEffect( iType );
	}
	//------------------------------------
	public void PlayBloodDmg( int iDmg, GameUnitInfo pTarget)
	{
		if( pTarget == null )
			return;

		// iDmg is positive here, so the attacker is healed through its own PlayDmg, and the
		// reflection flag keeps that heal from starting another lifesteal round.
		iDmg = pTarget.PlayDmg( iDmg, this, null, 1, 0, false , true, DataDefine.DamageType_None );
		if( iDmg != 0 && pTarget.m_pControlGameUnit != null)
		{
			pTarget.m_pControlGameUnit.PlayDmg( iDmg );
		}
	}
	//------------------------------------
	public void PlaySkillExceptDmg(SkillData pSkill, int iSkillLevel, GameUnitInfo pActor)
	{
		// Runs an instant skill effect on this unit. A missing caster is accepted only for skill
		// types 5 and 6.
		if( pSkill == null )
			return;
		if( pActor == null && pSkill.bySkillType != 6 && pSkill.bySkillType != 5)
			return;

		switch( (byte)pSkill.byAbnormalType )
		{
		// The debuff-immune and skill-seal casts strip every control debuff from a living unit
		// through ClearMesDebuff with its default of a full cleanse.
		case DataDefine.AbnormalType_DeBuff_Immune:
		case DataDefine.AbnormalType_CantUseSkill:						// 봉인 해제
			{
				if( m_iUnitState != UNITSTATE_DYING )
				{
					ClearMesDebuff();
					m_pControlGameUnit.PlaySkillHitEffect( pSkill);
				}
				break;
			}
		// ClearBuff keeps passive buffs and those linked to a rank-overridden skill.
		case DataDefine.AbnormalType_BuffRemove:							// 무능화 모든 버프 제거
			{
				if( m_iUnitState != UNITSTATE_DYING )
				{
					ClearBuff();
					m_pControlGameUnit.PlaySkillHitEffect( pSkill);
				}
				break;
			}
		case DataDefine.AbnormalType_DebuffRemove:						// 정화 디버프 제거
			{
				if( m_iUnitState != UNITSTATE_DYING )
				{
					ClearMesDebuff();
					m_pControlGameUnit.PlaySkillHitEffect( pSkill);
				}
				break;
			}
		case DataDefine.AbnormalType_Revival:							// 부활
			{
				// Revival does nothing after the game ends or when the unit has no drawable model,
				// and only acts on a dying unit.
				if( m_pBattleMgr.m_bEndGame )
					break;

				if( m_pControlGameUnit.GetDraw() == null )
				{
					return;
				}
				if( m_iUnitState == UNITSTATE_DYING )
				{
					m_iUnitState = UNITSTATE_STAND;
					m_pBattleMgr.RefreshPassiveSkill();
                    m_pBattleMgr.ApplyGlobalSkills(this);
					// Passives are refreshed and global skills reapplied before HP is set. HP = HP
					// stat * parameter / 10000, so a stat of 8000 with 3000 revives at 2400; a
					// result above max clamps to max and a negative one becomes 1.
					int iRevive = (int)((GetStatus((int)MeState.MESTATE_HP)*(pSkill.GetActionBaseParam(iSkillLevel)*0.0001f)));
					if( iRevive > GetMaxHP() )		SetHP( GetMaxHP() );
					else if( iRevive < 0 )		SetHP( 1 );
					else						SetHP( iRevive);					
					
					m_pControlGameUnit.PlayRevive();
					// Places the revived unit one combined body size away from the reviver, in the
					// direction of where it lay.
					float fRotY = m_pBattleMgr.AbsRot(pActor.m_pControlGameUnit.RotateTowardsPosition(new Vector3( m_fPosX, 0.0f, m_fPosZ)) - 90.0f);
                    float fAddDistance = m_fBodySize + pActor.m_fBodySize; // pActor 사이즈 추가.
                    m_fPosX = pActor.m_fPosX + Mathf.Cos(fRotY * DataDefine.DegToRad) * (fAddDistance);
					m_fPosZ = pActor.m_fPosZ - Mathf.Sin(fRotY * DataDefine.DegToRad) * (fAddDistance);

					m_pControlGameUnit.SetPosition(m_fPosX, 0.0f, m_fPosZ);
					m_pControlGameUnit.PlaySkillHitEffect( pSkill );
				}
				break;
			}
		case DataDefine.AbnormalType_Rank:								// 랭크스킬 레디시간 감소
			{
				// Shortens the readiness of every learned skill whose bySkillType equals the
				// second parameter. Time-based skills lose cooling * parameter / 10000: 30000 ms
				// with 5000 takes 15 s off, floored at 0. Gauge skills instead gain cost *
				// parameter / 10000 points.
				int RankSkillTID = (int)(pSkill.GetActionBaseParam2(0));
				for( int i = 0 ; i < m_pUseSkill.Count ; i++ )
				{
					if( m_pUseSkill[i] == null )
						continue;
					
					if( RankSkillTID == m_pUseSkill[i].bySkillType ) // SkillType은 스킬ID로 변경하려 하였으나 Predict값 참조값으로 들어주는 이유때문에 .SkillType으로 값을 넣어줌
					{
						if( m_pUseSkill[i].iUseRagePoint == 0 && m_pUseSkill[i].iUseForcePoint == 0 )		// 시간제
						{
							m_fSkillUseTime[i] -= ((float)(m_pUseSkill[i].iCoolingTime)*0.001f) * (pSkill.GetActionBaseParam(iSkillLevel) / 10000.0f);
							
							if( m_fSkillUseTime[i] <= 0.0f )
								m_fSkillUseTime[i] = 0.0f;
						}
						else
						{
							if( m_pUseSkill[i].iUseRagePoint > 0 )
							{
								m_iRagePoint += (int)(m_pUseSkill[i].iUseRagePoint * pSkill.GetActionBaseParam(iSkillLevel)/10000.0f);
							}
							if( m_pUseSkill[i].iUseForcePoint > 0 )
							{
								m_iForcePoint += (int)(m_pUseSkill[i].iUseForcePoint * pSkill.GetActionBaseParam(iSkillLevel)/10000.0f);
							}
						}
					}
				}
				m_pControlGameUnit.PlaySkillHitEffect( pSkill);
					
				break;
			}
		case	DataDefine.AbnormalType_RageAddForce:						// 기력 광폭 충전
		case	DataDefine.AbnormalType_RageAddRage:						
		case	DataDefine.AbnormalType_RageAddTime:						
			{
				// Gauge charge acts only when the skill's kind matches how this unit's summoner
				// skill recharges; a time-based skill that is already ready reports None and
				// accepts all three kinds. The new fill is current fill + parameter / 10000: 40%
				// filled with 2000 becomes 60%, clamped by SetSummonerSkillPoint.
				SkillCoolType eType = GetSummonerSkillCoolType();
				
				if( eType == SkillCoolType.Rage &&  pSkill.byAbnormalType != DataDefine.AbnormalType_RageAddRage )
					break; 
				if( eType == SkillCoolType.Force &&  pSkill.byAbnormalType != DataDefine.AbnormalType_RageAddForce )
					break; 
				if( eType == SkillCoolType.Time &&  pSkill.byAbnormalType != DataDefine.AbnormalType_RageAddTime )
					break; 
				
				float fPercent = 1.0f - GetSummonerSkillCoolTimePercent();				// 남은 퍼센트
				SetSummonerSkillPoint(fPercent + ((float)pSkill.GetActionBaseParam(iSkillLevel)*0.0001f));	// 남은 퍼센트 + 추가 퍼센트 해서 충전
				break;
			}
		case	DataDefine.AbnormalType_RageForceSteal:						// 기력 광폭 탈취
		case	DataDefine.AbnormalType_RageRageSteal:						
		case	DataDefine.AbnormalType_RageTimeSteal:	
			{
				// Moves summoner gauge from this unit to the caster; see SkillCoolTimeExtortion.
				SkillCoolTimeExtortion( pSkill, iSkillLevel, pActor);
				break;
			}
		case	DataDefine.AbnormalType_RageVampire:
			{
				// Converts HP into summoner gauge, taking the smaller of the current HP fraction
				// and parameter / 10000. At 40% HP with 2000, 20% of max HP is lost and 20% is
				// added to the gauge; at 10% HP only 10% moves.
				float fHpPersent = (float)(GetHP())/(float)GetMaxHP();
				
				float fReductionPercent = (float)(pSkill.GetActionBaseParam(iSkillLevel)*0.0001f);		// 소환수 빨아드릴 기력퍼센트
				fReductionPercent = System.Math.Min( fHpPersent, fReductionPercent);
				
				int  iDecreaseHP = (int)(GetMaxHP()*fReductionPercent);
				AddHP( - iDecreaseHP);
				
				float fCentinePercent = 1.0f - GetSummonerSkillCoolTimePercent();
				SetSummonerSkillPoint(fCentinePercent + fReductionPercent);
				break;
			}
		case	DataDefine.AbnormalType_Dead:			// 스킬 시전시 자폭
			{
				// Self-destruct: the dead trigger fires with this unit's own UID.
				Dead();
				m_pSkillTrigger.Setting_Dead( m_iUID );
				break;
			}
		case	DataDefine.AbnormalType_True_Damage:		// 시전자와 대상의 체력 비율 교환
			{
				// Swaps HP fractions between caster and target unless the target is a boss: a
				// caster at 30% and a target at 80% end at 80% and 30% of their own max HP.
				if( !m_bBoss )
				{
					float fActorHP = (float)(pActor.GetHP()) / (float)(pActor.GetMaxHP());
					float fTargetHP = (float)(GetHP()) / (float)(GetMaxHP());
					SetHP( (long) (GetMaxHP() * fActorHP) );
					pActor.SetHP( (long) (pActor.GetMaxHP() * fTargetHP) );
				}
				break;
			}
		}
	}
	//------------------------------------
	private void SkillCoolTimeExtortion(SkillData pSkill, int iSkillLevel, GameUnitInfo pActor)
	{
		// Acts only when the stealing skill matches this unit's recharge kind. This unit loses
		// parameter / 10000 of fill, floored at 0, while the caster gains only what really
		// existed: at 30% fill with 5000, this unit drops to 0 and the caster gains 30%.
		SkillCoolType eDecreaseType = GetSummonerSkillCoolType();
		if( eDecreaseType == SkillCoolType.Rage && pSkill.byAbnormalType != DataDefine.AbnormalType_RageRageSteal )
			return;
		if( eDecreaseType == SkillCoolType.Force && pSkill.byAbnormalType != DataDefine.AbnormalType_RageForceSteal )
			return;
		if( eDecreaseType == SkillCoolType.Time && pSkill.byAbnormalType != DataDefine.AbnormalType_RageTimeSteal )
			return;
		
		float fPercent = 1.0f - GetSummonerSkillCoolTimePercent();
						
		float fReductionPercent = (float)(pSkill.GetActionBaseParam(iSkillLevel)*0.0001f);		// 소환수 빨아드릴 기력퍼센트
				
		SetSummonerSkillPoint(fPercent - fReductionPercent);

		float fOperandValue = 0.0f;
		if(fReductionPercent > fPercent)
			fOperandValue = fPercent;
		else
			fOperandValue = fReductionPercent;
			
		float fActorPersent = 1.0f - pActor.GetSummonerSkillCoolTimePercent();
		pActor.SetSummonerSkillPoint(fOperandValue + fActorPersent);		// 적팀의 소환수 사용량 + 추가 퍼센트
	}
	//------------------------------------
	public void UpdateSkillCoolTime()
	{
		int i = 0;

		float fOperandValue = 0.0f;
		// Cooldowns run in seconds scaled by m_iAdnormalSkillCooltime / 10000: each frame removes
		// deltaTime * (1 - modifier / 10000). Modifier 2000 removes 0.8 of the frame time; a
		// negative modifier removes more.
		if( m_iAdnormalSkillCooltime != 0 )
		{
			fOperandValue = (Time.deltaTime*m_iAdnormalSkillCooltime)*0.0001f;
			fOperandValue *= -1;
		}

		for( i = 0 ; i < m_pUseSkill.Count ; i++ )
		{
			// Finished cooldowns are left alone, so values stop at or just below zero.
			if( m_fSkillUseTime[i] <= 0.0f )
				continue;

			m_fSkillUseTime[i] -= (Time.deltaTime+fOperandValue );
		}

		//레이드 스킬 전용
		if( m_iRaidBossSelectSkill != -1 )
		{
			// The raid boss timer for the preselected skill runs at the same rate.
			m_fRaidBossSkillTime -= (Time.deltaTime +fOperandValue );
		}
	}
	//------------------------------------
	public void Update(bool bUpdateBuff)
	{
		// With bUpdateBuff false, cooldowns, the buff rebuild and aggro decay are skipped for this
		// frame while movement and actions still run.
		if( bUpdateBuff )
		{
			UpdateSkillCoolTime();

			UpdateBuff();
			
			if( m_AggravationList.Count > 0 )
			{
				// Every m_fAggravationCheckTime seconds, each entry loses m_iAggravationSubValue
				// and entries that fall below zero are dropped.
				m_fRemainSubAggravationTime -= Time.deltaTime;
				if( m_fRemainSubAggravationTime <= 0.0f )
				{
					for( int i = 0 ; i < m_AggravationList.Count ; i++ )
					{
						SubAggravation( m_AggravationList[i].iUID , DataManager.Instance().m_pClientCofing.m_iAggravationSubValue );
					}
					m_fRemainSubAggravationTime = DataManager.Instance().m_pClientCofing.m_fAggravationCheckTime;
				}
			}
		}	

		// A reserved summoner skill is dropped as soon as any control-type buff entry is present,
		// and the skill area UI is reset.
		if(m_ReserveInfos[ReserveInfo.RESERVESUMMONSKILL].bActive)
		{
			for( int k = 0 ; k < m_Buffs.Count ; k++ )
			{
				if( m_Buffs[k].pBuffSkill == null )
					continue;
				
				if( IsMesDebuff((byte)m_Buffs[k].pBuffSkill.byAbnormalType) )
				{
					GameUI pUI = (GameUI)UIManager.Instance().GetUI("GameUI");
					if( pUI != null )
						pUI.InitSkillAreaImagePostion();
					
					// 예약되어 있는 소환수 스킬정보 바꿔넣기
					m_ReserveInfos[ReserveInfo.RESERVESUMMONSKILL].bActive = false;
					m_pControlGameUnit.ClearReserveSkill();	//같은 예약정보에 대해 두번 리셋하지 않도록 if에 넣음
					break;
				}
			}
		}
		
		// Dying or hard-controlled units take no action this frame. A reserved summoner skill is
		// cancelled once, and m_bUsePhaseSkill is set, which lets IsEndPhaseSkill report this unit
		// as done.
		if( IsUpdateEnable() == false )
		{
			// 레이드의 경우 사망시간동안 계속 반복되지 않도록
			if(m_ReserveInfos[ReserveInfo.RESERVESUMMONSKILL].bActive)
			{	
				m_ReserveInfos[ReserveInfo.RESERVESUMMONSKILL].bActive = false;
				m_pControlGameUnit.ClearReserveSkill();
			}
			
			m_bUsePhaseSkill = true;
			return;
		}		
		
		// Stand: once m_fActionEndTime runs out on capped frame time, pick a skill and take the
		// first move step toward it in the same frame.
		if( m_iUnitState == UNITSTATE_STAND )
		{
			m_fActionEndTime -= GetDeltaTime();
			if( m_fActionEndTime < 0.0f )
			{
				bool bFind = false;
				if( m_bRaidBoss == false )
					bFind = FindUseSkill();
				else
					bFind = FindUseRaidBossSkill();
				
				
				if( bFind )
				{
					m_iActorMoveBefore = 0;
					UpdateMove();
				}
			}
		}
		else if( m_iUnitState == UNITSTATE_MOVE )
		{
			UpdateMove();
		}
		else if( m_iUnitState == UNITSTATE_PLAY_SKILL )
		{
			UpdateSkill();
		}
		else if( m_iUnitState == UNITSTATE_CASTING )
		{
			UpdateCasting();
		}
		
		// Units with a parent die when their lifetime in milliseconds runs out or when the parent
		// is dead.
		if(m_pParentUnit != null )
		{
			bool bSummonerDead = false;
			if( m_fSummerTime > 0.0f )
			{
				m_fSummerTime -= Time.deltaTime*1000;
				if( m_fSummerTime <= 0.0f )
				{	bSummonerDead = true;	}
			}
			
			if( m_pParentUnit.m_pControlGameUnit.IsDead() )
			{	bSummonerDead = true;	}
			
			if(bSummonerDead)
			{
				Dead();
			}
		}

		// 타겟이 바뀌었을때 잠시 팀 지정 스킬 효과가 있을시 제거
		if( m_fFriendPlayRemainTime > 0.0f && !m_pBattleMgr.m_bEndGame && m_pBattleMgr.m_iUseSummonerID == 0 )
		{
			m_fFriendPlayRemainTime -= Time.deltaTime;
			if( m_fFriendPlayRemainTime <= 0.0f )
			{
				m_fFriendPlayRemainTime = 0.0f;
				m_iUnitState = UNITSTATE_DYING;
				m_pBattleMgr.RemoveUnitPassiveSkill( this );		// 원복전 패시브 풀어주기
				
				GameScene pScene = SceneManager.Instance().GetScene( SceneType.EScene_Game ) as GameScene;
				if( pScene != null )
				{
					m_pControlGameUnit.FriendDead();
				}
			}					
		}
	}
	//------------------------------------
	// 에어본이나 넉백 지프 
	public bool IsAirborneOrKnockBackOrJerk()
	{
		// True while airborne, knockback or jerk motion is still running.
		if( m_AirBorneInfo.bAirBorne )
		{
			return true;
		}

		for( int iMovingMode = 0 ; iMovingMode < (int)EKNOCKBACKORJERK.MAXCNT ; iMovingMode++ )
		{
			if( m_KnockbackOrJerkInfo[iMovingMode] == null )
				continue;
			
			if( m_KnockbackOrJerkInfo[iMovingMode].bMoving )
			{
				return true;
			}
		}

		return false;
	}
	//------------------------------------
	// 넉백 업데이트
	public void UpdateKnockbackOrJerk()
	{
		// Advances both the knockback and the jerk slot; each moves only while its bMoving is set.
		for( EKNOCKBACKORJERK eType = EKNOCKBACKORJERK.KNOCKBACK; eType < EKNOCKBACKORJERK.MAXCNT ; eType++ )
		{
			UpdateKnockbackOrJerk(eType);
		}
	}
	//------------------------------------
	public void UpdateKnockbackOrJerk(EKNOCKBACKORJERK eMovineMode)
	{
		if( m_KnockbackOrJerkInfo[(int)eMovineMode] == null ||  !m_KnockbackOrJerkInfo[(int)eMovineMode].bMoving )
			return;

		
		m_KnockbackOrJerkInfo[(int)eMovineMode].fMovingRemainTime -= Time.deltaTime;

		float fCurrDistance = 0.0f;
		// When time runs out, the unit is snapped to the full distance and the motion ends.
		if( m_KnockbackOrJerkInfo[(int)eMovineMode].fMovingRemainTime <= 0.0f )
		{
			fCurrDistance = m_KnockbackOrJerkInfo[(int)eMovineMode].fMovingDist;
			m_KnockbackOrJerkInfo[(int)eMovineMode].bMoving = false;
		}else{

			// Motion starts at 9.8 units per second with a constant acceleration chosen so the
			// distance reaches fMovingDist exactly at fMovingTime: a = 2(dist - 9.8T) / T². With
			// dist 2 and T 0.5, a = -23.2 and the unit is 1.725 along at t = 0.25.
			float fAccel = (m_KnockbackOrJerkInfo[(int)eMovineMode].fMovingDist - 9.8f * m_KnockbackOrJerkInfo[(int)eMovineMode].fMovingTime)*2;

			fAccel = fAccel/(m_KnockbackOrJerkInfo[(int)eMovineMode].fMovingTime * m_KnockbackOrJerkInfo[(int)eMovineMode].fMovingTime);

			float fElpasedTime = m_KnockbackOrJerkInfo[(int)eMovineMode].fMovingTime - m_KnockbackOrJerkInfo[(int)eMovineMode].fMovingRemainTime;

			fCurrDistance = (9.8f * fElpasedTime + 0.5f * fAccel * fElpasedTime * fElpasedTime );
		}
		
		if( fCurrDistance > m_KnockbackOrJerkInfo[(int)eMovineMode].fMovingDist)
			fCurrDistance = m_KnockbackOrJerkInfo[(int)eMovineMode].fMovingDist;
		
		m_fPosX = m_KnockbackOrJerkInfo[(int)eMovineMode].fPosX + Mathf.Cos(m_KnockbackOrJerkInfo[(int)eMovineMode].fMovingRot * DataDefine.DegToRad) * ( fCurrDistance);
		m_fPosZ = m_KnockbackOrJerkInfo[(int)eMovineMode].fPosZ - Mathf.Sin(m_KnockbackOrJerkInfo[(int)eMovineMode].fMovingRot * DataDefine.DegToRad) * ( fCurrDistance);
		
		// The new position is clamped to the battle manager's field bounds before it is sent to
		// the control unit.
		if( m_fPosZ < m_pBattleMgr.fLowZ ) { m_fPosZ = m_pBattleMgr.fLowZ;	}
		if( m_fPosZ > m_pBattleMgr.fHighZ ){ m_fPosZ = m_pBattleMgr.fHighZ;	}
		if( m_fPosX < m_pBattleMgr.fLowX ) { m_fPosX = m_pBattleMgr.fLowX;	}
		if( m_fPosX > m_pBattleMgr.fHighX ){ m_fPosX = m_pBattleMgr.fHighX;	}
		
		m_pControlGameUnit.SetPosition(m_fPosX, 0.0f, m_fPosZ);
	}
	//------------------------------------
	public void UpdateAirBorne()
	{
		if( m_AirBorneInfo.bAirBorne == false )
			return;

		// Elapsed time is taken before this frame's subtraction, so it trails the remaining time
		// by one frame.
		float fElapsedTime = m_AirBorneInfo.fAirBorneTime - m_AirBorneInfo.fAirBorneRemainTime;
		m_AirBorneInfo.fAirBorneRemainTime -= Time.deltaTime;

		float fY = 0;
		if( m_AirBorneInfo.fAirBorneRemainTime <= 0.0f )
		{
			m_AirBorneInfo.bAirBorne = false;
		}
		else if( fElapsedTime < m_AirBorneInfo.fAirBorneUpTime )
		{
			// Rise uses the knockback curve: it starts at 9.8 per second and reaches
			// fAirBorneHighY at fAirBorneUpTime. fY is kept from decreasing during the rise.
			float fAccel = (m_AirBorneInfo.fAirBorneHighY - 9.8f * m_AirBorneInfo.fAirBorneUpTime)*2;
			fAccel = fAccel/(m_AirBorneInfo.fAirBorneUpTime * m_AirBorneInfo.fAirBorneUpTime);
			fY = (9.8f * fElapsedTime + 0.5f * fAccel * fElapsedTime * fElapsedTime );

			if( m_AirBorneInfo.fY < fY )
			{
				m_AirBorneInfo.fY = fY;
			}
			else
			{
				fY = m_AirBorneInfo.fY;
			}
		}
		else if( (m_AirBorneInfo.fAirBorneTime - m_AirBorneInfo.fAirBorneDownTime ) < fElapsedTime )
		{
			// Fall: time is re-based to the down phase, starting from rest at the peak with a = 2
			// * height / down², and reaching 0 at the end. With height 1 and down time 0.2, a =
			// 50, and after 0.1 s the height is 0.75.
			fElapsedTime = m_AirBorneInfo.fAirBorneDownTime - m_AirBorneInfo.fAirBorneRemainTime;
			float fAccel = (m_AirBorneInfo.fAirBorneHighY - 0 * m_AirBorneInfo.fAirBorneDownTime)*2;
			fAccel = fAccel/(m_AirBorneInfo.fAirBorneDownTime * m_AirBorneInfo.fAirBorneDownTime);

			fY = m_AirBorneInfo.fAirBorneHighY - (0 * fElapsedTime + 0.5f * fAccel * fElapsedTime * fElapsedTime );
			if( fY < 0.0f )
				fY = 0.0f;

			m_AirBorneInfo.fY = fY;
		}
		else
		{
			// Between rise and fall the unit hangs at full height.
			fY = m_AirBorneInfo.fAirBorneHighY;
			m_AirBorneInfo.fY = fY;
		}

		m_pControlGameUnit.SetPosition(m_fPosX, fY, m_fPosZ);
	}
	//------------------------------------
	public float GetDeltaTime()
	{
		// Caps the frame step at 0.1 s so one long frame cannot push actions or movement far
		// ahead.
		if( Time.deltaTime > 0.1f )
			return 0.1f;

		return Time.deltaTime;
	}
	//------------------------------------
	public void SetSummonerSkillPoint( float fPercent )
	{
		// Sets summoner gauge fill as a fraction clamped to [0, 1], for the first commander skill
		// only. Rage or force gauges get cost * fraction (cost 1000 at 0.6 gives 600); time-based
		// skills get a remaining cooldown of cooling * (1 - fraction).
		if( fPercent < 0 )
			fPercent = 0;
		else if( fPercent > 1.0f )
			fPercent = 1.0f;
		
		for( int i = 0 ; i < m_pUseSkill.Count ; i++ )
		{
			if( m_pUseSkill[i] != null && m_pUseSkill[i].bySkillType == DataDefine.SkillType_Commander )
			{
				if( m_pUseSkill[i].iUseRagePoint > 0 )
				{
					m_iRagePoint = (int)(m_pUseSkill[i].iUseRagePoint * fPercent);
					return;
				}
				else if( m_pUseSkill[i].iUseForcePoint > 0 )
				{
					m_iForcePoint = (int)(m_pUseSkill[i].iUseForcePoint * fPercent);
					return;
				}
				else
				{	// 시간제
					float fDeadTime = (float)(m_pUseSkill[i].iCoolingTime)*0.001f;				// 초단위
					m_fSkillUseTime[i] = fDeadTime - (fDeadTime*fPercent);
					return;
				}
			}
		}
	}
	//------------------------------------
	public float GetSummonerSkillCoolTimePercent( )
	{
		// Returns the fraction still missing (0 = ready, 1 = empty) for the first commander skill:
		// rage 400 of cost 1000 gives 0.6. Time-based skills return remaining cooldown over total.
		// No commander skill gives 0.
		for( int i = 0 ; i < m_pUseSkill.Count ; i++ )
		{
			if( m_pUseSkill[i] == null || m_pUseSkill[i].bySkillType != DataDefine.SkillType_Commander )
				continue;
			
			if( m_pUseSkill[i].iUseRagePoint > 0 )
			{
				return ( 1.0f - Mathf.Min(1.0f , ((float)m_iRagePoint/(float)m_pUseSkill[i].iUseRagePoint)) );
			}
			else if( m_pUseSkill[i].iUseForcePoint > 0 )
			{
				return ( 1.0f - Mathf.Min(1.0f , ((float)m_iForcePoint/(float)m_pUseSkill[i].iUseForcePoint)) );
			}
			else
			{
				if( m_fSkillUseTime[i] > 0 )
				{
					return m_fSkillUseTime[i]/((float)(m_pUseSkill[i].iCoolingTime)*0.001f);
				}
				
				return 0.0f;
			}
		}
		return 0.0f;
	}
	//------------------------------------
	public SkillCoolType GetSummonerSkillCoolType()
	{		
		// Recharge kind of the first commander skill. A time-based skill reports Time only while
		// cooling down and None once ready.
		for( int i = 0 ; i < m_pUseSkill.Count ; i++ )
		{
			if( m_pUseSkill[i] == null || m_pUseSkill[i].bySkillType != DataDefine.SkillType_Commander )
				continue;
			
			if( m_pUseSkill[i].iUseRagePoint > 0 )
			{
				return SkillCoolType.Rage;
			}
			else if( m_pUseSkill[i].iUseForcePoint > 0 )
			{
				return SkillCoolType.Force;
			}
			else
			{
				if( m_fSkillUseTime[i] > 0 )
				{
					return SkillCoolType.Time;
				}
				
				return SkillCoolType.None;
			}
		}
		return SkillCoolType.None;
	}
	//------------------------------------
	public SkillData GetSummonerSkill( )
	{
		for( int i = 0 ; i < m_pUseSkill.Count ; i++ )
		{
			if( m_pUseSkill[i] == null || m_pUseSkill[i].bySkillType != DataDefine.SkillType_Commander )
				continue;
			
			return m_pUseSkill[i];
		}
		return null;
	}
	//------------------------------------
	public ESKILLUSEWARNING IsSummonerSkillUse( )
	{
		// A reserved summoner skill reports E_RESERVED first; otherwise the result is IsSkillUse
		// for the first commander skill, or E_NOTUSE when none is learned.
		if( m_ReserveInfos[ReserveInfo.RESERVESUMMONSKILL].bActive )
			return ESKILLUSEWARNING.E_RESERVED;

		for( int i = 0 ; i < m_pUseSkill.Count ; i++ )
		{
			if( m_pUseSkill[i] == null || m_pUseSkill[i].bySkillType != DataDefine.SkillType_Commander )
				continue;
			
			return IsSkillUse(i);
		}
		return ESKILLUSEWARNING.E_NOTUSE;
	}
	//------------------------------------
	public ESKILLUSEWARNING IsSkillUse(int iSkillID)
	{		
		// iSkillID is an index into m_pUseSkill, not a TID. Out-of-range indices (including -1
		// when nothing is reserved) and passive skills report E_NOTUSE.
		if( iSkillID < 0 || iSkillID >= m_pUseSkill.Count || m_pUseSkill[iSkillID] == null || m_pUseSkill[iSkillID].bySkillType == DataDefine.SkillType_Continuous || m_pUseSkill[iSkillID].bySkillType == DataDefine.SkillType_Trap)
			return ESKILLUSEWARNING.E_NOTUSE;

		// Dying or a hard control debuff gives E_MES.
		if( IsUpdateEnable() == false )
			return ESKILLUSEWARNING.E_MES;
			
		// During the phase-skill window only an unused phase skill may run; outside it, phase
		// skills are never usable.
		if( m_pBattleMgr.m_bPhaseSkillUpdate )
		{
			if( m_pUseSkill[iSkillID].bySkillType != DataDefine.SkillType_Phase )
				return ESKILLUSEWARNING.E_NOTUSE;
			if( m_bUsePhaseSkill )
				return ESKILLUSEWARNING.E_NOTUSE;
		}
		else 
		{
			if( m_pUseSkill[iSkillID].bySkillType == DataDefine.SkillType_Phase )
				return ESKILLUSEWARNING.E_NOTUSE;
		}
		
		// Resource, silence and HP-cost checks apply only to commander and rank skills; other
		// skills go straight to the reserve check.
		if( m_pUseSkill[iSkillID].bySkillType == DataDefine.SkillType_Commander || m_pUseSkill[iSkillID].bySkillType == DataDefine.SkillType_Rank )
		{
			// Skills with no rage or force cost are time-based and must have finished cooling
			// down.
			if( (m_pUseSkill[iSkillID].iUseRagePoint == 0 && m_pUseSkill[iSkillID].iUseForcePoint == 0 ) )			// 시간제 처리
			{
				if( m_fSkillUseTime[iSkillID] > 0.0f )
					return ESKILLUSEWARNING.E_RESOURCE;
			}
			else if( ( m_pUseSkill[iSkillID].iUseRagePoint > 0 && m_pUseSkill[iSkillID].iUseRagePoint > m_iRagePoint  ) ||
				     ( m_pUseSkill[iSkillID].iUseForcePoint > 0 && m_pUseSkill[iSkillID].iUseForcePoint > m_iForcePoint ) )
			{
				return ESKILLUSEWARNING.E_RESOURCE;
			}

			if( m_DebuffFlag[(int)DebuffType.SILENT_DEBUFF] )
			{
				return ESKILLUSEWARNING.E_MES;
			}
			
			// An HP cost larger than current HP blocks the skill with E_MES.
			if( m_pUseSkill[iSkillID].iUseHP > 0 && GetHP() < m_pUseSkill[iSkillID].iUseHP )
			{
				return ESKILLUSEWARNING.E_MES;
			}
			
			// 소환수 스킬 전용 [튜토리얼 스테이지 012전용] : 예약된 소환수 스킬중이라면 사용 불가 상태로 만든다.
			if ( m_pUseSkill[iSkillID].bySkillType == DataDefine.SkillType_Commander && TutorialManager.IsTutorialStage012() &&
				 m_pTeam.IsCheckReserveSummmonerSkillOtherUnit(m_iUID) > 0 )
			{
				return ESKILLUSEWARNING.E_STARTSKILL;
			}
		}

		if( m_ReserveInfos[ReserveInfo.RESERVESUMMONSKILL].bActive )
			return ESKILLUSEWARNING.E_RESERVED;

		return ESKILLUSEWARNING.E_USE;
	}
	//------------------------------------
	public bool IsFriendAttack( )
	{
		// Charm on this unit or on any unit up its parent chain makes it attack its own side.
		if( m_DebuffFlag[(int)DebuffType.CHARM_DEBUFF] )
			return true;
		if( m_pParentUnit != null && m_pParentUnit.IsFriendAttack() )
			return true;

		return false;
	}
	//------------------------------------
	public GameUnitInfo SerchTaget_SearchType( SkillData pSkill , bool bAttackFriend)
	{
		// Finds a target by the skill's search type through the battle manager; skills of use type
		// SkillUseType_No return this unit. Search types without a case return null.
		if( pSkill == null || m_pBattleMgr == null )
			return null;

		GameUnitInfo pFindTarget = null;
		if( pSkill.byUseType == DataDefine.SkillUseType_No )
		{
			pFindTarget = this;
		}
		else
		{
			switch( pSkill.bySeachType )
			{
			case DataDefine.SkillSeachType_Nearest: 
				{	// 가장 가까운 적팀 만 가능
					pFindTarget = m_pBattleMgr.GetNearUnit( pSkill, this, 0, bAttackFriend);
					break;
				}
			case DataDefine.SkillSeachType_Seek:
				{	// 팀원 제외
					pFindTarget = m_pBattleMgr.GetSeekUnit( pSkill, this, bAttackFriend );
					break;
				}
			case DataDefine.SkillSeachType_HighAggravation:
				{	
					pFindTarget = m_pBattleMgr.GetMaxTagrgetUnit(pSkill, this, bAttackFriend );
					break;
				}
			case DataDefine.SkillSeachType_Debuff:
				{					
					pFindTarget = m_pBattleMgr.GetDebuffUnit(pSkill, this, bAttackFriend);
					break;
				}
			case DataDefine.SkillSeachType_Buff:
				{					
					pFindTarget = m_pBattleMgr.GetBuffUnit(pSkill, this, bAttackFriend);
					break;
				}
			case DataDefine.SkillSeachType_Dead:
				{					
					pFindTarget = m_pBattleMgr.GetDeadUnit(pSkill, this, bAttackFriend);
					break;
				}
			case DataDefine.SkillSeachType_All:
				{					
					pFindTarget = m_pBattleMgr.GetMesUnit(pSkill, this, bAttackFriend);
					break;
				}
			// Search types 8 to 13 pass a fixed selector number to the battle manager's high-power
			// and low-defence queries.
			case 8:				//	가장 높은 공격력 검색
				{	
					pFindTarget = m_pBattleMgr.GetHighPowerUnit(pSkill, this, bAttackFriend , 0 );
					break;
				}
			case 9:
				{	
					pFindTarget = m_pBattleMgr.GetHighPowerUnit(pSkill, this, bAttackFriend , 2 );
					break;
				}
			case 10:
				{	
					pFindTarget = m_pBattleMgr.GetHighPowerUnit(pSkill, this, bAttackFriend , 4 );
					break;
				}
			case 11:
				{	
					pFindTarget = m_pBattleMgr.GetLowDefenseUnit(pSkill, this, bAttackFriend, 0 );
					break;
				}
			case 12:
				{	
					pFindTarget = m_pBattleMgr.GetLowDefenseUnit(pSkill, this, bAttackFriend, 3 );
					break;
				}
			case 13:
				{	
					pFindTarget = m_pBattleMgr.GetLowDefenseUnit(pSkill, this, bAttackFriend, 5 );
					break;
				}
			}
		}
		return pFindTarget;
	}
	//------------------------------------
	public GameUnitInfo HitTagetAutoSetting( SkillData pSkill , GameUnitInfo pOrder , GameUnitInfo pTaget, bool bAttackFriend, bool m_bAggravationSeach)
	{
		// Picks the target for a reserved skill. Skills of use type SkillUseType_No take pOrder,
		// which callers pass as this unit. A given target is kept first when its friendliness
		// differs from bAttackFriend and it is not hidden; hidden units are accepted only when
		// friendly.
		if( pSkill == null )
			return null;
		
		GameUnitInfo pFindTarget = null;		
		if( pSkill.byUseType == DataDefine.SkillUseType_No )
		{
			pFindTarget = pOrder;
		}
		else if( pTaget != null && m_pTeam.IsFriend(pTaget.m_iTeamID) != bAttackFriend )
		{
			if( !pTaget.IsHiding() || m_pTeam.IsFriend(pTaget.m_iTeamID) )
				pFindTarget = pTaget;
		}
		
		// Otherwise assignment-type skills fall back in order: the given target if its
		// friendliness equals bAttackFriend, a random unit for rank-type abnormal skills, the
		// nearest unit when there is no aggro (remembered in m_iNowTargetUnit unless bySkillType
		// is 8), or the highest-aggro unit. Other skills use SerchTaget_SearchType.
		if( pFindTarget == null )
		{
			if( pSkill.bySeachType == DataDefine.SkillSeachType_Assignment )
			{
				if( pTaget != null && m_pTeam.IsFriend(pTaget.m_iTeamID) == bAttackFriend )
				{
					pFindTarget = pTaget;
				}
				else if( pSkill.byAbnormalType == DataDefine.AbnormalType_Rank )
				{
					pFindTarget = m_pBattleMgr.GetRandomTagetUnit( pSkill, this, bAttackFriend );
				}
				else if( m_bAggravationSeach == false && m_AggravationList.Count == 0 )
				{
					pFindTarget = m_pBattleMgr.GetNearUnit( pSkill, this, m_iNowTargetUnit, bAttackFriend );
					if( pSkill.bySkillType != 8 && pFindTarget != null )
					{
						m_iNowTargetUnit = pFindTarget.m_iUID;
					}
				}
				else	//어그로가 있을경우
				{
					pFindTarget = m_pBattleMgr.GetHighAggravationUnit( pSkill, this, m_iNowTargetUnit, bAttackFriend );
				}
			}
			else
			{
				pFindTarget = SerchTaget_SearchType( pSkill, bAttackFriend );
			}
		}

		//유닛이 없을 경우
		if( pFindTarget == null || pFindTarget.m_pControlGameUnit == null || pFindTarget.m_pControlGameUnit.GetDraw() == null )
		{
			// A target without a control unit or drawable model counts as none.
			return null;
		}
				
		return pFindTarget;
	}
	//------------------------------------
	public void Cancle_SummonSkill()
	{
		// The marker is cleared even when nothing was reserved.
		if( m_ReserveInfos[ReserveInfo.RESERVESUMMONSKILL].bActive )
		    m_ReserveInfos[ReserveInfo.RESERVESUMMONSKILL].bActive = false;
		
		
		m_pControlGameUnit.ClearReserveSkill();	
	}
	//------------------------------------
	public void UpdateMove(float fMoveSpeed = 0.0f)
	{
		// RESERVEMAX here means that no skill is reserved for this call.
		int ReserveType = ReserveInfo.RESERVEMAX;
		
		int iReserveSkillID = -1;
		int iReserveTarget = 0;
		float fReserveTargetPosX = 0.0f;
		float fReserveTargetPosZ = 0.0f;
						
		float fTargetX = 0.0f;
		float fTargetZ = 0.0f;
		
		ESKILLUSEWARNING eUseCheck = ESKILLUSEWARNING.E_USE;
		
		bool m_bMove = false;
		
		bool bAttackFriend = IsFriendAttack();

		// A move order without a target (m_iTarget 0) overrides skills: the unit walks to the
		// ordered point.
		if( m_ReserveInfos[ReserveInfo.RESERVEORDER].bActive == true && m_ReserveInfos[ReserveInfo.RESERVEORDER].m_iTarget == 0 )
		{	// RESERVEORDER = 지형지물로 강제 이동
			fTargetX = m_ReserveInfos[ReserveInfo.RESERVEORDER].m_fTargetPosX;
			fTargetZ = m_ReserveInfos[ReserveInfo.RESERVEORDER].m_fTargetPosZ;
			m_bMove = true;
		}
		else
		{
			GameUnitInfo pOrder = null;
			GameUnitInfo pTaget = null;
			// An ordered target that has died or vanished cancels the order.
			if( m_ReserveInfos[ReserveInfo.RESERVEORDER].bActive == true && m_ReserveInfos[ReserveInfo.RESERVEORDER].m_iTarget != 0 )
			{	// 명령 타겟이 죽은 목표물이라면
				pOrder = m_pBattleMgr.GetUnit(m_ReserveInfos[ReserveInfo.RESERVEORDER].m_iTarget);				
				if( pOrder == null || pOrder.m_iUnitState == UNITSTATE_DYING )
				{	// 명령은 해제					
					m_ReserveInfos[ReserveInfo.RESERVEORDER].bActive = false;
					pOrder = null;
				}
			}
			
			// SKILL
			if( m_ReserveInfos[ReserveInfo.RESERVESUMMONSKILL].bActive )
			{
				// A summoner reserve takes priority and discards any normal reserved skill.
				ReserveType = ReserveInfo.RESERVESUMMONSKILL;
				m_ReserveInfos[ReserveInfo.RESERVESKILL].bActive = false;
			}
			
			else if( m_ReserveInfos[ReserveInfo.RESERVESKILL].bActive )
			{
				ReserveType = ReserveInfo.RESERVESKILL;
			}

			if( ReserveType != ReserveInfo. RESERVEMAX )
			{
				iReserveSkillID = m_ReserveInfos[ReserveType].m_iSkillID;
				iReserveTarget = m_ReserveInfos[ReserveType].m_iTarget;
				fReserveTargetPosX = m_ReserveInfos[ReserveType].m_fTargetPosX;
				fReserveTargetPosZ = m_ReserveInfos[ReserveType].m_fTargetPosZ;
			}
			
			// With no reserve, iReserveSkillID is -1 and the check returns E_NOTUSE, which the
			// next test ignores because ReserveType is still RESERVEMAX.
			eUseCheck = IsSkillUse( iReserveSkillID );

			// 예약이 있는 상황에서 스킬을 사용할 수 없는 경우 
			if( ReserveType != ReserveInfo.RESERVEMAX && eUseCheck != ESKILLUSEWARNING.E_USE && eUseCheck != ESKILLUSEWARNING.E_RESERVED )
			{
				// A reserved skill that cannot be used stops the unit. A summoner reserve is also
				// cleared along with its UI marker, while a normal reserve stays for the next try.
				PlayStop();
				
				// 소환수 전용
				if(ReserveType == ReserveInfo.RESERVESUMMONSKILL)
				{
					// 끄고
					m_ReserveInfos[ReserveInfo.RESERVESUMMONSKILL].bActive = false;
					m_pControlGameUnit.ClearReserveSkill();

					GameUI pUI = UIManager.Instance().GetUI("GameUI") as GameUI;
					if( pUI != null )
						pUI.InitSkillAreaImagePostion();
				}				
				
				return;
			}

			// Ground-targeted summoner skills aim at the stored point. Skills without range and
			// direction skills fire from where the unit stands; others walk into range. pTaget is
			// still null here, so IsSkillUseableByMove measures to the stored point.
			bool bPositionSkill = false;
			if( ReserveType == ReserveInfo.RESERVESUMMONSKILL && m_ReserveInfos[ReserveInfo.RESERVESUMMONSKILL].m_bPosition == true )
			{
				if( m_pUseSkill[ iReserveSkillID ].byUseType == DataDefine.SkillUseType_MeTarget
				 || m_pUseSkill[ iReserveSkillID ].byUseType == DataDefine.SkillUseType_Article
				 || m_pUseSkill[ iReserveSkillID ].byUseType == DataDefine.SkillUseType_TargetArea
				 || m_pUseSkill[ iReserveSkillID ].byUseType == DataDefine.SkillUseType_Direction
				 || m_pUseSkill[ iReserveSkillID ].byUseType == DataDefine.SkillUseType_Object
				 || m_pUseSkill[ iReserveSkillID ].byUseType == DataDefine.SkillUseType_ObjectFixed
				 || m_pUseSkill[ iReserveSkillID ].byUseType == DataDefine.SkillUseType_TargetAreaFixed )
                {
					if( m_pUseSkill[ iReserveSkillID ].iUseDistance == 0 || m_pUseSkill[ iReserveSkillID ].byUseType == DataDefine.SkillUseType_Direction )
					{
						fTargetX = fReserveTargetPosX;
						fTargetZ = fReserveTargetPosZ;
						
						
						m_bMove = false;
						
					}
					else
					{
						m_bMove = IsSkillUseableByMove(pTaget, fReserveTargetPosX, fReserveTargetPosZ, out fTargetX, out fTargetZ, m_pUseSkill[ iReserveSkillID ] , false );
					}
					
					bPositionSkill = true;
				}
			}

			if ( !bPositionSkill && ReserveType != ReserveInfo.RESERVEMAX )
			{
				// Unit-targeted skills resolve their target now, with the ordered target offered
				// as the preferred one.
				pTaget = HitTagetAutoSetting( m_pUseSkill[ iReserveSkillID ] , this , pOrder , bAttackFriend, true);
				// Phase Skill 인데 타겟이 없다면 false 건드리지 않음 true 수정
				if( m_pUseSkill[ iReserveSkillID ] != null && m_pUseSkill[ iReserveSkillID ].bySkillType == DataDefine.SkillType_Phase && pTaget == null )
					m_bUsePhaseSkill = true;
				
				// The general-skill-lock debuff leaves a target only for commander skills, so the
				// unit stops for any other skill.
				if( m_DebuffFlag[(int)DebuffType.GENERALSKILLUNABLE_DEBUFF] && m_pUseSkill[ iReserveSkillID ].bySkillType != DataDefine.SkillType_Commander )
				{// 일반 스킬 사용불가 디버프가 있을경우 소환수 스킬만 사용 가능
					pTaget = null;
				}

				if( pTaget == null )
				{
					PlayStop();
					return;
				}
				else 
				{
					// Self-targeted skills and revival are not limited by distance.
					if( pTaget == this || ( pTaget != null && m_pUseSkill[ iReserveSkillID ].byAbnormalType == DataDefine.AbnormalType_Revival ) )
					{	// 자신이 대상이거나 부활은 거리제한이 없음
						m_bMove = false;
					}
					else
					{
						m_bMove = IsSkillUseableByMove(pTaget, 0f, 0f, out fTargetX, out fTargetZ, m_pUseSkill[ iReserveSkillID ], true );						
					}
				}
				
				// The resolved target's UID and current position are what PlaySkill or PlayCasting
				// receive.
				iReserveTarget = pTaget.m_iUID;
				fReserveTargetPosX = pTaget.m_fPosX;
				fReserveTargetPosZ = pTaget.m_fPosZ;
			}
		}
		
		if( m_bMove )
		{
			// 이동 처리
			m_iUnitState = UNITSTATE_MOVE;
			float fRotY = m_pControlGameUnit.RotateTowardsPosition(new Vector3(fTargetX, 0.0f, fTargetZ));
			
			// Step length is speed times capped frame time; a nonzero fMoveSpeed overrides the
			// unit's own speed.
			float fMoveValue = GetMoveSpeed()*GetDeltaTime();
			if( fMoveSpeed != 0.0f )
				fMoveValue = fMoveSpeed*GetDeltaTime();

			// A zero or NaN step, such as when rooted, ends the move.
			if( fMoveValue <= 0.0f || float.IsNaN(fMoveValue) )
			{	// 완전히 멈추면 버그양상.
				PlayStop();
				return;
			}
			
			float fDistance = Vector2.Distance(new Vector2(m_fPosX, m_fPosZ), new Vector2(fTargetX, fTargetZ));
			float fCheckRot = m_pBattleMgr.AbsRot(fRotY - 90.0f);
			// The last step lands exactly on the destination and ends movement, so the skill can
			// fire in this same call below.
			if( fMoveValue > fDistance )
			{
				fMoveValue = fDistance;
				m_bMove = false;
			}

			if( m_pControlGameUnit != null && m_bMove == true )
				m_pControlGameUnit.PlayMove(fRotY);

			if( fMoveValue >= 0.0f )
			{
				m_fPosX = m_fPosX + Mathf.Cos(fCheckRot * DataDefine.DegToRad) * ( fMoveValue);
				m_fPosZ = m_fPosZ - Mathf.Sin(fCheckRot * DataDefine.DegToRad) * ( fMoveValue);
				
				  
				m_pControlGameUnit.SetPosition(m_fPosX, 0.0f, m_fPosZ);

				if( !m_pBattleMgr.m_bNextPhaseUpdate )
				{
					// Move triggers are suppressed during phase transitions, but the walked
					// distance still accumulates.
					m_pSkillTrigger.Setting_Move( m_PageMoveDist , m_PageMoveDist+fMoveValue , m_iUID );
				}
				m_PageMoveDist += fMoveValue;
			}						
		}
		
        // Arrived or no move needed: store the current position, then panic-wander, fire the
        // reserved skill, or finish the order.
        if( m_bMove == false )
		{
			// 페이지 이동 체크 특정 시간 지나면 다른 타겟 잡게.
			m_BeginMovePos.x = m_fPosX;
			m_BeginMovePos.y = m_fPosZ;
			
			// Panic picks a random point and issues it as a forced move order, which the next
			// UpdateMove walks to. Panic only wanders while the unit can actually move.
			if(m_DebuffFlag[(int)DebuffType.PANIC_DEBUFF] && GetMoveSpeed() > 0.05f)
			{
				// Screen rows of the camera's x at world z 3.5 and -2.0; their height difference
				// sizes the wander box and they also bound it vertically.
				float _rightY = m_pNowGameScene.m_pMainCamera.WorldToScreenPoint(new Vector3(m_pNowGameScene.m_pMainCamera.transform.position.x, 0, 3.5f)).y;
				float _leftY = m_pNowGameScene.m_pMainCamera.WorldToScreenPoint(new Vector3(m_pNowGameScene.m_pMainCamera.transform.position.x, 0, -2.0f)).y;
				
				Vector3 _startPositon = m_pNowGameScene.m_pMainCamera.WorldToScreenPoint( m_vecAbnormalPanicStartPoint );
				Vector3 _screenMin = new Vector3( 40.0f , _leftY ,0.0f );
				Vector3 _screenMax = new Vector3( DataManager.ScreenStartX + DataManager.ScreenWidth - 40.0f*DataManager.ScreenWidthRate , _rightY , 0.0f );
				
				int iPointCnt = Mathf.Min(m_iAbnormalPanicRandomPointCnt, 4);
				
				// Sides used in the last two picks are marked 10 and skipped, so consecutive
				// points go to different sides.
				int[] _remainIdx = {0,1,2,3};
				if (m_iAbnormalPanicRandomPointCnt > 0)
					_remainIdx[m_iAbnormalPanicRandomPointIdx[(m_iAbnormalPanicRandomPointCnt - 1) % 4]] = 10;	//remove duplicate
				if (m_iAbnormalPanicRandomPointCnt > 1)
					_remainIdx[m_iAbnormalPanicRandomPointIdx[(m_iAbnormalPanicRandomPointCnt - 2) % 4]] = 10;	//remove duplicate
				
				int selidx=UnityEngine.Random.Range(0,4);
				while (_remainIdx[selidx]==10)
					selidx=UnityEngine.Random.Range(0,4);
				
				// Box around the panic start point with half-size 3/5 of the row span, clipped to
				// the screen limits; maxx and maxy become its width and height.
				float minx = Mathf.Max( _startPositon.x - ((_rightY-_leftY)*3.0f/5), _screenMin.x );
				float miny = Mathf.Max( _startPositon.y - ((_rightY-_leftY)*3.0f/5), _screenMin.y );
				float maxx = Mathf.Min( _startPositon.x + ((_rightY-_leftY)*3.0f/5),_screenMax.x ) - minx;
				float maxy = Mathf.Min( _startPositon.y + ((_rightY-_leftY)*3.0f/5), _screenMax.y ) - miny;
				
				// Side 0 is left, 1 bottom, 2 right and 3 top in screen coordinates; the spot
				// along the side is one of six evenly spaced positions, 0, 0.2 up to 1.0 of its
				// length.
				Vector2 _worldPos=new Vector2(0,0);
				switch (selidx)
				{
					case 0:
						_worldPos = new Vector2( minx,miny + (maxy*UnityEngine.Random.Range(0, 6)/5.0f) );
						break;
					case 1:
						_worldPos = new Vector2( minx + (maxx*UnityEngine.Random.Range(0, 6)/5.0f),miny );
						break;
					case 2:
						_worldPos = new Vector2(minx+maxx, miny + (maxy*UnityEngine.Random.Range(0, 6)/5.0f));
						break;
					case 3:
						_worldPos = new Vector2(minx + (maxx*UnityEngine.Random.Range(0, 6)/5.0f), miny+maxy );
						break;
				}		
				
				// Records the pick in the four-entry ring, then the screen point is turned into a
				// world point for the order.
				m_iAbnormalPanicRandomPointIdx[m_iAbnormalPanicRandomPointCnt % 4] = selidx;
				m_iAbnormalPanicRandomPointCnt++;
				
				Vector3 _pos = new Vector3();
				_pos = m_pNowGameScene.ScreenToWorld( m_pNowGameScene.m_pMainCamera , _worldPos , true );
				
				m_ReserveInfos[ReserveInfo.RESERVEORDER].bActive = true;
				m_ReserveInfos[ReserveInfo.RESERVEORDER].m_iTarget = 0;
				m_ReserveInfos[ReserveInfo.RESERVEORDER].m_fTargetPosX = _pos.x;
				m_ReserveInfos[ReserveInfo.RESERVEORDER].m_fTargetPosZ = _pos.z;
			}
			else if( iReserveSkillID != -1 )
			{
				// Firing consumes the reserve and restarts the cooldown from iCoolingTime,
				// converted from ms to seconds, before any cast begins.
				m_ReserveInfos[ReserveType].bActive = false;
				m_fSkillUseTime[iReserveSkillID] = ( (float)(m_pUseSkill[iReserveSkillID].iCoolingTime)*0.001f );
								
				// Direction skills aim at a point exactly iUseDistance / 100 units away in the
				// chosen direction, so 300 gives 3.0.
				if( m_pUseSkill[iReserveSkillID].byUseType == DataDefine.SkillUseType_Direction )
				{
					float fRot = m_pBattleMgr.AbsRot(m_pControlGameUnit.RotateTowardsPosition(new Vector3( fReserveTargetPosX, 0.0f, fReserveTargetPosZ)) - 90.0f);
					float fPostionValue = m_pUseSkill[iReserveSkillID].iUseDistance*0.01f;
					fReserveTargetPosX = m_fPosX + Mathf.Cos(fRot * DataDefine.DegToRad) * (fPostionValue);
					fReserveTargetPosZ = m_fPosZ - Mathf.Sin(fRot * DataDefine.DegToRad) * (fPostionValue);
				}

				// Skill type 3 sets the team's m_fGlobalCoolTime to 1.0 and resets the skill area
				// UI.
				if( m_pUseSkill[iReserveSkillID].bySkillType == 3 )
				{
					m_pTeam.m_fGlobalCoolTime = 1.0f;
					GameUI pUI = UIManager.Instance().GetUI("GameUI") as GameUI;
					if( pUI != null )
						pUI.InitSkillAreaImagePostion();
				}
				
				// Skills with a casting time go through PlayCasting; UpdateCasting later calls
				// PlaySkill with the stored values.
				if( m_pUseSkill[iReserveSkillID].iCastingTime > 0 )
				{
					PlayCasting( iReserveSkillID, iReserveTarget, fReserveTargetPosX, fReserveTargetPosZ );
				}
				else
				{
					PlaySkill( iReserveSkillID, iReserveTarget, fReserveTargetPosX, fReserveTargetPosZ );
				}
			}
			else
			{
				// 명령 완료
				if( m_ReserveInfos[ReserveInfo.RESERVEORDER].bActive == true && m_ReserveInfos[ReserveInfo.RESERVEORDER].m_iTarget == 0 )
				{
					// A finished point order is cleared; orders on a unit target stay active.
					m_ReserveInfos[ReserveInfo.RESERVEORDER].bActive = false;
				}
				PlayStop();
			}
		}
	}
	
	public bool IsSkillUseableByMove(GameUnitInfo pHitter, float fPosX, float fPosZ, out float fTargetX, out float fTargetZ, SkillData pSkill, bool bAutoUse)
	{
		// Returns true when the unit must walk, with the destination in fTargetX and fTargetZ;
		// false means no walking is requested. A given pHitter replaces the passed point with its
		// position.
		float fDistance = 0f;
		float fBodySizeSum = 0f;
		// 스테이지 타입
		EPlaySlotType eSlot = m_pBattleMgr.m_NowStageType;
		Vector2 tMyPos = new Vector2(m_fPosX, m_fPosZ);
		
		if (pHitter != null) {
			fPosX = pHitter.m_fPosX;
			fPosZ = pHitter.m_fPosZ;
			fBodySizeSum += pHitter.m_fBodySize;
		}
		fDistance = Vector2.Distance(tMyPos, new Vector2(fPosX, fPosZ));
		
		// Range is iUseDistance / 100 plus the target's body size, so 250 with body 0.5 gives 3.0;
		// direction skills use the bare distance.
		float fSkillDistance = pSkill.iUseDistance * 0.01f;
		float fSkillRange = fBodySizeSum + fSkillDistance;
		
		if (pSkill.byUseType == DataDefine.SkillUseType_Direction) // 방향지정 스킬일때 스킬의 사정거리를 사용 해야한다.
			fSkillRange = fSkillDistance;

		// Angle from the target toward this unit, so points at this angle and range lie on the
		// near side of the target.
		float fRotY = m_pBattleMgr.AbsRot(m_pBattleMgr.RotateTowardsPosition(new Vector3(fPosX, 0.0f, fPosZ), new Vector3(m_fPosX, 0.0f, m_fPosZ))-90.0f);


		// Wave-slot passive: the destination lies on the line from m_BeginMovePos through the
		// target, past it by both body sizes, and no walking is requested.
		if(pSkill.byAbnormalType == DataDefine.AbnormalType_WaveSlotPlayPassiveSkill)
		{
			Vector3 startPos = new Vector3(m_BeginMovePos.x, 0, m_BeginMovePos.y);
			Vector3 targetDir = Vector3.Normalize(new Vector3(fPosX - m_BeginMovePos.x, 0, fPosZ - m_BeginMovePos.y));
			float distance = Vector3.Distance(new Vector3(m_BeginMovePos.x, 0, m_BeginMovePos.y), new Vector3(fPosX, 0, fPosZ)) + pHitter.m_fBodySize + m_fBodySize;

			Vector3 resultPos = startPos + (targetDir*distance);
			fTargetX = resultPos.x;
			fTargetZ = resultPos.z;
			return false;
		}
		else if (fSkillRange > fDistance)	// 사거리 안에 있을 경우
		{
			// Already in range: the standoff distance shrinks to the current distance, outside
			// raid stages never below the target's body size. When the unit is farther than 2.0,
			// it fires from where it stands, aiming at the target's position.
			fSkillRange = fDistance;
			
			if( ( DataManager.Instance().IsRaidType(m_pBattleMgr.m_NowStageType) || eSlot == EPlaySlotType.EPlaySlotType_ConquestRaid ) == false )
			{
				if (fSkillRange < fBodySizeSum)		{ fSkillRange = fBodySizeSum;	}
			}

			if( fDistance > 2.0f)
			{
				fTargetX = fPosX;
				fTargetZ = fPosZ;
				return false;
			}
		}
			
		// Manual melee (MeTarget) skills aim at the target itself; all others head for the
		// standoff point.
		if (pSkill.byUseType == DataDefine.SkillUseType_MeTarget && bAutoUse == false)
		{
			fTargetX = fPosX;
			fTargetZ = fPosZ;
		}
		else
		{
			fTargetX = fPosX + Mathf.Cos(fRotY * DataDefine.DegToRad) * (fSkillRange);
			fTargetZ = fPosZ - Mathf.Sin(fRotY * DataDefine.DegToRad) * (fSkillRange);
		}
		
		// In raid stages only team 1 walks here; other teams get the point but no move.
		if( DataManager.Instance().IsRaidType(m_pBattleMgr.m_NowStageType) || eSlot == EPlaySlotType.EPlaySlotType_ConquestRaid )
		{
			if( m_pTeam.m_iTeamID != 1 )
			{
				return false;
			}
		}


		// Standoff point occupied: try points on the same circle turned in ±10° steps up to ±180°,
		// take the first free one, and when both sides of a step are free prefer the one closer to
		// this unit.
		if( !m_pBattleMgr.CheckEmptySpace(this , pHitter , fTargetX , fTargetZ ) )
		{
			float fAddPointX;
			float fAddPointZ;

			float fMinusPointX;
			float fMinusPointZ;
			bool bFind = false;

			bool bAdd = false;
			bool bMinus = false;

			for( int i = 1 ; i <= 18 ; i++ )
			{
				fAddPointX = fPosX + Mathf.Cos(m_pBattleMgr.AbsRot(fRotY + 10*i) * DataDefine.DegToRad) * ( fSkillRange);
				fAddPointZ = fPosZ - Mathf.Sin(m_pBattleMgr.AbsRot(fRotY + 10*i) * DataDefine.DegToRad) * ( fSkillRange);
				if( m_pBattleMgr.CheckEmptySpace(this , pHitter , fAddPointX , fAddPointZ ) )
				{
					bAdd = true;
				}

				fMinusPointX = fPosX + Mathf.Cos(m_pBattleMgr.AbsRot(fRotY + -10*i) * DataDefine.DegToRad) * ( fSkillRange);
				fMinusPointZ = fPosZ - Mathf.Sin(m_pBattleMgr.AbsRot(fRotY + -10*i) * DataDefine.DegToRad) * ( fSkillRange);
				if( m_pBattleMgr.CheckEmptySpace(this , pHitter , fMinusPointX , fMinusPointZ ) )
				{
					bMinus = true;
				}

				if( bAdd && bMinus )
				{	// 양쪽다
					if( Vector2.Distance(tMyPos, new Vector2(fAddPointX,fAddPointZ)) < Vector2.Distance(tMyPos, new Vector2(fMinusPointX,fMinusPointZ) ) )
					{
						fTargetX = fAddPointX;
						fTargetZ = fAddPointZ;
					}
					else
					{
						fTargetX = fMinusPointX;
						fTargetZ = fMinusPointZ;
					}

					bFind = true;
					break;
				}
				else if( bAdd )
				{	// 플러스 쪽
					fTargetX = fAddPointX;
					fTargetZ = fAddPointZ;
					bFind = true;
					break;
				}
				else if( bMinus )
				{	// 마이너스 쪽
					fTargetX = fMinusPointX;
					fTargetZ = fMinusPointZ;
					bFind = true;
					break;
				}

			}

			// No free point found: fall back to the first standoff point with Z clamped to the
			// field.
			if( bFind == false )
			{
				fTargetX = fPosX + Mathf.Cos(fRotY * DataDefine.DegToRad) * (fSkillRange);
				fTargetZ = fPosZ - Mathf.Sin(fRotY * DataDefine.DegToRad) * (fSkillRange);
				
				
				if( fTargetZ < m_pBattleMgr.fLowZ )
				{	fTargetZ = m_pBattleMgr.fLowZ;	}
				else if( fTargetZ > m_pBattleMgr.fHighZ )
				{	fTargetZ = m_pBattleMgr.fHighZ;	}

				if( fTargetZ < m_pBattleMgr.fLowZ )
				{	fTargetZ = m_pBattleMgr.fLowZ;	}
				else if( fTargetZ > m_pBattleMgr.fHighZ )
				{	fTargetZ = m_pBattleMgr.fHighZ;	}
				
			}
		}
		
		// Within 0.05 of the destination counts as arrived and resets the throttle.
		if( Vector2.Distance(tMyPos, new Vector2(fTargetX, fTargetZ)) < 0.05f )
		{
			m_fMoveCheckTime = 0;
			return false;
		}
		
		// While chasing the same unit, the destination is recomputed at most every 0.3 s of real
		// time; in between, the stored one is reused.
		bool bUpdateTargetPos = true;
		if( pHitter == m_pMoveTargetUnit && Time.realtimeSinceStartup - m_fMoveCheckTime < 0.3f)
			bUpdateTargetPos = false;
		

		m_pMoveTargetUnit = pHitter;
		
		if( bUpdateTargetPos )
		{
			m_fMoveCheckTime = Time.realtimeSinceStartup;
			m_BeginMovePos.x = fTargetX;
			m_BeginMovePos.y = fTargetZ;
		}
		else
		{
			fTargetX = m_BeginMovePos.x;
			fTargetZ = m_BeginMovePos.y;
		}

		return true;
	}
	
	//------------------------------------
	public void PlayCasting( int iSkill, int iTargetID, float fX, float fZ )
	{
		// Starts a cast; UpdateCasting fires the skill from MEMORYSKILLINFO when m_fActionEndTime,
		// set from iCastingTime in ms, runs out.
		m_iUnitState = UNITSTATE_CASTING;
		
		// 근접의 경우 
		if( m_pUseSkill[iSkill].byUseType == DataDefine.SkillUseType_MeTarget )
		{
			// Melee skills cast at the unit's own position.
			fX = m_fPosX;
			fZ = m_fPosZ;
		}

		m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].bActive = true;
		m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].m_iSkillID = iSkill;
		m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].m_iTarget = iTargetID;
		m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].m_fTargetPosX = fX;
		m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].m_fTargetPosZ = fZ;
		
		m_fActionEndTime = m_pUseSkill[iSkill].iCastingTime*0.001f;
		if( m_pControlGameUnit != null )
		{
			m_pControlGameUnit.PlayCasting( m_pUseSkill[iSkill], iTargetID, fX, fZ);
		}
		
		// Costs are paid when the cast starts: the HP cost is taken, leaving 1 when HP is short,
		// and any rage or force cost empties the whole gauge.
		if( m_pUseSkill[iSkill].iUseHP > 0 )
		{
			if( GetHP() < m_pUseSkill[iSkill].iUseHP )	SetHP( 1 );
			else                                        AddHP( -m_pUseSkill[iSkill].iUseHP );
            m_pControlGameUnit.PlayDmg(m_pUseSkill[iSkill].iUseHP);
		}
		if( m_pUseSkill[iSkill].iUseRagePoint > 0 )
		{	m_iRagePoint = 0;	}
		if( m_pUseSkill[iSkill].iUseForcePoint > 0 )
		{	m_iForcePoint = 0;	}

		if( m_pUseSkill[iSkill].bySkillType == DataDefine.SkillType_Phase )
		{
			m_bUsePhaseSkill = true;
		}

		// Using attack, rank or commander skills breaks any hiding, including passive hiding.
		if( m_pUseSkill[iSkill].bySkillType == DataDefine.SkillType_Attack || m_pUseSkill[iSkill].bySkillType == DataDefine.SkillType_Rank || m_pUseSkill[iSkill].bySkillType == DataDefine.SkillType_Commander )
		{
			RemoveHiding( true );
		}
	}
	//------------------------------------
    // 스킬 시작
	public void PlaySkill(int iSkill, int iTargetID, float fX, float fZ)
	{	
		float fAniTime,fDelayTime;
		bool bFriend = false;
		if( IsFriendAttack() )
			bFriend = true;

		// Action length is animation plus delay for single skills and animation only for looping
		// ones, which UpdateSkill replays.
		GetSkillanimTime( iSkill , out fAniTime , out fDelayTime );

		// Loop 아닐시 Animation Time + Delay Time
		if( m_pUseSkill[iSkill].iIsLoop == 0 )
		{
			m_fActionEndTime = fAniTime + fDelayTime;
		}
		else
		{
			m_fActionEndTime = fAniTime;
		}
		
		if( m_pUseSkill[iSkill].byUseType == DataDefine.SkillUseType_MeTarget ) 
		{
			fX = m_fPosX;
			fZ = m_fPosZ;
		}
		
		// Target data is kept for loop replays; the skill index itself is kept in m_iPlaySkillID.
		m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].m_iTarget = iTargetID;
		m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].m_fTargetPosX = fX;
		m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].m_fTargetPosZ = fZ;

		// For a targeted skill whose identity-type-1 test differs from this unit's charm state,
		// the unit moves its focus (m_iNowTargetUnit) to that target unless the target is charmed
		// or panicked.
		if( ( m_pUseSkill[iSkill].byIdentityType == 1 ) != bFriend && iTargetID != 0)
		{	// 타겟 지정일시 어그로는 해당유닛으로 이동
			GameUnitInfo Taget = m_pBattleMgr.GetUnit( iTargetID);
			if( Taget != null && Taget.m_DebuffFlag[(int)DebuffType.CHARM_DEBUFF] == false && Taget.m_DebuffFlag[(int)DebuffType.PANIC_DEBUFF] == false )
			{
				m_iNowTargetUnit = iTargetID;
			}
		}
		
		m_iUnitState = UNITSTATE_PLAY_SKILL;
		m_iPlaySkillID = iSkill;
		// Commander skills claim the battle-wide summoner slot; UpdateSkill releases it when the
		// skill ends.
		if( m_pUseSkill[iSkill].bySkillType == DataDefine.SkillType_Commander )
		{	// 소환수 사용 
			m_pBattleMgr.m_iUseSummonerID = m_iUID;

			m_pNowGameScene.PlaySummonerSkill(m_pBattleMgr.m_iUseSummonerID , m_pUseSkill[iSkill], m_pUseSkillLevel[iSkill], iTargetID, fX, fZ);
		}
		float fPlayAniTime = 0.0f;
		if( m_pControlGameUnit != null )
		{	
			m_pControlGameUnit.PlaySkill(m_pUseSkill[iSkill], true,m_pUseSkillLevel[iSkill],fAniTime, iTargetID, fX, fZ, out fPlayAniTime);
		}
		// The control unit may report a different animation length, and the end time is recomputed
		// with it.
		if( fPlayAniTime != fAniTime )
		{	// Loop 아닐시 Animation Time + Delay Time
			if( m_pUseSkill[iSkill].iIsLoop == 0 )
			{
				m_fActionEndTime = fPlayAniTime + fDelayTime;
			}
			else
			{
				m_fActionEndTime = fPlayAniTime;
			}	
		}
		
		// Dash skills cover the distance to the target point over the animation time: 3 units over
		// 0.6 s gives speed 5. UpdateSkill performs the movement.
		if( m_pUseSkill[iSkill].byMoveFlag == 1 )
		{
			m_fPlaySkillTargetX   = fX;
			m_fPlaySkillTargetZ   = fZ;
			m_fPlaySkillAnimTime  = fAniTime;
			m_fPlaySkillMoveSpeed = Vector2.Distance(new Vector2(m_fPosX, m_fPosZ), new Vector2(fX, fZ))/fAniTime;
		}
		
		// 베이스 공격 카운트
		if( m_pUseSkill[iSkill].bySkillType == DataDefine.SkillType_Attack )
		{
			// Attack-type skills advance the base-attack step 0, 1, 2 and back to 0.
			m_iPlayBaseAttackCount ++;
			if( m_iPlayBaseAttackCount == 3 )
			{
				m_iPlayBaseAttackCount = 0;
			}
		}
		
		// Costs are paid here only for skills without casting, since PlayCasting already paid for
		// the others.
		if( m_pUseSkill[iSkill].iCastingTime == 0 && m_pUseSkill[iSkill].iUseHP > 0 )
		{
			if( GetHP() < m_pUseSkill[iSkill].iUseHP )	SetHP( 1 );
			else										AddHP( -m_pUseSkill[iSkill].iUseHP );
            m_pControlGameUnit.PlayDmg(m_pUseSkill[iSkill].iUseHP);
		}
		if( m_pUseSkill[iSkill].iCastingTime == 0 && m_pUseSkill[iSkill].iUseRagePoint > 0 )
		{	m_iRagePoint = 0;	}
		if( m_pUseSkill[iSkill].iCastingTime == 0  && m_pUseSkill[iSkill].iUseForcePoint > 0 )
		{	m_iForcePoint = 0;	}
		
		m_iSkillLoopCount = 0;

		if( m_pUseSkill[iSkill].bySkillType == DataDefine.SkillType_Phase )
		{
			m_bUsePhaseSkill = true;
		}
		// Raid bosses rotate their special skills: the next search in FindUseRaidBossSkill starts
		// after the one just used.
		if( m_bRaidBoss == true )
		{	// 레이드 보스일 경우 스킬 돌아가면서 스킬 쓰도록 
			if( m_pUseSkill[iSkill].bySkillType == DataDefine.SkillType_Rank || m_pUseSkill[iSkill].bySkillType == DataDefine.SkillType_Commander )
			{
				m_iBeforeRaidBossSkill = m_iRaidBossSelectSkill + 1;
				m_iRaidBossSelectSkill = -1;
			}
		}

		if( m_pUseSkill[iSkill].bySkillType == DataDefine.SkillType_Attack || m_pUseSkill[iSkill].bySkillType == DataDefine.SkillType_Rank || m_pUseSkill[iSkill].bySkillType == DataDefine.SkillType_Commander )
		{
			RemoveHiding( true );
		}
	}
	//------------------------------------
	public bool GetSkillanimTime( int iSkill, out float fAniTime , out float fDelayTime  )
	{
		// Times are stored in ms. The attack-speed modifier shortens both by its fraction (0.25
		// turns 1000 ms into 0.75 s), and they never fall below 0.2 s and 0.05 s. Always returns
		// true.
		fAniTime = m_pUseSkill[iSkill].iAnimationTime*0.001f;
		fDelayTime = m_pUseSkill[iSkill].iDelayTime*0.001f;
		
		if( m_fAbnormalAttackSpeed != 0.0f )
		{
			fAniTime -= (fAniTime*m_fAbnormalAttackSpeed);
			fDelayTime -= (fDelayTime*m_fAbnormalAttackSpeed);
		}
		
		if( fAniTime <= 0.2f )
		{
			fAniTime = 0.2f;
		}
		
		if( fDelayTime <= 0.05f )
		{
			fDelayTime = 0.05f;
		}
		
		return true;
	}
	//------------------------------------
    public void PlayStop()
	{
		m_iUnitState = UNITSTATE_STAND;
		
		if( m_pControlGameUnit != null )
		{	m_pControlGameUnit.PlayStop();	}

		// Stand waits 0.1 s before picking the next skill.
		m_fActionEndTime = 0.1f;
	}
	//------------------------------------
    public void UpdateSkill()
	{
		float fDelta = GetDeltaTime();
		
		m_fActionEndTime -= fDelta;
		// Dash movement: each frame moves speed times capped step toward the stored point, with
		// the last step trimmed so the total time equals the animation time; the position is
		// clamped to the field.
		if( m_pUseSkill[ m_iPlaySkillID ] != null && m_pUseSkill[ m_iPlaySkillID ].byMoveFlag == 1 )
		{	// 스킬 가까워지기
			if( m_fPlaySkillAnimTime > 0.0f )
			{
				float fplaytime = GetDeltaTime();
				
				if( m_fPlaySkillAnimTime <= fplaytime )
				{
					fplaytime = m_fPlaySkillAnimTime;
					m_fPlaySkillAnimTime = 0.0f;
                }
				
				float fRot = m_pBattleMgr.AbsRot(m_pControlGameUnit.RotateTowardsPosition(new Vector3(m_fPlaySkillTargetX, 0.0f, m_fPlaySkillTargetZ)) - 90.0f);
				float fDistance = (m_fPlaySkillMoveSpeed * fplaytime);
				
				m_fPosX = m_fPosX + Mathf.Cos(fRot * DataDefine.DegToRad) * (fDistance);
				m_fPosZ = m_fPosZ - Mathf.Sin(fRot * DataDefine.DegToRad) * (fDistance);
				
				if( m_fPosZ < m_pBattleMgr.fLowZ )
				{	m_fPosZ = m_pBattleMgr.fLowZ;	}
				if( m_fPosZ > m_pBattleMgr.fHighZ )
				{	m_fPosZ = m_pBattleMgr.fHighZ;	}
				if( m_fPosX < m_pBattleMgr.fLowX )
				{	m_fPosX = m_pBattleMgr.fLowX;	}
				if( m_fPosX > m_pBattleMgr.fHighX )
				{	m_fPosX = m_pBattleMgr.fHighX;	}

				m_pControlGameUnit.SetPosition(m_fPosX, 0.0f, m_fPosZ);
				
				m_fPlaySkillAnimTime -= fplaytime;
			}
		}
		
		if( m_fActionEndTime < 0.0f )
		{
			bool bNextAction = true;
			// Looping skills replay until m_iSkillLoopCount reaches iLoopCount; only the last
			// replay adds the delay time.
			if( m_pUseSkill[m_iPlaySkillID].iIsLoop == 1 )	// 반복
			{
				m_iSkillLoopCount++;
				if( m_iSkillLoopCount >= m_pUseSkill[m_iPlaySkillID].iLoopCount )
				{
					bNextAction = true;
				}
				else
				{	// 계속 반복해서 처리
					float fAniTime,fDelayTime;
					GetSkillanimTime( m_iPlaySkillID , out fAniTime , out fDelayTime );
					
					float fPlayAniTime = fAniTime;
					
					if( m_pControlGameUnit != null )
					{	
						m_pControlGameUnit.PlaySkill(m_pUseSkill[m_iPlaySkillID], false,m_pUseSkillLevel[m_iPlaySkillID], fAniTime, m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].m_iTarget, m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].m_fTargetPosX, m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].m_fTargetPosZ, out fPlayAniTime);
					}
					if( fPlayAniTime != fAniTime )
					{	// 마지막 반복시 Animation Time + Delay Time
						if( m_pUseSkill[m_iPlaySkillID].iLoopCount == m_iSkillLoopCount+1 )
						{
							m_fActionEndTime = fPlayAniTime + fDelayTime;
						}
						else
						{
							m_fActionEndTime = fPlayAniTime;
						}	
					}
					bNextAction = false;
				}
			}
			
			if( bNextAction )
			{
				// Commander skills release the summoner slot and end the scene effect before the
				// unit returns to stand.
				if( m_pUseSkill[m_iPlaySkillID].bySkillType == DataDefine.SkillType_Commander )
				{	// 외부 스킬 해제	
					m_pBattleMgr.m_iUseSummonerID = 0;

					m_pNowGameScene.EndSummonerSkill();				
				}
				PlayStop();
			}
		}
	}
	//------------------------------------
	public void UpdateCasting()
	{
		m_fActionEndTime -= GetDeltaTime();
		
		// PlaySkill switches the state to play skill, so this fires only once per cast.
		if( m_fActionEndTime < 0.0f )
		{
			// 예약해둔 영창스킬로 스킬 사용
			PlaySkill( m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].m_iSkillID,
			           m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].m_iTarget,
					   m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].m_fTargetPosX,
					   m_ReserveInfos[ReserveInfo.MEMORYSKILLINFO].m_fTargetPosZ );
		}
	}
	//------------------------------------
	public bool IsUpdateEnable()
	{
		if( m_iUnitState == UNITSTATE_DYING )
			return false;
		
        // Only these hard control debuffs block actions; silence, root, charm and panic do not.
        if( m_DebuffFlag[(int)DebuffType.STURN_DEBUFF] || 
			m_DebuffFlag[(int)DebuffType.FREEZE_DEBUFF] || 
			m_DebuffFlag[(int)DebuffType.STONE_DEBUFF] || 
			m_DebuffFlag[(int)DebuffType.SHOCK_DEBUFF] || 
			m_DebuffFlag[(int)DebuffType.KNOCKBACK_DEBUFF] || 
			m_DebuffFlag[(int)DebuffType.JECK_DEBUFF] || 
			m_DebuffFlag[(int)DebuffType.AIRBORNE_DEBUFF] || 
			m_DebuffFlag[(int)DebuffType.EXCEPTION_DEBUFF] ||
			m_DebuffFlag[(int)DebuffType.SUPPRESSION_DEBUFF] )	// 조각3 억제
		{
			return false;
		}
		
		return true;
	}
	//------------------------------------
	public bool IsTargetCheckDebuff()
	{	
		if( m_iUnitState == UNITSTATE_DYING )
			return false;
		
		// True when charm or panic decides this unit's targeting.
		if( m_DebuffFlag[(int)DebuffType.CHARM_DEBUFF] || m_DebuffFlag[(int)DebuffType.PANIC_DEBUFF] )
		{
			return true;
		}
		
		return false;
	}
	//------------------------------------
	public void ClearBuff()
	{
		for( int i = 0 ; i < m_Buffs.Count ; i++ )
		{
			// Removes positive buffs, icon first and then the list entry, skipping passives and
			// anything linked to a rank-overridden skill. i-- re-checks the same index after
			// RemoveAt shifts the list.
			if( m_Buffs[i].pBuffSkill.byisBuff == DataDefine.SkillIsBuff_False || m_Buffs[i].pBuffSkill.bySkillType == DataDefine.SkillType_Continuous || m_Buffs[i].pBuffSkill.bySkillType == DataDefine.SkillType_Trap )
				continue;


			SkillData pLinkSkill = DataManager.Instance().GetSkillData(m_Buffs[i].pBuffSkill.iLinkSkillTID );
			if( pLinkSkill != null && pLinkSkill.byAbnormalType == DataDefine.AbnormalType_RankOveridden )		// 오버리딩 스킬은 해제 안됨
				continue;

			if(m_pControlGameUnit != null)
			{
				m_pControlGameUnit.RemoveBuff( m_Buffs[i].pBuffSkill.iID );				
			}
			RemoveBuffByIndex(i);
			i--;
		}
	}
	//------------------------------------
	public void ClearDebuff()
	{
		for( int i = 0 ; i < m_Buffs.Count ; i++ )
		{
			// Mirror of ClearBuff for debuffs, with the same skips.
			if( m_Buffs[i].pBuffSkill.byisBuff == DataDefine.SkillIsBuff_True || m_Buffs[i].pBuffSkill.bySkillType == DataDefine.SkillType_Continuous || m_Buffs[i].pBuffSkill.bySkillType == DataDefine.SkillType_Trap )
				continue;


			SkillData pLinkSkill = DataManager.Instance().GetSkillData(m_Buffs[i].pBuffSkill.iLinkSkillTID );
			if( pLinkSkill != null && pLinkSkill.byAbnormalType == DataDefine.AbnormalType_RankOveridden )		// 오버리딩 스킬은 해제 안됨
				continue;

			if(m_pControlGameUnit != null)
			{
				m_pControlGameUnit.RemoveBuff( m_Buffs[i].pBuffSkill.iID );				
			}
			RemoveBuffByIndex(i);
			i--;
		}
	}
	//------------------------------------
	public bool IsHaveClearMesBuff()
	{
		// Any control immunity or barrier flag; UpdateBuff then runs ClearMesDebuff(false), which
		// removes only debuffs that have a matching immunity.
		if(	m_BuffFlg[(int)BuffType.MESIMU_BUFF] ||
			m_BuffFlg[(int)BuffType.STURNIMMU_BUFF] ||
			m_BuffFlg[(int)BuffType.SHOCKIMMU_BUFF] ||
			m_BuffFlg[(int)BuffType.FREEZEIMMU_BUFF] ||
			m_BuffFlg[(int)BuffType.SILENTIMMU_BUFF] ||
			m_BuffFlg[(int)BuffType.STONEIMMU_BUFF] ||
			m_BuffFlg[(int)BuffType.BARRIERPHYSICAL_BUFF] ||
			m_BuffFlg[(int)BuffType.BARRIERMAGICAL_BUFF] ||
			m_BuffFlg[(int)BuffType.BARRIERALL_BUFF] ||
			m_BuffFlg[(int)BuffType.PANICIMMU_BUFF] ||
			m_BuffFlg[(int)BuffType.CHARMIMMU_BUFF] ||
			m_BuffFlg[(int)BuffType.EXCEPTIONIMMUNE_BUFF] ||
			m_BuffFlg[(int)BuffType.GENERALSKILLUNABLEIMMUNE_BUFF] ||
			m_BuffFlg[(int)BuffType.SUPPRESSIONIMMUNE_BUFF] )
		{	return true;	}
		
		return false;
	}
	//------------------------------------
	public bool IsHaveClearDmgBuff()
	{
		// Any damage immunity or barrier flag; UpdateBuff then runs ClearDmgDebuff(false).
		if(	m_BuffFlg[(int)BuffType.PDMGIMU_BUFF] ||
			m_BuffFlg[(int)BuffType.MDMGIMU_BUFF] ||
			m_BuffFlg[(int)BuffType.DMGIMU_BUFF] ||
			m_BuffFlg[(int)BuffType.BLEEDINGIMMU_BUFF] ||
			m_BuffFlg[(int)BuffType.BURNIMMU_BUFF] ||
			m_BuffFlg[(int)BuffType.POISONIMMU_BUFF] ||
			m_BuffFlg[(int)BuffType.BARRIERPHYSICAL_BUFF] ||
			m_BuffFlg[(int)BuffType.BARRIERMAGICAL_BUFF] ||
			m_BuffFlg[(int)BuffType.BARRIERALL_BUFF] ) 
		{	return true;	}

		return false;
	}
	//------------------------------------
	public bool IsMesDebuff( byte byAbnormal)
	{
		// Control-type abnormal types: AddBuff checks immunities for them, applying one clears
		// aggro and orders, and ClearMesDebuff targets them.
		if( byAbnormal == DataDefine.AbnormalType_STurn 
			|| byAbnormal == DataDefine.AbnormalType_Shock 
			|| byAbnormal == DataDefine.AbnormalType_Freeze 
			|| byAbnormal == DataDefine.AbnormalType_Stone 
			|| byAbnormal == DataDefine.AbnormalType_Silent 
			|| byAbnormal == DataDefine.AbnormalType_Cantmove 
			|| byAbnormal == DataDefine.AbnormalType_KnockBack 
			|| byAbnormal == DataDefine.AbnormalType_Jeck 
			|| byAbnormal == DataDefine.AbnormalType_Airborne 
			|| byAbnormal == DataDefine.AbnormalType_Charm 
			|| byAbnormal == DataDefine.AbnormalType_Panic 
			|| byAbnormal == DataDefine.AbnormalType_Exception
			|| byAbnormal == DataDefine.AbnormalType_Suppression 
			|| byAbnormal == DataDefine.AbnormalType_GeneralSkillUnable )
		{
			return true;
		}
		return false;
	}
	public bool IsDmgDebuff( byte AbnormalType)		// 대미지 조정하는 디버프(기회)
	{
		// Any abnormal type that has a damage type in the table counts as a damage debuff.
		if( DataManager.Instance().GetSkillDamageType(AbnormalType) != DataDefine.DamageType_None )		
		{
			return true;
		}
		
		return false;
	}
	//------------------------------------
	public void ClearAllDebuffFlag()
	{
		for( int i = 0 ; i < (int)DebuffType.MAX_COUNT ; i++ )
		{
			m_DebuffFlag[i] = false;
		}
	}
	//------------------------------------
	public void ClearMesDebuff(bool bClearAllMes=true)
	{
		bool bRemove = false;
		byte byType = 0;
		for( int i = 0 ; i < m_Buffs.Count ; i++ )
		{
			bRemove = false;
			// Knockback, jerk and airborne are never cleansed here, so their motion runs its
			// course.
			if( m_Buffs[i].pBuffSkill.byisBuff == DataDefine.SkillIsBuff_True || m_Buffs[i].pBuffSkill.bySkillType == DataDefine.SkillType_Continuous || m_Buffs[i].pBuffSkill.bySkillType == DataDefine.SkillType_Trap ||  m_Buffs[i].pBuffSkill.byAbnormalType == DataDefine.AbnormalType_Airborne ||  m_Buffs[i].pBuffSkill.byAbnormalType == DataDefine.AbnormalType_KnockBack || m_Buffs[i].pBuffSkill.byAbnormalType == DataDefine.AbnormalType_Jeck )
				continue;

			
			SkillData pLinkSkill = DataManager.Instance().GetSkillData(m_Buffs[i].pBuffSkill.iLinkSkillTID );
			if( pLinkSkill != null && pLinkSkill.byAbnormalType == DataDefine.AbnormalType_RankOveridden )		// 오버리딩 스킬은 해제 안됨
				continue;

			byType = (byte)m_Buffs[i].pBuffSkill.byAbnormalType;

			if( IsMesDebuff( (byte)m_Buffs[i].pBuffSkill.byAbnormalType) )
			{
				// With bClearAllMes false a debuff is removed only when its matching immunity flag
				// is set; cantmove has no immunity case here and is removed only by a full
				// cleanse.
				if(bClearAllMes)
				{	
					bRemove = true;
				}
				else if(byType == DataDefine.AbnormalType_STurn && m_BuffFlg[(int)BuffType.STURNIMMU_BUFF])
				{	
					bRemove = true;
				}
				else if(byType == DataDefine.AbnormalType_Shock && m_BuffFlg[(int)BuffType.SHOCKIMMU_BUFF])
				{	
					bRemove = true;
				}
				else if(byType == DataDefine.AbnormalType_Freeze && m_BuffFlg[(int)BuffType.FREEZEIMMU_BUFF])
				{
					bRemove = true;
				}
				else if(byType == DataDefine.AbnormalType_Silent && m_BuffFlg[(int)BuffType.SILENTIMMU_BUFF])
				{
					bRemove = true;
				}
				else if(byType == DataDefine.AbnormalType_Stone && m_BuffFlg[(int)BuffType.STONEIMMU_BUFF])
				{
					bRemove = true;
				}
				else if(byType == DataDefine.AbnormalType_Charm && m_BuffFlg[(int)BuffType.CHARMIMMU_BUFF])
				{
					bRemove = true;
				}
				else if(byType == DataDefine.AbnormalType_Panic && m_BuffFlg[(int)BuffType.PANICIMMU_BUFF])
				{
					bRemove = true;
				}
				else if(byType == DataDefine.AbnormalType_Exception	&& m_BuffFlg[(int)BuffType.EXCEPTIONIMMUNE_BUFF])
				{
					bRemove = true;
				}
				else if(byType == DataDefine.AbnormalType_Suppression && m_BuffFlg[(int)BuffType.SUPPRESSIONIMMUNE_BUFF])
				{
					bRemove = true;
				}
				else if	(byType == DataDefine.AbnormalType_GeneralSkillUnable && m_BuffFlg[(int)BuffType.GENERALSKILLUNABLEIMMUNE_BUFF])
				{
					bRemove = true;
				}
            }
			
			if( bRemove == false)
				continue;
				
			if(m_pControlGameUnit != null)
			{
				m_pControlGameUnit.RemoveBuff( m_Buffs[i].pBuffSkill.iID );				
			}
			RemoveBuffByIndex(i);
			i--;
		}
	}
	//------------------------------------
	public void ClearDmgDebuff(bool bClearAllDmg=true)
	{
		bool bRemove = false;
		byte byType = 0;
		for( int i = 0 ; i < m_Buffs.Count ; i++ )
		{
			bRemove = false;
			if( m_Buffs[i].pBuffSkill.byisBuff == DataDefine.SkillIsBuff_True || m_Buffs[i].pBuffSkill.bySkillType == DataDefine.SkillType_Continuous || m_Buffs[i].pBuffSkill.bySkillType == DataDefine.SkillType_Trap )
				continue;

			byType = (byte)m_Buffs[i].pBuffSkill.byAbnormalType;
			
			// Selective mode: physical or magic immunity removes debuffs of that damage type, and
			// the bleeding, burn and poison immunities match abnormal types 3, 4 and 5.
			if( IsDmgDebuff( (byte)m_Buffs[i].pBuffSkill.byAbnormalType) ) 		// 대미지 상승 감소 상태이상이라면
			{
				if(bClearAllDmg)
				{	
					bRemove = true;
				}
				else
				{
					int DamgeType = DataManager.Instance().GetSkillDamageType(m_Buffs[i].pBuffSkill.byAbnormalType);
					if( DamgeType == DataDefine.DamageType_Physical && m_BuffFlg[(int)BuffType.PDMGIMU_BUFF] )
					{	
						bRemove = true;
					}
					else if( DamgeType == DataDefine.DamageType_Magic && m_BuffFlg[(int)BuffType.MDMGIMU_BUFF] )
					{	
						bRemove = true;
					}
					else if(byType == 3 && m_BuffFlg[(int)BuffType.BLEEDINGIMMU_BUFF])
					{
						bRemove = true;
					}
					else if(byType == 4 && m_BuffFlg[(int)BuffType.BURNIMMU_BUFF])
					{
						bRemove = true;
					}
					else if(byType == 5 && m_BuffFlg[(int)BuffType.POISONIMMU_BUFF])
					{
						bRemove = true;
					}
				}				
			}
			
			if( bRemove == false)
				continue;
			
			if(m_pControlGameUnit != null)
			{
				m_pControlGameUnit.RemoveBuff( m_Buffs[i].pBuffSkill.iID );				
			}
			RemoveBuffByIndex(i);
			i--;
		}
	}
	//------------------------------------
	public void ChangeXorStat( int[] iBeforeXors, int[] iChangeXors, bool bNewStatMemory )
	{
		// Re-keys HP, origin stats and abnormal stats from iBeforeXors to iChangeXors by XORing
		// each value with the old key and then the new one. Both arrays need at least
		// STAT_ARRAY_CNT entries.
		if( iBeforeXors == null || iChangeXors == null ) return;
		
		long tempNowHP = m_iNowHP[0];
		// With bNewStatMemory, HP and origin stats move to newly allocated arrays; the old values
		// are read first so they carry over, while abnormal stats are re-keyed in place.
		if ( bNewStatMemory )
		{
			m_iNowHP = null;
			m_iNowHP = new long[ 1 ];
		}
		m_iNowHP[0] = tempNowHP ^ iBeforeXors[0];
		m_iNowHP[0] = m_iNowHP[0] ^ iChangeXors[0];

        var pTempOriginStat = m_iOriginStats;
		if ( bNewStatMemory )
		{
			m_iOriginStats = null;
			m_iOriginStats = new int[ ServiceStatData.STAT_ARRAY_CNT ];
		}
		for( int nStatType = 0 ; nStatType < ServiceStatData.STAT_ARRAY_CNT ; ++nStatType )
		{
			m_iOriginStats[nStatType] = pTempOriginStat[nStatType] ^ iBeforeXors[nStatType];
			m_iOriginStats[nStatType] = m_iOriginStats[nStatType] ^ iChangeXors[nStatType];
			m_iAbnormalStats[nStatType] = m_iAbnormalStats[nStatType] ^ iBeforeXors[nStatType];
			m_iAbnormalStats[nStatType] = m_iAbnormalStats[nStatType] ^ iChangeXors[nStatType];
		}
	}
	//------------------------------------
	public void SaveXorStat()
	{
		// Snapshots the first nine origin stats for IsCheckGameEndSameStat: each is unmasked with
		// the battle key and masked again with a fresh key of base + Random(1..999), where the
		// base is itself Random(1..999).
		m_iSaveXorKeys = new int[ 9 ];
		m_iSaveOriginStats = new int[ 9 ];
		int randRange = UnityEngine.Random.Range( 1, 1000 );
		for( int i = 0 ; i < 9 ; ++i )
		{
			m_iSaveXorKeys[ i ]		= randRange + UnityEngine.Random.Range( 1, 1000 );
		}
		for( int i = 0 ; i < 9 ; ++i )
		{
			m_iSaveOriginStats[i] = m_iOriginStats[i] ^ m_pBattleMgr.m_iXorKeys[i];
			m_iSaveOriginStats[i] = m_iSaveOriginStats[i] ^ m_iSaveXorKeys[i];
		}
	}
	//------------------------------------
	public bool IsCheckGameEndSameStat()
	{
		// Compares the current unmasked stats with the unmasked snapshot; any difference in the
		// first nine returns false.
		if( m_iSaveOriginStats == null )
			return true;

		for( int i = 0 ; i < 9 ; ++i )
		{
			var save1 = m_iOriginStats[i];
			var save2 = m_pBattleMgr.m_iXorKeys[i];
			var save3 = save1 ^ save2;
			var save4 = m_iSaveOriginStats[i];
			var save5 = m_iSaveXorKeys[i];
			var save6 = save4 ^ save5;

			if( save3 != save6 )
				return false;
		}
		return true;
	}
	//------------------------------------
	public void ResetBuff()
	{
		// Drops all buffs without removing their icons or running aggro cleanup; Dead relies on
		// this.
		m_Buffs.Clear();
	}
	//------------------------------------
	public void AddPassiveBuff( GameUnitInfo pActor,SkillData pBuffSkill , int iSkillLevel )
	{
		if( pBuffSkill == null )
			return;
		
		// Only continuous or trap (passive) skills are accepted.
		if( pBuffSkill.bySkillType != DataDefine.SkillType_Continuous && pBuffSkill.bySkillType != DataDefine.SkillType_Trap )
			return;

		AddBuff( pActor , pBuffSkill, iSkillLevel );
	}
	//------------------------------------
	public void AddLinkPassiveBuff(SkillData pBuffSkill, int iSkillLevel, GameUnitInfo pActor)
	{
		if( pBuffSkill == null || pActor == null )
			return;
		
		// Follows the iLinkSkillTID chain from the given skill, applying each link at the same
		// level: scope-type links go to every unit through the battle manager, others to pActor.
		// It stops at a missing link or a TID of 0 or below.
		if( pBuffSkill.iLinkSkillTID == 0 )
			return;
		
		SkillData pLinkSkill;
		
		while( (pBuffSkill != null) && (pBuffSkill.iLinkSkillTID > 0) )		// Link 스킬처리
		{
			pLinkSkill = DataManager.Instance().GetSkillData(	pBuffSkill.iLinkSkillTID );
			if( pLinkSkill == null )
				return;
			
			// Link 스킬정보에서 Scope 체크
			if( pLinkSkill.byUseType == DataDefine.SkillUseType_Scope ) 		// 다른 스킬과는 다르게 전체 유닛에 적용 
			{			
				m_pBattleMgr.AddAllUnitPassiveBuff(this, pLinkSkill ,iSkillLevel );
			}
			// 시전 발동자에게 버프 추가
			else
			{	
				AddPassiveBuff( pActor, pLinkSkill, iSkillLevel );
			}
			
			pBuffSkill = pLinkSkill;
		}
	}
	//------------------------------------
	public void AddBuff( GameUnitInfo pActor,SkillData pBuffSkill , int iSkillLevel, SkillAdditionalData pSkillAdditional = null )
	{
		// Rejects null skills and non-passive skills with no holding time.
		if( pBuffSkill == null || (pBuffSkill.bySkillType != DataDefine.SkillType_Continuous && pBuffSkill.bySkillType != DataDefine.SkillType_Trap && pBuffSkill.GetHoldingTime(iSkillLevel) ==0) )
			return;
		
		// Debuffs are ignored entirely during a phase transition.
		if( m_pBattleMgr.m_bNextPhaseUpdate && pBuffSkill.byisBuff == DataDefine.SkillIsBuff_False )
		{
			return;
		}
		
		// Immunity and resistance apply only to non-passive skills. Control types check the
		// blanket immunity first, then the type immunity or a resistance roll; damage debuffs do
		// the same per damage type. A rejected debuff plays an immunity effect and is not added.
		bool bMes = IsMesDebuff( (byte)pBuffSkill.byAbnormalType);
		bool bDmg = IsDmgDebuff( (byte)pBuffSkill.byAbnormalType);
		int nDamageType = DataManager.Instance().GetSkillDamageType(pBuffSkill.byAbnormalType);

		bool bAttackFriend = false;
		if( IsFriendAttack() )
			bAttackFriend = true;
		
		
		if( pBuffSkill.bySkillType != DataDefine.SkillType_Continuous && pBuffSkill.bySkillType != DataDefine.SkillType_Trap )
		{	// 디버프 상태이상 면역 체크
			if( bMes == true )
			{
				byte byType = (byte)pBuffSkill.byAbnormalType;
				if(m_BuffFlg[(int)BuffType.MESIMU_BUFF])				
				{	
					m_pControlGameUnit.PlayBuffEffect(BuffType.MESIMU_BUFF);
					return;
				}
				else if(byType == DataDefine.AbnormalType_STurn)
				{
                    if (m_BuffFlg[(int)BuffType.STURNIMMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {
                        m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
                        return;
                    }
                }
				else if(byType == DataDefine.AbnormalType_Shock)
				{	
                    if (m_BuffFlg[(int)BuffType.SHOCKIMMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {	
                        m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
                        return;
                    }
                }
				else if(byType == DataDefine.AbnormalType_Freeze)
				{	
                    if (m_BuffFlg[(int)BuffType.FREEZEIMMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {
                        m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
                        return;
                    }
                }
				else if(byType == DataDefine.AbnormalType_Silent)
				{	
                    if (m_BuffFlg[(int)BuffType.SILENTIMMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {	
                        m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
                        return;
                    }
                }
				else if(byType == DataDefine.AbnormalType_Stone)
				{	
                    if (m_BuffFlg[(int)BuffType.STONEIMMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {	
                        m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
                        return;
                    }
                }
				else if(byType == DataDefine.AbnormalType_Charm)
				{	
                    if (m_BuffFlg[(int)BuffType.CHARMIMMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {	
                        m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
                        return;
                    }
                }
				else if(byType == DataDefine.AbnormalType_Panic)
				{	
                    if (m_BuffFlg[(int)BuffType.PANICIMMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {	
                        m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
                        return;
                    }
                }
				else if(byType == DataDefine.AbnormalType_Airborne)
				{	
                    if (m_BuffFlg[(int)BuffType.AIBORNEIMMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {	
                        m_pControlGameUnit.PlayBuffEffect(BuffType.AIBORNEIMMU_BUFF);
                        return;
                    }
                }
				else if(byType == DataDefine.AbnormalType_KnockBack)
				{	
                    if (m_BuffFlg[(int)BuffType.KNOCKBACKIMMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {	
                        m_pControlGameUnit.PlayBuffEffect(BuffType.KNOCKBACKIMMU_BUFF);
                        return;
                    }
                }
				else if(byType == DataDefine.AbnormalType_Jeck)
				{	
                    if (m_BuffFlg[(int)BuffType.JERKIMMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {	
                        m_pControlGameUnit.PlayBuffEffect(BuffType.JERKIMMU_BUFF);
                        return;
                    }
                }
				else if(byType == DataDefine.AbnormalType_Cantmove)
				{	
                    // Cantmove has no immunity buff, only resistance; exception, suppression and
                    // skill-lock have immunity but no resistance roll.
                    if (GetDebuffMiss(pBuffSkill))
                    {	
                        m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
                        return;
                    }
                }
				else if(byType == DataDefine.AbnormalType_Exception)
				{	
                    if (m_BuffFlg[(int)BuffType.EXCEPTIONIMMUNE_BUFF])
                    {	
                        m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
                        return;
                    }
                }
				else if(byType == DataDefine.AbnormalType_Suppression)
				{	
                    if (m_BuffFlg[(int)BuffType.SUPPRESSIONIMMUNE_BUFF])
                    {	
                        m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
                        return;
                    }
                }
				else if(byType == DataDefine.AbnormalType_GeneralSkillUnable)
				{	
                    if (m_BuffFlg[(int)BuffType.GENERALSKILLUNABLEIMMUNE_BUFF])
                    {	
                        m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
                        return;
                    }
                }
			}
			else if( bDmg == true )
			{
				byte byType = (byte)pBuffSkill.byAbnormalType;
				if( m_BuffFlg[(int)BuffType.DMGIMU_BUFF] )				
				{	
					m_pControlGameUnit.PlayBuffEffect(BuffType.DMGIMU_BUFF);
					return;
				}
				else if( nDamageType == DataDefine.DamageType_Physical )
				{	
                    if (m_BuffFlg[(int)BuffType.PDMGIMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {	
                        m_pControlGameUnit.PlayBuffEffect(BuffType.PDMGIMU_BUFF);
                        return;
                    }
                }
				else if( nDamageType == DataDefine.DamageType_Magic )
				{	
                    if (m_BuffFlg[(int)BuffType.MDMGIMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {	
                        m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
                        return;
                    }
                }
				else if(byType == 3)
				{
                    if (m_BuffFlg[(int)BuffType.BLEEDINGIMMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {	
						m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
						return;
					}
				}
				else if(byType == 4)
				{
                    if (m_BuffFlg[(int)BuffType.BURNIMMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {	
						m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
						return;
					}
				}
				else if(byType == 5)
				{
                    if (m_BuffFlg[(int)BuffType.POISONIMMU_BUFF] || GetDebuffMiss(pBuffSkill))
                    {	
						m_pControlGameUnit.PlayBuffEffect(BuffType.MDMGIMU_BUFF);
						return;
					}
				}
			}		
		}
		
		// 동일효과처리 구분은 이펙트가 아닌 FAM 그룹으로만 검색되도록 합니다.
		for( int i = 0 ; i < m_Buffs.Count ; i++ )
		{
			// Buffs of the same family do not stack: a new skill with a lower ID than the one
			// present is dropped, otherwise the present one is replaced. Only the first match is
			// handled.
			if( m_Buffs[i].pBuffSkill.iFamilyID == pBuffSkill.iFamilyID ) 
			{
				if(pBuffSkill.iID < m_Buffs[i].pBuffSkill.iID)
					return;
				
				if(m_pControlGameUnit != null)
				{
					m_pControlGameUnit.RemoveBuff( m_Buffs[i].pBuffSkill.iID );				
				}
				RemoveBuffByIndex(i);
				break;
			}
		}
		
		// A new control debuff removes non-passive buffs of skill type 46.
		if( bMes )
		{
			for( int i = 0 ; i < m_Buffs.Count ; i++ )
			{
				if( m_Buffs[i].pBuffSkill.bySkillType == DataDefine.SkillType_Continuous || m_Buffs[i].pBuffSkill.bySkillType == DataDefine.SkillType_Trap )		// 패시브에서 넣은 디버프일경우
					continue;

				if( m_Buffs[i].pBuffSkill.bySkillType != 46 )
					continue;
				
				RemoveBuffByIndex(i);
				i--;
			}
		}
		
		// 유닛의 타겟지정 상태이상이 걸리면 수동 명령 예약 제거
		if( bMes )
		{
			// Any control debuff wipes aggro and manual orders.
			ResetAggravation();
			ResetOrder();
		}
		
        if( pBuffSkill.byAbnormalType == DataDefine.AbnormalType_Panic )
        {
	        // Panic remembers where it started; UpdateMove builds its wander box around this
	        // point.
	        m_vecAbnormalPanicStartPoint = new Vector3( m_fPosX, 0 , m_fPosZ );
			m_iAbnormalPanicRandomPointCnt = 0;
        }

        if( pBuffSkill.byAbnormalType == DataDefine.AbnormalType_Charm || pBuffSkill.byAbnormalType == DataDefine.AbnormalType_Panic )
		{	// 매혹, 팬닉 상태이상 - 타겟이 없어진것임
			// Charm or panic makes the battle manager drop aggro involving this unit, and the
			// unit's cast, rank or commander skill is interrupted.
			m_pBattleMgr.DeleteAggravation(this );		

		}

		// 팬닉 or 매혹 인경우 바로 다른 대상을 바라봐야 한다.
		if( pBuffSkill.byAbnormalType == DataDefine.AbnormalType_Charm || pBuffSkill.byAbnormalType == DataDefine.AbnormalType_Panic )
		{
			if( m_iUnitState == UNITSTATE_CASTING )
			{
				m_pControlGameUnit.PlayCancelCasting();
				PlayStop();
			}
			else if( m_iUnitState == UNITSTATE_PLAY_SKILL )
			{
				if( m_pUseSkill[m_iPlaySkillID].bySkillType == DataDefine.SkillType_Rank || m_pUseSkill[m_iPlaySkillID].bySkillType == DataDefine.SkillType_Commander )
				{
					PlayStop();
				}
			}
		}

		// Abnormal type 153 reveals the unit: hiding from non-passive skills is removed.
		if( pBuffSkill.byAbnormalType == 153 )
		{
			RemoveHiding( false );
		}



		SBuffInfo pBuff = new SBuffInfo();
		pBuff.pBuffSkill = pBuffSkill;
		// Duration in seconds from the holding time in ms, or taken from the additional data when
		// given.
		if( pSkillAdditional == null )
		{
			pBuff.fBuffRemainTime = (float)pBuff.pBuffSkill.GetHoldingTime(iSkillLevel)*0.001f;
		}
		else
		{
			pBuff.fBuffRemainTime = (float)pSkillAdditional.fTime;	
		}
		pBuff.pActor = pActor;
		pBuff.iSkillLevel = iSkillLevel;
		m_Buffs.Add( pBuff );
		
		if( pBuff.pActor != null )
		{
			// Barrier amount is set, not added, when applied: parameter * caster's magical damage
			// stat / 10000 + second parameter. 5000 with magic 2000 and 300 gives 1300; all three
			// barrier kinds use the magical damage stat.
			if( pBuff.pBuffSkill.byAbnormalType == DataDefine.AbnormalType_Physics_Barrier )
			{
				m_iAbnormalBarrierPhysical = (int)(pBuffSkill.GetActionBaseParam( pBuff.iSkillLevel )*pBuff.pActor.GetPowerStatus(ServiceStatData.STAT_FORM_MAGICALDAMAGE)*0.0001f) + (int)pBuffSkill.GetActionBaseParam2(pBuff.iSkillLevel);
			}
			if( pBuff.pBuffSkill.byAbnormalType == DataDefine.AbnormalType_Magic_Barrier )
			{
				m_iAbnormalBarrierMagical = (int)(pBuffSkill.GetActionBaseParam( pBuff.iSkillLevel )*pBuff.pActor.GetPowerStatus(ServiceStatData.STAT_FORM_MAGICALDAMAGE)*0.0001f) + (int)pBuffSkill.GetActionBaseParam2(pBuff.iSkillLevel);
			}
			if( pBuff.pBuffSkill.byAbnormalType == DataDefine.AbnormalType_Total_Barrier )
			{
				m_iAbnormalBarrierAll = (int)(pBuffSkill.GetActionBaseParam( pBuff.iSkillLevel )*pBuff.pActor.GetPowerStatus(ServiceStatData.STAT_FORM_MAGICALDAMAGE)*0.0001f) + (int)pBuffSkill.GetActionBaseParam2(pBuff.iSkillLevel);
			}
		}
		
		
		// Passive buffs get no icon.
		if(m_pControlGameUnit != null && pBuff.pBuffSkill.bySkillType != DataDefine.SkillType_Continuous && pBuff.pBuffSkill.bySkillType != DataDefine.SkillType_Trap )
		{	// 패시브스킬은 표시하지 않음
			m_pControlGameUnit.AddBuff( pBuff.pBuffSkill, pBuff.iSkillLevel );
		}
		
		// Displacement debuffs start their motion as soon as they are added.
		if( pBuff.pBuffSkill.byAbnormalType == DataDefine.AbnormalType_KnockBack || pBuff.pBuffSkill.byAbnormalType == DataDefine.AbnormalType_Jeck ||  pBuff.pBuffSkill.byAbnormalType == DataDefine.AbnormalType_Airborne ) 
		{
			SetKnockbackOrJerkOrAirborne( pActor , pBuff.pBuffSkill , iSkillLevel , pSkillAdditional );
		}
		
		// Aggro-increase debuffs add parameter / 100 aggro toward the caster (5000 gives 50) when
		// the caster's friendliness equals bAttackFriend; RemoveBuffByIndex subtracts the same
		// amount later.
		if( pBuff.pBuffSkill.byAbnormalType == DataDefine.AbnormalType_Aggroscale_Increase && m_pTeam.IsFriend(pActor.m_pTeam.m_iTeamID) == bAttackFriend )							// 어그로 상승 상태이상
		{	// 진영 스킬이 아니면 
			AddAggravation(pBuff.pActor.m_iUID, (int)pBuff.pBuffSkill.GetActionBaseParam(iSkillLevel)/100 );
		}
		
		
		// Rebuilds all flags at once so the new buff counts in checks made in the same frame.
		UpdateBuff();
	}

	//------------------------------------
	public void RemoveHiding( bool bCompulsion=false )
	{
		
		// With bCompulsion false, hiding from passive skills is kept. Full opacity is restored
		// only when something was removed.
		bool bRemove = false;
		for( int i = 0 ; i < m_Buffs.Count ; i++ )
		{
			if( m_Buffs[i].pBuffSkill.byAbnormalType != DataDefine.AbnormalType_Hiding )
				continue;
			
			if( !bCompulsion && ( m_Buffs[i].pBuffSkill.bySkillType == DataDefine.SkillType_Continuous || m_Buffs[i].pBuffSkill.bySkillType == DataDefine.SkillType_Trap ) )
			{
				continue;
			}

			bRemove = true;
			RemoveBuffByIndex(i);
			i--;
		}

		if( bRemove )
		{
			m_pControlGameUnit.SetAlphaBlend( 1.0f );
		}
	}
	//------------------------------------
	public bool IsHiding()
	{
		// Reads the flag set by UpdateBuff, not the buff list.
		if( m_BuffFlg == null )
			return false;

		return m_BuffFlg[(int)BuffType.HIDING_BUFF];
	}
	//------------------------------------
	public void RemoveBuffByIndex(int iIndex )
	{
		if( iIndex< 0 || iIndex > m_Buffs.Count )
			return;
		
		// Removing an aggro-increase buff takes back the aggro it gave. The icon is left alone;
		// callers remove it themselves.
		if( m_Buffs[iIndex].pBuffSkill.byAbnormalType == DataDefine.AbnormalType_Aggroscale_Increase )		// 어그로 상승 상태이상이 풀릴때 갱신
		{
			SubAggravation(m_Buffs[iIndex].pActor.m_iUID, (int)m_Buffs[iIndex].pBuffSkill.GetActionBaseParam(m_Buffs[iIndex].iSkillLevel)/100 );
		}
		
		m_Buffs.RemoveAt(iIndex);
	}

	//------------------------------------
	public void Removebuff( SkillData pSkill )
	{
		// Matches by skill instance and removes only the first such buff.
		for( int i = 0 ; i < m_Buffs.Count ; i++ )
		{
			if( m_Buffs[i].pBuffSkill == pSkill )
			{
				if(m_pControlGameUnit != null)
				{
					m_pControlGameUnit.RemoveBuff( pSkill.iID);				
				}
				RemoveBuffByIndex(i);
				return;
			}
		}
	}
	//------------------------------------
	public void UpdateBuff()
	{
		// Dead units keep their last flags and timers.
		if( m_iUnitState == UNITSTATE_DYING )
			return;
		
		// 상태이상 체크 플래그 Clear
		for( int i = 1 ; i <= 9 ; i++ )
		{
			// Every modifier is rebuilt from scratch: stats 1 to 9 are zeroed except the fake HP
			// stat, which keeps the HP bonus until SettingAbnormalAddHP replaces it.
			if( i == ServiceStatData.STAT_FAKE_HP )	
				continue;
			
			SetAbnormalStat(i,0);
		}
		for( int i = 0 ; i < (int)DebuffType.MAX_COUNT ; i++ )
		{
			m_DebuffFlag[i] = false;
		}
		for( int i = 0 ; i < (int)BuffType.MAX_COUNT ; i++ )
		{
			m_BuffFlg[i] = false;
		}
		for( int i = 0 ; i < (int)DebuffMissType.MAX_COUNT ; i++ )
		{
			m_DebuffMissRate[i] = 0;
		}
		// The previous HP bonus, kept to spot a change after the rebuild.
		int HPBefore = m_iAbnormalAddHP;
		m_fAbnormalMoveSpeed =  0.0f;
		m_fAbnormalAttackSpeed = 0.0f;
		m_iAbnormalAddHP = 0;
		m_iAbnormalAutoSkillUseRate = 0;
		m_iAbnormalPhysicalDmgRefrection = 0;
		m_iAbnormalMagicalDmgRefrection = 0;
		m_iAbnormalDmgRefrection = 0;
		m_iAbnormalBlood = 0;
		m_iAbnormalTaunt = 0;
		m_iAdnormalSkillCooltime = 0;
		m_iAdnormalRageUpDown = 0;
		m_iAdnormalForceUpDown = 0;
		m_iAdnormalHealAmountUpDown = 0;
		m_iAbnormalDoubleEdgedeSwordPhysicalPower = 0;
		m_iAbnormalDoubleEdgedeSwordPhysicalDefence = 0;
		m_iAbnormalDoubleEdgedeSwordMagicalPower = 0;
		m_iAbnormalDoubleEdgedeSwordMagicalDefence = 0;

		// Skill triggers are on unless a skill-lock debuff turns them off in the second pass.
		m_pSkillTrigger.SetActivate( true );
		// First pass: expire timed non-passive buffs and set the immunity, barrier and other
		// buff-side flags. Expired entries are removed and the index stepped back.
		for( int i = 0 ; i < m_Buffs.Count ; i++ )
		{
			SBuffInfo pActionBuff = m_Buffs[i];
			
			// 패시브 스킬 버프 아니고 버프가 지속하는 타입이라면
			if( pActionBuff.pBuffSkill.bySkillType != DataDefine.SkillType_Continuous && pActionBuff.pBuffSkill.bySkillType != DataDefine.SkillType_Trap && pActionBuff.pBuffSkill.GetHoldingTime(pActionBuff.iSkillLevel) > 0)
			{
				pActionBuff.fBuffRemainTime -= Time.deltaTime;
				if( pActionBuff.fBuffRemainTime <= 0.0f )
				{
					Removebuff( pActionBuff.pBuffSkill );
					i--;
					continue;
				}
			}
			
			
			int iBaseParam1 = (int)pActionBuff.pBuffSkill.GetActionBaseParam(pActionBuff.iSkillLevel);
			int iBaseParam2 = (int)pActionBuff.pBuffSkill.GetActionBaseParam2(pActionBuff.iSkillLevel);
			switch( pActionBuff.pBuffSkill.byAbnormalType )
			{
			case DataDefine.AbnormalType_PenaltyDoT_Change:
				m_BuffFlg[(int)BuffType.BLOOD_BUFF] = true;	m_iAbnormalBlood += iBaseParam1;	break;
			case DataDefine.AbnormalType_Physics_Barrier_Removal:	m_BuffFlg[(int)BuffType.PDMGIMU_BUFF] = true;		break;
			case DataDefine.AbnormalType_Magic_Barrier_Removal:		m_BuffFlg[(int)BuffType.MDMGIMU_BUFF] = true;		break;
			case DataDefine.AbnormalType_Barrier_Removal: 			m_BuffFlg[(int)BuffType.DMGIMU_BUFF] = true;		break;
			case DataDefine.AbnormalType_DeBuff_Immune:			m_BuffFlg[(int)BuffType.MESIMU_BUFF] = true;		break;
			case DataDefine.AbnormalType_Stun_Immune:				m_BuffFlg[(int)BuffType.STURNIMMU_BUFF] = true;		break;
			case DataDefine.AbnormalType_Shock_Immune:				m_BuffFlg[(int)BuffType.SHOCKIMMU_BUFF] = true;		break;
			case DataDefine.AbnormalType_Freeze_Immune:			m_BuffFlg[(int)BuffType.FREEZEIMMU_BUFF] = true;	break;
			case DataDefine.AbnormalType_Bleeding_Immune:			m_BuffFlg[(int)BuffType.BLEEDINGIMMU_BUFF] = true;	break;
			case DataDefine.AbnormalType_Burn_Immune:				m_BuffFlg[(int)BuffType.BURNIMMU_BUFF] = true;		break;
			case DataDefine.AbnormalType_Poison_Immune:			m_BuffFlg[(int)BuffType.POISONIMMU_BUFF] = true;	break;
			case DataDefine.AbnormalType_Silent_Immune:			m_BuffFlg[(int)BuffType.SILENTIMMU_BUFF] = true;	break;
			case DataDefine.AbnormalType_Stone_Immune:				m_BuffFlg[(int)BuffType.STONEIMMU_BUFF] = true;		break;
			case DataDefine.AbnormalType_BuffRemove:				m_DebuffFlag[(int)DebuffType.CLEARBUFF_DEBUFF] = true;		break;
			case DataDefine.AbnormalType_DebuffRemove:				m_BuffFlg[(int)BuffType.CLEARDEBUFF_BUFF] = true;	break;
			case DataDefine.AbnormalType_CantUseSkill:				m_BuffFlg[(int)BuffType.CLEARDEBUFF_BUFF] = true;	break;
			case DataDefine.AbnormalType_Physics_Barrier:									// 물리 방벽
				// A barrier emptied by CalDmgaboutBuf is removed here on the next rebuild.
				if(m_iAbnormalBarrierPhysical <= 0)	{ Removebuff( pActionBuff.pBuffSkill ); i--; }	else{m_BuffFlg[(int)BuffType.BARRIERPHYSICAL_BUFF] = true;	}	break;
			case DataDefine.AbnormalType_Magic_Barrier:										// 마법 방벽
				if(m_iAbnormalBarrierMagical <= 0)	{ Removebuff( pActionBuff.pBuffSkill ); i--; }	else{m_BuffFlg[(int)BuffType.BARRIERMAGICAL_BUFF] = true;	}	break;
			case DataDefine.AbnormalType_Total_Barrier:										// 모든 방벽
				if(m_iAbnormalBarrierAll <= 0)	{ Removebuff( pActionBuff.pBuffSkill ); i--; }	else{m_BuffFlg[(int)BuffType.BARRIERALL_BUFF] = true;		}	break;
			case DataDefine.AbnormalType_Charm_Immune:			m_BuffFlg[(int)BuffType.CHARMIMMU_BUFF] = true;		break;
			case DataDefine.AbnormalType_Panic_Immune:				m_BuffFlg[(int)BuffType.PANICIMMU_BUFF] = true;		break;
			case DataDefine.AbnormalType_Aibone_Immune:			m_BuffFlg[(int)BuffType.AIBORNEIMMU_BUFF] = true;	break;
			case DataDefine.AbnormalType_KnockBack_Immune:			m_BuffFlg[(int)BuffType.KNOCKBACKIMMU_BUFF] = true;	break;
			case DataDefine.AbnormalType_Juck_Immune:				m_BuffFlg[(int)BuffType.JERKIMMU_BUFF] = true;		break;
			// Abnormal types 93 and 94 set the damage-blood flags that CalDmgaboutBuf reads.
			case 93:												m_BuffFlg[(int)BuffType.PHYSICSDAMAGEBLOOD_BUFF] = true;	break;
			case 94:												m_BuffFlg[(int)BuffType.MAGICDAMAGEBLOOD_BUFF] = true;	break;
            case DataDefine.AbnormalType_Exception_Immune:			m_BuffFlg[(int)BuffType.EXCEPTIONIMMUNE_BUFF] = true;	break;	// 조각3 면역
			case DataDefine.AbnormalType_Attackmove:			m_BuffFlg[(int)BuffType.GUIDEDATTACK_BUFF] = true;	break;
			case DataDefine.AbnormalType_Prevent_Suppression:		m_BuffFlg[(int)BuffType.SUPPRESSIONIMMUNE_BUFF] = true;	break;
			case DataDefine.AbnormalType_GeneralSkillUnable_Immune:	m_BuffFlg[(int)BuffType.GENERALSKILLUNABLEIMMUNE_BUFF] = true;	break;
			// Hiding makes the model translucent; RemoveHiding restores full opacity.
			case DataDefine.AbnormalType_Hiding:					m_BuffFlg[(int)BuffType.HIDING_BUFF] = true; m_pControlGameUnit.SetAlphaBlend( 0.35f ); break;
			}
		}
		
		// Cleansing runs after the buff flags and before the debuff flags, so a cleansed debuff
		// never sets its flag this frame. A debuff-remove buff clears every removable debuff;
		// otherwise immunities strip either all or only the matching debuffs.
		if( m_BuffFlg[(int)BuffType.CLEARDEBUFF_BUFF] )
		{	// 디버프 제거일 경우
			ClearDebuff();
		}
		else
		{	// 면역일 그리고 해당 상태이상일 경우
			if( m_BuffFlg[(int)BuffType.MESIMU_BUFF] )
			{	ClearMesDebuff(true);							}
			else if( IsHaveClearMesBuff() )
			{	ClearMesDebuff( false );						}	// 면역 아닐경우 해제 처리
			
			if( m_BuffFlg[(int)BuffType.DMGIMU_BUFF] )
			{	ClearDmgDebuff(true);							}
			else if( IsHaveClearDmgBuff() )
			{	ClearDmgDebuff( false );						}	// 면역 아닐경우 해제 처리
		}
		
		
		// Second pass: debuff flags and stat modifiers from the remaining buffs. Stat and rate
		// values add up across buffs, in units of 1/10000.
		for( int i = 0 ; i < m_Buffs.Count ; i++ )
		{
			SBuffInfo pActionBuff = m_Buffs[i];
			
			int iBaseParam1 = (int)pActionBuff.pBuffSkill.GetActionBaseParam(pActionBuff.iSkillLevel);
			int iBaseParam2 = (int)pActionBuff.pBuffSkill.GetActionBaseParam2(pActionBuff.iSkillLevel);
			switch( pActionBuff.pBuffSkill.byAbnormalType )
			{
			case DataDefine.AbnormalType_Panic:
				m_DebuffFlag[(int)DebuffType.PANIC_DEBUFF] = true;	break;
			case DataDefine.AbnormalType_Charm:						// 상태이상 - 미혹
				AddAbnomalStat(ServiceStatData.STAT_FORM_PHYSICALDAMAGE, iBaseParam1 );
				AddAbnomalStat(ServiceStatData.STAT_FORM_MAGICALDAMAGE, iBaseParam1 );
				m_fAbnormalAttackSpeed += iBaseParam2*0.0001f;
				m_DebuffFlag[(int)DebuffType.CHARM_DEBUFF] = true;	break;
			case DataDefine.AbnormalType_Cantmove:					// 상태이상 - 묶임
				m_DebuffFlag[(int)DebuffType.CANTMOVE_DEBUFF] = true;break;
			case DataDefine.AbnormalType_STurn:
				m_DebuffFlag[(int)DebuffType.STURN_DEBUFF] = true;	break;
			case DataDefine.AbnormalType_Shock:
				m_DebuffFlag[(int)DebuffType.SHOCK_DEBUFF] = true;	break;
			case DataDefine.AbnormalType_KnockBack:
				m_DebuffFlag[(int)DebuffType.KNOCKBACK_DEBUFF] = true;	break;
			case DataDefine.AbnormalType_Jeck:
				m_DebuffFlag[(int)DebuffType.JECK_DEBUFF] = true;	break;
			case DataDefine.AbnormalType_Airborne:
				m_DebuffFlag[(int)DebuffType.AIRBORNE_DEBUFF] = true;	break;
			case DataDefine.AbnormalType_Freeze:
				m_DebuffFlag[(int)DebuffType.FREEZE_DEBUFF] = true;	break;
			case DataDefine.AbnormalType_Stone:
				m_DebuffFlag[(int)DebuffType.STONE_DEBUFF] = true;	break;
			case DataDefine.AbnormalType_Silent:
				m_DebuffFlag[(int)DebuffType.SILENT_DEBUFF] = true;	break;
			// Abnormal types 7 to 19 are plain modifiers: HP bonus, damage and defence stats,
			// other stats by number, auto-skill rate, attack speed and move speed.
			case 7:
				m_iAbnormalAddHP += iBaseParam1;						break;
			case 8:
				AddAbnomalStat(ServiceStatData.STAT_FORM_PHYSICALDAMAGE, iBaseParam1 );break;
			case 9:
				AddAbnomalStat(ServiceStatData.STAT_FORM_MAGICALDAMAGE, iBaseParam1 );break;
			case 10:
				AddAbnomalStat(ServiceStatData.STAT_FORM_PHYSICALDAMAGE, iBaseParam1 );
				AddAbnomalStat(ServiceStatData.STAT_FORM_MAGICALDAMAGE, iBaseParam1 );
				break;
			case 11:
				AddAbnomalStat(ServiceStatData.STAT_FORM_PHYSICALDEF, iBaseParam1 );break;
			case 12:
				AddAbnomalStat(ServiceStatData.STAT_FORM_MAGICALDEF, iBaseParam1 );break;
			case 13:
				AddAbnomalStat(ServiceStatData.STAT_FORM_PHYSICALDEF, iBaseParam1 );
				AddAbnomalStat(ServiceStatData.STAT_FORM_MAGICALDEF, iBaseParam1 );
				break;
			case 14:
				AddAbnomalStat(6, iBaseParam1 );break;
			case 15:
				AddAbnomalStat(8, iBaseParam1 );break;
			case 16:
				AddAbnomalStat(9, iBaseParam1 );break;
			case 85:
			case 86:
			case 87:
			case 88:												// 체력이 기준치 아래일때 잃은 체력 비율만큼 상승
				{
					// Below-threshold bonus: line = max * param1 / 10000, and below it the bonus
					// grows with the missing share. With max 10000 and param1 5000 the line is
					// 5000; at HP 2000 with param2 4000 the bonus is 3000 * 4000 / 5000 = 2400, or
					// 0.24 attack speed for type 88.
					long iHPLine = GetMaxHP() * iBaseParam1 / 10000L;
					if( GetHP() < iHPLine )
					{
						int iValue = (int)((iHPLine - GetHP()) * iBaseParam2 / iHPLine);
						if( iValue < 0 )
							iValue = 0;

						switch( pActionBuff.pBuffSkill.byAbnormalType )
						{
						case 85:
							AddAbnomalStat(ServiceStatData.STAT_FORM_PHYSICALDAMAGE, iValue );break;
						case 86:
							AddAbnomalStat(ServiceStatData.STAT_FORM_MAGICALDAMAGE, iValue );break;
						case 87:
							AddAbnomalStat(ServiceStatData.STAT_FORM_PHYSICALDAMAGE, iValue );
							AddAbnomalStat(ServiceStatData.STAT_FORM_MAGICALDAMAGE, iValue );
							break;
						case 88:
							m_fAbnormalAttackSpeed += iValue*0.0001f;	break;
						}
					}
					break;
				}
			// Double-edged sword values overwrite instead of adding, so the last such buff in the
			// list wins.
			case 89:												// 양날의 검 - 물리
				m_iAbnormalDoubleEdgedeSwordPhysicalPower = iBaseParam1;
				m_iAbnormalDoubleEdgedeSwordPhysicalDefence = iBaseParam2;
				break;
			case 90:												// 양날의 검 - 마법
				m_iAbnormalDoubleEdgedeSwordMagicalPower = iBaseParam1;
				m_iAbnormalDoubleEdgedeSwordMagicalDefence = iBaseParam2;
				break;
			case 91:												// 양날의 검 - 모두
				m_iAbnormalDoubleEdgedeSwordPhysicalPower = iBaseParam1;
				m_iAbnormalDoubleEdgedeSwordPhysicalDefence = iBaseParam2;
				m_iAbnormalDoubleEdgedeSwordMagicalPower = iBaseParam1;
				m_iAbnormalDoubleEdgedeSwordMagicalDefence = iBaseParam2;
				break;
			case 18:
				m_fAbnormalAttackSpeed += iBaseParam1*0.0001f;	break;
			case 19:
				m_fAbnormalMoveSpeed += iBaseParam1*0.0001f;	break;
			case 17:
				m_iAbnormalAutoSkillUseRate += iBaseParam1;	break;
			case DataDefine.AbnormalType_Siese_AssasinRole:
				m_iAbnormalPhysicalDmgRefrection += iBaseParam1;	break;
			case DataDefine.AbnormalType_Siese_SniperRole:
				m_iAbnormalMagicalDmgRefrection += iBaseParam1;	break;
			case DataDefine.AbnormalType_PenaltyDoT_NonDamage:
				m_iAbnormalDmgRefrection += iBaseParam1;	break;
			case DataDefine.AbnormalType_AggroScale_Change:
				m_iAbnormalTaunt += iBaseParam1;	break;
			case DataDefine.AbnormalType_Skill_Cooltime_Decrease:							// 스킬쿨타임 빨라짐
				m_iAdnormalSkillCooltime += iBaseParam1;		break;
			case DataDefine.AbnormalType_Rage_Gage_Increase:							// 광폭 상승
				m_iAdnormalRageUpDown += iBaseParam1;			break;
			case DataDefine.AbnormalType_Power_Gage_Increase:							// 기력 상승
				m_iAdnormalForceUpDown += iBaseParam1;			break;
			// 내성 설정
			case 64:
				// Abnormal types 64 to 76 add resistance that GetDebuffMiss reads.
				AddDebuffResistant( DebuffMissType.STURN_MISSRATE, iBaseParam1);		break;
			case 65:
				AddDebuffResistant( DebuffMissType.SHOCK_MISSRATE, iBaseParam1);		break;
			case 66:
				AddDebuffResistant( DebuffMissType.STONE_MISSRATE, iBaseParam1);		break;
			case 67:
				AddDebuffResistant( DebuffMissType.FREEZE_MISSRATE, iBaseParam1);		break;
			case 68:
				AddDebuffResistant( DebuffMissType.SILENT_MISSRATE, iBaseParam1);		break;
			case 69:
				AddDebuffResistant( DebuffMissType.CANTMOVE_MISSRATE, iBaseParam1);		break;
			case 70:
				AddDebuffResistant( DebuffMissType.AIRBORNE_MISSRATE, iBaseParam1);		break;
			case 71:
				AddDebuffResistant( DebuffMissType.KNOCKBACK_MISSRATE, iBaseParam1);	break;
			case 72:
				AddDebuffResistant( DebuffMissType.CHARM_MISSRATE, iBaseParam1);		break;
			case 73:
				AddDebuffResistant( DebuffMissType.PANIC_MISSRATE, iBaseParam1);		break;
			case 74:
				AddDebuffResistant( DebuffMissType.BLEEDING_MISSRATE, iBaseParam1);		break;
			case 75:
				AddDebuffResistant( DebuffMissType.BURN_MISSRATE, iBaseParam1);			break;
			case 76:
				AddDebuffResistant( DebuffMissType.POISON_MISSRATE, iBaseParam1);		break;
			case DataDefine.AbnormalType_DamageBlood_HealingRobot:
				m_iAdnormalHealAmountUpDown += iBaseParam1;									// 회복력 상승 비율,
				m_iAdnormalHealAmountUpDown = System.Math.Max( m_iAdnormalHealAmountUpDown, -10000);		// 최대 100퍼 까지 감소 처리
				break;
			case DataDefine.AbnormalType_DamageBlood_PhysicalDamage:
				m_DebuffFlag[(int)DebuffType.PHYSICALMAGICALDMGCHANGE_DEBUFF] = true; break;
			case DataDefine.AbnormalType_DamageBlood_MagicalDamage:
				m_DebuffFlag[(int)DebuffType.MAGICALPHYSICALDMGCHANGE_DEBUFF] = true; break;
			case DataDefine.AbnormalType_DamageBlood_Allround:
				m_DebuffFlag[(int)DebuffType.PHYSICALMAGICALDMGCHANGE_DEBUFF] = true; m_DebuffFlag[(int)DebuffType.MAGICALPHYSICALDMGCHANGE_DEBUFF] = true; break;
			case DataDefine.AbnormalType_Hp_DamageBlood_Allround:
				m_DebuffFlag[(int)DebuffType.PHYSICALMAGICALDEFCHANGE_DEBUFF] = true; break;
			case DataDefine.AbnormalType_DefencePower_DamageBlood_Allround:
				m_DebuffFlag[(int)DebuffType.MAGICALPHYSICALDEFCHANGE_DEBUFF] = true; break;
			case 84:
				m_DebuffFlag[(int)DebuffType.PHYSICALMAGICALDEFCHANGE_DEBUFF] = true; m_DebuffFlag[(int)DebuffType.MAGICALPHYSICALDEFCHANGE_DEBUFF] = true; break;
			case DataDefine.AbnormalType_Exception:
				m_DebuffFlag[(int)DebuffType.EXCEPTION_DEBUFF] = true; break;
			// Abnormal type 153 registers this unit with the battle manager as a detector on each
			// rebuild.
			case 153:
				m_pBattleMgr.SetHidingDetection( this );	// 탐색 존재
				break;
			case DataDefine.AbnormalType_Suppression:
				m_DebuffFlag[(int)DebuffType.SUPPRESSION_DEBUFF] = true; break;	// 조각3 억제
			case DataDefine.AbnormalType_GeneralSkillUnable:
				m_DebuffFlag[(int)DebuffType.GENERALSKILLUNABLE_DEBUFF] = true;	// 일반 스킬(랭크 제외) 사용불가
				m_pSkillTrigger.SetActivate( false );
				break;
		    }
		}
		
		//  기절, 결빙, 석화, 충격, 넉백, 잭, 에어본 상태이상이면 행동 중지
		if( m_DebuffFlag[(int)DebuffType.STURN_DEBUFF] || m_DebuffFlag[(int)DebuffType.FREEZE_DEBUFF] || m_DebuffFlag[(int)DebuffType.STONE_DEBUFF] ||  m_DebuffFlag[(int)DebuffType.SHOCK_DEBUFF] || m_DebuffFlag[(int)DebuffType.KNOCKBACK_DEBUFF] ||
			m_DebuffFlag[(int)DebuffType.JECK_DEBUFF] || m_DebuffFlag[(int)DebuffType.AIRBORNE_DEBUFF] || m_DebuffFlag[(int)DebuffType.EXCEPTION_DEBUFF] )
		{
			// Hard control stops any current action and cancels a cast.
			if( m_iUnitState != UNITSTATE_STAND )
			{
				if( m_iUnitState == UNITSTATE_CASTING )
				{
					m_pControlGameUnit.PlayCancelCasting();
				}
				PlayStop();
			}
		}
		// 침묵은 스킬을 캔슬 시킴
		if( m_DebuffFlag[(int)DebuffType.SILENT_DEBUFF] )
		{
			if( m_iUnitState == UNITSTATE_CASTING )
			{
				m_pControlGameUnit.PlayCancelCasting();
				PlayStop();
			}
			else if( m_iUnitState == UNITSTATE_PLAY_SKILL )
			{
				if( m_pUseSkill[m_iPlaySkillID].bySkillType == DataDefine.SkillType_Rank || m_pUseSkill[m_iPlaySkillID].bySkillType == DataDefine.SkillType_Commander )
				{
					PlayStop();
				}
			}
		}
		if( m_DebuffFlag[(int)DebuffType.CANTMOVE_DEBUFF] && m_iUnitState == UNITSTATE_MOVE )
		{	// 속박
			PlayStop();
		}
		
		// A changed HP bonus rescales current HP; in raid, conquest-raid and guild-maze stages
		// only team 1 is rescaled.
		if( m_iAbnormalAddHP != HPBefore )
		{
			// HPCheck
			bool m_bPlayerSliceTeam = true;
			if( DataManager.Instance().IsRaidType( m_pBattleMgr.m_NowStageType ) || m_pBattleMgr.m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid 
				|| m_pBattleMgr.m_NowStageType == EPlaySlotType.EPlaySlotType_GuildMaze )	// 레이드이거나 컨퀘스트 레이드일경우
			{
				if( m_pTeam.m_iTeamID != 1 )
				{
					m_bPlayerSliceTeam = false;
				}
			}
			
			if(m_bPlayerSliceTeam == true)
			{
				SettingAbnormalAddHP(m_iAbnormalAddHP);
			}
		}

		// Third pass: periodic ticks for recovery and damage-type buffs. Each buff ticks
		// iHoldingCount times, every holding time / count seconds, and each tick deals total /
		// count: 5000 ms with 5 ticks and 1000 total gives 200 every second.
		for( int i = 0 ; i < m_Buffs.Count ; i++ )
		{
			SBuffInfo pActionBuff = m_Buffs[i];
			
			if( pActionBuff.pBuffSkill.byAbnormalType != DataDefine.AbnormalType_Recovery && m_pBattleMgr.IsDmgAbnormalType( pActionBuff.pBuffSkill.byAbnormalType) == false )
				continue;
			
			pActionBuff.fBuffPlayTime -= Time.deltaTime;

			if( pActionBuff.iBuffHoldingCount < pActionBuff.pBuffSkill.iHoldingCount && pActionBuff.fBuffPlayTime <= 0.0f )
			{
				int iDmg = 0;
				if( pActionBuff.pActor != null )
				{
					// The amount comes from the caster's stats, or from global skill data for
					// casterless skill types 5 and 6.
					iDmg = m_pBattleMgr.ProcSkillDmgValue( pActionBuff.pActor, this, pActionBuff.pBuffSkill, pActionBuff.iSkillLevel, 0);
				}
				else if( pActionBuff.pBuffSkill.bySkillType == 5 || pActionBuff.pBuffSkill.bySkillType == 6 )
				{
					iDmg = m_pBattleMgr.CalcGlobalSkillDmg(this , pActionBuff.pBuffSkill );
				}
					
				if( iDmg != 0 )
				{
					if( pActionBuff.pBuffSkill.iHoldingCount > 0 )
					{
						iDmg = iDmg / pActionBuff.pBuffSkill.iHoldingCount;
					}

					// Ticks pass the reflection flag and no first strike, so they are not
					// reflected and cause no lifesteal or gauge gain.
					iDmg = PlayDmg( iDmg, pActionBuff.pActor, pActionBuff.pBuffSkill, pActionBuff.iSkillLevel, 0 , false , true , DataDefine.DamageType_None );
					
					if( m_pControlGameUnit != null )
					{
						m_pControlGameUnit.PlayDmg( iDmg, pActionBuff.pBuffSkill );
					}
				}

				pActionBuff.fBuffPlayTime = (float)( pActionBuff.pBuffSkill.GetHoldingTime(pActionBuff.iSkillLevel)*0.001f /pActionBuff.pBuffSkill.iHoldingCount );
				pActionBuff.iBuffHoldingCount ++;
			}
		}
		
		// Fires the inferiority trigger on every rebuild while this team has fewer living units
		// than the enemy.
		if( m_pBattleMgr.GetTeamAliveNum(m_iTeamID) < m_pBattleMgr.GetEnemyTeamAliveNum(m_iTeamID) )
		{
			m_pSkillTrigger.Setting_Inferiority( m_iUID );
		}
	}
	//------------------------------------
	public bool FindUseSkill()
	{
		// Scans learned skills in list order and reserves the first usable one in RESERVESKILL, so
		// list order sets priority. Returns false when nothing qualifies this frame.
		bool bAttackFriend = IsFriendAttack();
		
		GameUnitInfo tOrderTaget = null;
		// An ordered target that is gone or dying cancels the order.
		if( m_ReserveInfos[ReserveInfo.RESERVEORDER].bActive == true && m_ReserveInfos[ReserveInfo.RESERVEORDER].m_iTarget != 0 )
		{	// 사용할수 없는 타겟 이라면
			tOrderTaget = m_pBattleMgr.GetUnit(m_ReserveInfos[ReserveInfo.RESERVEORDER].m_iTarget);
			if( tOrderTaget == null || tOrderTaget.m_iUnitState == UNITSTATE_DYING )
			{	// 명령은 해제
				m_ReserveInfos[ReserveInfo.RESERVEORDER].bActive = false;
			}
		}
		
		ESKILLUSEWARNING eUseCheck = ESKILLUSEWARNING.E_USE;
		for( int i = 0 ; i < m_pUseSkill.Count ; i++ )
		{
			if( m_pUseSkill[i] == null || m_pUseSkill[i].bySkillType == DataDefine.SkillType_Trap || m_pUseSkill[i].bySkillType == DataDefine.SkillType_Continuous )
				continue;
			
			eUseCheck = IsSkillUse( i );
			
			switch( eUseCheck )
			{
			case ESKILLUSEWARNING.E_USE: case ESKILLUSEWARNING.E_RESERVED:
				{
					// Rank skills fire only on a roll: use rate plus m_iAbnormalAutoSkillUseRate
					// out of 10000.
					if( m_pUseSkill[i].bySkillType == DataDefine.SkillType_Rank )				// 랭크스킬
					{
						if( m_pUseSkill[i].GetUseRate(m_pUseSkillLevel[i]) + m_iAbnormalAutoSkillUseRate < UnityEngine.Random.Range(0 , 10000) )			// 랭크 스킬 사용 장전
							continue;
					}
					else if( m_pUseSkill[i].bySkillType == DataDefine.SkillType_Commander ) 	// 소환수 스킬
					{
						// Commander skills are used automatically only when charmed, with the
						// team's auto-use on, or during a temporary side change, and then face the
						// same roll.
						if( m_DebuffFlag[(int)DebuffType.CHARM_DEBUFF] == false &&
						    m_pTeam.m_bAutoSkillUse == false &&
						    m_fFriendPlayRemainTime == 0.0f ) 
						{	// 자동으로 사용할 수 없으면 
							continue;
						}
						
						if( m_pUseSkill[i].GetUseRate(m_pUseSkillLevel[i]) + m_iAbnormalAutoSkillUseRate < UnityEngine.Random.Range(0 , 10000) )			// 소환수 스킬 사용 장전
							continue;
					}
					else if( m_pUseSkill[i].bySkillType == DataDefine.SkillType_Attack  ) 		// 일반적인 물리 공격 방식 - 베이스 공격 갯수 예외처리
					{	// 단타 ,  (모디) 감타 공격
						// Base attack order: with two base attacks, step 2 must use slot 1; with
						// three, step 1 must use slot 1 and step 2 slot 2; step 0 takes any
						// attack.
						if( m_iHaveBaseAttackCount == 2  )
						{
							if( m_iPlayBaseAttackCount == 2 && m_iUseBaseAttackSkillID[1] != i )	// 다이,시져
								continue;
						}
						else if( m_iHaveBaseAttackCount == 3  )
						{	// 야시로,우타
							if( m_iPlayBaseAttackCount == 1 )
							{
								if( m_iUseBaseAttackSkillID[1] != i )
									continue;
							}
							else if( m_iPlayBaseAttackCount == 2 )
							{
								if( m_iUseBaseAttackSkillID[2] != i )
									continue;
							}
						}
					}
					
					// Barrier and phase skills are reserved without a target check; enemy-targeted
					// skills need a target from their search type.
					if( m_pUseSkill[i].byAbnormalType == DataDefine.AbnormalType_Barrier || m_pUseSkill[i].bySkillType == DataDefine.SkillType_Phase ) 	// 오토스킬 사용 안함
					{	
						// 보호막		
					}
					else if( m_pUseSkill[i].byIdentityType == DataDefine.IdentityType_Enemy )	// 적 한테 스킬 발동
					{
						GameUnitInfo tSkillTaget = null; 
						
						// 타겟일 경우 가까운 타겟이 없다면 오토스킬 사용 불가
						tSkillTaget = SerchTaget_SearchType( m_pUseSkill[i], bAttackFriend);
						if( tSkillTaget == null )
						{	
							continue;
						}
					}
					
					m_ReserveInfos[ReserveInfo.RESERVESKILL].bActive = true;
					m_ReserveInfos[ReserveInfo.RESERVESKILL].m_iSkillID = i;
					
					return true;
				}
			}
		}
		return false;
	}
	//------------------------------------
	public bool FindUseRaidBossSkill()
	{
		// Raid bosses keep one rank or commander skill selected and fire it when
		// m_fRaidBossSkillTime expires; in between they use their remaining skills under the same
		// base-attack and target rules as FindUseSkill.
		bool bAttackFriend = IsFriendAttack();		// 레이드 체크에 쓰임
		
		ESKILLUSEWARNING eUseCheck = ESKILLUSEWARNING.E_USE;
		int i = 0;

		// 레이드 보스의 경우 스킬 사용 가능 불능 판별하는 소스..
		if( m_iRaidBossSelectSkill == -1 )
		{	// 골라둔 스킬이 없으면
			// Selection resumes at m_iBeforeRaidBossSkill (reset to 0 when out of range), wraps to
			// the start, and sets both the boss timer and that skill's cooldown to iCoolingTime.
			if( m_iBeforeRaidBossSkill < 0 || m_iBeforeRaidBossSkill >= m_pUseSkill.Count )
			{
				m_iBeforeRaidBossSkill = 0;
			}
			
			i = m_iBeforeRaidBossSkill;
			while( i < m_pUseSkill.Count )
			{
				if( m_pUseSkill[i] != null )
				{
					if( m_pUseSkill[i].bySkillType == DataDefine.SkillType_Rank || m_pUseSkill[i].bySkillType == DataDefine.SkillType_Commander )
					{
						m_iRaidBossSelectSkill = i;
						m_fRaidBossSkillTime = (float)(m_pUseSkill[i].iCoolingTime)*0.001f;
						m_fSkillUseTime[i]   = (float)(m_pUseSkill[i].iCoolingTime)*0.001f;
						break;
					}
				}
				
				i++;
				if( i >= m_pUseSkill.Count )
				{
					i = 0;
				}
			}
		}

		// When the timer expires, the selected skill is reserved if it is usable and has a target;
		// true is returned either way, so no other skill is chosen in that frame.
		if( m_fRaidBossSkillTime <= 0.0f && m_iRaidBossSelectSkill != -1)
		{	// 선택한 스킬 사용 - 스킬 공격성이 아니면 패스
			bool bCheck = true;
			if( m_pUseSkill[m_iRaidBossSelectSkill] == null || m_pUseSkill[m_iRaidBossSelectSkill].bySkillType == DataDefine.SkillType_Trap || m_pUseSkill[m_iRaidBossSelectSkill].bySkillType == DataDefine.SkillType_Continuous )
			{
				bCheck = false;
			}
			
			eUseCheck = IsSkillUse( m_iRaidBossSelectSkill );
			if( eUseCheck != ESKILLUSEWARNING.E_USE && eUseCheck != ESKILLUSEWARNING.E_RESERVED )
			{
				bCheck = false;
			}
			
			if( bCheck && m_pUseSkill[m_iRaidBossSelectSkill].byIdentityType == DataDefine.IdentityType_Enemy )
			{
				GameUnitInfo tSkillTaget = SerchTaget_SearchType( m_pUseSkill[m_iRaidBossSelectSkill], bAttackFriend);
				if(tSkillTaget == null)
				{
					bCheck = false;
				}
			}
			
			if( bCheck )
			{
				m_ReserveInfos[ReserveInfo.RESERVESKILL].bActive = true;
				m_ReserveInfos[ReserveInfo.RESERVESKILL].m_iSkillID = m_iRaidBossSelectSkill;
			}
			return true;
		}
		
		// 나머지
		i = 0;
		for( ; i < m_pUseSkill.Count ; i++ )
		{
			if( m_pUseSkill[i] == null || m_pUseSkill[i].bySkillType == DataDefine.SkillType_Trap || m_pUseSkill[i].bySkillType == DataDefine.SkillType_Continuous )
				continue;
			
			eUseCheck = IsSkillUse( i );
			
			switch( eUseCheck )
			{
			case ESKILLUSEWARNING.E_USE: case ESKILLUSEWARNING.E_RESERVED:
				{
					if( m_pUseSkill[i].bySkillType == DataDefine.SkillType_Rank || m_pUseSkill[i].bySkillType == DataDefine.SkillType_Commander )// 첫 스킬은 위에서 실행됨.
						continue;
					
					// 일반적인 물리 공격 방식
					if( m_pUseSkill[i].bySkillType == DataDefine.SkillType_Attack ) 
					{	// 단타 ,  (모디) 감타 공격
						if( m_iHaveBaseAttackCount == 2  )
						{
							if( m_iPlayBaseAttackCount == 2 && m_iUseBaseAttackSkillID[1] != i )	// 다이,시져
								continue;
						}
						else if( m_iHaveBaseAttackCount == 3  )
						{	// 야시로,우타
							if( m_iPlayBaseAttackCount == 1 )
							{
								if( m_iUseBaseAttackSkillID[1] != i )
									continue;
							}
							else if( m_iPlayBaseAttackCount == 2 )
							{
								if( m_iUseBaseAttackSkillID[2] != i )
									continue;
							}
						}
					}
					
					if( m_pUseSkill[i].byAbnormalType == DataDefine.AbnormalType_Barrier || m_pUseSkill[i].bySkillType == DataDefine.SkillType_Phase ) 	// 오토스킬 사용 안함
					{	
						// 보호막		
					}
					else if( m_pUseSkill[i].byIdentityType == DataDefine.IdentityType_Enemy )	// 적 한테 스킬 발동
					{
						// 타겟일 경우 가까운 타겟이 없다면 오토스킬 사용 불가
						GameUnitInfo tSkillTaget = null; 
						tSkillTaget = SerchTaget_SearchType( m_pUseSkill[i], bAttackFriend);
						if( tSkillTaget == null )	// 적 근처 없으면
						{	
							continue;
						}
					}
					
					m_ReserveInfos[ReserveInfo.RESERVESKILL].bActive = true;
					m_ReserveInfos[ReserveInfo.RESERVESKILL].m_iSkillID = i;
				
					return true;
				}
			}
		}
		return false;
	}
	//------------------------------------
	public void GetNowRaidBossSkillInfo( out SkillData pSkill,out float fSkillPercent )
	{
		pSkill = null;
		fSkillPercent = 0.0f;
		// fSkillPercent is the elapsed share of the boss timer: 20000 ms with 5 s left gives 0.75.
		// No valid selection gives null and 0.
		if( m_iRaidBossSelectSkill < 0 || m_iRaidBossSelectSkill >= m_pUseSkill.Count )
			return;
		
		pSkill = m_pUseSkill[m_iRaidBossSelectSkill];
		if( pSkill == null )
			return;

		float fTotTime =  (float)(pSkill.iCoolingTime)*0.001f;
		fSkillPercent = (fTotTime - m_fRaidBossSkillTime)/fTotTime;
	}
	//------------------------------------
	public void SetAbnormalStat(int iStat, int iValue)	// 상태이상 계수 임시 저장
	{
		// Stat types are 1-based while the arrays and keys are 0-based, hence iStat-1; values
		// outside 1..STAT_ARRAY_CNT are ignored.
		if( iStat < 1 || iStat > ServiceStatData.STAT_ARRAY_CNT )
			return;

		m_iAbnormalStats[iStat-1] = iValue ^ m_pBattleMgr.m_iXorKeys[iStat-1];
	}
	//------------------------------------
	public void AddDebuffResistant( DebuffMissType eType, int iValue)
	{
		m_DebuffMissRate[(int)eType] += iValue;
	}
	//------------------------------------
	public void AddAbnomalStat(int iStat, int iAddStat)	// 상태이상 계수 임시 저장
	{
		if( iStat < 1 || iStat > ServiceStatData.STAT_ARRAY_CNT )
			return;
		
		// Unmask, add, mask again.
		int iValue = GetAbnormalStat(iStat);
		SetAbnormalStat(iStat, iValue + iAddStat );
	}
	//------------------------------------
	public int GetAbnormalStat(int iStat)	// 상태이상 계수 임시 저장
	{
		if( iStat < 1 || iStat > ServiceStatData.STAT_ARRAY_CNT )
			return 0;

		return m_iAbnormalStats[iStat-1] ^ m_pBattleMgr.m_iXorKeys[iStat-1];
	}
	//------------------------------------
	public void SettingAbnormalAddHP( int AddHp )
	{
		// HP is first unscaled with the old bonus, then the bonus is replaced and HP rescaled with
		// the new one, so repeated changes do not compound.
		ClearAbnormalStatHP();
		SetAbnormalStat( ServiceStatData.STAT_FAKE_HP , AddHp );
		FixAbnormalStatHP();
	}
	//------------------------------------
	public void ClearAbnormalStatHP()
	{
		int ZestStat = GetAbnormalStat( ServiceStatData.STAT_FAKE_HP );									// AddHp 쉴드 수치
		long MaxHP = GetMaxHP();																		// MaxHP
		long Hp = GetHP();																				// 현재HP
		// Undoes FixAbnormalStatHP: with base B = PROBABILITY_BASE and bonus Z, HP becomes B * HP
		// / (B + Z), using integer division.
		long BaseHP = (DataDefine.PROBABILITY_BASE * Hp) / ( DataDefine.PROBABILITY_BASE + ZestStat );	// 처음의 HP값
		
		SetCompulsionHP( BaseHP ); // 최대 HP무시하고 HP설정, 최대치를 넘어가는 처리가 되기 때문에 강제 처리
	}
	//------------------------------------
	public void FixAbnormalStatHP()
	{
		int ZestStat = GetAbnormalStat(ServiceStatData.STAT_FAKE_HP);									// AddHp 쉴드 수치
		long MaxHP = GetMaxHP();																		// MaxHP
		long Hp = GetHP();																				// 강제로 설정한 현재 HP
		// HP grows by HP * Z / B and SetHP then clamps it to max; together with
		// ClearAbnormalStatHP it round-trips except for rounding.
		long FixValue = Hp + ((Hp * ZestStat)/ DataDefine.PROBABILITY_BASE);							// 보정된 HP

		SetHP( FixValue ); 
	}
	//------------------------------------
	// 공격력, 주력 가져오기
	public int GetPowerStatus(int iStatusType)
	{
		// Only the two damage stats are served; any other type gives 0. The damage-change debuffs
		// make the unit use the other damage stat.
		if( iStatusType != ServiceStatData.STAT_FORM_PHYSICALDAMAGE && iStatusType != ServiceStatData.STAT_FORM_MAGICALDAMAGE )
			return 0;

		if( m_DebuffFlag[(int)DebuffType.PHYSICALMAGICALDMGCHANGE_DEBUFF] && iStatusType == ServiceStatData.STAT_FORM_PHYSICALDAMAGE )	// 가해자가 물리 이상일때 마법으로 전화
		{
			iStatusType = ServiceStatData.STAT_FORM_MAGICALDAMAGE;
		}
		else if( m_DebuffFlag[(int)DebuffType.MAGICALPHYSICALDMGCHANGE_DEBUFF] && iStatusType == ServiceStatData.STAT_FORM_MAGICALDAMAGE )
		{
			iStatusType = ServiceStatData.STAT_FORM_PHYSICALDAMAGE;	// 가해자가 마법 이상일때 물리으로 전화
		}
		
		return GetStatus(iStatusType);
	}
	//------------------------------------
	// 방어력, 저항력 가져오기
	public int GetDefenceStatus(int iStatusType, bool bAbnormalDoubleEdgedeSword=true )
	{
		// Defence counterpart of GetPowerStatus; the double-edged sword then scales the chosen
		// defence by value / 10000, so 1000 with 7000 becomes 700.
		if( iStatusType != ServiceStatData.STAT_FORM_PHYSICALDEF && iStatusType != ServiceStatData.STAT_FORM_MAGICALDEF )
			return 0;

		if( m_DebuffFlag[(int)DebuffType.PHYSICALMAGICALDEFCHANGE_DEBUFF] && iStatusType == ServiceStatData.STAT_FORM_PHYSICALDEF )
		{
			iStatusType = ServiceStatData.STAT_FORM_MAGICALDEF;		
		}
		else if( m_DebuffFlag[(int)DebuffType.MAGICALPHYSICALDEFCHANGE_DEBUFF] && iStatusType == ServiceStatData.STAT_FORM_MAGICALDEF )
		{
			iStatusType = ServiceStatData.STAT_FORM_PHYSICALDEF;
		}

		int Value = GetStatus(iStatusType);

		if( bAbnormalDoubleEdgedeSword )			// 양날의 검 상태이상(내가 방어력이 낮음)
		{
			if( iStatusType == ServiceStatData.STAT_FORM_PHYSICALDEF )
			{
				if( m_iAbnormalDoubleEdgedeSwordPhysicalDefence != 0 )
				{
					Value = (Value*m_iAbnormalDoubleEdgedeSwordPhysicalDefence)/10000;
				}
			}
			else if( iStatusType == ServiceStatData.STAT_FORM_MAGICALDEF )
			{
				if( m_iAbnormalDoubleEdgedeSwordMagicalDefence != 0 )
				{
					Value = (Value*m_iAbnormalDoubleEdgedeSwordMagicalDefence)/10000;
				}
			}
		}

		return Value;
	}
	//------------------------------------
	// 속성 조각, 값용
	public int GetStatus( int iStatusType )
	{
		// Unmasked base stat plus the abnormal percentage in 1/10000: 2000 with +1500 gives 2300,
		// with -1500 gives 1700.
		if( iStatusType < 1 || 	iStatusType > ServiceStatData.STAT_ARRAY_CNT)
			return 0;
		
		int iAbnormalStat = GetAbnormalStat(iStatusType);
		int iOriginStat = m_iOriginStats[iStatusType-1] ^ m_pBattleMgr.m_iXorKeys[iStatusType-1];
		if( iAbnormalStat == 0 )
			return iOriginStat;

        // (원래 스탯 + ( 원래 스탯 * 상태이상 % 값) )
	    return iOriginStat + (int)(iOriginStat*(iAbnormalStat*0.0001f));
	}
	//------------------------------------
	public void SetOriginStatus( int iStatusType, int iStat)	// 원본 Status 값
	{
		if( iStatusType < 1 || iStatusType > ServiceStatData.STAT_ARRAY_CNT )
			return ;

		// Masks with the key at the same index.
		m_iOriginStats[iStatusType-1] = iStat ^ m_pBattleMgr.m_iXorKeys[iStatusType-1];
	}
	//------------------------------------
	public int GetOriginStatus( int iStatusType )
	{
		if(iStatusType < 1 || iStatusType > ServiceStatData.STAT_ARRAY_CNT )
			return 0;
		
		// Base stat without any modifiers.
		int iAbnormalStat = GetAbnormalStat(iStatusType);
		int iOriginStat = m_iOriginStats[iStatusType-1] ^ m_pBattleMgr.m_iXorKeys[iStatusType-1];
		return iOriginStat;
	}
	//------------------------------------
	public float GetMoveSpeed()		// 일반 이속 계산
	{
		// Rooted units have speed 0. A modifier is a fraction added to 1, so base 3 with -0.5
		// gives 1.5; a result at or below 0 or NaN is raised to 0.1, and panic multiplies it by
		// 1.3.
		if( m_DebuffFlag[(int)DebuffType.CANTMOVE_DEBUFF] )
			return 0.0f;
		
		if( m_fAbnormalMoveSpeed == 0.0f )
			return m_fMoveSpeed;
		
		float fMoveSpeed = m_fMoveSpeed + m_fMoveSpeed*m_fAbnormalMoveSpeed;
		if( fMoveSpeed <= 0.0f || float.IsNaN(fMoveSpeed) )
			fMoveSpeed = 0.1f;
		
	    if( m_DebuffFlag[(int)DebuffType.PANIC_DEBUFF] )
		{
			return fMoveSpeed*1.3f;
		}

		return fMoveSpeed;
	}
	//------------------------------------
	public int GetNowTarget()
	{
		return m_iNowTargetUnit;
	}
	//------------------------------------
	public void SetKnockbackOrJerkOrAirborne( GameUnitInfo pActor, SkillData pSkill, int iSkillLevel, SkillAdditionalData pSkillAdditional)
	{
		// Starts forced motion for knockback, jerk or airborne. Distance or height is the skill
		// parameter / 100 and duration the holding time in ms, or both come from the additional
		// data.
		if( pActor == null )
			return;
		
		float fHigh = 0;
		float fTime  = 0;
		
		{
			if( pSkillAdditional == null )
			{
				fHigh = pSkill.GetActionBaseParam( iSkillLevel ) * 0.01f;				// 기본 높이
				fTime = pSkill.GetHoldingTime( iSkillLevel ) * 0.001f;					// 기본 시간 msec
			}
			else
			{
				fHigh = pSkillAdditional.fDist;
				fTime = pSkillAdditional.fTime;
			}
		}		
		
		if( pSkill.byAbnormalType == DataDefine.AbnormalType_KnockBack )
 		{// 넉백
			// Knockback pushes away from the caster along the caster-to-unit direction; blanket or
			// knockback immunity cancels it.
			if( m_BuffFlg[(int)BuffType.MESIMU_BUFF] || m_BuffFlg[(int)BuffType.KNOCKBACKIMMU_BUFF]  )
			   return;
			
			if(m_KnockbackOrJerkInfo[0] == null)
			{
				m_KnockbackOrJerkInfo[0] = new KnockbackOrJerkInfo();
			}
			
			m_KnockbackOrJerkInfo[0].bMoving = true;
			m_KnockbackOrJerkInfo[0].fMovingRot = m_pBattleMgr.AbsRot(pActor.m_pControlGameUnit.RotateTowardsPosition(new Vector3( m_fPosX, 0.0f, m_fPosZ)) - 90.0f);
			m_KnockbackOrJerkInfo[0].fMovingDist = fHigh;
			m_KnockbackOrJerkInfo[0].fMovingTime = fTime;						// 지속시간
			m_KnockbackOrJerkInfo[0].fMovingRemainTime = m_KnockbackOrJerkInfo[0].fMovingTime;		// 넉백 체크용
			m_KnockbackOrJerkInfo[0].fPosX = m_fPosX;
			m_KnockbackOrJerkInfo[0].fPosZ = m_fPosZ;
		}
		else if( pSkill.byAbnormalType == DataDefine.AbnormalType_Jeck )
		{// 잭
			if( m_BuffFlg[(int)BuffType.MESIMU_BUFF] || m_BuffFlg[(int)BuffType.JERKIMMU_BUFF] )
				return;

			if(m_KnockbackOrJerkInfo[1] == null)
			{
				m_KnockbackOrJerkInfo[1] = new KnockbackOrJerkInfo();
			}
			
			m_KnockbackOrJerkInfo[1].bMoving = true;
			// Jerk pulls toward the caster. The gap is the distance minus both models' scales: if
			// the gap is 0 or less a positive request becomes 0; a request of 0 or less, 10000 or
			// more, or shorter than the gap is replaced by the gap.
			m_KnockbackOrJerkInfo[1].fMovingRot = m_pBattleMgr.AbsRot(m_pControlGameUnit.RotateTowardsPosition(new Vector3(pActor.m_pControlGameUnit.GetPosition().x, 0.0f, pActor.m_pControlGameUnit.GetPosition().z)) - 90.0f);
				
            float TAD = Vector2.Distance( new Vector2(pActor.m_pControlGameUnit.GetPosition().x, pActor.m_pControlGameUnit.GetPosition().z) , new Vector2( m_fPosX, m_fPosZ ) );
            float AT = TAD - m_pControlGameUnit.GetDraw().GetScale() - pActor.m_pControlGameUnit.GetDraw().GetScale();

		    if( fHigh > 0.0f && 0.0f >= TAD - m_pControlGameUnit.GetDraw().GetScale() - pActor.m_pControlGameUnit.GetDraw().GetScale() )
		    {   // fHigh = 거리, 거리 0 체크
			    fHigh = 0;		    
		    }
            else if ( ( fHigh <= 0.0f || fHigh >= 10000.0f ) || fHigh < TAD - m_pControlGameUnit.GetDraw().GetScale() - pActor.m_pControlGameUnit.GetDraw().GetScale() )
		    {   // fHigh = 거리, 거리가 없거나 높을때 계산기준으로 거리 수정
			    fHigh = TAD - m_pControlGameUnit.GetDraw().GetScale() - pActor.m_pControlGameUnit.GetDraw().GetScale();
		    }

			m_KnockbackOrJerkInfo[1].fMovingDist = fHigh;
			m_KnockbackOrJerkInfo[1].fMovingTime = fTime;						// 지속시간
			m_KnockbackOrJerkInfo[1].fMovingRemainTime = m_KnockbackOrJerkInfo[1].fMovingTime;
			m_KnockbackOrJerkInfo[1].fPosX = m_fPosX;
			m_KnockbackOrJerkInfo[1].fPosZ = m_fPosZ;
		}
		else if( pSkill.byAbnormalType == DataDefine.AbnormalType_Airborne )
		{//에어본
			if( m_BuffFlg[(int)BuffType.MESIMU_BUFF] || m_BuffFlg[(int)BuffType.AIBORNEIMMU_BUFF] )
				return;

			// Airborne restarts from the new values even if the unit is still in the air.
			m_AirBorneInfo.bAirBorne = true;
			
			m_AirBorneInfo.fAirBorneHighY = fHigh;
			m_AirBorneInfo.fAirBorneTime = fTime;
			
			if( pSkillAdditional == null )
			{
				// Without additional data, rise and fall each take 33% of the airborne time,
				// leaving about a third at the top.
				m_AirBorneInfo.fAirBorneUpTime = m_AirBorneInfo.fAirBorneTime*0.33f;
				m_AirBorneInfo.fAirBorneDownTime = m_AirBorneInfo.fAirBorneTime*0.33f;
			}
			else
			{
				m_AirBorneInfo.fAirBorneUpTime =  pSkillAdditional.fUpTime;
				m_AirBorneInfo.fAirBorneDownTime =  pSkillAdditional.fUpTime;
			}
			
			
			m_AirBorneInfo.fAirBorneRemainTime = m_AirBorneInfo.fAirBorneTime;		// 지속시간
		}
	}
	//------------------------------------
	// 베르세르크 추가 계산 방식
	public float GetBerserkerDmgPer( ) 
	{
        // Always returns 0.
        return 0f;
    }
	//------------------------------------
	public void SetPossiblePhaseSkill()
	{
		// 페이즈 스킬 처리
		if( !m_bHavePhaseSkill )
		{	// 페이즈 스킬 없으면
			// Units without a phase skill count as done with the phase from the start.
			m_bUsePhaseSkill = true;
		}
		else
		{	// 페이즈 스킬 있으면
			m_bUsePhaseSkill = false;
		}
	}
	//------------------------------------
	public void NextPhaseStart()
	{
		// Resets the walked distance reported to the move trigger.
		m_PageMoveDist = 0.0f;
	}
	//------------------------------------
	public bool IsEndPhaseSkill()
	{
		// Done when the unit has no phase skill, or has used it and is no longer playing a skill.
		if( !m_bHavePhaseSkill )
			return true;
		
		if( m_bUsePhaseSkill == false )
			return false;
		if( m_iUnitState == UNITSTATE_PLAY_SKILL)		// 스킬 처리 까지 체크, 스킬 처리일때 넘어가면 원하는 스킬을 못 보여줌
			return false;
		
		return true;
	}
	//------------------------------------
	public bool IsBuff(int Type)
	{
		// Checks active buffs by abnormal type, passives included.
		for( int i = 0 ; i < m_Buffs.Count ; i++ )
		{
			if( m_Buffs[i].pBuffSkill.byAbnormalType == Type )
			{
				return true;
			}
		}
		return false;
	}
}
