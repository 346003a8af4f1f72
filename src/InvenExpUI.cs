/*
 * Lets the player feed an experience material item to characters chosen from a unit list, one item
 * per tap or in growing batches while a unit is held down. OpenUI finds the item, builds the unit
 * panel and snapshots each character's level and experience into m_pExpChanges. OnClick and the
 * hold logic in Update send level-up requests, with m_bSendServer keeping at most one in flight.
 * OnItemUse, the server callback, turns the character's new level and experience into an animation
 * target. Update then moves each gauge and level label toward that target, plays sounds and marks
 * maxed units.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

internal class InvenExpUI : UIBase
{
	protected int				m_iCloseCount;
	protected bool				m_bChange;
	protected UILabel			m_pCountLabel;
	/// <summary>
	/// Set in OpenUI to the first material whose TID matches the item ID; it stays as it was if
	/// nothing matches.
	/// </summary>
	protected JCItemMaterial	m_pItemInfo;
	protected int				m_iItemID;

	protected bool m_bPressed;
	protected UnitSortInfo m_pUnitData;
	protected Vector3 m_vPushPos;
	/// <summary>
	/// Time of the press or of the last repeat send; Update waits a set interval after it before
	/// repeating.
	/// </summary>
	protected float m_fPushLastTime;
	/// <summary>
	/// Time the press began; whole seconds held become the batch size of repeat sends.
	/// </summary>
	protected float m_fUseTimer;
	/// <summary>
	/// Repeat sends since the press. While it is zero, the first repeat waits a full second and
	/// OnClick may still send a single use.
	/// </summary>
	protected int m_iSendCount;
	protected int m_iUseCount;
	/// <summary>
	/// True from sending a request until OnItemUse runs; Update sends no repeat while it is set.
	/// </summary>
	protected bool m_bSendServer;
	/// <summary>
	/// Character and count of the request in flight, read by OnItemUse to credit the matching
	/// entry.
	/// </summary>
	protected JCItemCharacter m_pSendCharacter;
	protected int m_iSendUseCount;

	protected UnitListPanel m_pUnitPanel = new UnitListPanel();
	/// <summary>
	/// One entry per owned character that has server data, built once in OpenUI.
	/// </summary>
	protected List<LevelUpChangeInfo> m_pExpChanges = new List<LevelUpChangeInfo>();

	/// <summary>
	/// Sub job filter passed to the panel; -1 is what OnActivate stores for SortAll.
	/// </summary>
	protected int m_iRefreshSubJob = -1;
	public	AudioSource			m_pEXPSound;
    public	AudioSource			m_pLevelUpSound;

	protected float m_fTouchSize = 64f;

	public void OpenUI(int iItemID)
	{
		m_iItemID = iItemID;
		// Linear search of the material dictionary, stopping at the first TID match.
		foreach(JCItemMaterial pItem in JCNetworkManager.Instance.GetItemMaterialDic().Values)
		{
			if(pItem.m_TID == m_iItemID)
			{
				m_pItemInfo = pItem;
				break;
			}
		}

		m_pUnitPanel.Create(this, false, false, true, -1, null, 4, EPlaySlotType.EPlaySlotType_Stage);
		m_pUnitPanel.Refresh(true, m_iRefreshSubJob);
		// Includes inactive children; if several labels share the name, the last one wins.
		UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>(true);
		for(int iLabel = 0; iLabel < pLabels.Length; iLabel++)
		{
			if(pLabels[iLabel].name == "QuantityLabel")
			{
				m_pCountLabel = pLabels[iLabel];
			}
		}

		// Characters without server data get no entry, so list positions need not match panel
		// positions.
		for(int iUnit = 0; iUnit < m_pUnitPanel.m_iHaveUnitCount; iUnit++)
		{
			LevelUpChangeInfo pInfo = new LevelUpChangeInfo();
			JCItemCharacter pCharacter = m_pUnitPanel.GetUnitSortInfo(iUnit).pServerData;
			if(pCharacter != null)
			{
				pInfo.iBeforeExp = pCharacter.m_EXP;
				pInfo.iBeforeLevel = pCharacter.m_Level;
				pInfo.iBeforeLevelExp = pCharacter.iBeforeExp;
				pInfo.iBeforeNextLevelExp = pCharacter.iNextExp;
				pInfo.iUseCount = 0;
				pInfo.bChange = false;
				m_pExpChanges.Add(pInfo);
				pInfo.pServer = pCharacter;
			}
		}

		// Scales the touch size by screen width with a floor of 64, e.g. rate 1.5 gives 96 and
		// rate 0.5 gives 32, raised to 64.
		m_fTouchSize = 64 * DataManager.ScreenWidthRate;
		if(m_fTouchSize < 64)
			m_fTouchSize = 64;
	}

	/// <summary>
	/// The Before fields hold the last settled state, the Now fields the animated state and the
	/// Target fields the server result. Percents are the fraction from the level's start experience
	/// to the next level's.
	/// </summary>
	public class LevelUpChangeInfo
	{
		public int					iBeforeLevel;
		public int					iBeforeExp;
		public int					iBeforeLevelExp;
		public int					iBeforeNextLevelExp;
		public float				fNowPercent;
		public int					iNowLevel;
		public float				fTargetPercent;
		public int					iTargetLevel;
		public float				fAccel;
		public JCItemCharacter		pServer;
		public bool					bChange;
		public int					iUseCount;
	}

	public override bool Update()
	{
		// Drops the reference once the level-up sound ends, so later checks treat it as absent.
		if(m_pLevelUpSound != null && !m_pLevelUpSound.isPlaying)
		{
			m_pLevelUpSound = null;
		}
		m_pUnitPanel.Update();

		// Releasing the mouse button anywhere ends the hold and stops the looping experience
		// sound.
		if(Input.GetKeyUp(KeyCode.Mouse0))
		{
			m_bPressed = false;
			if(m_pEXPSound != null)
			{
				SoundManager.Instance().StopEffect(m_pEXPSound);
                m_pEXPSound = null;
			}
		}

		if(!m_bSendServer && m_pUnitData != null && m_bPressed)
		{
			// The first repeat comes 1 second after the press, later ones every 0.2 seconds.
			float fDiff = 0.2f;
			if(m_iSendCount == 0)
				fDiff = 1.0f;
			if(Time.realtimeSinceStartup - m_fPushLastTime > fDiff)
			{
				// Batch size is the whole seconds held, clamped to 1..20, e.g. 3.7 s gives 3, 0.4
				// s gives 1 and 25 s gives 20.
				m_iUseCount = (int)(Time.realtimeSinceStartup - m_fUseTimer);
				if(m_iUseCount < 1)
					m_iUseCount = 1;
				if(m_iUseCount > 20)
					m_iUseCount = 20;

				// A unit at max level and max experience gets a popup instead of a request. The
				// timer below still advances, so the popup comes again each interval while held.
				if(DataManager.Instance().IsMaxLevel(m_pUnitData.pServerData.m_Rare, m_pUnitData.pServerData.m_Level) &&
					m_pUnitData.pServerData.m_EXP == DataManager.Instance().GetMaxExp(m_pUnitData.pServerData.m_Rare))
				{
					SoundManager.Instance().StopEffect(m_pEXPSound);
                    m_pEXPSound = null;

					UIManager.Instance().OpenPopup(null, null,
						DataManager.Instance().GetGameText("InvenExpMaxExp"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
				}
				else
				{
					// Caps the batch at the owned count, e.g. 8 becomes 5 when 5 are owned; a
					// count of zero or less still sends 1.
					if(m_pItemInfo.m_Count < m_iUseCount)
					{
						m_iUseCount = m_pItemInfo.m_Count;
						if(m_iUseCount <= 0)
							m_iUseCount = 1;
					}

					if(m_pEXPSound == null)
					{
						m_pEXPSound = SoundManager.Instance().PlayEffect("EXP_POTION", true);
						// If the sound manager hands back the level-up source, that reference is
						// dropped so it is not treated as a level-up sound.
						if(m_pEXPSound == m_pLevelUpSound)
							m_pLevelUpSound = null;
					}
					m_bSendServer = true;
					m_pSendCharacter = m_pUnitData.pServerData;
					m_iSendUseCount = m_iUseCount;
					JCNetworkManager.Instance.SendCharacterLevelReq(OnItemUse, m_iItemID, m_pUnitData.pServerData.m_TID, m_iUseCount);
				}

				m_fPushLastTime = Time.realtimeSinceStartup;
				m_iSendCount++;
			}
		}

		for(int iChange = 0; iChange < m_pExpChanges.Count; iChange++)
		{
			UILabel pLabel = GetUnitLabel(m_pExpChanges[iChange].pServer.m_TID, "ExpCountLabel");
			if(pLabel != null)
			{
				if(m_pExpChanges[iChange].iUseCount > 0)
				{
					pLabel.text = string.Format(DataManager.Instance().GetGameText("InvenExpUseNumber"), m_pExpChanges[iChange].iUseCount);
				}
				else
				{
					pLabel.text = string.Empty;
				}
			}

			// The Before level is refreshed only when an animation settles, so a level-up keeps
			// the sound restarting each time it ends until then.
			if(m_pExpChanges[iChange].iBeforeLevel != m_pExpChanges[iChange].pServer.m_Level)
			{
				if(m_pLevelUpSound == null || !m_pLevelUpSound.isPlaying)
				{
					if(m_pLevelUpSound != null)
					{
						SoundManager.Instance().StopEffect(m_pLevelUpSound);
                        m_pLevelUpSound = null;
					}
					m_pLevelUpSound = SoundManager.Instance().PlayEffect("POPUPOPEN_LEVELUP");
				}
			}

			if(m_pExpChanges[iChange].bChange)
			{
				// Advances at least 0.1 per frame. Overflow past 1 becomes levels, e.g. 2.3 adds 2
				// levels and leaves 0.3.
				m_pExpChanges[iChange].fNowPercent += Mathf.Max(0.1f, m_pExpChanges[iChange].fAccel * Time.deltaTime);
				if(m_pExpChanges[iChange].fNowPercent > 1.0f)
				{
					m_pExpChanges[iChange].iNowLevel += (int)m_pExpChanges[iChange].fNowPercent;
					m_pExpChanges[iChange].fNowPercent -= (int)m_pExpChanges[iChange].fNowPercent;
				}

				// Stops once past the target level, or on the target level at or beyond the target
				// percent.
				if(m_pExpChanges[iChange].iNowLevel > m_pExpChanges[iChange].iTargetLevel)
				{
					m_pExpChanges[iChange].bChange = false;
				}
				else if(m_pExpChanges[iChange].iNowLevel == m_pExpChanges[iChange].iTargetLevel && 
					m_pExpChanges[iChange].fNowPercent >= m_pExpChanges[iChange].fTargetPercent)
				{
					m_pExpChanges[iChange].bChange = false;
				}

				// On settling, copies the server state into the Before fields and snaps the label
				// and gauge to the target.
				if(!m_pExpChanges[iChange].bChange)
				{
					m_pExpChanges[iChange].iBeforeExp = m_pExpChanges[iChange].pServer.m_EXP;
					m_pExpChanges[iChange].iBeforeLevel = m_pExpChanges[iChange].pServer.m_Level;
					m_pExpChanges[iChange].iBeforeLevelExp = m_pExpChanges[iChange].pServer.iBeforeExp;
					m_pExpChanges[iChange].iBeforeNextLevelExp = m_pExpChanges[iChange].pServer.iNextExp;

					UILabel pNowLevelLabel = GetUnitLabel(m_pExpChanges[iChange].pServer.m_TID, "LevelLabel");
					if(pNowLevelLabel != null)
					{
						pNowLevelLabel.text = DataManager.Instance().GetGameText("Word_LV") + m_pExpChanges[iChange].pServer.m_Level;
					}

					UISprite pGauge = GetUnitSprite(m_pExpChanges[iChange].pServer.m_TID, "ExpGauge");
					if(pGauge != null)
					{
						SetProgress(false, pGauge, m_pExpChanges[iChange].fTargetPercent, false, 0.05f);
					}
				}
				else
				{
					UISprite pGauge = GetUnitSprite(m_pExpChanges[iChange].pServer.m_TID, "ExpGauge");
					if(pGauge != null)
					{
						SetProgress(false, pGauge, m_pExpChanges[iChange].fNowPercent, false, 0.05f);
					}

					UILabel pNowLevelLabel = GetUnitLabel(m_pExpChanges[iChange].pServer.m_TID, "LevelLabel");
					if(pNowLevelLabel != null)
					{
						pNowLevelLabel.text = DataManager.Instance().GetGameText("Word_LV") + m_pExpChanges[iChange].iNowLevel;
					}
				}
			}
			else 
			{

				// Reached only when no animation is running; missing user data returns false and
				// skips the remaining entries this frame.
				UserExpData pUserExp = DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.m_UserLevel);
				if(pUserExp == null)
				{
					return false;
				}

				bool bIsMaxLevel = false;
				bool bIsMaxExp = false;

				// A level above the global character cap counts as max experience.
				if( m_pExpChanges[iChange].pServer.m_Level > DataManager.Instance().m_iCharacterMaxLevel)
				{
					bIsMaxExp = true;
				}
			 
				if(DataManager.Instance().IsMaxLevel(m_pExpChanges[iChange].pServer.m_Rare,
					m_pExpChanges[iChange].pServer.m_Level))
				{
					bIsMaxLevel = true;
				}

				// At max level, experience equal to the next threshold also counts as full.
				if(bIsMaxLevel && m_pExpChanges[iChange].pServer.iNextExp == m_pExpChanges[iChange].pServer.m_EXP)
				{
					bIsMaxExp = true;
				}

				// Shows the max label, the dim overlay and the full gauge; nothing in this class
				// hides them again.
				if(bIsMaxLevel && bIsMaxExp)
				{
					UILabel pLabelMax = GetUnitLabel(m_pExpChanges[iChange].pServer.m_TID, "MaxLabel");
					if(pLabelMax != null)
					{
						pLabelMax.gameObject.SetActive(true);
					}

					UISprite pSpriteDeActive = GetUnitSprite(m_pExpChanges[iChange].pServer.m_TID, "DeActiveSprite");
					if(pSpriteDeActive != null)
					{
						pSpriteDeActive.gameObject.SetActive(true);
					}

					UISprite pSpriteMaxExp = GetUnitSprite(m_pExpChanges[iChange].pServer.m_TID, "MaxExpGauge");
					if(pSpriteMaxExp != null)
					{
						pSpriteMaxExp.gameObject.SetActive(true);
					}
				}
			}
		}

		return true;
	}

	public void Refresh(bool bReposition = true)
	{
		m_pUnitPanel.Refresh(bReposition, m_iRefreshSubJob);
	}

	public override void OnPress(GameObject gs)
	{
		base.OnPress(gs);

		// The panel maps the pressed object to a unit; a hit starts the hold state used by Update.
		m_pUnitData = m_pUnitPanel.OnClick(gs);
		if(m_pUnitData != null)
		{
			m_vPushPos = Input.mousePosition;
			m_fPushLastTime = Time.realtimeSinceStartup;
			m_fUseTimer = Time.realtimeSinceStartup;
			m_bPressed = true;

			m_iSendCount = 0;
			m_iUseCount = 1;
		}
	}

	public override void OnRelease(GameObject gs)
	{
		base.OnRelease(gs);
	}

	public override void OnActivate(GameObject gs)
	{
		// -99 marks objects that are not sort buttons; the panel refreshes only when the filter
		// actually changes.
		int iSortSubJob = -99;
		if(gs.name == "SortSorcerer")
		{
			iSortSubJob = 4;
		}
		else if(gs.name == "SortCrusader")
		{
			iSortSubJob = 2;
		}
		else if(gs.name == "SortWarrior")
		{
			iSortSubJob = 1;
		}
		else if(gs.name == "SortAssassin")
		{
			iSortSubJob = 3;
		}
		else if(gs.name == "SortPriest")
		{
			iSortSubJob = 5;
		}
		else if(gs.name == "SortAll")
		{
			iSortSubJob = -1;
		}

		if(iSortSubJob != -99 && m_iRefreshSubJob != iSortSubJob)
		{
			m_iRefreshSubJob = iSortSubJob;
			Refresh();
		}

		base.OnActivate(gs);
	}

	public override void OnClick(GameObject gs)
	{
		// m_bWaitServer comes from UIBase; clicks are ignored while it is set.
		if(m_bWaitServer)
			return;

		if(gs == null)
			return;

		// Closing does not return, so the panel lookup below still runs for this object.
		if(gs.name == "CloseButton")
		{
			CloseUI();
		}

		m_pUnitData = m_pUnitPanel.OnClick(gs);
		// A tap sends one item only if no repeat sends happened since the press, so ending a hold
		// does not add an extra use.
		if(m_pUnitData != null && m_iSendCount == 0)
		{
			if(DataManager.Instance().IsMaxLevel(m_pUnitData.pServerData.m_Rare, m_pUnitData.pServerData.m_Level) && 
				m_pUnitData.pServerData.m_EXP == DataManager.Instance().GetMaxExp(m_pUnitData.pServerData.m_Rare))
			{
				UIManager.Instance().OpenPopup(null, null,
					DataManager.Instance().GetGameText("InvenExpMaxExp"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
				return;
			}

			m_bSendServer = true;
			m_pSendCharacter = m_pUnitData.pServerData;
			m_iSendUseCount = 1;
			JCNetworkManager.Instance.SendCharacterLevelReq(OnItemUse, m_iItemID, m_pUnitData.pServerData.m_TID, 1);
			SoundManager.Instance().PlayEffect("EXP_POTION");
		}
	}

	public override bool CloseUI()
	{
		if(m_pEXPSound != null)
		{
			SoundManager.Instance().StopEffect(m_pEXPSound);
            m_pEXPSound = null;
		}

		UIManager.Instance().RemoveUI("InvenExpUI");

		InvenUI pInvenUI = (InvenUI)UIManager.Instance().GetUI("InvenUI");
		if(pInvenUI != null)
		{
			pInvenUI.RefreshItem();
			pInvenUI.SelectEtcSlot(pInvenUI.GetSelectItemSlot());
		}
		return true;
	}

	public void OnItemUse(short sError)
	{
		// Cleared before the error check so a failed request still allows new sends; on error no
		// entry changes.
		m_bSendServer = false;
		if(sError != 0)
		{
			return;
		}

		for(int iChange = 0; iChange < m_pExpChanges.Count; iChange++)
		{
			if(m_pExpChanges[iChange].pServer == m_pSendCharacter)
			{
				m_pExpChanges[iChange].iUseCount += m_iSendUseCount;
				// If idle, the animation starts from the snapshot, e.g. exp 150 with start 100 and
				// next 200 gives 0.5. If already animating, it continues from its current
				// position.
				if(!m_pExpChanges[iChange].bChange)
				{
					m_pExpChanges[iChange].fNowPercent = 
						(m_pExpChanges[iChange].iBeforeExp - m_pExpChanges[iChange].iBeforeLevelExp) *
							1.0f / (m_pExpChanges[iChange].iBeforeNextLevelExp - m_pExpChanges[iChange].iBeforeLevelExp);
					m_pExpChanges[iChange].iNowLevel = m_pExpChanges[iChange].iBeforeLevel;
				}

				// Target from server data, e.g. exp 260 with start 200 and next 400 gives 0.3.
				m_pExpChanges[iChange].fTargetPercent =
					(m_pExpChanges[iChange].pServer.m_EXP - m_pExpChanges[iChange].pServer.iBeforeExp) *
						1.0f / (m_pExpChanges[iChange].pServer.iNextExp - m_pExpChanges[iChange].pServer.iBeforeExp);
				m_pExpChanges[iChange].iTargetLevel = m_pExpChanges[iChange].pServer.m_Level;

				// Total distance divided by 0.5 s gives speed per second, e.g. level 3 at 0.5 to
				// level 4 at 0.3 gives (1 - 0.2) / 0.5 = 1.6. The 0.1-per-frame floor in Update
				// still applies.
				m_pExpChanges[iChange].fAccel = 
					((m_pExpChanges[iChange].iTargetLevel - m_pExpChanges[iChange].iNowLevel) * 1.0f +
						(m_pExpChanges[iChange].fTargetPercent - m_pExpChanges[iChange].fNowPercent)) / 0.5f;
				m_pExpChanges[iChange].bChange = true;
                }
		}
	}

	/// <summary>
	/// Finds the unit's UI by TID, then the first sprite of that name, inactive ones included;
	/// returns null if either is missing.
	/// </summary>
	UISprite GetUnitSprite(int TID, string name)
	{
		GameObject pUI = m_pUnitPanel.GetUnitUIToID(TID);
        if (pUI == null)
        {
            return null;
        }
		
		UISprite[] pSprites = pUI.GetComponentsInChildren<UISprite>(true);
		for(int i = 0; i < pSprites.Length; i++)
		{
			if(pSprites[i].name == name)
			{
				return pSprites[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Same lookup as GetUnitSprite, but for labels.
	/// </summary>
	UILabel GetUnitLabel(int TID, string name)
	{
		GameObject pUI = m_pUnitPanel.GetUnitUIToID(TID);
        if (pUI == null)
        {
            return null;
        }
		
		UILabel[] pLabels = pUI.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pLabels.Length; i++)
		{
			if(pLabels[i].name == name)
			{
				return pLabels[i];
			}
		}
        return null;
	}
}
