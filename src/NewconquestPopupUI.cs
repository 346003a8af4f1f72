/*
 * Runs the popup where the player spends a conquest dice roll: six stone objects in the scene,
 * each with a tooltip, are found by name and wrapped in DiceObject entries. Clicking the use
 * button opens a confirm popup, and confirming sends a refresh request whose reply arrives in
 * OnDiceResult. That handler picks a decoy stone, queues the other four stones with staggered
 * delays in eventList, and sets bStart. Update then breaks and fades the queued stones, waits one
 * second, shows the white light for another second, and finally centres the result stone and hides
 * the rest. While bStart is set, closing and reusing are refused.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewconquestPopupUI : UIBase
{
	// 주사위 갯수
	private const int				m_iDiceCount = 6;

	// 주사위 객체들
	private DiceObject[]			m_pConquestDice;

	// 정복도 주사위 사용 횟수
	private UILabel					m_pLabelDiceCount;

	// 결과 ID
	private int						m_iResultID;

	// 대기하는 시간
	private float					fEventFrame;

	// 현재 주사위를 사용 중인지 판단하는 변수
	private bool					bStart;

	// 주사위 남은 사용 횟수
	private int						m_iRefreshCount;
	/// <summary>
	/// Read from the level's benefit table in Create; it stays 0 if no exp data exists, and is only
	/// shown as the second number of the remaining-count text.
	/// </summary>
	private int						m_iRefreshMax;

	// 닫기 버튼
	private UIButton				m_pButtonClose;
	private UIButton				m_pButtonUse;
	private UIButton				m_pButtonOk;

	// 기본 위치 값
	private Vector3[]				m_vDefaultDicePos = new Vector3[m_iDiceCount];
	/// <summary>
	/// Both arrays are filled in Create from the scene's starting local positions, where the digit
	/// in the object name minus one gives the slot.
	/// </summary>
	private Vector3[]				m_vDefaultTooltipPos = new Vector3[m_iDiceCount];

	// 카메라 (3D카메라)
	private Camera					pCam;

	// 남은 횟수 (020_Conquest_097)
	private GameObject				goRemainCount;

	// 선이펙트
	private GameObject				goWhitelight;

	// 중앙위치
	private readonly Vector3		m_vCenterPos = new Vector3(0f, -0.2f, 0f);
	/// <summary>
	/// When a roll finishes, the result stone gets the first pair and its tooltip gets the UI pair.
	/// </summary>
	private readonly Vector3		m_vCenterSacle = Vector3.one * 1.3f;
	private readonly Vector3		m_vCenterPosUI = new Vector3(640f, -150f, 0f);
	private readonly Vector3		m_vCenterScaleUI = Vector3.one * 1.2f;

	/// <summary>
	/// The order of steps matters: the dice wrappers are made first, then the scene scan fills
	/// them, and only then can the tooltips and the count label be filled in.
	/// </summary>
	public override void Create()
	{
		base.Create();

		AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (pAllBG != null)
		{
			pAllBG.SetActiveTopMenu(false);
			pAllBG.SetEnableMail(false);
		}

		// 주사위 갯수만큼 객체를 만든다.
		m_pConquestDice = new DiceObject[m_iDiceCount];
		// The wrappers must exist before the scan because the scan assigns into them rather than
		// creating them.
		for (int i = 0; i < m_iDiceCount; i++)
		{
			m_pConquestDice[i] = new DiceObject();
		}

		// 모든 카메라들을 가져와서 DICE_CAMERA를 복사해둔다.
		Camera[] pCams = m_pParent.GetComponentsInChildren<Camera>(true);
		// If several cameras have this name, the last one found is kept.
		for (int i = 0; i < pCams.Length; i++)
		{
			if (pCams[i].name == "Dice_Camera")
			{
				pCam = pCams[i];
			}
		}

		// 주사위 저장
		Transform[] childs = m_pParent.GetComponentsInChildren<Transform>(true);
		// Stone01 to Stone06 are matched only under a parent named ConquestDice, so objects with
		// the same names elsewhere are skipped, while Name01 to Name06 tooltips match anywhere; a
		// missing object leaves its slot null.
		for(int i=0; i<childs.Length; ++i)
		{
			if(childs[i].name == "Stone01" && childs[i].parent.name == "ConquestDice")
			{
				GameObject goStone01;
				m_pConquestDice[0].goDice = goStone01 = childs[i].gameObject;
				m_vDefaultDicePos[0] = goStone01.transform.localPosition;
			}
			else if (childs[i].name == "Stone02" && childs[i].parent.name == "ConquestDice")
			{
				GameObject goStone02;
                m_pConquestDice[1].goDice = goStone02 = childs[i].gameObject;
				m_vDefaultDicePos[1] = goStone02.transform.localPosition;
			}
			else if (childs[i].name == "Stone03" && childs[i].parent.name == "ConquestDice")
			{
				GameObject goStone03;
                m_pConquestDice[2].goDice = goStone03 = childs[i].gameObject;
				m_vDefaultDicePos[2] = goStone03.transform.localPosition;
			}
			else if (childs[i].name == "Stone04" && childs[i].parent.name == "ConquestDice")
			{
				GameObject goStone04;
                m_pConquestDice[3].goDice = goStone04 = childs[i].gameObject;
				m_vDefaultDicePos[3] = goStone04.transform.localPosition;
			}
			else if (childs[i].name == "Stone05" && childs[i].parent.name == "ConquestDice")
			{
				GameObject goStone05;
                m_pConquestDice[4].goDice = goStone05 = childs[i].gameObject;
				m_vDefaultDicePos[4] = goStone05.transform.localPosition;
			}
			else if (childs[i].name == "Stone06" && childs[i].parent.name == "ConquestDice")
			{
				GameObject goStone06;
                m_pConquestDice[5].goDice = goStone06 = childs[i].gameObject;
				m_vDefaultDicePos[5] = goStone06.transform.localPosition;
			}
			else if(childs[i].name == "UseCount")
			{
				goRemainCount = childs[i].gameObject;
			}
            else if (childs[i].name == "Name01")
            {
                GameObject goStone01;
				m_pConquestDice[0].goTooltip = goStone01 = childs[i].gameObject;
				m_vDefaultTooltipPos[0] = goStone01.transform.localPosition;
            }
            else if (childs[i].name == "Name02")
            {
                GameObject goStone02;
				m_pConquestDice[1].goTooltip = goStone02 = childs[i].gameObject;
				m_vDefaultTooltipPos[1] = goStone02.transform.localPosition;
            }
            else if (childs[i].name == "Name03")
            {
                GameObject goStone03;
				m_pConquestDice[2].goTooltip = goStone03 = childs[i].gameObject;
				m_vDefaultTooltipPos[2] = goStone03.transform.localPosition;
            }
            else if (childs[i].name == "Name04")
            {
                GameObject goStone04;
				m_pConquestDice[3].goTooltip = goStone04 = childs[i].gameObject;
				m_vDefaultTooltipPos[3] = goStone04.transform.localPosition;
            }
            else if (childs[i].name == "Name05")
            {
                GameObject goStone05;
				m_pConquestDice[4].goTooltip = goStone05 = childs[i].gameObject;
				m_vDefaultTooltipPos[4] = goStone05.transform.localPosition;
            }
            else if (childs[i].name == "Name06")
            {
                GameObject goStone06;
				m_pConquestDice[5].goTooltip = goStone06 = childs[i].gameObject;
				m_vDefaultTooltipPos[5] = goStone06.transform.localPosition;
            }
			else if(childs[i].name == "DiceSelet_Whitelight")
			{
				goWhitelight = childs[i].gameObject;
				// It starts hidden because Update treats its active state as the marker between
				// the wait phase and the final phase.
				SetActive(goWhitelight, false);
			}
		}

		// 정복도 주사위 카운트 라벨
		UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>(true);
		for(int i=0; i<pLabels.Length; ++i)
		{
			// If several labels share the name, the last one wins.
			if(pLabels[i].name == "InfoLabel") m_pLabelDiceCount = pLabels[i];
		}
		
		// 닫기 버튼과, 사용 버튼 찾기
		UIButton[] pButtons = m_pParent.GetComponentsInChildren<UIButton>(true);
		for(int i=0; i<pButtons.Length; ++i)
		{
			if(pButtons[i].name == "UseButton")
			{
				m_pButtonUse = pButtons[i];
			}
			else if(pButtons[i].name == "OkButton")
			{
				m_pButtonOk = pButtons[i];
			}
			else if(pButtons[i].name == "PopupCloseButton")
			{
				m_pButtonClose = pButtons[i];
			}
		}
		
		// 활성화
		SetActive(m_pButtonOk, false);
		SetActive(m_pButtonUse, true);

		// 사용 횟수 얻어오기
		m_iRefreshCount = JCNetworkManager.Instance.m_ConquestData.m_ConquestRefreshCount;
			
		// 사용자 경험치 정보
		UserExpData pExpData = DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV());
		if(pExpData != null)
		{
			m_iRefreshMax = pExpData.Benefit[ (int)E_USER_EXP_BENEFIT.eUEB_CONQUEST_COUNT ];
		}

		// This must run after the scan, since SetTooltipData reads each goTooltip.
		InitializeDice();

		// 사용 횟수 갱신
		UpdateDiceCount();

		// 주사위 엔터
		SoundManager.Instance().PlayEffect("RECOVER_ENTER",false);
	}
	
	/// <summary>
	/// While a roll is animating, this returns true without closing, so the caller still sees the
	/// close as handled. Otherwise it unblocks NewconquestUI, restores the top menu and mail, and
	/// removes this popup.
	/// </summary>
	public override bool CloseUI()
	{
		if(bStart == true)
		{
			return true;
		}

		NewconquestUI pNewConquestUI = UIManager.Instance().GetUI("NewconquestUI") as NewconquestUI;
        if (pNewConquestUI != null)
		{
			pNewConquestUI.SetActive(true);
			pNewConquestUI.m_bBlock = false;;
		}

		AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (pAllBG != null)
		{
			pAllBG.SetActiveTopMenu(true);
			pAllBG.SetEnableMail(true);
		}
		
		UIManager.Instance().RemoveUI("ConquestPopupUI");
		return true;
	}
	
	// 씬에 배치된 주사위의 인덱스 정보를 입력한다.
	private void InitializeDice()
	{
		// Slot i takes recover entry i, so the tooltip order follows the data order.
		for (int i = 0; i < m_iDiceCount; i++)
		{
			m_pConquestDice[i].SetTooltipData(i);
		}
	}
	
	// 주사위 사용
	private void UseDice(bool bOk)
	{
		if (bOk)
		{
			// 주사위 던지라는 패킷을 보냄.
			JCNetworkManager.Instance.SendConquestRefreshReq( OnDiceResult );
		}
	}
	
	// 주사위 사용여부 확인
	public void OnDiceResult(short Error)
	{
		if (Error != (short)ENetError.NO_ERROR)
		{
			return;
		}
		
		// [패킷을 받은 후!]
		SetActive(m_pButtonUse, false);
		SetActive(m_pButtonOk, false);
		SetActive(m_pButtonClose, false);
		SetActive(goRemainCount, false);
		
		// 결과가 적힌 주사위를 중앙에 위치시키기 위해, 결과 인덱스를 가져온다.
		m_iResultID = JCNetworkManager.Instance.m_ConquestData.m_RefreshResult - 1;
		
		// 기존 결과와 다른 수치가 나올때,,,까지 루프.
		int dummy = m_iResultID;
		// This picks a random decoy that differs from the result. For example, with a result index
		// of 2, Range(0, 6) returns 0 to 5, and the loop repeats only while it keeps returning 2.
		for(; m_iResultID == dummy;)
		{
			// 결과값 이외에의 임의의 숫자.
			dummy = UnityEngine.Random.Range(0, 6);
		}
		
		// 현재 외부 입력을 막은 후 시작한다.
		bStart = true;
		
		// 애니메이션 돌리기~
		for (int i = 0; i < m_pConquestDice.Length; i++)
		{
			// 결과에 따라 계산.
			if(m_iResultID == i)
			{
				continue;
			}
			if(dummy == i)
			{
				continue;
			}
			
			// The four stones that are neither the result nor the decoy break in index order. With
			// result 2 and decoy 4, stones 0, 1, 3 and 5 get delays of 0.5, 1.0, 2.0 and 3.0
			// seconds, which leaves two stones standing.
			DiceObject pDice = m_pConquestDice[i];
			
			// 주사위가 깨지는 시간 핸들링
			pDice.fTime = 0.5f * (i+1);
			
			// 이벤트 리스트에 넣어줌.
			eventList.Add(pDice);
		}
		
		// 주사위 선택
		SoundManager.Instance().PlayEffect("RECOVER_USE",false);
	}

	// 이벤트 리스트들을 돌면서 주사위와 툴팁을 흐려줌.
	List<DiceObject> eventList = new List<DiceObject>();
	/// <summary>
	/// This does nothing unless bStart is set. While eventList still holds stones it runs the break
	/// and fade steps; after that it counts down fEventFrame twice: once before showing the white
	/// light, and once before revealing the result.
	/// </summary>
	public override bool Update()
	{
		if(bStart == true)
		{
			if(eventList.Count <= 0)
			{
				// fEventFrame was set to 1 second when the last event was removed.
				fEventFrame -= Time.deltaTime;
				if(fEventFrame <= 0f)
				{
					// 전기 효과가 1초 정도 있어줘야함.
					if(goWhitelight.activeSelf == false)
					{
						SetActive(goWhitelight, true);
						fEventFrame = 1f;
						SoundManager.Instance().PlayEffect("RECOVER_WAITING",false);
						return true;
					}
					else
					{
						// Clearing bStart lets the popup close again, and the OK button becomes
						// the way out.
						bStart = false;
						m_iRefreshCount --;
						UpdateDiceCount();

                        SetActive(m_pButtonOk, true);
                        SetActive(m_pButtonUse, false);

						ConquestRecoverInfo pRecover = DataManager.Instance().GetConquestRecover(m_iResultID);
						// Without recover data for the result, the buttons still switch and a
						// sound plays, but the stones stay where they are.
						if(pRecover == null)
						{
							// 주사위 결과
							SoundManager.Instance().PlayEffect("RECOVER_RESULT",false);
							return true;
						}
						
						for(int i=0; i<m_pConquestDice.Length; ++i)
						{
							DiceObject pDiceObj = m_pConquestDice[i];
							if(m_iResultID == i)
							{
								GameObject goStone = pDiceObj.goDice;
								GameObject goTooltip = pDiceObj.goTooltip;
								
								// 현재 결과창에선 이 주사위만 뜸.
								goStone.transform.localPosition = m_vCenterPos;
								goStone.transform.localScale = m_vCenterSacle;
								goTooltip.transform.localPosition = m_vCenterPosUI;
								goTooltip.transform.localScale = m_vCenterScaleUI;

								// A percent of zero or less plays the other result sound.
								if (pRecover.m_iPercent <= 0)
								{
									SoundManager.Instance().PlayEffect("RECOVER_RESULT2",false);
								}
								else
								{
									SoundManager.Instance().PlayEffect("RECOVER_RESULT",false);
								}

								
							}
							else
							{
								// Every stone except the result is hidden here, including the
								// decoy that never broke.
								SetActive(pDiceObj.goDice, false);
								SetActive(pDiceObj.goTooltip, false);
							}
						}					
					}
				}
			}
			else
			{
				// 여러 이벤트들 갯수만큼 체크하여..흐려져라.
				for(int i=0; i<eventList.Count; ++i)
				{
					DiceObject obj = eventList[i];
					// Each queued stone waits out its delay, starts its break animation once, and
					// then fades its tooltip every frame. When the fade reports that it is done,
					// the stone leaves the list, and --i keeps the loop from skipping the next
					// entry after RemoveAt.
					if(obj.fTime <= 0f)
					{
						if(obj.bAlpha == false)
						{
							// 주사위 폭발 애니메이션 실행
							PlayEvent(obj);
						}
						else
						{
							// 툴팁 희미하게 하기
							if(obj.AlphaTooltip() == false)
							{
								eventList.RemoveAt(i);
								--i;
							}
						}
					}
					else
					{
						obj.fTime -= Time.deltaTime;
					}
				}
				
				if(eventList.Count <= 0)
				{
					// This is the one-second pause before the white light appears.
					fEventFrame = 1f;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Holds one stone slot: its scene objects, its tooltip components, and the timing and fade
	/// state that Update reads.
	/// </summary>
	private class DiceObject
	{
		// 주사위 GameObject
		public GameObject goDice;

		// 주사위 툴팁 GameObject
		public GameObject goTooltip;

		// 주사위 자체의 인덱스
		public int iIndex = -1;

		// 변수 툴팁 컴포넌트들
		private UILabel[] pTooltipLabels;
		private UISprite[] pTooltipSprites;

		// 블랜드법으로 사라지게 만들었는지 여부
		public bool bAlpha;

		// 주사위가 폭발 시작하는 시간
		public float fTime;

		public DiceObject()
		{
		}

		// 툴팁 문구들을 희미하게 해준다.
		// 완료하면 false 리턴
		public bool AlphaTooltip()
		{
			for(int i=0; i<pTooltipLabels.Length; ++i)
			{
				pTooltipLabels[i].alpha -= Time.deltaTime;
				if(pTooltipLabels[i].alpha <= 0f)
				{
					return false;
				}
			}

			for(int i=0; i<pTooltipSprites.Length; ++i)
			{
				pTooltipSprites[i].alpha -= Time.deltaTime;
			}

			return true;
		}

		/// <summary>
		/// Puts every tooltip label and sprite back to full alpha and clears bAlpha so the break
		/// can play again.
		/// </summary>
		public void Reset()
		{
			for (int i = 0; i < pTooltipLabels.Length; i++)
			{
				pTooltipLabels[i].alpha = 1.0f;
			}

			for (int i = 0; i < pTooltipSprites.Length; i++)
			{
				pTooltipSprites[i].alpha = 1.0f;
			}

			bAlpha = false;
		}
		
		// 주사위 위치
		public void SetDicePos(Vector3 vPos)
		{
			if(goDice != null)
			{
				goDice.transform.localPosition = vPos;
			}
		}

		// 툴팁 위치
		public void SetTooltipPos(Vector3 vPos)
		{
			if(goTooltip != null)
			{
				goTooltip.transform.localPosition = vPos;
			}
		}

		/// <summary>
		/// If the data has no recover entry, this returns before caching the components, and the
		/// label and sprite arrays stay null.
		/// </summary>
		public void SetTooltipData(int iIdx)
		{
			iIndex = iIdx;

			ConquestRecoverInfo pRecover = DataManager.Instance().GetConquestRecover( iIdx );
			if (pRecover == null)
			{
				return;
			}

			if(pTooltipLabels == null)
			{
				pTooltipLabels = goTooltip.GetComponentsInChildren<UILabel>();
			}
			if(pTooltipSprites == null)
			{
				pTooltipSprites = goTooltip.GetComponentsInChildren<UISprite>();
			}
			for(int i=0; i<pTooltipLabels.Length; ++i)
			{
				// Only the label named after the entry's index gets text. For m_iIndex 3 that is
				// Tip3Label, filled from the key Recover_Stone03_Desc, with the percent placed
				// into the format.
				if(pTooltipLabels[i].name == string.Format("Tip{0}Label", pRecover.m_iIndex))
				{
					string sText = DataManager.Instance().GetGameText( string.Format("Recover_Stone0{0}_Desc", pRecover.m_iIndex) );
					if(sText != null)
					{
						pTooltipLabels[i].text = string.Format(sText, pRecover.m_iPercent);
					}
				}
			}
		}
		
	}

	// 주사위가 폭발하는 모션 플레이
	void PlayEvent(DiceObject obj)
	{
		// Only the first Animator found is played, with a state name built from that Animator's
		// object name. bAlpha is set, which moves the stone on to fading, only if an Animator
		// exists.
		Animator[] pAnis = obj.goDice.GetComponentsInChildren<Animator>(true);
		if(pAnis != null && pAnis.Length>0)
		{
			pAnis[0].Play("ConquestDice_ani_" + pAnis[0].name);
			obj.bAlpha = true;

			// 주사위 깨지는 사운드
			SoundManager.Instance().PlayEffect("RECOVER_BREAK",false);
		}
	}
	
	// 사용 횟수 갱신
	private void UpdateDiceCount()
	{
		// Shows "remaining of max" through the localized format. If that text is missing or empty,
		// only the remaining count is shown.
		string sText = DataManager.Instance().GetGameText("Recover_RemainCount");
		if(sText != null && sText != string.Empty)
		{
			sText = string.Format(sText, m_iRefreshCount, m_iRefreshMax);
			m_pLabelDiceCount.text = sText;
		}
		else
		{
			m_pLabelDiceCount.text = m_iRefreshCount.ToString();
		}
	}
	
	/// <summary>
	/// Buttons are told apart by object name. Close, Cancel and OK all go through CloseUI, which
	/// refuses while a roll is running.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		switch(gs.name)
		{
		case "PopupCloseButton":
		case "PopupCancelButton":
		case "OkButton":
			CloseUI();
			break;
			
		case "UseButton":
			// The zero-count check comes before the busy check, so a player with no rolls left
			// sees the limit popup even during an animation.
			if(m_iRefreshCount <= 0)
			{
				string sContent = DataManager.Instance().GetGameText("Recover_Popup_VIPMAX");
                UIManager.Instance().OpenPopup(null, null, sContent, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
				return;
			}

			if (bStart == true)
			{
				return;
			}

			string sTitle = DataManager.Instance().GetGameText("Recover_Popup_Title");
			string sContent2 = DataManager.Instance().GetGameText("Recover_Popup_Content");
            UIManager.Instance().OpenPopup(new PopupCallBack(UseDice), null, sContent2, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, sTitle);
			break;
		}
	}
}
