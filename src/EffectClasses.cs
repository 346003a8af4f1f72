/// <summary>
/// Holds skill hits that wait for a launched or attached effect to report arrival, and then deals
/// their damage in timed ticks. GameSkillEvent's CreateProjectile overloads and AddSkillEffect play
/// or take an effect and stamp it with the next event ID. They also store a SkillEventInfo holding
/// a copy of the damage info under that same ID. Update must be called repeatedly: it polls
/// EffectManager for a hit record with each stored ID, starts the entry once one appears, then
/// applies damage through GameScene.PlaySkillDmg each fAfterTime until iCount reaches iMaxCount and
/// the entry is removed. BuffInfo and LoopEffectInfo are plain data holders.
/// </summary>
public class SkillEventInfo
{
	public SkillEventInfo()
	{
	}

	/// <summary>
	/// Receives damage only when bOneProjectile is true; multi-target entries take their units from
	/// pSkillDmgInfo.iTargetIDs instead.
	/// </summary>
	public GameUnit pTarget;
	/// <summary>
	/// Total damage that Update splits across iMaxCount ticks for a single-projectile entry.
	/// </summary>
	public int iDmg;
	/// <summary>
	/// Matched against EffectManager.GetEventSkillID to find when this entry's effect has hit.
	/// </summary>
	public int iID;
	public bool bOneProjectile;
	public int iIndex;
	public bool bFirstStrike;
	/// <summary>
	/// Set once a hit record is found; from then on Update stops polling and only waits for tick
	/// intervals.
	/// </summary>
	public bool bActive;
	/// <summary>
	/// Real time of the last tick, compared with fAfterTime to space the ticks.
	/// </summary>
	public float fBeginTime;
	public float fAfterTime;
	public int iCount;
	public int iMaxCount;

	public SkillDmgInfo pSkillDmgInfo = new SkillDmgInfo();
	/// <summary>
	/// Accumulates damage already dealt per target slot, with single-projectile entries using slot
	/// 0. The last tick deals what is left: iDmg 100 over 3 ticks gives 33, 33, then 100 - 66 = 34.
	/// </summary>
	public int[] m_iDmgLefts = new int[10];
};

public class GameSkillEvent
{
	public GameSkillEvent()
	{
	}

	/// <summary>
	/// Resets the ID counter and drops every pending entry, so hits that have not landed yet will
	/// never deal damage.
	/// </summary>
	public void Release()
	{
		m_iSkillEventID = 0;
		if(m_EventLists.Count > 0)
		{
			m_EventLists.Clear();
		}
	}

	/// <summary>
	/// Returns false if no effect object exists. Effects without Eff_Chain are fired as homing
	/// projectiles, and chain effects are stretched from the previous target to this one.
	/// </summary>
	public bool CreateProjectile(UnityEngine.Vector3 vPos, GameUnit pTarget, int iDmg, SkillDmgInfo pSkillDmgInfo, int iIndex, bool bFirstStrike, eMoveTargetType eMoveType, UnityEngine.Vector3 vBezierPos, EffectElement pElement = null)
	{
		if(pElement == null)
		{
			pElement = EffectManager.Instance().PlayEffect(pSkillDmgInfo.pSkill.pProjectileName, vPos, 0f);
		}

		if (pElement == null || pElement.m_pEffectLink == null)
		{
			return false;
		}

		Eff_Chain effChain = pElement.m_pEffectLink.GetComponent<Eff_Chain>();
		if (effChain == null)
		{
			if(pElement.m_pEffectLink.GetComponent<Eff_MoveTarget>() == null)
			{
				pElement.m_pEffectLink.AddComponent<Eff_MoveTarget>();
			}

			pElement.m_pEffectLink.transform.parent = null;
			PlayEffectActiveEvent(pElement.m_pEffectLink);
			Eff_MoveTarget targetObject = pElement.m_pEffectLink.GetComponent<Eff_MoveTarget>();
			UnityEngine.Vector3 _vTargetPos = new UnityEngine.Vector3(0,0,0);
			if (targetObject != null)
			{
				_vTargetPos = pTarget.GetPosition();

				// With no drawn model, the projectile aims at a fixed point one unit above the
				// target's position.
				if(pTarget.GetDraw() == null || pTarget.GetDraw().GetOwnwerModel() == null)
				{
					_vTargetPos = new UnityEngine.Vector3(_vTargetPos.x, _vTargetPos.y + 1, _vTargetPos.z);
					targetObject.SetTarget(pSkillDmgInfo.pActor.m_pControlGameUnit.GetPosition(), _vTargetPos);

				}
				else if(pTarget.GetMyChDat().iID == 1998)
				{
					// A unit whose data ID is 1998 is tracked by its middle bone rather than by
					// its whole model.
					targetObject.SetTarget(pSkillDmgInfo.pActor.m_pControlGameUnit.GetPosition(), pTarget.GetDraw().FindAttachBone(BoneType.MiddleBone).gameObject, true);
				}
				else
				{
					targetObject.SetTarget(pSkillDmgInfo.pActor.m_pControlGameUnit.GetPosition(), pTarget.GetDraw().GetOwnwerModel(), false);
				}

				targetObject.SetArriveTime(pSkillDmgInfo.pSkill.fProjectileMoveTime);
				if (eMoveType == eMoveTargetType.eMove_Bezier)
				{
					targetObject.SetBezierPos(vBezierPos);
				}
				// The effect carries the same ID as the entry stored below, which is why the
				// counter only advances after both have used it.
				targetObject.m_iEventID = m_iSkillEventID;
				targetObject.Fire();
			}

			if (targetObject == null)
			{
				return false;
			}

			SkillEventInfo newInfo = new SkillEventInfo();
			m_EventLists.Add(newInfo);
			newInfo.pTarget = pTarget;
			newInfo.iDmg = iDmg;
			newInfo.iID = m_iSkillEventID;
			newInfo.bOneProjectile = true;
			newInfo.bFirstStrike = bFirstStrike;
			newInfo.iIndex = iIndex;
			newInfo.pSkillDmgInfo.DataCopy(pSkillDmgInfo);
			++m_iSkillEventID;
		}
		else
		{
			SkillEventInfo newInfo = new SkillEventInfo();
			m_EventLists.Add(newInfo);
			newInfo.pTarget = pTarget;
			newInfo.iDmg = iDmg;
			newInfo.iID = m_iSkillEventID;
			newInfo.bOneProjectile = true;
			newInfo.bFirstStrike = bFirstStrike;
			newInfo.iIndex = iIndex;
			newInfo.pSkillDmgInfo.DataCopy(pSkillDmgInfo);

			// For iIndex above zero the chain starts at the previous target, for example iIndex 2
			// reads iTargetIDs[1].
			if (iIndex > 0)
			{
				UnityEngine.Transform attachTransform = null;
				// byHitEffectPosition 0, 1 and 2 pick the top, middle and bottom bone; any other
				// value keeps the middle bone.
				int iBonePos = pSkillDmgInfo.pSkill.byHitEffectPosition;
				BoneType bType = BoneType.MiddleBone;
				if(iBonePos == 0)
				{
					bType = BoneType.TopBone;
				}
				else if(iBonePos == 1)
				{
					bType = BoneType.MiddleBone;
				}
				else if(iBonePos == 2)
				{
					bType = BoneType.BottomBone;
				}

				GameUnitInfo pGameUnitInfo = pSkillDmgInfo.pActor.m_pBattleMgr.GetUnit(pSkillDmgInfo.iTargetIDs[iIndex - 1]);
				GameUnit pGameUnit = null;
				if(pGameUnitInfo != null)
				{
					pGameUnit = pGameUnitInfo.m_pControlGameUnit;
				}
				if (pGameUnit != null)
				{
					attachTransform = pGameUnit.GetDraw().FindAttachBone(bType);
				}

				// If the previous target has no bone, the entry added above is taken out of the
				// list and the method returns false.
				if (attachTransform == null)
				{
					m_EventLists.Remove(newInfo);
					return false;
				}

				effChain.SetStartPosition(attachTransform);
			}
			pElement.m_pEffectLink.transform.parent = null;
			PlayEffectActiveEvent(pElement.m_pEffectLink);
			UnityEngine.Vector3 _vTargetPos = pTarget.GetPosition();
			UnityEngine.Transform attachTarget = null;

			effChain.SetTarget(pTarget.GetDraw().GetOwnwerModel());
			int _iBonePos = pSkillDmgInfo.pSkill.byHitEffectPosition;
			BoneType _bType = BoneType.MiddleBone;
			if(_iBonePos == 0)
			{
				_bType = BoneType.TopBone;
			}
			else if(_iBonePos == 1)
			{
				_bType = BoneType.MiddleBone;
			}
			else if(_iBonePos == 2)
			{
				_bType = BoneType.BottomBone;
			}

			attachTarget = pTarget.GetDraw().FindAttachBone(_bType);
			if (pTarget != null)
			{
				effChain.SetTargetTransform(attachTarget);
			}
			effChain.SetArriveTime(pSkillDmgInfo.pSkill.fProjectileMoveTime);
			// The chain is not fired here; it only gets its target, arrival time and ID.
			effChain.m_iEventID = m_iSkillEventID;
			
			++m_iSkillEventID;
		}

		return true;
	}

	/// <summary>
	/// Fires at a fixed point and stores a multi-target entry, so Update later damages every unit
	/// listed in the copied iTargetIDs.
	/// </summary>
	public bool CreateProjectile(UnityEngine.Vector3 vPos, UnityEngine.Vector3 vTargetPos, SkillDmgInfo pSkillDmgInfo, eMoveTargetType eMoveType, UnityEngine.Vector3 vBezierPos, EffectElement pElement = null)
	{
		if(pElement == null)
		{
			pElement = EffectManager.Instance().PlayEffect(pSkillDmgInfo.pSkill.pProjectileName, vPos, 0f);
		}

		if (pElement == null)
		{
			return false;
		}
		
		pElement.m_pEffectLink.transform.parent = null;

		if (pElement.m_pEffectLink.GetComponent<Eff_MoveTarget>() == null)
		{
			pElement.m_pEffectLink.AddComponent<Eff_MoveTarget>();
		}

		PlayEffectActiveEvent(pElement.m_pEffectLink);
		Eff_MoveTarget targetObject = pElement.m_pEffectLink.GetComponent<Eff_MoveTarget>();
		if (targetObject == null)
		{
			return false;
		}

		targetObject.SetTarget(pSkillDmgInfo.pActor.m_pControlGameUnit.GetPosition(), vTargetPos);
		targetObject.SetArriveTime(pSkillDmgInfo.pSkill.fProjectileMoveTime);
		if (eMoveType == eMoveTargetType.eMove_Bezier)
		{
			targetObject.SetBezierPos(vBezierPos);
		}
		// The target is taken into the effect's local space, and Atan2(x, z) gives its yaw; a
		// target straight to the local right (x 1, z 0) gives 90 degrees.
		UnityEngine.Vector3 relPos = pElement.m_pEffectLink.transform.InverseTransformPoint(vTargetPos);
		float angle = UnityEngine.Mathf.Atan2(relPos.x, relPos.z)*UnityEngine.Mathf.Rad2Deg;
		pElement.m_pEffectLink.transform.eulerAngles= new UnityEngine.Vector3(0,angle,0);
		SkillEventInfo newInfo = new SkillEventInfo();
		m_EventLists.Add(newInfo);
		newInfo.pSkillDmgInfo.DataCopy(pSkillDmgInfo);
		newInfo.iID = m_iSkillEventID;
		newInfo.bOneProjectile = false;
		targetObject.m_iEventID = m_iSkillEventID;
		targetObject.Fire();
		++m_iSkillEventID;

		return true;
	}

	/// <summary>
	/// Passing true also reaches inactive children, so each Eff_EffectActive under the object gets
	/// SetActive.
	/// </summary>
	public void PlayEffectActiveEvent(UnityEngine.GameObject pObj)
	{
		if (pObj == null)
			return;

		Eff_EffectActive[] actives = pObj.GetComponentsInChildren<Eff_EffectActive>(true);
		if(actives != null)
		{
			for(int i = 0; i < actives.Length; ++i)
			{
				if (actives[i] == null)
				{
					continue;
				}
				actives[i].SetActive();
			}
		}
	}

	/// <summary>
	/// Nothing is moved or fired here; the effect's Eff_PlayEvent only gets the ID, and the stored
	/// entry is multi-target.
	/// </summary>
	public bool AddSkillEffect(EffectElement pElement, SkillDmgInfo pSkillDmgInfo)
	{
		if(pElement == null || pSkillDmgInfo == null)
		{
			return false;
		}

		if (pElement.m_pEffectLink == null)
		{
			return false;
		}

		Eff_PlayEvent playEvent = pElement.m_pEffectLink.GetComponent<Eff_PlayEvent>();
		if (playEvent == null)
		{
			return false;
		}

		SkillEventInfo newInfo = new SkillEventInfo();
		m_EventLists.Add(newInfo);
		newInfo.pSkillDmgInfo.DataCopy(pSkillDmgInfo);
		newInfo.iID = m_iSkillEventID;
		newInfo.bOneProjectile = false;
		playEvent.m_iEventID = m_iSkillEventID;
		++m_iSkillEventID;

		return true;
	}

	/// <summary>
	/// GameScene is looked up on each call and used without a null check whenever a tick fires.
	/// </summary>
	public void Update()
	{
		SceneManager pScene = SceneManager.Instance();
		GameScene pGameScene = pScene.GetScene(SceneType.EScene_Game) as GameScene;
		SkillHitEventInfo pFindHitInfo = null;
		EffectManager pMgr = EffectManager.Instance();
		SkillData pSkillData = null;
		bool _bActive = false;
		bool _bFirst = false;
		for (int i = 0; i < m_EventLists.Count; i++)
		{
			_bActive = false;
			_bFirst = false;
			pFindHitInfo = null;
			// Entries that are not active yet poll EffectManager on every call and are skipped
			// until a hit record turns up.
			if (!m_EventLists[i].bActive)
			{
				pFindHitInfo = pMgr.GetEventSkillID(m_EventLists[i].iID);
				if (pFindHitInfo == null)
					continue;
			}

			if (m_EventLists[i].pSkillDmgInfo != null)
			{
				if (pFindHitInfo != null)
				{
					// On activation the first tick happens at once, because _bActive is already
					// true whatever fAfterTime holds.
					m_EventLists[i].iCount = 0;
					m_EventLists[i].iMaxCount = pFindHitInfo.iMaxCount;
					m_EventLists[i].fAfterTime = pFindHitInfo.fAfterTime;

					m_EventLists[i].fBeginTime = UnityEngine.Time.realtimeSinceStartup;
					m_EventLists[i].bActive = true;
					_bActive = true;
				}
				// realtimeSinceStartup ignores Time.timeScale, so the tick spacing does not change
				// with slowed or paused game time.
				if (UnityEngine.Time.realtimeSinceStartup - m_EventLists[i].fBeginTime >= m_EventLists[i].fAfterTime)
				{
					m_EventLists[i].fBeginTime = UnityEngine.Time.realtimeSinceStartup;
					_bActive = true;
				}

				if (!_bActive)
					continue;
				pSkillData = m_EventLists[i].pSkillDmgInfo.pSkill;

				++m_EventLists[i].iCount;
				if (m_EventLists[i].bOneProjectile)
				{
					int iDmgValue = 0;
					// Marks only the first tick as first, and only for entries created with
					// bFirstStrike.
					if (m_EventLists[i].bFirstStrike && m_EventLists[i].iCount == 1)
					{
						_bFirst = true;
					}

					if (m_EventLists[i].iCount == m_EventLists[i].iMaxCount)
					{
						iDmgValue = m_EventLists[i].iDmg - m_EventLists[i].m_iDmgLefts[0];
					}
					else
					{
						// Integer division, so iMaxCount must be above zero here; the rounding
						// loss is made up on the final tick.
						iDmgValue = m_EventLists[i].iDmg / m_EventLists[i].iMaxCount;
					}

					pGameScene.PlaySkillDmg(m_EventLists[i].pSkillDmgInfo, m_EventLists[i].pTarget, m_EventLists[i].iIndex, iDmgValue, _bFirst);
					m_EventLists[i].m_iDmgLefts[0] += iDmgValue;
				}
				else
				{
					// Multi-target entries always flag their first tick as first, with no
					// bFirstStrike check.
					if (m_EventLists[i].iCount == 1)
					{
						_bFirst = true;
					}

					// Ten target slots are scanned, where ID 0 marks an empty slot. Units that are
					// no longer found are skipped, and their share is not recorded.
					for (int inner = 0; inner < 10; ++inner)
					{
						if (m_EventLists[i].pSkillDmgInfo.iTargetIDs[inner] == 0)
							continue;

						GameUnit pGameUnit = pGameScene.GetUnit(m_EventLists[i].pSkillDmgInfo.iTargetIDs[inner]);
						if (pGameUnit == null)
							continue;

						int iDmgValue = 0;
						if (m_EventLists[i].iCount == m_EventLists[i].iMaxCount)
						{
						    iDmgValue = m_EventLists[i].pSkillDmgInfo.iTargetDmgs[inner] - m_EventLists[i].m_iDmgLefts[inner];
						}
						else
						{
						    iDmgValue = m_EventLists[i].pSkillDmgInfo.iTargetDmgs[inner] / m_EventLists[i].iMaxCount;
						}

						pGameScene.PlaySkillDmg(m_EventLists[i].pSkillDmgInfo, pGameUnit, inner, iDmgValue, _bFirst);
						m_EventLists[i].m_iDmgLefts[inner] += iDmgValue;
					}
				}

			}

			// Stepping i back keeps the loop from skipping the element that shifts into the
			// removed slot.
			if (m_EventLists[i].iCount == m_EventLists[i].iMaxCount)
			{
				m_EventLists.RemoveAt(i);
				--i;
			}
		}
	}

	/// <summary>
	/// Next event ID to hand out; it grows with each stored entry and goes back to 0 only in
	/// Release.
	/// </summary>
	protected int m_iSkillEventID;
	protected System.Collections.Generic.List<SkillEventInfo> m_EventLists = new System.Collections.Generic.List<SkillEventInfo>();
	protected float fArriveTime = 0.15f;
};


public class BuffInfo
{
	public BuffInfo()
	{
	}

	public SkillData pSkill;
	public string m_strBuffEffect;
};

public class LoopEffectInfo
{
	public LoopEffectInfo()
	{
	}

	public string strKey;
	public EffectElement pElement;
	public bool bReadyCastingEffect;
	public bool bLinkBone;
};
