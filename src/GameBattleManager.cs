/*
 * Builds both sides of a battle, runs it each frame, picks targets, works out skill damage and
 * ends it. SpawnStartUnits makes the party and the first wave from the mode's data, and MakeUnit
 * creates each fighter and its scene object. GameStart must come next: it re-keys the masked
 * stats, stores their baseline and applies passives, and until it runs Update does nothing. Each
 * Update moves the units, counts down the clock and calls CheckGameEnd, which either moves the
 * party through StartPhaseSkill, StartNextPhase, UpdateNextPhase and SpawnPhase or calls
 * EndBattle. After the end, SendEndGame, then OnEndGame, then the polled CheckGameEndPacket open
 * the result page.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs a battle in the client: builds the sides (the party from the chosen slots, the enemies from
/// the mode's spawn data), updates every unit each frame, finds targets and works out skill damage,
/// moves the party from wave to wave, and ends the battle on a side's defeat or the time limit.
/// At the end it sends the mode's end request; its answer opens the result page.
/// Stats and HP of the units are kept XOR-masked with m_iXorKeys (anti-tamper memory protection).
/// </summary>
public class GameBattleManager
{
	/// <summary>
	/// The only team ID that AddTeam marks as the player's team; ApplyGlobalSkills, MakeReward and
	/// the end checks all key off it.
	/// </summary>
	public const int FRIENDTEAM = 1;					// 플레이어 팀
	public const int ENEMYTEAM = 2;

	/// <summary>
	/// Values of GameUnitInfo.m_iUnitState that this class tests. Everything here that counts,
	/// targets or moves units treats DYING as "out of the fight".
	/// </summary>
	protected const int UNITSTATE_STAND = 1;			// GameUnitInfo 의 상태값
	protected const int UNITSTATE_DYING = 5;

	/// <summary>
	/// Stat indices passed to GetStatus. The miss chance is BLOCK minus HIT, and the critical
	/// chance is CRITICAL. Both are rolled against DataDefine.PROBABILITY_BASE.
	/// </summary>
	protected const int STAT_HIT = 6;					// 명중
	protected const int STAT_CRITICAL = 8;				// 치명
	protected const int STAT_BLOCK = 9;					// 회피

	/// <summary>
	/// Loaded into m_fGameEndTime by GameStart. It counts down only while no summoner skill is
	/// playing, and at zero the battle is lost with the time-over flag.
	/// </summary>
	protected const float BATTLETIME = 180.0f;			// 전투 제한 시간(초)
	/// <summary>
	/// Wave N's enemies stand around X = N*10+3, and the party walks to line (N+1)*10. fHighX is
	/// also set from this value, so the map's right edge grows with the number of waves.
	/// </summary>
	protected const float PHASEDIST = 10.0f;			// 페이즈(웨이브) 사이 거리
	/// <summary>
	/// Once UpdateNextPhase has run this long, any living party unit not yet at its slot is placed
	/// there directly.
	/// </summary>
	protected const float PHASEMOVETIME = 6.0f;			// 이동 최대 시간 (못 가는 유닛은 옮겨 놓음)
	/// <summary>
	/// Applied after the defence reduction in ProcSkillDmgValue: a 100-point hit becomes 150.
	/// </summary>
	protected const float CRITICALRATE = 1.5f;

	// 슬롯 배치 (아군은 X를 반대로)
	protected static readonly float[] SLOTPOSX = { 0.0f, 1.3f, 1.3f, 2.6f, 2.6f, 3.9f };
	/// <summary>
	/// Paired with SLOTPOSX by index: slot 0 is the front at Z 0.6 and slot 5 the back at Z 0.6,
	/// while slots 1 to 4 spread to either side. Slots past 5 wrap around (see GetSlotX).
	/// </summary>
	protected static readonly float[] SLOTPOSZ = { 0.6f, 1.9f, -0.7f, 2.7f, -1.4f, 0.6f };

	/// <summary>
	/// One key per stat. Units mask their stored stats with this array, and GameStart replaces it
	/// with fresh keys after moving every unit's values over.
	/// </summary>
	public int[] m_iXorKeys = new int[ServiceStatData.STAT_ARRAY_CNT];

	/// <summary>
	/// Bounds used by CheckEmptySpace. SpawnStartUnits resets fHighX to m_iMaxPhase*10+10, so three
	/// waves give 40.
	/// </summary>
	public float fLowX = -10.0f;
	public float fHighX = 40.0f;
	public float fLowZ = -2.0f;
	public float fHighZ = 3.0f;

	/// <summary>
	/// Teams are created on demand by AddTeam and searched linearly by ID. Units stay in their
	/// team's list after dying, except for enemies, which StartNextPhase clears.
	/// </summary>
	public List<GameTeamInfo> m_pTeams = new List<GameTeamInfo>();
	public EPlaySlotType m_NowStageType = EPlaySlotType.EPlaySlotType_Stage;

	/// <summary>
	/// While nonzero, Update advances only this unit and the battle clock stops.
	/// </summary>
	public int m_iUseSummonerID;						// 소환수 스킬 사용중인 유닛
	public bool m_bEndGame;
	public bool m_bNextPhaseUpdate;						// 다음 페이즈로 이동중
	public bool m_bPhaseSkillUpdate;					// 페이즈 스킬 사용중
	public bool m_bRecvLeavePacket;
	/// <summary>
	/// Set by EndBattle and forced to Lose on a failed end request. SendEndGame reads it for the
	/// win flag, so it must be final before that call.
	/// </summary>
	public EBattleResultType m_eResult = EBattleResultType.EBattleResultType_None;
	public float m_fGameEndTime = BATTLETIME;			// 남은 시간
	public float m_fNextRaidPassiveSkillPercent;

	protected GameScene m_pGScene;
	protected PhaseModelLoad m_pPhaseModelLoad = new PhaseModelLoad();
	/// <summary>
	/// Spawn rows for every wave. SpawnPhase picks out the rows of one wave by m_PahaseID.
	/// </summary>
	protected List<SPAWN_DATA> m_SpawnList = new List<SPAWN_DATA>();
	protected bool m_bGameStart;
	/// <summary>
	/// Pre-incremented in MakeUnit, so UIDs start at 1; 0 stays free to mean "no unit" in GetUnit
	/// and in target fields.
	/// </summary>
	protected int m_iLastUID;
	/// <summary>
	/// Zero-based wave index; the scene is given this value plus 1 for display.
	/// </summary>
	protected int m_iNowPhase;
	/// <summary>
	/// One more than the highest wave ID in the spawn list, and at least 1.
	/// </summary>
	protected int m_iMaxPhase;
	/// <summary>
	/// X line the party walks toward during a wave change: (m_iNowPhase+1)*PHASEDIST.
	/// </summary>
	protected float m_fPhaseLine;
	protected float m_fPhaseMoveTime;

	/// <summary>
	/// The support unit from SetStageFriend. m_bSpawnFriend makes SpawnFriendUnit add it only once.
	/// </summary>
	protected bool m_bHaveStageFriend;
	protected bool m_bSpawnFriend;
	protected DB_CHARACTER_DATA m_StageFriend;

	/// <summary>
	/// Counts every spawn row of every wave. MakeReward shares the items and gold from the server
	/// among this many enemy deaths.
	/// </summary>
	protected int m_iEnemyCount;						// 보상 나눌 적 수
	/// <summary>
	/// Enemy deaths already paid. MakeReward stops once this reaches m_iEnemyCount.
	/// </summary>
	protected int m_iRewardEnemyCount;
	/// <summary>
	/// Next reward item index to hand out; it runs up to m_iMaxRandomRewardCount.
	/// </summary>
	protected int m_iNextRewardIndex;
	/// <summary>
	/// Gold already paid, so the last paid enemy can receive the remainder.
	/// </summary>
	protected int m_iGiveRewardGold;

	/// <summary>
	/// These three flags make the end request, its answer and the result page each happen once.
	/// </summary>
	protected bool m_bSendEndPacket;
	protected bool m_bRecvEndPacket;
	protected bool m_bOpenResult;

	public GameBattleManager()
	{
		// The battle only works inside the game scene. The cast yields null elsewhere, and most
		// methods then fail on m_pGScene.
		m_pGScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
		MakeXorKeys(m_iXorKeys);
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so each key is a shared base of 1 to 999
	/// plus 1 to 999, which gives 2 to 1998.
	/// </summary>
	protected void MakeXorKeys(int[] iKeys)
	{
		int iBase = Random.Range(1, 1000);
		for (int i = 0; i < iKeys.Length; i++)
			iKeys[i] = iBase + Random.Range(1, 1000);
	}

	//=================================================================================
	// 팀 / 유닛
	//=================================================================================
	public GameTeamInfo GetTeam(int iTeamID)
	{
		// Returns null when the team has not been added yet.
		for (int i = 0; i < m_pTeams.Count; i++)
		{
			if (m_pTeams[i].m_iTeamID == iTeamID)
				return m_pTeams[i];
		}
		return null;
	}

	/// <summary>
	/// Idempotent: a second call for the same ID returns the existing team unchanged.
	/// </summary>
	protected GameTeamInfo AddTeam(int iTeamID)
	{
		GameTeamInfo pTeam = GetTeam(iTeamID);
		if (pTeam != null)
			return pTeam;

		pTeam = new GameTeamInfo();
		pTeam.m_iTeamID = iTeamID;
		pTeam.m_bPlayerTeam = (iTeamID == FRIENDTEAM);
		// Only FRIENDTEAM starts with manual skills; SetAutoSkill can switch it to automatic.
		pTeam.m_bAutoSkillUse = !pTeam.m_bPlayerTeam;	// 적은 항상 자동
		pTeam.m_pBattleMgr = this;
		m_pTeams.Add(pTeam);
		return pTeam;
	}

	public GameUnitInfo GetUnit(int iUID)
	{
		// UID 0 means "no unit", so it short-circuits instead of searching.
		if (iUID == 0)
			return null;

		// Searches every team, dying units included, so callers must check the state themselves.
		for (int i = 0; i < m_pTeams.Count; i++)
		{
			for (int j = 0; j < m_pTeams[i].m_UnitInfos.Count; j++)
			{
				if (m_pTeams[i].m_UnitInfos[j].m_iUID == iUID)
					return m_pTeams[i].m_UnitInfos[j];
			}
		}
		return null;
	}

	protected List<GameUnitInfo> GetAllUnits()
	{
		// A fresh list each call. Callers can remove from it, as GetSeekUnit does, without
		// touching the team lists.
		List<GameUnitInfo> pList = new List<GameUnitInfo>();
		for (int i = 0; i < m_pTeams.Count; i++)
			pList.AddRange(m_pTeams[i].m_UnitInfos);
		return pList;
	}

	/// <summary>
	/// An unknown team counts as 0 alive, which CheckGameEnd treats as a wiped-out side.
	/// </summary>
	public int GetTeamAliveNum(int iTeamID)
	{
		GameTeamInfo pTeam = GetTeam(iTeamID);
		if (pTeam == null)
			return 0;

		int iCount = 0;
		for (int i = 0; i < pTeam.m_UnitInfos.Count; i++)
		{
			if (pTeam.m_UnitInfos[i].m_iUnitState != UNITSTATE_DYING)
				iCount++;
		}
		return iCount;
	}

	/// <summary>
	/// Sums the living units of every team that is neither the given team nor its ally. If the team
	/// does not exist, every team is counted.
	/// </summary>
	public int GetEnemyTeamAliveNum(int iTeamID)
	{
		GameTeamInfo pTeam = GetTeam(iTeamID);
		int iCount = 0;
		for (int i = 0; i < m_pTeams.Count; i++)
		{
			if (m_pTeams[i] == pTeam || (pTeam != null && pTeam.IsFriend(m_pTeams[i].m_iTeamID)))
				continue;
			iCount += GetTeamAliveNum(m_pTeams[i].m_iTeamID);
		}
		return iCount;
	}

	/// <summary>
	/// Makes one fighter: its data, masked stats, skills and triggers, and its GameUnit in the scene.
	/// iStats holds the nine stats in stat order; without it the stats come from iATK, iDEF and iHP
	/// (summons). The move, attack and active-skill target kinds are the callers' AI hints.
	/// </summary>
	public GameUnitInfo MakeUnit(int iTeamID, float fX, float fZ, CharacterData pChData, GameUnitInfo pParent, int iMoveTarget, int iAttackTarget,
								int[] iStats, int iActiveSkillTarget, byte[] bySkillLevels, int iLevel, float fScale, int iATK, int iDEF, int iHP, int[] iAddPassiveSkillIDs)
	{
		// Returns before AddTeam, so missing character data creates neither a team nor a UID.
		if (pChData == null)
			return null;

		// Creates the team if this is its first unit.
		GameTeamInfo pTeam = AddTeam(iTeamID);

		GameUnitInfo pInfo = new GameUnitInfo();
		pInfo.Create();
		pInfo.m_pBattleMgr = this;
		pInfo.m_pTeam = pTeam;
		pInfo.m_iTeamID = iTeamID;
		// Pre-increment: the first unit gets UID 1.
		pInfo.m_iUID = ++m_iLastUID;
		pInfo.m_iTID = pChData.iID;
		pInfo.m_iLV = iLevel;
		pInfo.m_fScaleRate = fScale;
		// Body size is stored in hundredths and scaled: iBodySize 50 at scale 1.2 gives 0.6, which
		// CheckEmptySpace and range checks add to distances.
		pInfo.m_fBodySize = pChData.iBodySize * 0.01f * fScale;
		// Move time is stored in hundredths, and 0 or less falls back to 2.0.
		pInfo.m_fMoveSpeed = (pChData.iMoveTime > 0) ? pChData.iMoveTime * 0.01f : 2.0f;
		pInfo.m_fPosX = fX;
		pInfo.m_fPosZ = fZ;
		pInfo.SceneStartPoint(fX, fZ);

		// 상태이상 수치도 키로 가려진 0부터.
		for (int i = 1; i <= ServiceStatData.STAT_ARRAY_CNT; i++)
			pInfo.SetAbnormalStat(i, 0);

		// iStats[i] becomes stat i+1, because stats are 1-based. Entries past either length are
		// skipped.
		if (iStats != null)
		{
			for (int i = 0; i < iStats.Length && i < ServiceStatData.STAT_ARRAY_CNT; i++)
				pInfo.SetOriginStatus(i + 1, iStats[i]);
		}
		else
		{
			// Summon path: every stat is zeroed first, then HP, both attack forms (iATK) and both
			// defences (iDEF) are set.
			for (int i = 1; i <= ServiceStatData.STAT_ARRAY_CNT; i++)
				pInfo.SetOriginStatus(i, 0);
			pInfo.SetOriginStatus((int)MeState.MESTATE_HP, iHP);
			pInfo.SetOriginStatus(ServiceStatData.STAT_FORM_PHYSICALDAMAGE, iATK);
			pInfo.SetOriginStatus(ServiceStatData.STAT_FORM_MAGICALDAMAGE, iATK);
			pInfo.SetOriginStatus(ServiceStatData.STAT_FORM_PHYSICALDEF, iDEF);
			pInfo.SetOriginStatus(ServiceStatData.STAT_FORM_MAGICALDEF, iDEF);
		}
		// Must follow the stat setup, because the start HP comes from the stats just set.
		pInfo.SetStartHP();

		// 스킬 (일반공격은 사용 순서용 인덱스 기억)
		List<int> iAttacks = new List<int>();
		// Skills with no data are skipped, so m_pUseSkill indices can differ from positions in
		// aiSkillTID. bySkillLevels is still indexed by the aiSkillTID position.
		for (int i = 0; i < pChData.aiSkillTID.Length; i++)
		{
			SkillData pSkill = DataManager.Instance().GetSkillData(pChData.aiSkillTID[i]);
			if (pSkill == null)
				continue;

			int iSkillLevel = 1;
			// A missing or zero level falls back to level 1.
			if (bySkillLevels != null && i < bySkillLevels.Length && bySkillLevels[i] > 0)
				iSkillLevel = bySkillLevels[i];

			// Count is taken before the Add below, so this is the index the skill will have in
			// m_pUseSkill.
			if (pSkill.bySkillType == DataDefine.SkillType_Attack)
				iAttacks.Add(pInfo.m_pUseSkill.Count);
			if (pSkill.bySkillType == DataDefine.SkillType_Phase)
				pInfo.m_bHavePhaseSkill = true;

			// 소환수, 랭크 시간제 스킬은 쿨타임부터 시작
			float fUseTime = 0.0f;
			// Summoner and rank skills with no rage or force cost start on cooldown. The time is
			// in milliseconds, so 15000 becomes 15.0.
			if ((pSkill.bySkillType == DataDefine.SkillType_Commander || pSkill.bySkillType == DataDefine.SkillType_Rank) && pSkill.iUseRagePoint == 0 && pSkill.iUseForcePoint == 0)
				fUseTime = pSkill.iCoolingTime * 0.001f;

			pInfo.m_pUseSkill.Add(pSkill);
			pInfo.m_pUseSkillLevel.Add(iSkillLevel);
			pInfo.m_fSkillUseTime.Add(fUseTime);
		}

		// 일반공격 2,3개 보유시 순환용 (0번은 비움)
		if (iAttacks.Count >= 2)
		{
			// Base-attack rotation exists only with two or more attacks and is capped at three.
			// Slot 0 is left alone, and slots 1 and 2 take the second and third attack indices.
			pInfo.m_iHaveBaseAttackCount = Mathf.Min(iAttacks.Count, 3);
			pInfo.m_iUseBaseAttackSkillID[1] = iAttacks[1];
			if (iAttacks.Count >= 3)
				pInfo.m_iUseBaseAttackSkillID[2] = iAttacks[2];
		}

		if (iAddPassiveSkillIDs != null)
		{
			for (int i = 0; i < iAddPassiveSkillIDs.Length; i++)
				pInfo.AddAdditivePassiveSkill(iAddPassiveSkillIDs[i]);
		}

		// -1 marks "no reward item" in every slot; MakeReward fills these later.
		for (int i = 0; i < pInfo.m_iRewardIndex.Length; i++)
			pInfo.m_iRewardIndex[i] = -1;

		if (pParent != null)
			pInfo.SetParentUnit(pParent);

		// Runs after the skills and the parent are set, so the triggers can see them.
		pInfo.m_pSkillTrigger.SetSkillTrigger(pInfo);
		// The unit is added before the scene object is made, so GetUnit can already find it.
		pTeam.m_UnitInfos.Add(pInfo);

		// If CreateUnit returns null, an existing scene unit with this UID is reused instead.
		GameUnit pUnit = m_pGScene.CreateUnit(pInfo);
		if (pUnit == null)
			pUnit = m_pGScene.GetUnit(pInfo.m_iUID);

		pInfo.m_pControlGameUnit = pUnit;
		if (pUnit != null)
			pUnit.SetUnitInfo(pInfo);

		// 전투 중 생긴 유닛은 바로 패시브 적용
		if (m_bGameStart)
		{
			// GameStart's passive pass covers only the units that existed then, so units made
			// later (summons, late support) get their passives and guild buffs here.
			AddUnitPassiveSkill(pInfo);
			ApplyGlobalSkills(pInfo);
		}

		return pInfo;
	}

	// 기본 능력치 + 장비 옵션
	protected int[] MakeStats(CharacterData pChData, byte[] byRequirement, int iGrade, int iRare, int iLevel, DB_EQUIPMENT_DATA[] pEquipments)
	{
		// Base stats from the character's grade, rarity and level, plus the option stats of each
		// equipment piece that has equipment data.
		int[] iStats = new int[ServiceStatData.STAT_ARRAY_CNT];
		DataManager.Instance().SetOriginStat(iStats, pChData, byRequirement, iGrade, iRare, iLevel);

		if (pEquipments != null)
		{
			int[] iEquipStats = new int[ServiceStatData.STAT_ARRAY_CNT];
			for (int i = 0; i < pEquipments.Length; i++)
			{
				if (DataManager.Instance().GetItemEquipData(pEquipments[i].m_TID) == null)
					continue;
				// Equipment options are summed into their own array first, then added to the base
				// in one pass.
				DataManager.Instance().AddItemOptionStat(iEquipStats, pEquipments[i], pEquipments[i].m_Level, iGrade);
			}
			for (int i = 0; i < iStats.Length; i++)
				iStats[i] += iEquipStats[i];
		}
		return iStats;
	}

	protected float GetSlotX(int iSlot, bool bFriend, float fBase)
	{
		// Slots past 5 wrap around and move 0.5 further back per wrap: slot 7 gives 1.3 + 0.5 =
		// 1.8.
		float fX = SLOTPOSX[iSlot % SLOTPOSX.Length] + (iSlot / SLOTPOSX.Length) * 0.5f;
		// The party extends toward -X from its base and enemies toward +X. Party slot 3 at base -3
		// sits at X -5.6.
		return bFriend ? fBase - fX : fBase + fX;
	}

	protected float GetSlotZ(int iSlot)
	{
		// Wraps like GetSlotX, but without an extra offset, so slot 6 shares slot 0's Z.
		return SLOTPOSZ[iSlot % SLOTPOSZ.Length];
	}

	// 서버 캐릭터 정보로 유닛 생성 (아레나 상대, 지원군)
	protected GameUnitInfo MakeServerUnit(int iTeamID, float fX, float fZ, DB_CHARACTER_DATA pData)
	{
		// An unknown character TID yields null, and callers skip that slot.
		CharacterData pChData = DataManager.Instance().GetCharacterData(pData.m_TID);
		if (pChData == null)
			return null;

		int[] iStats = MakeStats(pChData, pData.m_Requirement, pData.m_Grade, pData.m_Rare, pData.m_Level, pData.m_Equipment);
		// Server characters bring their own skill levels and always spawn at scale 1.
		GameUnitInfo pInfo = MakeUnit(iTeamID, fX, fZ, pChData, null, 0, 0, iStats, 0, pData.m_SkillLevel, pData.m_Level, 1.0f, 0, 0, 0, null);
		if (pInfo == null)
			return null;

		pInfo.m_iGrade = pData.m_Grade;
		pInfo.m_iRare = pData.m_Rare;
		return pInfo;
	}

	//=================================================================================
	// 시작 유닛
	//=================================================================================
	public void SpawnStartUnits(EPlaySlotType eType)
	{
		m_NowStageType = eType;
		JCNetworkManager pNet = JCNetworkManager.Instance;

		AddTeam(FRIENDTEAM);
		AddTeam(ENEMYTEAM);

		// 파티
		EPlaySlotType eSlotType = eType;
		// The tutorial reads the stage party slots, and the conquest guardian reads the conquest
		// slots. The slot count still comes from the real mode.
		if (eType == EPlaySlotType.EPlaySlotType_Tutorial)
			eSlotType = EPlaySlotType.EPlaySlotType_Stage;
		else if (eType == EPlaySlotType.EPlaySlotType_ConquestRaid)
			eSlotType = EPlaySlotType.EPlaySlotType_Conquest;

		int iSlotCount = pNet.GetSlotCount(eType);
		// iPos advances only for units that were actually made, so empty slots leave no gaps in
		// the formation. m_iSpawnID keeps the true slot index i.
		int iPos = 0;
		for (int i = 0; i < iSlotCount; i++)
		{
			JCItemCharacter pItem = pNet.FindSlotCharacter(eSlotType, i);
			if (pItem == null)
				continue;

			CharacterData pChData = DataManager.Instance().GetCharacterData(pItem.m_TID);
			if (pChData == null)
				continue;

			int[] iStats = MakeStats(pChData, pItem.m_Requirement, pItem.m_Grade, pItem.m_Rare, pItem.m_Level, pItem.m_Equipment);
			GameUnitInfo pInfo = MakeUnit(FRIENDTEAM, GetSlotX(iPos, true, -3.0f), GetSlotZ(iPos), pChData, null, 0, 0, iStats, 0, pItem.m_SkillLevel, pItem.m_Level, 1.0f, 0, 0, 0, null);
			if (pInfo == null)
				continue;

			pInfo.m_iGrade = pItem.m_Grade;
			pInfo.m_iRare = pItem.m_Rare;
			pInfo.m_iCostumeID = pItem.m_CostumeTID;
			pInfo.m_iSpawnID = i;
			pInfo.m_bSpawnMyUnit = true;
			// Conquest modes carry over HP lost in earlier fights, stored as a percentage.
			if (eType == EPlaySlotType.EPlaySlotType_Conquest || eType == EPlaySlotType.EPlaySlotType_ConquestRaid)
				pInfo.SetHPByPercent(pItem.m_ConquestHP * 0.01f);

			// Relies on MakeUnit having found or created the scene object.
			pInfo.m_pControlGameUnit.SetUnitUI(true);
			iPos++;
		}

		// 정복 수호자: 시작 요청에 보낸 도우미(친구의 리더)는 스테이지 지원군처럼 처음부터 참전
		JCFriend pHelper = null;
		// The helper joins only for the conquest guardian, and only when a friend UID was sent and
		// that friend is in the friend list.
		if (eType == EPlaySlotType.EPlaySlotType_ConquestRaid && pNet.m_FriendAccountUID > 0)
			pNet.m_FriendManager.GetFriend(pNet.m_FriendAccountUID, out pHelper);
		if (pHelper != null)
		{
			// Spawns at once instead of waiting, and SpawnFriendUnit's once-only flag then blocks
			// a second entry.
			SetStageFriend(pHelper.m_LeaderSlot);
			SpawnFriendUnit();
		}

		// 적
		m_SpawnList = GetSpawnList(eType);
		// Wave IDs 0, 0, 1 and 2 give m_iMaxPhase 3. An empty list (all arena-style modes) leaves
		// 1 wave and m_iEnemyCount 0, so no rewards are shared out.
		m_iMaxPhase = 1;
		m_iEnemyCount = 0;
		for (int i = 0; i < m_SpawnList.Count; i++)
		{
			if (m_SpawnList[i].m_PahaseID + 1 > m_iMaxPhase)
				m_iMaxPhase = m_SpawnList[i].m_PahaseID + 1;
			m_iEnemyCount++;
		}
		// Right map edge for the last wave: three waves give 40.
		fHighX = m_iMaxPhase * PHASEDIST + 10.0f;

		// These modes fight a player party in a single wave instead of spawn rows.
		if (eType == EPlaySlotType.EPlaySlotType_Arena || eType == EPlaySlotType.EPlaySlotType_WorldArena || DataManager.Instance().IsGuildWarType(eType)
			|| (DataManager.Instance().IsExploreType(eType) && pNet.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchEnemy))
			SpawnArenaEnemy(eType);
		else
			SpawnPhase(0);

		// The scene shows waves 1-based.
		m_pGScene.SetMaxPhase(m_iMaxPhase);
		m_pGScene.SetNowPhase(1);
	}

	/// <summary>
	/// Picks the spawn table of the selected stage, raid, dungeon, conquest or pirate crew. Any
	/// other mode, or a missing record, gives an empty list.
	/// </summary>
	protected List<SPAWN_DATA> GetSpawnList(EPlaySlotType eType)
	{
		JCNetworkManager pNet = JCNetworkManager.Instance;
		DataManager pData = DataManager.Instance();
		List<SPAWN_DATA> pList = null;

		// Normal, mine and event stages each have their own table, chosen by m_eStagePlayType.
		if (eType == EPlaySlotType.EPlaySlotType_Stage || eType == EPlaySlotType.EPlaySlotType_Tutorial)
		{
			StageInfo pStage = null;
			if (pNet.m_eStagePlayType == eSelStageType.MineStage)
				pStage = pData.GetMineStageInfo(pNet.GetSelStage());
			else if (pNet.m_eStagePlayType == eSelStageType.EventStage)
				pStage = pData.GetEventStageInfo(pNet.GetSelStage());
			else
				pStage = pData.GetStageInfo(pNet.GetSelStage());

			if (pStage != null)
				pList = pStage.m_SpawnList;
		}
		else if (pData.IsRaidType(eType))
		{
			RaidInfo pRaid = pData.GetRaidInfo(pNet.GetSelStage());
			if (pRaid != null)
				pList = pRaid.m_SpawnList;
		}
		else if (pData.IsDungeonType(eType))
		{
			DungeonInfo pDungeon = pData.GetDungeonInfo(pNet.GetSelStage());
			if (pDungeon != null)
				pList = pDungeon.m_SpawnList;
		}
		else if (pData.IsDailyDungeonType(eType))
		{
			DungeonInfo pDungeon = pData.GetDailyDungeonInfo(pNet.GetSelStage());
			if (pDungeon != null)
				pList = pDungeon.m_SpawnList;
		}
		else if (eType == EPlaySlotType.EPlaySlotType_Conquest)
		{
			ConquestInfo pConquest = pData.GetConquestInfo(pNet.m_ConquestData.m_ConquestTID);
			if (pConquest != null)
				pList = pConquest.m_SpawnList;
		}
		else if (eType == EPlaySlotType.EPlaySlotType_ConquestRaid)
		{
			// The conquest guardian always reads record 1.
			ConquestRaidInfo pConquestRaid = pData.GetConquestRaidInfo(1);
			if (pConquestRaid != null)
				pList = pConquestRaid.m_SpawnList;
		}
		else if (pData.IsExploreType(eType) && pNet.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchPirate)
		{
			ExploreEnemyInfo pPirate = pData.GetExploreEnemyInfo(pNet.m_pExploreSearchData.m_PirateIndex);
			if (pPirate != null)
				pList = pPirate.m_SpawnList;
		}

		if (pList == null)
			pList = new List<SPAWN_DATA>();
		return pList;
	}

	// 페이즈의 몬스터 생성
	protected void SpawnPhase(int iPhase)
	{
		// Set before spawning, because CheckGameEnd and SetDeadUnit compare this wave against
		// m_iMaxPhase.
		m_iNowPhase = iPhase;
		// Bosses count as raid bosses only in raid modes and the conquest guardian.
		bool bRaid = DataManager.Instance().IsRaidType(m_NowStageType) || m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid;
		// Wave 2 spawns around X = 23.
		float fBase = iPhase * PHASEDIST + 3.0f;
		int iPos = 0;

		for (int i = 0; i < m_SpawnList.Count; i++)
		{
			SPAWN_DATA pSpawn = m_SpawnList[i];
			// Rows of other waves wait for their own SpawnPhase call.
			if (pSpawn.m_PahaseID != iPhase)
				continue;

			CharacterData pChData = DataManager.Instance().GetCharacterData(pSpawn.m_ItemTID);
			if (pChData == null)
				continue;

			// Spawned enemies have no requirement bytes and no equipment, so their stats come from
			// grade, rarity and level alone.
			int[] iStats = MakeStats(pChData, null, pSpawn.m_ItemGrade, pSpawn.m_ItemRare, pSpawn.m_ItemLevel, null);
			GameUnitInfo pInfo = MakeUnit(ENEMYTEAM, GetSlotX(iPos, false, fBase), GetSlotZ(iPos), pChData, null, 0, 0, iStats, 0, null, pSpawn.m_ItemLevel, 1.0f, 0, 0, 0, null);
			if (pInfo == null)
				continue;

			pInfo.m_iGrade = pSpawn.m_ItemGrade;
			pInfo.m_iRare = pSpawn.m_ItemRare;
			pInfo.m_iSpawnID = pSpawn.m_Index;
			pInfo.m_iCreatePhase = iPhase;
			// Only the value 1 marks a boss.
			pInfo.m_bBoss = (pSpawn.m_Boss == 1);
			pInfo.m_bRaidBoss = bRaid && pInfo.m_bBoss;
			pInfo.m_pControlGameUnit.SetUnitUI(true);
			iPos++;
		}
	}

	// 아레나 상대 파티 (길드전 상대 파티, 탐색에서 만난 적 함대도)
	protected void SpawnArenaEnemy(EPlaySlotType eType)
	{
		DB_CHARACTER_DATA[] pSlots = null;
		byte[] pHPs = null;
		byte[] pSPs = null;
		// Arena uses the opponent's defence party and world arena its arena party. Guild war and
		// explore fleets are handled below.
		if (eType == EPlaySlotType.EPlaySlotType_Arena)
			pSlots = JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser.m_DefenseSlot;
		else if (eType == EPlaySlotType.EPlaySlotType_WorldArena)
			pSlots = JCNetworkManager.Instance.m_pWorldArenaInfo.m_BattleUser.m_ArenaSlot;
		else if (DataManager.Instance().IsGuildWarType(eType))
		{
			// 길드전: 고른 상대 파티 (LoadingScene 과 같이), 남은 HP, SP (퍼센트)
			GuildWarPlayerData pWar = JCNetworkManager.Instance.m_GuildWarPlayerData;
			// Stage index 0 selects the first of the two enemy parties.
			bool bFirst = JCNetworkManager.Instance.GetSelStage() == 0;
			pSlots = bFirst ? pWar.m_EnermySlot1 : pWar.m_EnermySlot2;
			pHPs = bFirst ? pWar.m_EnemyHP1 : pWar.m_EnemyHP2;
			pSPs = bFirst ? pWar.m_EnemySP1 : pWar.m_EnemySP2;
		}
		else
		{
			// 탐색에서 만난 적 함대: 방어 파티와 도우미
			ExploreSearchData pSearch = JCNetworkManager.Instance.m_pExploreSearchData;
			// The explore fleet is its defence party plus the helper slot appended last.
			pSlots = new DB_CHARACTER_DATA[pSearch.m_DefenseSlot.Length + 1];
			pSearch.m_DefenseSlot.CopyTo(pSlots, 0);
			pSlots[pSlots.Length - 1] = pSearch.m_FriendHelpSlot;
		}

		int iPos = 0;
		// A null slot array spawns nobody. Empty slots (TID 0) and, in guild war, heroes at 0% HP
		// are skipped, and iPos keeps the formation packed.
		for (int i = 0; pSlots != null && i < pSlots.Length; i++)
		{
			// 이전 공격에 쓰러진 영웅(HP 0)은 나오지 않는다.
			if (pSlots[i].m_TID == 0 || (pHPs != null && pHPs[i] == 0))
				continue;

			GameUnitInfo pInfo = MakeServerUnit(ENEMYTEAM, GetSlotX(iPos, false, 3.0f), GetSlotZ(iPos), pSlots[i]);
			if (pInfo == null)
				continue;

			// Only the guild war branch sets pHPs, and it sets pSPs with it, so both are present
			// here. Both are percentages.
			if (pHPs != null)
			{
				pInfo.SetHPByPercent(pHPs[i] * 0.01f);
				pInfo.SetSummonerSkillPoint(pSPs[i] * 0.01f);
			}
			// The original slot index, not the packed position.
			pInfo.m_iSpawnID = i;
			pInfo.m_pControlGameUnit.SetUnitUI(true);
			iPos++;
		}
	}

	public void SetStageFriend(DB_CHARACTER_DATA pFriend)
	{
		// TID 0 means no support unit. Resetting m_bSpawnFriend lets a newly set friend join once.
		m_StageFriend = pFriend;
		m_bHaveStageFriend = (pFriend.m_TID != 0);
		m_bSpawnFriend = false;
	}

	// 지원군 참전 (한번만)
	public void SpawnFriendUnit()
	{
		// Skips when there is no friend, when the friend has already joined, or when the battle is
		// over.
		if (m_bHaveStageFriend == false || m_bSpawnFriend || m_bEndGame)
			return;

		GameUnitInfo pInfo = MakeServerUnit(FRIENDTEAM, m_pGScene.GetFriendSpawnPosX(), GetSlotZ(0), m_StageFriend);
		if (pInfo == null)
			return;

		// The flag is set only after the unit was made, so a failed creation can be tried again on
		// a later call.
		m_bSpawnFriend = true;
		pInfo.m_isFriendUnit = true;
		// The support unit's stay time comes from the client config.
		pInfo.m_fFriendPlayRemainTime = DataManager.Instance().m_pClientCofing.m_fFriendUnitRemainTime;
		pInfo.m_pControlGameUnit.SetUnitUI(true);
	}

	//=================================================================================
	// 진행
	//=================================================================================
	public bool IsGameStart()
	{
		return m_bGameStart;
	}

	public void GameStart()
	{
		// Runs once, and Update stays idle until it has.
		if (m_bGameStart)
			return;

		m_bGameStart = true;
		m_fGameEndTime = BATTLETIME;

		// 능력치 메모리 재배치 및 기준값 저장
		int[] iNewKeys = new int[m_iXorKeys.Length];
		// Every unit's values are moved from the old keys to the new ones before m_iXorKeys is
		// replaced. Swapping first would lose the old keys needed to read them.
		MakeXorKeys(iNewKeys);
		List<GameUnitInfo> pUnits = GetAllUnits();
		for (int i = 0; i < pUnits.Count; i++)
			pUnits[i].ChangeXorStat(m_iXorKeys, iNewKeys, true);
		m_iXorKeys = iNewKeys;

		for (int i = 0; i < pUnits.Count; i++)
		{
			// Runs after the re-keying, so the saved values use the new keys that EndBattle's
			// IsCheckGameEndSameStat check will see.
			pUnits[i].SaveXorStat();
			ApplyGlobalSkills(pUnits[i]);
		}

		// Applies the passives of every unit alive at the start.
		RefreshPassiveSkill();
		ShowGuildBuff();

		// Frees the camera from any line set by an earlier wave move.
		m_pGScene.SetMaxCameraLine(0.0f);
		m_pGScene.EndPhaseMove();
	}

	public void SetAutoSkill(bool bAuto)
	{
		GameTeamInfo pTeam = GetTeam(FRIENDTEAM);
		if (pTeam != null)
			pTeam.m_bAutoSkillUse = bAuto;
	}

	public void Update(bool bPauseBattle)
	{
		// Nothing runs before GameStart or after EndBattle.
		if (m_bEndGame || m_bGameStart == false)
			return;

		// Global cooldowns, knockback and airborne keep running even while the battle is paused.
		for (int i = 0; i < m_pTeams.Count; i++)
		{
			if (m_pTeams[i].m_fGlobalCoolTime > 0.0f)
				m_pTeams[i].m_fGlobalCoolTime -= Time.deltaTime;
		}

		UpdateAirBorneOrKnockBack();

		if (bPauseBattle)
			return;

		// During a wave change only the walk to the new slots runs: no fighting, no clock and no
		// end check.
		if (m_bNextPhaseUpdate)
		{
			UpdateNextPhase();
			return;
		}

		// A snapshot: units created during this loop (summons) first update next frame.
		List<GameUnitInfo> pUnits = GetAllUnits();
		for (int i = 0; i < pUnits.Count; i++)
		{
			// 소환수 스킬 연출중엔 시전자만 움직인다.
			if (m_iUseSummonerID != 0 && pUnits[i].m_iUID != m_iUseSummonerID)
				continue;

			// Skipped units are not frozen forever; they resume once m_iUseSummonerID returns to
			// 0.
			pUnits[i].Update(true);
		}

		for (int i = 0; i < m_pTeams.Count; i++)
			m_pTeams[i].CalTeamHP();

		// The clock stops during a summoner skill, the same as the units.
		if (m_iUseSummonerID == 0)
			m_fGameEndTime -= Time.deltaTime;

		// Runs every unpaused frame, so a wave change starts within the frame the last enemy
		// falls.
		CheckGameEnd();
	}

	protected void CheckGameEnd()
	{
		// Checked first, so if both sides fall in the same frame the battle is lost.
		if (GetTeamAliveNum(FRIENDTEAM) == 0)
		{
			EndBattle(EBattleResultType.EBattleResultType_Lose, false);
			return;
		}

		if (GetEnemyTeamAliveNum(FRIENDTEAM) == 0)
		{
			// With 3 waves, clearing wave index 2 wins. Earlier waves go on to the wave skills.
			if (m_iNowPhase + 1 >= m_iMaxPhase)
			{
				EndBattle(EBattleResultType.EBattleResultType_Win, false);
				return;
			}

			// Called again every frame until each living party unit has finished its wave skill.
			StartPhaseSkill();
			return;
		}

		// Clamped to 0 so the display does not go negative.
		if (m_fGameEndTime <= 0.0f)
		{
			m_fGameEndTime = 0.0f;
			EndBattle(EBattleResultType.EBattleResultType_Lose, true);
		}
	}

	protected void EndBattle(EBattleResultType eResult, bool bTimeOver)
	{
		// Setting this first stops Update and SpawnFriendUnit from this point on.
		m_bEndGame = true;
		m_eResult = eResult;

		// 전투중 능력치가 바뀌었으면 승리로 보지 않는다.
		GameTeamInfo pTeam = GetTeam(FRIENDTEAM);
		// Any party unit whose stats no longer match the saved baseline turns even a win into a
		// loss.
		for (int i = 0; pTeam != null && i < pTeam.m_UnitInfos.Count; i++)
		{
			if (pTeam.m_UnitInfos[i].IsCheckGameEndSameStat() == false)
			{
				m_eResult = EBattleResultType.EBattleResultType_Lose;
				break;
			}
		}

		// The scene then shows the end. The server request is sent separately by SendEndGame.
		m_pGScene.EndGame(m_eResult, bTimeOver);
	}

	//=================================================================================
	// 페이즈 이동
	//=================================================================================
	// 적을 다 잡으면 페이즈 스킬부터 쓰고 이동.
	protected void StartPhaseSkill()
	{
		// Assumes the party team exists, which SpawnStartUnits ensures.
		GameTeamInfo pTeam = GetTeam(FRIENDTEAM);
		// Only the first call of a wave change arms each unit's wave skill; later calls just wait.
		if (m_bPhaseSkillUpdate == false)
		{
			m_bPhaseSkillUpdate = true;
			for (int i = 0; i < pTeam.m_UnitInfos.Count; i++)
				pTeam.m_UnitInfos[i].SetPossiblePhaseSkill();
		}

		// Dying units are not waited for. Any living unit still busy keeps the wave change on
		// hold.
		for (int i = 0; i < pTeam.m_UnitInfos.Count; i++)
		{
			if (pTeam.m_UnitInfos[i].m_iUnitState != UNITSTATE_DYING && pTeam.m_UnitInfos[i].IsEndPhaseSkill() == false)
				return;
		}

		m_bPhaseSkillUpdate = false;
		StartNextPhase();
	}

	protected void StartNextPhase()
	{
		// Leaving wave 0 sets the phase line to X 10.
		m_bNextPhaseUpdate = true;
		m_fPhaseLine = (m_iNowPhase + 1) * PHASEDIST;
		m_fPhaseMoveTime = 0.0f;

		// 죽은 적 정리
		GameTeamInfo pEnemy = GetTeam(ENEMYTEAM);
		// The enemy list is emptied, dead units included. Stage and tutorial preload the next
		// wave's models, and other modes delete the enemy objects.
		pEnemy.m_UnitInfos.Clear();
		if (m_NowStageType == EPlaySlotType.EPlaySlotType_Stage || m_NowStageType == EPlaySlotType.EPlaySlotType_Tutorial)
			m_pPhaseModelLoad.SettingLoadPhase(m_iNowPhase + 1);
		else
			m_pGScene.DeleteEnemyUnit(true);

		GameTeamInfo pTeam = GetTeam(FRIENDTEAM);
		for (int i = 0; i < pTeam.m_UnitInfos.Count; i++)
		{
			// Orders and aggro are reset for dead units too, so nothing points at the cleared
			// enemies.
			GameUnitInfo pInfo = pTeam.m_UnitInfos[i];
			pInfo.ResetOrder();
			pInfo.ResetAggravation();
			pInfo.NextPhaseStart();
			if (pInfo.m_iUnitState != UNITSTATE_DYING)
				pInfo.PlayStop();
		}

		// +2 because m_iNowPhase is zero-based and this is the next wave.
		m_pGScene.SetNowPhase(m_iNowPhase + 2);
		// The camera follows to the new line while the party walks.
		m_pGScene.SetMaxCameraLine(m_fPhaseLine);
		m_pGScene.PlayCameraMove(m_fPhaseLine);
	}

	// 아군이 다음 자리까지 걸어가면 다음 몬스터 생성
	protected void UpdateNextPhase()
	{
		// Each living unit gets the next packed slot around m_fPhaseLine-3; for wave 1 that is the
		// start formation moved 10 to the right.
		GameTeamInfo pTeam = GetTeam(FRIENDTEAM);
		bool bAllArrive = true;
		int iPos = 0;
		m_fPhaseMoveTime += Time.deltaTime;

		for (int i = 0; i < pTeam.m_UnitInfos.Count; i++)
		{
			GameUnitInfo pInfo = pTeam.m_UnitInfos[i];
			if (pInfo.m_iUnitState == UNITSTATE_DYING)
				continue;

			float fX = GetSlotX(iPos, true, m_fPhaseLine - 3.0f);
			float fZ = GetSlotZ(iPos);
			iPos++;

			// Within 0.05 counts as arrived, and an arrived unit that is not standing is stopped.
			if (Vector2.Distance(new Vector2(pInfo.m_fPosX, pInfo.m_fPosZ), new Vector2(fX, fZ)) <= 0.05f)
			{
				if (pInfo.m_iUnitState != UNITSTATE_STAND)
					pInfo.PlayStop();
				continue;
			}

			// After PHASEMOVETIME seconds the unit is moved straight to its slot.
			if (m_fPhaseMoveTime > PHASEMOVETIME)
			{
				pInfo.m_fPosX = fX;
				pInfo.m_fPosZ = fZ;
				pInfo.m_pControlGameUnit.SetPosition(fX, 0.0f, fZ);
				pInfo.PlayStop();
				continue;
			}

			// Otherwise the unit gets a move order to its slot for this frame.
			bAllArrive = false;
			pInfo.m_ReserveInfos[ReserveInfo.RESERVEORDER].bActive = true;
			pInfo.m_ReserveInfos[ReserveInfo.RESERVEORDER].m_iTarget = 0;
			pInfo.m_ReserveInfos[ReserveInfo.RESERVEORDER].m_fTargetPosX = fX;
			pInfo.m_ReserveInfos[ReserveInfo.RESERVEORDER].m_fTargetPosZ = fZ;
			pInfo.UpdateMove();
		}

		// Also waits for the scene's camera move to finish.
		if (bAllArrive == false || m_pGScene.GetPhaseMove() == false)
			return;

		for (int i = 0; i < pTeam.m_UnitInfos.Count; i++)
		{
			pTeam.m_UnitInfos[i].ResetOrder();
			if (pTeam.m_UnitInfos[i].m_iUnitState != UNITSTATE_DYING)
				pTeam.m_UnitInfos[i].m_pControlGameUnit.SetTargetRotation(90);
		}

		// The next wave spawns before the flag clears, so Update's next normal pass already sees
		// the enemies.
		SpawnPhase(m_iNowPhase + 1);
		m_bNextPhaseUpdate = false;
		m_pGScene.EndPhaseMove();
	}

	/// <summary>
	/// Runs even while the battle is paused; Update calls it before the pause check.
	/// </summary>
	public void UpdateAirBorneOrKnockBack()
	{
		List<GameUnitInfo> pUnits = GetAllUnits();
		for (int i = 0; i < pUnits.Count; i++)
		{
			pUnits[i].UpdateKnockbackOrJerk();
			pUnits[i].UpdateAirBorne();
		}
	}

	//=================================================================================
	// 종료
	//=================================================================================
	public void SendEndGame()
	{
		// Once only: later calls return at once.
		if (m_bSendEndPacket)
			return;

		m_bSendEndPacket = true;
		JCNetworkManager pNet = JCNetworkManager.Instance;
		DataManager pData = DataManager.Instance();
		JCCallbackFunc pFunc = new JCCallbackFunc(OnEndGame);
		// Read from m_eResult, so this must come after EndBattle, including its stat-check
		// downgrade.
		short sWin = (short)(m_eResult == EBattleResultType.EBattleResultType_Win ? 1 : 0);

		// Stage ends go to the mine, event or normal request by play type. The tutorial matches no
		// branch, so it completes without a request.
		if (m_NowStageType == EPlaySlotType.EPlaySlotType_Stage)
		{
			if (pNet.m_eStagePlayType == eSelStageType.MineStage)
				pNet.SendMineEndReq(pFunc);
			else if (pNet.m_eStagePlayType == eSelStageType.EventStage)
				pNet.SendEventDungeonEndReq(pFunc);
			else
				pNet.SendStageEndReq(pFunc);
		}
		else if (pData.IsRaidType(m_NowStageType))
			pNet.SendRaidEndReq(pFunc);
		else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Arena)
			pNet.SendArenaEndBattleReq(pFunc, sWin, (long)m_pGScene.GetPlayTime());
		else if (m_NowStageType == EPlaySlotType.EPlaySlotType_WorldArena)
			pNet.SendWorldArenaBattleEndReq(pFunc);
		else if (m_NowStageType == EPlaySlotType.EPlaySlotType_Conquest)
			pNet.SendConquestEndReq(pFunc);
		else if (m_NowStageType == EPlaySlotType.EPlaySlotType_ConquestRaid)
			pNet.SendConquestRaidEndReq(pFunc);
		else if (pData.IsDungeonType(m_NowStageType))
			pNet.SendDungeonEndReq(pFunc);
		else if (pData.IsDailyDungeonType(m_NowStageType))
			pNet.SendDailyDungeonEndReq(pFunc);
		else if (pData.IsExploreType(m_NowStageType))
			pNet.SendExploreEndBattleReq(pFunc, sWin, 0);
		else if (pData.IsGuildWarType(m_NowStageType))
			pNet.SendSetGuildWarEndBattleReq(pFunc);
		else if (m_NowStageType == EPlaySlotType.EPlaySlotType_GuildMaze)
			pNet.SendGuildMazeEndReq(pFunc);
		else
			m_bRecvEndPacket = true;		// 튜토리얼은 서버에 알리지 않음
	}

	/// <summary>
	/// On an error the game leaves through GameUI, and m_bRecvEndPacket stays false, so the result
	/// page never opens.
	/// </summary>
	public void OnEndGame(short sError)
	{
		// 종료 요청이 실패하면 결과 없이 로비로.
		if (sError != 0)
		{
			m_bRecvLeavePacket = true;
			m_eResult = EBattleResultType.EBattleResultType_Lose;
			GameUI pGameUI = m_pGScene.GetGameUI();
			if (pGameUI != null)
				pGameUI.OnLeaveGame(sError);
			return;
		}

		// CheckGameEndPacket picks this up on its next poll.
		m_bRecvEndPacket = true;
	}

	// 종료 응답이 오면 결과창
	public void CheckGameEndPacket()
	{
		// Polled each frame, it opens the result page once after a successful answer.
		if (m_bRecvEndPacket == false || m_bOpenResult)
			return;

		m_bOpenResult = true;
		m_pGScene.AddResultPage();
	}

	public void SetDeadUnit(GameUnit pUnit)
	{
		if (pUnit == null || pUnit.m_pUnitInfo == null)
			return;

		// 전투를 끝내는 죽음이면 카메라 연출
		GameUnitInfo pInfo = pUnit.m_pUnitInfo;
		// Only the death that empties its team matters.
		if (GetTeamAliveNum(pInfo.m_iTeamID) > 0)
			return;

		// A party wipe, or wiping out the last wave, gets the final camera focus; clearing an
		// earlier wave does not.
		if (pInfo.m_iTeamID == FRIENDTEAM || m_iNowPhase + 1 >= m_iMaxPhase)
			m_pGScene.SetLastDeadUnit(pUnit);
	}

	// 죽은 적에게 미리 받은 보상을 나눠 준다.
	public void MakeReward(GameUnitInfo pUnit, int[] iRewardIndex)
	{
		// Cleared on every call, so callers that get no reward see only -1.
		for (int i = 0; i < iRewardIndex.Length; i++)
			iRewardIndex[i] = -1;

		// Pays only enemy units that are not summons, and only the first m_iEnemyCount deaths.
		if (pUnit == null || pUnit.m_iTeamID == FRIENDTEAM || pUnit.m_pParentUnit != null || m_iRewardEnemyCount >= m_iEnemyCount)
			return;

		JCNetworkManager pNet = JCNetworkManager.Instance;
		// This count includes the enemy being paid now.
		int iRemainEnemy = m_iEnemyCount - m_iRewardEnemyCount;
		m_iRewardEnemyCount++;

		int iRemainItem = pNet.m_iMaxRandomRewardCount - m_iNextRewardIndex;
		// Rounded-up share: 7 items for 3 enemies gives 3, then 4 for 2 gives 2, then 2 for 1
		// gives 2. The array's last slot is always left at -1.
		int iCount = (iRemainItem + iRemainEnemy - 1) / iRemainEnemy;
		for (int i = 0; i < iCount && i < iRewardIndex.Length - 1; i++)
			iRewardIndex[i] = m_iNextRewardIndex++;

		// Even split rounded down, with the last enemy taking what is left: 100 gold for 3 enemies
		// gives 33, 33 and 34.
		int iGold = (pNet.m_iRewardGold - m_iGiveRewardGold) / iRemainEnemy;
		if (iRemainEnemy == 1)
			iGold = pNet.m_iRewardGold - m_iGiveRewardGold;
		m_iGiveRewardGold += iGold;
		pUnit.m_nRewardGold = iGold;
	}

	//=================================================================================
	// 각도
	//=================================================================================
	public float AbsRot(float fRot)
	{
		// C# % keeps the sign: -30 stays -30 and becomes 330, while 370 becomes 10.
		fRot = fRot % 360.0f;
		if (fRot < 0.0f)
			fRot += 360.0f;
		return fRot;
	}

	// vPos에서 vTargetPos를 보는 각도 (+Z 기준 시계방향)
	public float RotateTowardsPosition(Vector3 vPos, Vector3 vTargetPos)
	{
		Vector3 vDir = new Vector3(vTargetPos.x - vPos.x, 0.0f, vTargetPos.z - vPos.z);
		// Vector3.Angle is unsigned (0 to 180), so a target on the -X side is mirrored: straight
		// toward -X gives 270.
		float fAngle = Vector3.Angle(Vector3.forward, vDir);
		if (vDir.x < 0.0f)
			fAngle = 360.0f - fAngle;
		return AbsRot(fAngle);
	}

	// 다른 유닛과 겹치지 않고 맵 안이면 true
	public bool CheckEmptySpace(GameUnitInfo pMe, GameUnitInfo pHitter, float fX, float fZ)
	{
		// A point outside the map bounds is never free.
		if (fX < fLowX || fX > fHighX || fZ < fLowZ || fZ > fHighZ)
			return false;

		List<GameUnitInfo> pUnits = GetAllUnits();
		for (int i = 0; i < pUnits.Count; i++)
		{
			GameUnitInfo pUnit = pUnits[i];
			// The unit itself, the unit hitting it and dying units do not block.
			if (pUnit == pMe || pUnit == pHitter || pUnit.m_iUnitState == UNITSTATE_DYING)
				continue;

			// Two units overlap when their centres are closer than the sum of their body sizes.
			if (Vector2.Distance(new Vector2(fX, fZ), new Vector2(pUnit.m_fPosX, pUnit.m_fPosZ)) < pMe.m_fBodySize + pUnit.m_fBodySize)
				return false;
		}
		return true;
	}

	//=================================================================================
	// 타겟 검색
	//=================================================================================
	// 스킬 대상 진영인지 (매혹 상태면 반대)
	protected bool IsTargetSide(SkillData pSkill, GameUnitInfo pActor, GameUnitInfo pUnit, bool bAttackFriend)
	{
		// A null skill counts as an enemy skill. bAttackFriend flips the wanted side: an enemy
		// skill from a charmed unit targets its own allies.
		bool bEnemySkill = (pSkill == null || pSkill.byIdentityType == DataDefine.IdentityType_Enemy);
		bool bWantEnemy = (bEnemySkill != bAttackFriend);
		return pActor.m_pTeam.IsFriend(pUnit.m_iTeamID) != bWantEnemy;
	}

	protected List<GameUnitInfo> GetTargetUnits(SkillData pSkill, GameUnitInfo pActor, bool bAttackFriend, bool bDead = false)
	{
		List<GameUnitInfo> pList = new List<GameUnitInfo>();
		List<GameUnitInfo> pUnits = GetAllUnits();
		for (int i = 0; i < pUnits.Count; i++)
		{
			GameUnitInfo pUnit = pUnits[i];
			// bDead selects either only dying units (for revival) or only living ones.
			if ((pUnit.m_iUnitState == UNITSTATE_DYING) != bDead)
				continue;
			// Units without a drawn model cannot be targeted.
			if (pUnit.m_pControlGameUnit == null || pUnit.m_pControlGameUnit.GetDraw() == null)
				continue;
			if (IsTargetSide(pSkill, pActor, pUnit, bAttackFriend) == false)
				continue;
			// Hidden units are hidden only from the other side; allies still see them.
			if (pUnit.IsHiding() && pActor.m_pTeam.IsFriend(pUnit.m_iTeamID) == false)
				continue;
			pList.Add(pUnit);
		}
		return pList;
	}

	protected float GetDist(GameUnitInfo pA, GameUnitInfo pB)
	{
		return Vector2.Distance(new Vector2(pA.m_fPosX, pA.m_fPosZ), new Vector2(pB.m_fPosX, pB.m_fPosZ));
	}

	protected GameUnitInfo GetNearest(List<GameUnitInfo> pList, GameUnitInfo pActor)
	{
		// The strict < keeps the earlier unit on a tie. An empty list gives null.
		GameUnitInfo pFind = null;
		float fMin = float.MaxValue;
		for (int i = 0; i < pList.Count; i++)
		{
			float fDist = GetDist(pList[i], pActor);
			if (fDist < fMin)
			{
				fMin = fDist;
				pFind = pList[i];
			}
		}
		return pFind;
	}

	// 지금 타겟이 살아 있으면 유지, 아니면 가장 가까운 유닛
	public GameUnitInfo GetNearUnit(SkillData pSkill, GameUnitInfo pActor, int iNowTarget, bool bAttackFriend)
	{
		// The current target is kept while it is still valid; otherwise the nearest valid unit is
		// taken.
		List<GameUnitInfo> pList = GetTargetUnits(pSkill, pActor, bAttackFriend);
		for (int i = 0; i < pList.Count; i++)
		{
			if (iNowTarget != 0 && pList[i].m_iUID == iNowTarget)
				return pList[i];
		}
		return GetNearest(pList, pActor);
	}

	// 자신 제외 가장 가까운 유닛
	public GameUnitInfo GetSeekUnit(SkillData pSkill, GameUnitInfo pActor, bool bAttackFriend)
	{
		List<GameUnitInfo> pList = GetTargetUnits(pSkill, pActor, bAttackFriend);
		// Removes the actor itself, for skills that seek another unit.
		pList.Remove(pActor);
		return GetNearest(pList, pActor);
	}

	// 가장 많은 유닛이 노리는 유닛
	public GameUnitInfo GetMaxTagrgetUnit(SkillData pSkill, GameUnitInfo pActor, bool bAttackFriend)
	{
		List<GameUnitInfo> pList = GetTargetUnits(pSkill, pActor, bAttackFriend);
		List<GameUnitInfo> pUnits = GetAllUnits();
		GameUnitInfo pFind = null;
		// Starting at 0 means a candidate needs at least one living unit aiming at it; ties keep
		// the first. With none aimed at, the nearest is used.
		int iMax = 0;
		for (int i = 0; i < pList.Count; i++)
		{
			int iCount = 0;
			for (int j = 0; j < pUnits.Count; j++)
			{
				if (pUnits[j].m_iUnitState != UNITSTATE_DYING && pUnits[j].m_iNowTargetUnit == pList[i].m_iUID)
					iCount++;
			}
			if (iCount > iMax)
			{
				iMax = iCount;
				pFind = pList[i];
			}
		}
		return pFind != null ? pFind : GetNearest(pList, pActor);
	}

	protected bool HaveBuff(GameUnitInfo pUnit, bool bBuff)
	{
		for (int i = 0; i < pUnit.m_Buffs.Count; i++)
		{
			SkillData pSkill = pUnit.m_Buffs[i].pBuffSkill;
			// Passive and trap effects do not count as buffs or debuffs. bBuff true looks for a
			// buff, false for a debuff.
			if (pSkill.bySkillType == DataDefine.SkillType_Continuous || pSkill.bySkillType == DataDefine.SkillType_Trap)
				continue;
			if ((pSkill.byisBuff == DataDefine.SkillIsBuff_True) == bBuff)
				return true;
		}
		return false;
	}

	public GameUnitInfo GetDebuffUnit(SkillData pSkill, GameUnitInfo pActor, bool bAttackFriend)
	{
		List<GameUnitInfo> pList = GetTargetUnits(pSkill, pActor, bAttackFriend);
		// Only units carrying a debuff remain, and the result is null when none does.
		pList.RemoveAll(p => HaveBuff(p, false) == false);
		return GetNearest(pList, pActor);
	}

	public GameUnitInfo GetBuffUnit(SkillData pSkill, GameUnitInfo pActor, bool bAttackFriend)
	{
		List<GameUnitInfo> pList = GetTargetUnits(pSkill, pActor, bAttackFriend);
		// Only units carrying a buff remain, and the result is null when none does.
		pList.RemoveAll(p => HaveBuff(p, true) == false);
		return GetNearest(pList, pActor);
	}

	// 부활 대상
	public GameUnitInfo GetDeadUnit(SkillData pSkill, GameUnitInfo pActor, bool bAttackFriend)
	{
		// Picks from dying units only, for revival.
		List<GameUnitInfo> pList = GetTargetUnits(pSkill, pActor, bAttackFriend, true);
		return GetNearest(pList, pActor);
	}

	// 행동불가 상태이상 유닛 우선
	public GameUnitInfo GetMesUnit(SkillData pSkill, GameUnitInfo pActor, bool bAttackFriend)
	{
		List<GameUnitInfo> pList = GetTargetUnits(pSkill, pActor, bAttackFriend);
		// Returns the first unit, in team order, that carries a debuff that stops it from acting,
		// not the nearest one. With none, the nearest is used.
		for (int i = 0; i < pList.Count; i++)
		{
			for (int j = 0; j < pList[i].m_Buffs.Count; j++)
			{
				if (pList[i].IsMesDebuff((byte)pList[i].m_Buffs[j].pBuffSkill.byAbnormalType))
					return pList[i];
			}
		}
		return GetNearest(pList, pActor);
	}

	// iStatType 0 이면 물리+마법
	protected int GetStatSum(GameUnitInfo pUnit, int iStatType, int iStat1, int iStat2)
	{
		// A nonzero iStatType compares that single stat; 0 sums the physical and magical forms.
		if (iStatType != 0)
			return pUnit.GetStatus(iStatType);
		return pUnit.GetStatus(iStat1) + pUnit.GetStatus(iStat2);
	}

	public GameUnitInfo GetHighPowerUnit(SkillData pSkill, GameUnitInfo pActor, bool bAttackFriend, int iStatType)
	{
		List<GameUnitInfo> pList = GetTargetUnits(pSkill, pActor, bAttackFriend);
		GameUnitInfo pFind = null;
		for (int i = 0; i < pList.Count; i++)
		{
			// The strongest attack wins, and ties keep the earlier unit. An empty list gives null.
			if (pFind == null || GetStatSum(pList[i], iStatType, ServiceStatData.STAT_FORM_PHYSICALDAMAGE, ServiceStatData.STAT_FORM_MAGICALDAMAGE) > GetStatSum(pFind, iStatType, ServiceStatData.STAT_FORM_PHYSICALDAMAGE, ServiceStatData.STAT_FORM_MAGICALDAMAGE))
				pFind = pList[i];
		}
		return pFind;
	}

	public GameUnitInfo GetLowDefenseUnit(SkillData pSkill, GameUnitInfo pActor, bool bAttackFriend, int iStatType)
	{
		List<GameUnitInfo> pList = GetTargetUnits(pSkill, pActor, bAttackFriend);
		GameUnitInfo pFind = null;
		for (int i = 0; i < pList.Count; i++)
		{
			// The weakest defence wins, and ties keep the earlier unit.
			if (pFind == null || GetStatSum(pList[i], iStatType, ServiceStatData.STAT_FORM_PHYSICALDEF, ServiceStatData.STAT_FORM_MAGICALDEF) < GetStatSum(pFind, iStatType, ServiceStatData.STAT_FORM_PHYSICALDEF, ServiceStatData.STAT_FORM_MAGICALDEF))
				pFind = pList[i];
		}
		return pFind;
	}

	public GameUnitInfo GetRandomTagetUnit(SkillData pSkill, GameUnitInfo pActor, bool bAttackFriend)
	{
		List<GameUnitInfo> pList = GetTargetUnits(pSkill, pActor, bAttackFriend);
		if (pList.Count == 0)
			return null;
		// The integer Random.Range excludes the upper bound, so every index is possible.
		return pList[Random.Range(0, pList.Count)];
	}

	// 어그로가 가장 높은 유닛, 없으면 가까운 유닛
	public GameUnitInfo GetHighAggravationUnit(SkillData pSkill, GameUnitInfo pActor, int iNowTarget, bool bAttackFriend)
	{
		List<GameUnitInfo> pList = GetTargetUnits(pSkill, pActor, bAttackFriend);
		GameUnitInfo pFind = null;
		// Starting at int.MinValue lets even a negative aggro value win. Aggro entries for units
		// that are not valid targets are ignored, and ties keep the earlier entry.
		int iMax = int.MinValue;
		for (int i = 0; i < pActor.m_AggravationList.Count; i++)
		{
			GameUnitInfo pUnit = pList.Find(p => p.m_iUID == pActor.m_AggravationList[i].iUID);
			if (pUnit != null && pActor.m_AggravationList[i].iAggro > iMax)
			{
				iMax = pActor.m_AggravationList[i].iAggro;
				pFind = pUnit;
			}
		}
		if (pFind != null)
			return pFind;
		return GetNearUnit(pSkill, pActor, iNowTarget, bAttackFriend);
	}

	/// <summary>
	/// Collects into pList the units a skill would hit at (fX, fZ), nearest first and at most
	/// iMaxCount: a scope skill takes its whole side, a skill without range only pTarget, a direction
	/// skill the units along the line from the caster, and the others the units within its range.
	/// </summary>
	public void FindSkillInUnit(GameUnitInfo pActor, GameUnitInfo pTarget, float fX, float fZ, int iMaxCount, SkillData pSkill, int iSkillLevel, List<GameUnitInfo> pList)
	{
		// Units are added to the caller's list; CalcSkillDmg passes a new, empty one.
		if (pActor == null || pSkill == null || pList == null)
			return;

		// Uses the actor's charm state, so a charmed caster's skill lands on its own allies.
		List<GameUnitInfo> pUnits = GetTargetUnits(pSkill, pActor, pActor.IsFriendAttack());
		// Range is stored in hundredths: 250 means 2.5.
		float fRange = pSkill.GetUseRange(iSkillLevel) * 0.01f;
		Vector2 vCenter = new Vector2(fX, fZ);
		Vector2 vStart = new Vector2(pActor.m_fPosX, pActor.m_fPosZ);
		List<float> fDists = new List<float>();

		for (int i = 0; i < pUnits.Count; i++)
		{
			GameUnitInfo pUnit = pUnits[i];
			Vector2 vPos = new Vector2(pUnit.m_fPosX, pUnit.m_fPosZ);
			float fDist = Vector2.Distance(vPos, vCenter);

			// A scope skill takes every valid unit of its side, however far away.
			if (pSkill.byUseType == DataDefine.SkillUseType_Scope)
			{
			}
			else if (fRange <= 0.0f)
			{
				// A skill without range hits only the chosen target, and only if that target is a
				// valid target.
				if (pUnit != pTarget)
					continue;
			}
			else if (pSkill.byUseType == DataDefine.SkillUseType_Direction)
			{
				// 시전자에서 지점까지의 선분과의 거리
				Vector2 vLine = vCenter - vStart;
				// Projects the unit onto the segment from the caster to the point, with t clamped
				// to 0..1. Caster (0,0), point (4,0) and unit (2,1) give t 0.5, closest point
				// (2,0) and distance 1. A zero-length segment falls back to the caster.
				float fT = (vLine.sqrMagnitude > 0.0f) ? Mathf.Clamp01(((vPos.x - vStart.x) * vLine.x + (vPos.y - vStart.y) * vLine.y) / vLine.sqrMagnitude) : 0.0f;
				if (Vector2.Distance(vPos, vStart + vLine * fT) > fRange + pUnit.m_fBodySize)
					continue;
			}
			else if (fDist > fRange + pUnit.m_fBodySize)
			{
				continue;
			}

			// Insertion by distance to (fX, fZ), even for direction skills. Equal distances go
			// after the existing ones, so earlier units keep their place.
			int iIndex = 0;
			while (iIndex < fDists.Count && fDists[iIndex] <= fDist)
				iIndex++;
			fDists.Insert(iIndex, fDist);
			pList.Insert(iIndex, pUnit);
		}

		// Keeps the nearest iMaxCount.
		if (pList.Count > iMaxCount)
			pList.RemoveRange(iMaxCount, pList.Count - iMaxCount);
	}

	//=================================================================================
	// 데미지
	//=================================================================================
	public bool IsDmgAbnormalType(int iAbnormalType)
	{
		return DataManager.Instance().GetSkillDamageType(iAbnormalType) != DataDefine.DamageType_None;
	}

	/// <summary>
	/// Picks the targets of a skill use and works out each one's damage (negative) or healing
	/// (positive), with misses and critical hits. Skills that last (buffs, damage over time) deal
	/// nothing here; their effect comes with the first strike.
	/// </summary>
	public void CalcSkillDmg(int iUID, SkillDmgInfo pInfo, bool bReset)
	{
		// pInfo.SkillTarget and the target position must be filled in before the call.
		GameUnitInfo pActor = GetUnit(iUID);
		if (pActor == null || pInfo == null || pInfo.pSkill == null)
			return;

		SkillData pSkill = pInfo.pSkill;
		pInfo.pActor = pActor;
		if (bReset)
		{
			// Without bReset, slots past the new target count keep earlier values; only
			// iTargetCount marks the valid ones.
			for (int i = 0; i < SkillDmgInfo.MAXTARGET; i++)
			{
				pInfo.iTargetIDs[i] = 0;
				pInfo.iTargetDmgs[i] = 0;
				pInfo.byTargetDmgTypes[i] = 0;
				pInfo.bFirstStrike[i] = false;
			}
			pInfo.iTargetCount = 0;
		}

		// A target UID of 0 gives null, and the area search then runs without an explicit target.
		GameUnitInfo pTarget = GetUnit(pInfo.SkillTarget);
		List<GameUnitInfo> pList = new List<GameUnitInfo>();
		// iMaxTarget 0 means no limit below SkillDmgInfo.MAXTARGET.
		int iMaxCount = (pSkill.iMaxTarget > 0) ? Mathf.Min(pSkill.iMaxTarget, SkillDmgInfo.MAXTARGET) : SkillDmgInfo.MAXTARGET;

		// A skill with no use type affects only its caster.
		if (pSkill.byUseType == DataDefine.SkillUseType_No)
			pList.Add(pActor);
		else
			FindSkillInUnit(pActor, pTarget, pInfo.SkillTargetX, pInfo.SkillTargetZ, iMaxCount, pSkill, pInfo.iSkillLevel, pList);

		// If the area search finds nobody, the chosen target is used alone, but a dead target only
		// for revival.
		if (pList.Count == 0 && pTarget != null && (pTarget.m_iUnitState != UNITSTATE_DYING || pSkill.byAbnormalType == DataDefine.AbnormalType_Revival))
			pList.Add(pTarget);

		// A holding time of 0 makes the skill act at once. Only such skills produce a value here.
		bool bInstant = pSkill.GetHoldingTime(pInfo.iSkillLevel) == 0;
		bool bRecovery = pSkill.byAbnormalType == DataDefine.AbnormalType_Recovery;
		bool bDamage = pSkill.byAbnormalType == DataDefine.AbnormalType_Real || IsDmgAbnormalType(pSkill.byAbnormalType);

		for (int i = 0; i < pList.Count && i < SkillDmgInfo.MAXTARGET; i++)
		{
			GameUnitInfo pUnit = pList[i];
			byte byType = 0;
			int iDmg = 0;

			if (bInstant && bRecovery)
			{
				// Healing has no miss or critical roll, and it fires the heal-use and heal-receive
				// triggers.
				iDmg = ProcSkillDmgValue(pActor, pUnit, pSkill, pInfo.iSkillLevel, 0);
				pActor.m_pSkillTrigger.Setting_RecoveryUse(pUnit.m_iUID);
				pUnit.m_pSkillTrigger.Setting_RecoveryReceive(pActor.m_iUID);
			}
			else if (bInstant && bDamage && pActor.m_pTeam.IsFriend(pUnit.m_iTeamID) == false)
			{
				// Miss chance is the target's block minus the caster's hit: 1500 against 500 gives
				// 1000 out of PROBABILITY_BASE. Zero or less never misses.
				int iMiss = pUnit.GetStatus(STAT_BLOCK) - pActor.GetStatus(STAT_HIT);
				if (iMiss > 0 && Random.Range(0, DataDefine.PROBABILITY_BASE) < iMiss)
				{
					byType = (byte)DataDefine.DAMAGETYPE_MISS;
					pUnit.m_pSkillTrigger.Setting_Miss(pActor.m_iUID);
				}
				else
				{
					// Critical is rolled only on hits that did not miss.
					if (Random.Range(0, DataDefine.PROBABILITY_BASE) < pActor.GetStatus(STAT_CRITICAL))
						byType = (byte)DataDefine.DAMAGETYPE_CRITICAL;
					iDmg = ProcSkillDmgValue(pActor, pUnit, pSkill, pInfo.iSkillLevel, byType);
				}
			}

			// Every listed unit is recorded, including misses and units getting 0 from lasting or
			// friendly effects, so the first-strike handling reaches them all.
			pInfo.iTargetIDs[i] = pUnit.m_iUID;
			pInfo.iTargetDmgs[i] = iDmg;
			pInfo.byTargetDmgTypes[i] = byType;
			pInfo.bFirstStrike[i] = true;
			pInfo.iTargetCount = i + 1;
		}
	}

	/// <summary>
	/// One hit of pSkill from pActor on pTarget: healing is positive, damage negative. Damage is the
	/// caster's attack (or magic) power scaled by the skill's base parameter (1/10000) plus its
	/// second parameter, reduced by the target's matching defence.
	/// </summary>
	public int ProcSkillDmgValue(GameUnitInfo pActor, GameUnitInfo pTarget, SkillData pSkill, int iSkillLevel, int iDmgType)
	{
		if (pActor == null || pTarget == null || pSkill == null)
			return 0;

		// Base parameter in 1/10000: 15000 scales power by 1.5. Parameter 2 is a flat amount added
		// after the scaling.
		float fParam = pSkill.GetActionBaseParam(iSkillLevel) * 0.0001f;
		float fAdd = pSkill.GetActionBaseParam2(iSkillLevel);

		if (pSkill.byAbnormalType == DataDefine.AbnormalType_Recovery)
		{
			// Healing scales with magic power, then the target's heal modifier (1/10000) applies;
			// a negative result becomes 0.
			float fHeal = pActor.GetPowerStatus(ServiceStatData.STAT_FORM_MAGICALDAMAGE) * fParam + fAdd;
			fHeal += fHeal * pTarget.m_iAdnormalHealAmountUpDown * 0.0001f;
			return Mathf.Max(0, (int)fHeal);
		}

		// The damage type comes from the abnormal type. When it has none, true damage counts as
		// physical and anything else as magical.
		int iDamageType = DataManager.Instance().GetSkillDamageType(pSkill.byAbnormalType);
		if (iDamageType == DataDefine.DamageType_None)
			iDamageType = (pSkill.byAbnormalType == DataDefine.AbnormalType_Real) ? DataDefine.DamageType_Physical : DataDefine.DamageType_Magic;

		bool bPhysical = (iDamageType == DataDefine.DamageType_Physical);
		float fPower = pActor.GetPowerStatus(bPhysical ? ServiceStatData.STAT_FORM_PHYSICALDAMAGE : ServiceStatData.STAT_FORM_MAGICALDAMAGE);
		int iDoubleEdge = bPhysical ? pActor.m_iAbnormalDoubleEdgedeSwordPhysicalPower : pActor.m_iAbnormalDoubleEdgedeSwordMagicalPower;
		// A double-edge value in 1/10000 replaces the power scale: 12000 gives 1.2 times the
		// power.
		if (iDoubleEdge != 0)
			fPower = fPower * iDoubleEdge * 0.0001f;

		float fDmg = fPower * fParam + fAdd;
		float fDef = pTarget.GetDefenceStatus(bPhysical ? ServiceStatData.STAT_FORM_PHYSICALDEF : ServiceStatData.STAT_FORM_MAGICALDEF);
		// Defence reduction dmg²/(dmg+def): 100 damage against 100 defence gives 50. Penalty
		// damage skips it, and the >0 guard avoids dividing by zero or a negative.
		if (iDamageType != DataDefine.DamageType_Penalty && fDmg + fDef > 0.0f)
			fDmg = fDmg * fDmg / (fDmg + fDef);

		// Applied after defence, so a 50 becomes 75.
		if (iDmgType == DataDefine.DAMAGETYPE_CRITICAL)
			fDmg *= CRITICALRATE;

		// The berserker bonus adds a fraction of the damage already reduced.
		fDmg += fDmg * pActor.GetBerserkerDmgPer();
		// Every hit deals at least 1 and is returned negative, as damage.
		return -Mathf.Max(1, (int)fDmg);
	}

	// 시전자 없는 스킬(길드, 스테이지) : 최대 HP 비율
	public int CalcGlobalSkillDmg(GameUnitInfo pTarget, SkillData pSkill)
	{
		if (pTarget == null || pSkill == null)
			return 0;

		// The amount is a share of the target's max HP at skill level 1: 10000 HP with parameter
		// 500 gives 500.
		int iValue = (int)(pTarget.GetMaxHP() * pSkill.GetActionBaseParam(1) * 0.0001f);
		return (pSkill.byAbnormalType == DataDefine.AbnormalType_Recovery) ? iValue : -iValue;
	}

	public void AddBattlePlayInfo(GameUnitInfo pTarget, GameUnitInfo pActor, SkillData pSkill, int iDmg)
	{
		// Only damage (negative values) is counted, so the team total goes down as more damage is
		// taken.
		if (pTarget == null || iDmg >= 0)
			return;

		pTarget.m_pTeam.m_iTotalDmg += iDmg;
	}

	//=================================================================================
	// 버프, 패시브
	//=================================================================================
	public void AddAnimBuff(GameUnitInfo pTarget, GameUnitInfo pActor, SkillData pSkill, SkillAdditionalData pAdditional)
	{
		// Dying targets get no buff, and the buff is always added at level 1.
		if (pTarget == null || pSkill == null || pTarget.m_iUnitState == UNITSTATE_DYING)
			return;

		pTarget.AddBuff(pActor, pSkill, 1, pAdditional);
	}

	// 범위 패시브 : 해당 진영 모두에게
	public void AddAllUnitPassiveBuff(GameUnitInfo pActor, SkillData pSkill, int iSkillLevel)
	{
		if (pActor == null || pSkill == null)
			return;

		// Passes false for bAttackFriend, so the side of a scope passive ignores charm.
		List<GameUnitInfo> pUnits = GetTargetUnits(pSkill, pActor, false);
		for (int i = 0; i < pUnits.Count; i++)
			pUnits[i].AddPassiveBuff(pActor, pSkill, iSkillLevel);
	}

	protected void AddUnitPassiveSkill(GameUnitInfo pUnit)
	{
		// Dying units apply no passives.
		if (pUnit.m_iUnitState == UNITSTATE_DYING)
			return;

		for (int i = 0; i < pUnit.m_pUseSkill.Count; i++)
			AddPassive(pUnit, pUnit.m_pUseSkill[i], pUnit.m_pUseSkillLevel[i]);

		// Extra passive skills always apply at level 1.
		for (int i = 0; i < pUnit.m_AddtivePassiveSkillIDs.Count; i++)
			AddPassive(pUnit, pUnit.m_AddtivePassiveSkillIDs[i], 1);
	}

	protected void AddPassive(GameUnitInfo pUnit, SkillData pSkill, int iSkillLevel)
	{
		// Only continuous and trap skills are passives; anything else is ignored here.
		if (pSkill == null || (pSkill.bySkillType != DataDefine.SkillType_Continuous && pSkill.bySkillType != DataDefine.SkillType_Trap))
			return;

		// A scope passive goes to the caster's whole side; others go to the caster alone.
		if (pSkill.byUseType == DataDefine.SkillUseType_Scope)
			AddAllUnitPassiveBuff(pUnit, pSkill, iSkillLevel);
		else
			pUnit.AddPassiveBuff(pUnit, pSkill, iSkillLevel);

		// Linked passive effects are applied after the main one.
		pUnit.AddLinkPassiveBuff(pSkill, iSkillLevel, pUnit);
	}

	public void RefreshPassiveSkill()
	{
		// Goes through every unit, dying ones included; AddUnitPassiveSkill skips the dying.
		List<GameUnitInfo> pUnits = GetAllUnits();
		for (int i = 0; i < pUnits.Count; i++)
			AddUnitPassiveSkill(pUnits[i]);
	}

	// 죽거나 빠진 유닛이 건 패시브 해제
	public void RemoveUnitPassiveSkill(GameUnitInfo pActor)
	{
		List<GameUnitInfo> pUnits = GetAllUnits();
		for (int i = 0; i < pUnits.Count; i++)
		{
			GameUnitInfo pUnit = pUnits[i];
			for (int j = 0; j < pUnit.m_Buffs.Count; j++)
			{
				SkillData pSkill = pUnit.m_Buffs[j].pBuffSkill;
				// Only passive or trap effects cast by pActor are removed; other buffs from that
				// actor stay.
				if (pUnit.m_Buffs[j].pActor != pActor || (pSkill.bySkillType != DataDefine.SkillType_Continuous && pSkill.bySkillType != DataDefine.SkillType_Trap))
					continue;

				if (pUnit.m_pControlGameUnit != null)
					pUnit.m_pControlGameUnit.RemoveBuff(pSkill.iID);
				pUnit.RemoveBuffByIndex(j);
				// Steps back after a removal so the entry that moved into slot j is not skipped.
				j--;
			}
		}
	}

	// 길드 패시브
	public void ApplyGlobalSkills(GameUnitInfo pUnit)
	{
		if (pUnit == null)
			return;

		// FRIENDTEAM uses the player's guild buffs, and every other team uses the enemy set.
		GuildBuff pBuff = JCNetworkManager.Instance.m_GuildBuff[pUnit.m_iTeamID == FRIENDTEAM ? GuildBuff.MYTEAM : GuildBuff.ENEMYTEAM];
		for (int i = 0; i < pBuff.m_iGuildPassiveLevel.Length; i++)
		{
			// Level 0 or below means the guild passive is not learned.
			if (pBuff.m_iGuildPassiveLevel[i] <= 0)
				continue;

			// Guild passives have no caster unit.
			pUnit.AddPassiveBuff(null, DataManager.Instance().GetSkillData(pBuff.GetGuildPassiveID(i)), pBuff.m_iGuildPassiveLevel[i]);
		}
	}

	protected void ShowGuildBuff()
	{
		GameUI pGameUI = m_pGScene.GetGameUI();
		GuildBuff pBuff = JCNetworkManager.Instance.m_GuildBuff[GuildBuff.MYTEAM];
		// Only the player's guild buffs get icons, and nothing is shown without GameUI.
		for (int i = 0; pGameUI != null && i < pBuff.m_iGuildPassiveLevel.Length; i++)
		{
			SkillData pSkill = DataManager.Instance().GetSkillData(pBuff.GetGuildPassiveID(i));
			if (pBuff.m_iGuildPassiveLevel[i] > 0 && pSkill != null)
				pGameUI.SetGuildBuffTex(pSkill, pBuff.m_iGuildPassiveLevel[i]);
		}
	}

	// 탐색 : 상대 진영의 은신 해제
	public void SetHidingDetection(GameUnitInfo pUnit)
	{
		List<GameUnitInfo> pUnits = GetAllUnits();
		for (int i = 0; i < pUnits.Count; i++)
		{
			// Reveals every hidden unit of the sides that are not friendly to pUnit's team.
			if (pUnit.m_pTeam.IsFriend(pUnits[i].m_iTeamID) == false && pUnits[i].IsHiding())
				pUnits[i].RemoveHiding(true);
		}
	}

	public void DeleteAggravation(GameUnitInfo pUnit)
	{
		List<GameUnitInfo> pUnits = GetAllUnits();
		for (int i = 0; i < pUnits.Count; i++)
		{
			// Drops the aggro on pUnit from every unit and clears any current target pointing at
			// it.
			pUnits[i].RemoveAggravation(pUnit.m_iUID);
			if (pUnits[i].m_iNowTargetUnit == pUnit.m_iUID)
				pUnits[i].m_iNowTargetUnit = 0;
		}
	}

	//=================================================================================
	// 소환수 스킬 (플레이어 조작)
	//=================================================================================
	protected int GetSummonerSkillIndex(GameUnitInfo pUnit)
	{
		for (int i = 0; i < pUnit.m_pUseSkill.Count; i++)
		{
			// The first summoner (commander) skill in use order. -1 means the unit has none.
			if (pUnit.m_pUseSkill[i] != null && pUnit.m_pUseSkill[i].bySkillType == DataDefine.SkillType_Commander)
				return i;
		}
		return -1;
	}

	public ESKILLUSEWARNING IsUseSummonSkill(int iUID)
	{
		GameUnitInfo pUnit = GetUnit(iUID);
		// The checks run in this order, so the player sees the first reason that applies: no use,
		// wave move, wave skill, global cooldown, then the unit's own state.
		if (pUnit == null || m_bGameStart == false || m_bEndGame)
			return ESKILLUSEWARNING.E_NOTUSE;
		if (m_bNextPhaseUpdate)
			return ESKILLUSEWARNING.E_PHASEMOVE;
		if (m_bPhaseSkillUpdate)
			return ESKILLUSEWARNING.E_PHASESKILL;
		if (pUnit.m_pTeam.m_fGlobalCoolTime > 0.0f)
			return ESKILLUSEWARNING.E_GLOBAL;

		return pUnit.IsSummonerSkillUse();
	}

	public ESKILLUSEWARNING GetReserveSkill(int iUID, float fTargetX, float fTargetZ, bool bPosition, out ReserveInfo pReserveInfo)
	{
		pReserveInfo = null;
		ESKILLUSEWARNING eWarning = IsUseSummonSkill(iUID);
		// Goes on only for "usable" or "reserved" and returns that same code on success.
		if (eWarning != ESKILLUSEWARNING.E_USE && eWarning != ESKILLUSEWARNING.E_RESERVED)
			return eWarning;

		GameUnitInfo pUnit = GetUnit(iUID);
		int iSkill = GetSummonerSkillIndex(pUnit);
		if (iSkill < 0)
			return ESKILLUSEWARNING.E_NOTUSE;

		// m_iSkillID holds the index into m_pUseSkill, not a skill table ID; the target UID is
		// left unset.
		pReserveInfo = new ReserveInfo();
		pReserveInfo.bActive = true;
		pReserveInfo.m_iSkillID = iSkill;
		pReserveInfo.m_fTargetPosX = fTargetX;
		pReserveInfo.m_fTargetPosZ = fTargetZ;
		pReserveInfo.m_bPosition = bPosition;
		return eWarning;
	}

	public void UseSummonerSkill(int iUID, ReserveInfo pInfo)
	{
		GameUnitInfo pUnit = GetUnit(iUID);
		if (pUnit == null || pInfo == null || pUnit.m_iUnitState == UNITSTATE_DYING)
			return;

		// Copies the reservation into the unit's summon-skill slot, where the unit's own update
		// picks it up. Dying units are ignored.
		ReserveInfo pReserve = pUnit.m_ReserveInfos[ReserveInfo.RESERVESUMMONSKILL];
		pReserve.bActive = true;
		pReserve.m_iSkillID = pInfo.m_iSkillID;
		pReserve.m_iTarget = pInfo.m_iTarget;
		pReserve.m_fTargetPosX = pInfo.m_fTargetPosX;
		pReserve.m_fTargetPosZ = pInfo.m_fTargetPosZ;
		pReserve.m_bPosition = pInfo.m_bPosition;
	}

	// 길드 미궁 보스의 다음 스킬
	public int GetGuildMazeSkillID()
	{
		GameTeamInfo pTeam = GetTeam(ENEMYTEAM);
		for (int i = 0; pTeam != null && i < pTeam.m_UnitInfos.Count; i++)
		{
			GameUnitInfo pUnit = pTeam.m_UnitInfos[i];
			// The first raid boss with a valid chosen skill index gives that skill's table ID, and
			// 0 when there is none.
			if (pUnit.m_bRaidBoss && pUnit.m_iRaidBossSelectSkill >= 0 && pUnit.m_iRaidBossSelectSkill < pUnit.m_pUseSkill.Count)
				return pUnit.m_pUseSkill[pUnit.m_iRaidBossSelectSkill].iID;
		}
		return 0;
	}
}
