/*
 * Drives the exploration screen, which is split into two area panels, Info1 and Info2, whose
 * widgets Create gathers into m_pUIInfos. Refresh lays out each panel's ship slots from the five
 * ship entries of JCNetworkManager.Instance.m_pExploreMyData. Update ticks those slots, keeps the
 * ship count label current and runs the delayed close set by m_nRemoveCount. OnClick routes button
 * names to search, continuous-search options, ship dispatch, battle records and the package shop,
 * each opening another UI through UIManager with a callback defined here. Network replies come
 * back through JCRecvFunc_ExploreSearch and the Callback_Send methods, which share m_SearchError,
 * m_bExploreNetComplete and m_bRecordLoadFail with the UI callbacks so either side can finish
 * first.
 */
using UnityEngine;

public class ExploreUI : UIBase
{
	private PriceData m_pSearchPrice;					///< 탐색 비용

	public short m_SearchIndex;							///< 서버에 보낸 인덱스

	/// <summary>
	/// Holds the last search reply code and is set back to 10 before each search request.
	/// </summary>
	public short m_SearchError = 10;					///< 서버 에러 체크

	/// <summary>
	/// Cleared in Callback_SendExploreEndVoyageReq and set in Callback_SendExploreStatusReq;
	/// Callback_ExploreRewardUI shows the reward popup only once it is true.
	/// </summary>
	private bool m_bExploreNetComplete;					///< 탐색 패킷 이후 AI 세팅 후 모든 패킷을 받았는가

	private int m_iNowShipCount;						///< 현재 배의 갯수

	/// <summary>
	/// Counts down once per Update call; 0 means no close is pending, and any value above 0 also
	/// makes OnClick ignore clicks.
	/// </summary>
	private int m_nRemoveCount;							///< 나가기 타임아웃 체크

	/// <summary>
	/// Index 0 holds the Info1 panel and index 1 the Info2 panel; an entry stays null if that panel
	/// is not found in Create.
	/// </summary>
	private ExploreBaseUIInfo [] m_pUIInfos = new ExploreBaseUIInfo[2];		///< 나눠진 화면

	public bool m_bRecordLoadFail;						///< 전투기록 오류 체크

	/// <summary>
	/// Read by Callback_ShipInfoUI, so it must be set before ShipInfoUI is added.
	/// </summary>
	private MyShipData m_SelectExploreShipDesc;			///< 현재 탐색중인 배를 눌렀을때 셋팅될 정보

	private UILabel m_pShipCountLabel;					///< 탐색선 갯수 숫자

	public override void Create()
	{
		base.Create();

		// Without a parent nothing is gathered, no price is read and no BGM is played.
		if(null == m_pParent)
			return;

		int i = 0;

		UIPanel[] pPanels = m_pParent.GetComponentsInChildren<UIPanel>(true);
		for(i = 0; i < pPanels.Length; ++i)
		{
			if (pPanels[i].name == "Info1")
			{
				SettingUIInfo(pPanels[i], 0);
				continue;
			}
			if (pPanels[i].name == "Info2")
			{
				SettingUIInfo(pPanels[i], 1);
				continue;
			}
		}

		// 탐색 비용 읽기
		m_pSearchPrice = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_ExplorePoint, 0);

		// This is the label Update writes the ship count into; if no label is named ShipHoldLabel,
		// Update skips the count.
		UILabel [] pLabelAll = m_pParent.GetComponentsInChildren<UILabel>(true);
		for (i = 0; i < pLabelAll.Length; ++i)
		{
			if (pLabelAll[i].name == "ShipHoldLabel")
			{
				m_pShipCountLabel = pLabelAll[i];
			}
		}

		SoundManager.Instance().PlayBGM("EXPLORER");
	}

	/// <summary>
	/// A null panel or an iCount outside 0..1 is ignored; a second call for the same index reuses
	/// the existing entry and overwrites the widgets it finds.
	/// </summary>
	public void SettingUIInfo(UIPanel pPanel, int iCount)
	{
		if (null == pPanel || 0 > iCount || 2 <= iCount)
			return;

		if(null == m_pUIInfos[iCount])
			m_pUIInfos[iCount] = new ExploreBaseUIInfo();

		Transform[] pTransforms = pPanel.gameObject.GetComponentsInChildren<Transform>(true);
		int i = 0;
		for(i = 0; i < pTransforms.Length; ++i)
		{
			if (pTransforms[i].name == "ExploreNone")
			{
				m_pUIInfos[iCount].pExploreNone = pTransforms[i].gameObject;
				break;
			}
		}

		UIButton[] pUIButtons = pPanel.gameObject.GetComponentsInChildren<UIButton>(true);
		for (i = 0; i < pUIButtons.Length; ++i)
		{
			if (pUIButtons[i].name == "ExploreButton")
			{
				m_pUIInfos[iCount].pExploreButton = pUIButtons[i];
				// vCenterPos is captured once from the button's starting position, so Refresh
				// anchors the whole row to it even after it has moved the button itself.
				m_pUIInfos[iCount].vCenterPos = m_pUIInfos[iCount].pExploreButton.transform.localPosition;

				continue;
			}
			if (pUIButtons[i].name == "SearchButton")
			{
				m_pUIInfos[iCount].pSearchButton = pUIButtons[i];
				continue;
			}
			if (pUIButtons[i].name == "ContinueButton")
			{
				m_pUIInfos[iCount].pContinueButton = pUIButtons[i];
				continue;
			}
			if (pUIButtons[i].name == "OptionButton")
			{
				m_pUIInfos[iCount].pContinueOptionButton = pUIButtons[i];
				continue;
			}
			// ShipButton is the source Refresh passes to ExploreUIShopSlot.Copy when it builds
			// ship slots.
			if (pUIButtons[i].name == "ShipButton")
			{
				m_pUIInfos[iCount].pShipButton = pUIButtons[i];
				continue;
			}
		}
	}

	/**
	 * @brief exploreui 탐색 슬롯 제거
	 */
	public void Release_Slot(ExploreUIShopSlot pSlot)
	{
		// Only the slot's button GameObject is destroyed; m_pUIInfos is not touched here.
		if (null != pSlot && null != pSlot.m_pShipButton)
		{
			Destroy(pSlot.m_pShipButton.gameObject);
		}
	}

	/**
	 * @brief exploreui 초기화
	 */
	public override void InitUI()
	{
		base.InitUI();

		Refresh();
	}

	/***
	 * @brief exploreui 화면 갱신 함수
	 */
	public void Refresh()
	{
		// Nothing is laid out until the exploration data has been received.
		if (null == JCNetworkManager.Instance.m_pExploreMyData)
			return;

		int i = 0;
		int j = 0;
		for (i = 0; i < 2; ++i)
		{
			if (null == m_pUIInfos[i])
				continue;

			// All three slots are hidden first, so slots left from an earlier refresh stay hidden
			// when fewer ships qualify now.
			for (j = 0; j < 3; ++j)
			{
				if (null != m_pUIInfos[i].pShipSlot[j])
				{
					m_pUIInfos[i].pShipSlot[j].SetActive(false);
				}
			}

			//버튼 갯수 눈속임을 위해 보유 배 갯수 카운트 후  버튼 걸림 처리
			int iEnableCount = 0;
			// Scans all five ship entries; a ship is shown only if its UID is positive, its
			// m_AreaType equals the panel index plus one (Info1 is area 1), its state is neither 0
			// nor 1, and fewer than three slots are used.
			for (j = 0; j < 5; ++j)
			{
				MyShipData data = JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[j];

				if (data.m_ShipUID <= 0)
					continue;

				if (data.m_AreaType != i + 1)
					continue;

				if (iEnableCount >= 3)
					continue;

				if (data.m_ShipState == 0 || data.m_ShipState == 1)
					continue;

				// Slots are created on first need and then reused across refreshes, so each panel
				// holds at most three.
				if (null == m_pUIInfos[i].pShipSlot[iEnableCount])
				{
					m_pUIInfos[i].pShipSlot[iEnableCount] = new ExploreUIShopSlot();
					m_pUIInfos[i].pShipSlot[iEnableCount].Copy(m_pUIInfos[i].pShipButton, iEnableCount);
				}

				m_pUIInfos[i].pShipSlot[iEnableCount].SetActive(true);
				m_pUIInfos[i].pShipSlot[iEnableCount].SettingData(data);

				++iEnableCount;
			}

			bool bActive = true;
			if(0 == iEnableCount)
			{
				bActive = false;
			}

			// With no ship shown, only the ExploreNone object is visible; the explore button is
			// hidden once all three slots are filled.
			SetActive(m_pUIInfos[i].pExploreNone , !bActive);
			SetActive(m_pUIInfos[i].pSearchButton, bActive);
			SetActive(m_pUIInfos[i].pContinueButton, bActive);
			SetActive(m_pUIInfos[i].pExploreButton, 3 != iEnableCount);

			//보유 배로 위치 재조정
			float fX = m_pUIInfos[i].vCenterPos.x - 184.0f * (iEnableCount - 1) / 2.0f ;

			// Centers the ships plus the explore button on vCenterPos, 184 units apart: with 2
			// ships fX = cx - 184, ships at cx - 184 and cx, button at cx + 184; with 0 ships the
			// button sits at cx; with 3 ships fX = cx - 184 and the button is hidden.
			if (iEnableCount < 3)
				fX = m_pUIInfos[i].vCenterPos.x - 184.0f * iEnableCount / 2.0f;
			else
				fX = m_pUIInfos[i].vCenterPos.x - 184.0f * (iEnableCount - 1) / 2.0f;

			int k = 0;
			for (k = 0; k < iEnableCount; ++k)
			{
				if (null != m_pUIInfos[i].pShipSlot &&
					m_pUIInfos[i].pShipSlot.Length > k &&
					null != m_pUIInfos[i].pShipSlot[k] && 
					null != m_pUIInfos[i].pShipSlot[k].m_pShipButton)
				{
					m_pUIInfos[i].pShipSlot[k].m_pShipButton.transform.localPosition = new Vector3(fX + (184.0f * k), m_pUIInfos[i].vCenterPos.y, 0);
				}
			}

			//보유 배가 3개 미만일때 탐색버튼을 해당 위치에 셋팅해줌
			if (3 > k)
			{
				// k equals iEnableCount after the loop, so the button takes the place right after
				// the last ship.
				m_pUIInfos[i].pExploreButton.transform.localPosition = new Vector3(fX + (184.0f * k), m_pUIInfos[i].vCenterPos.y, 0);
			}
		}
	}

	/**
	 * @brief exploreui 업데이트
	 */
	public override bool Update()
	{
		int i = 0;
		int j = 0;
		for (i = 0; i < 2; ++i)
		{
			for (j = 0; j < 3; ++j)
			{
				if (null != m_pUIInfos[i].pShipSlot[j])
					m_pUIInfos[i].pShipSlot[j].Updata();
			}
		}

		int iNowProbeShipCount = 0;
		m_iNowShipCount = 0;

		//배 갯수 갱신
		if (null != m_pShipCountLabel && null != JCNetworkManager.Instance.m_pExploreMyData)
		{
			// Shows ships in state 1 over all ships with a positive UID, for example 2 of 4 gives
			// "2/4"; m_iNowShipCount, read by the ExploreButton branch of OnClick, is updated only
			// while both the label and the data exist.
			for (j = 0; j < 5; ++j)
			{
				MyShipData data = JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[j];

				if (data.m_ShipUID <= 0)
					continue;

				if (data.m_ShipState == 1)
					iNowProbeShipCount++;

				m_iNowShipCount++;
			}

			m_pShipCountLabel.text = iNowProbeShipCount + "/" + m_iNowShipCount;
		}

		// 나가기 예약이 되어있는 경우
		if (m_nRemoveCount > 0)
		{
			// Five Update calls after CloseButton or CloseUI, the screen removes itself, shows the
			// lobby again and switches back to the lobby BGM.
			m_nRemoveCount--;
			if (m_nRemoveCount <= 0)
			{
				UIManager.Instance().RemoveUI("ExploreUI");

				LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;

				if (null != pLobbyUI)
					pLobbyUI.SetActive(true);

				SoundManager.Instance().PlayBGM("LOBBY");

				return false;
			}
		}

		return true;
	}

	/**
	 * @brief exploreui 에너지 아이콘으로 변경
	 */
	public void ChangeEnergyIcon(bool bChang)
	{
		AllBGUI pChild = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (null == pChild)
			return;

		// true switches the shared top bar to the exploration coin and writes the price read in
		// Create into ExploreCoinLabel; false restores the energy display, which Release uses.
		if (bChang)
		{
			pChild.SetPlayCoinLabel(E_PLAYCOINKIND.E_PLAYCOIN_EXPLORE);

			// Without includeInactive, only labels on active objects are found.
			UILabel[] pLabelData = m_pParent.GetComponentsInChildren<UILabel>();

			for (int i = 0; i < pLabelData.Length; ++i)
			{
				if (pLabelData[i].name == "ExploreCoinLabel")
					pLabelData[i].text = string.Format("{0}", m_pSearchPrice.m_Amount);
			}
		}
		else
		{
			pChild.SetPlayCoinLabel(E_PLAYCOINKIND.E_PLAYCOIN_ENERGY);
		}
	}

	/**
	 * @brief ON/OFF
	 */
	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);

		// Showing this screen hides the lobby, so the two are not visible together.
		if (bActive)
		{
			LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
			if (null != pLobbyUI && pLobbyUI.GetActive())
			{
				pLobbyUI.SetActive(false);
			}

			ChangeEnergyIcon(true);
		}

		// 모든 탐색중 배의 이펙트를 동시에 명멸
		for( int j = 0 ; j < 2 ; ++j )
		{
			// Effects of every existing slot in both panels are switched together with the
			// screen's visibility.
			if( m_pUIInfos[ j ] == null )			continue;

			for( int i = 0 ; i < 3 ; ++i )
			{
				if( m_pUIInfos[ j ].pShipSlot[i] == null )	continue;

				m_pUIInfos[ j ].pShipSlot[i].EffectOnOff( bActive );
			}
		}
	}

	/**
	 * @brief Explore Popup(Area1)
	 */
	public void Callback_ExplorePopupUI(UIBase pUi, int nSel)
	{
		if (null == pUi)
			return;

		((ExplorePopupUI)pUi).Setting(nSel);
	}

	/**
	 * @brief Explore Rule
	 */
	public void Callback_RuleUI(UIBase pUi, int nSel)
	{
		if (null == pUi)
			return;

		((RuleUI)pUi).SettingMainUI(this);
	}

	/**
	 * @brief OPTION CONTINUE POPUP
	 */
	public void OnContinueUI(UIBase pUI, int iSel)
	{
		ContinueUI pContinueUI = pUI as ContinueUI;

		if (pContinueUI != null)
		{
			pContinueUI.SetExploreType(m_SearchIndex);
		}
	}

	/**
	 * @brief 연속탐색 옵션창 온
	 */
	public void OnClickContinueOption(GameObject gs)
	{
		// The area index comes from the clicked button's parent: Info1 gives 1, any other parent
		// gives 2. It is stored before the option UI is added, so the callback can pass it on.
		if (gs.transform.parent.name == "Info1")
		{
			m_SearchIndex = 1;
		}

		else
		{
			m_SearchIndex = 2;
		}

		UIManager.Instance().AddUI("ContinueOptionOtherUI", new UICallback(OnContinueOptionOtherUI), 0);
	}

	/***
	 * @brief 연속탐색 UI 콜백함수
	 */
	public void OnContinueOptionOtherUI(UIBase pUI, int iSel)
	{
		ContinueOptionOtherUI pContinueOptionOtherUI = pUI as ContinueOptionOtherUI;

		if (null != pContinueOptionOtherUI)
		{
			pContinueOptionOtherUI.SetExploreType(m_SearchIndex);
		}
	}

	/**
	 * @brief 탐색 버튼 클릭
	 */
	public void OnClickSearch(GameObject gs, bool bContinue)
	{
		// 탐색 UI 띄워줌
		PriceData pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_ExplorePoint, 0);

		// 포인트가 부족할 경우 값을 가져왔을 때
		if (JCNetworkManager.Instance.m_pExploreMyData.m_ExploreCurPoint < pPriceData.m_Amount)
		{
			ContinueUI pContinueUI = UIManager.Instance().GetUI("ContinueUI") as ContinueUI;

			if (null != pContinueUI)
			{
				// 비용이 부족한 경우
				UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("Auto_Hunt_End_Popup_Text_Energy"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);

				// 연속 탐색을 끈다
				pContinueUI.Stop(false, EContinueAttribute.NONE, null);
			}
			else
			{
				UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, 2012, 0, string.Empty);
			}

			// A failed price check never opens a new ContinueUI, even when bContinue was
			// requested.
			bContinue = false;
		}
		else
		{
			// 서버 에러 체크 초기화
			m_SearchError = 10;

			//비용이 부족하지 않은 경우에 주사율 처리 후 값 넘겨줌
			if ((gs.transform.parent.name == "Info1"))
			{
				m_SearchIndex = 1;
			}
			else
			{
				m_SearchIndex = 2;
			}

			//서버 에러 체크 초기화
			m_SearchError = 10;

			// 탐색 요청 패킷 보냄(내부에서 UI 뿌려줌)
			JCNetworkManager.Instance.SendExploreSearchReq(m_SearchIndex, JCRecvFunc_ExploreSearch);

			// 탐색 UI
			UIManager.Instance().AddUI("SearchPopupUI", new UICallback(Callback_ExploreSerchUI), m_SearchIndex);
		}

		if (bContinue)
		{
			UIManager.Instance().AddUI("ContinueUI", new UICallback(OnContinueUI), 0);
		}
	}

	/**
	 * @brief 버튼 클릭
	 */
	public override void OnClick(GameObject gs)
	{
		// 창이 닫혀가는 도중이면 동작하지 않는다
		if (0 < m_nRemoveCount)
			return;

		int i = 0;
		switch (gs.name)
		{
			case "SearchButton":
				OnClickSearch(gs, false);
				break;
			case "CloseButton":
				// Starts the five-call countdown handled in Update instead of closing at once.
				m_nRemoveCount = 5;
				break;
			case "OptionButton":			// 연속탐색 UI
				OnClickContinueOption(gs);
				break;
			// ContinueButton and OptionButton both open the continuous-search option UI.
			case "ContinueButton":			// 탐색중인 UI
				OnClickContinueOption(gs);
				break;
			case "RuleButton":
				UIManager.Instance().AddUI("RuleUI", new UICallback(Callback_RuleUI), 0);
				break;
			case "ExploreButton":
				// 탐색선 보내러 가는 UI
				int iAreaType = 0;
				// Area type here is 0 for Info1 and 1 otherwise, unlike m_SearchIndex, which uses
				// 1 and 2.
				if ((gs.transform.parent.name == "Info1"))
				{
					iAreaType = 0;
				}

				else
				{
					iAreaType = 1;
				}

				bool bEnableProbeShip = false;
				// Dispatch is offered only if at least one of the five ships is in state 1;
				// otherwise the popup depends on m_iNowShipCount, offering the package shop below
				// five ships.
				for (i = 0; i < 5; ++i)
				{
					if (JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[i].m_ShipState == 1)
					{
						bEnableProbeShip = true;
						break;
					}
				}

				if (bEnableProbeShip)
				{
					UIManager.Instance().AddUI("ExplorePopupUI", new UICallback(Callback_ExplorePopupUI), iAreaType);					
				}
				else
				{
					if (m_iNowShipCount < 5)
					{
						UIManager.Instance().OpenPopup((bool bOk) =>
						{
							if (bOk)
								OpenPackageShopUI();
						}, null, DataManager.Instance().GetGameText("No_Explore_Ship_Popup_Text"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
					}
					else
						UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("ExploreUI_PopupNoneShip"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
				}
				break;
			case "RecordButton":
				// 전투기록 버튼
				JCNetworkManager.Instance.InitExploreBattleRecord();
				// Record data is reset and requested before ExploreRecordUI is added;
				// Callback_SendExploreBattleRecordReq and Callback_ExploreRecordUI cope with
				// whichever of the reply and the UI comes second.
				JCNetworkManager.Instance.SendExploreBattleRecordReq(1, this.Callback_SendExploreBattleRecordReq);
				UIManager.Instance().AddUI("ExploreRecordUI", Callback_ExploreRecordUI, 0);
				break;
			case "PlusButton":
				OpenPackageShopUI();
				break;
			default:
				//스트링 체크에서 걸리지 않는 나머지 버튼들은 detail check 함
				for (i = 0; i < 2; ++i)
				{
					int j = 0;
					if (null == m_pUIInfos[i])
						continue;

					for (j = 0; j < 3; ++j)
					{
						if (null == m_pUIInfos[i].pShipSlot[j])
							continue;

						if (null == m_pUIInfos[i].pShipSlot[j].m_pShipButton)
							continue;

						if (false == m_pUIInfos[i].pShipSlot[j].m_pShipButton.gameObject.activeSelf)
							continue;

						// Any other name is matched against the visible ship buttons of both
						// panels: a ship whose GetTime() is at or below 0 gets the end-voyage
						// request, and one still travelling opens ShipInfoUI.
						if (m_pUIInfos[i].pShipSlot[j].m_pShipButton.gameObject == gs)
						{
							// 탐사 완료된 경우
							if (0 >= m_pUIInfos[i].pShipSlot[j].GetTime())
							{
								JCNetworkManager.Instance.SendExploreEndVoyageReq(m_pUIInfos[i].pShipSlot[j].m_ProbeShipDesc.m_ShipUID, Callback_SendExploreEndVoyageReq);
							}
							// 탐사 중인 경우
							else
							{
								m_SelectExploreShipDesc = m_pUIInfos[i].pShipSlot[j].m_ProbeShipDesc;	// 현재 선택한 탐사선을 교체해준다.
								UIManager.Instance().AddUI("ShipInfoUI", new UICallback(Callback_ShipInfoUI), 0);
							}
							break;
						}
					}
				}
				break;
		}
	}

	/**
	 * @brief 패키지 샵 UI로 이동
	 */
	private void OpenPackageShopUI()
	{
		// The AddUI callback focuses a fixed item in the shop and hides this screen.
		UIManager.Instance().AddUI("PackageShopUI", (UIBase pUi, int iSel) =>
		{
			((PackageShopUI)pUi).FocusItem(4008); // 탐사선 ID
			SetActive(false);
		}, 0);
	}

	/**
	 * @brief 전투 기록 얻어온 후 갱신해줌
	 */
	public void Callback_SendExploreBattleRecordReq(short sError)
	{
		ExploreRecordUI pUI = UIManager.Instance().GetUI("ExploreRecordUI") as ExploreRecordUI;

		// On an error or missing record data the failure flag is set; if ExploreRecordUI already
		// exists it is removed and the flag cleared, otherwise the flag stays set so
		// Callback_ExploreRecordUI removes the UI when it arrives.
		if (0 != sError)
		{
			m_bRecordLoadFail = true;

			if (null != pUI)
			{
				UIManager.Instance().RemoveUI("ExploreRecordUI");
				m_bRecordLoadFail = false;
			}

			return;
		}

		if (null == JCNetworkManager.Instance.m_pExploreRecord)
		{
			m_bRecordLoadFail = true;
			
			if (null != pUI)
			{
				UIManager.Instance().RemoveUI("ExploreRecordUI");
				m_bRecordLoadFail = false;
			}
		}
		else
		{
			// With data and an existing UI, the UI is shown and filled here; if the UI does not
			// exist yet, Callback_ExploreRecordUI fills it later.
			if (null != pUI)
			{
				pUI.SetActive(true);
				pUI.Init();
				pUI.Callback_SendExploreBattleRecordReq(sError);
			}
		}
	}

	/**
	 * @brief 전투 기록 얻어옴
	 */
	public void Callback_ExploreRecordUI(UIBase pUi, int nSel)
	{
		ExploreRecordUI pRecordUI = (ExploreRecordUI) pUi;

		// Without record data, a recorded failure removes the UI and clears the flag, while no
		// failure means the reply is still pending, so the UI is only hidden until
		// Callback_SendExploreBattleRecordReq shows it.
		if (null == JCNetworkManager.Instance.m_pExploreRecord)
		{
			if (m_bRecordLoadFail)
			{
				if (null != pUi)
				{
					UIManager.Instance().RemoveUI("ExploreRecordUI");
				}

				m_bRecordLoadFail = false;
			}
			else
			{
				if (null != pUi)
					((ExploreRecordUI)pUi).SetActive(false);
			}
		}
		else
		{
			pRecordUI.Init();
			pRecordUI.Callback_SendExploreBattleRecordReq(0);
		}
	}

	/***
	 * @brief 탐색선 정보 콜백
	 */
	public void Callback_ShipInfoUI(UIBase pUi, int nSel)
	{
		((ShipInfoUI)pUi).Setting(m_SelectExploreShipDesc);
	}

	/***
	 * @brief 탐색선 보내기 콜백(리워드 UI 셋팅후 배 상태 갱신해줌)
	 */
	public void Callback_SendExploreEndVoyageReq(short sError)
	{
		if( 0 != sError )
			return;

		UIManager.Instance().AddUI("ExploreRewardUI", new UICallback(Callback_ExploreRewardUI), 0);

		// The reward UI is added before the status request, so this flag makes
		// Callback_ExploreRewardUI keep it hidden until Callback_SendExploreStatusReq shows it and
		// refreshes the slots.
		m_bExploreNetComplete = false;			
		JCNetworkManager.Instance.SendExploreStatusReq(Callback_SendExploreStatusReq);
	}

	/***
	 * @brief 전체 배 상태 받아오기 이후
	 */
	public void Callback_SendExploreStatusReq(short sError)
	{
		if( 0 != sError )
			return;

		m_bExploreNetComplete = true;

		ExploreRewardUI pExploreRewardUI = UIManager.Instance().GetUI( "ExploreRewardUI" )  as ExploreRewardUI;
		if (null != pExploreRewardUI)
			pExploreRewardUI.SetActive(true);
		
		Refresh();
	}

	/***
	 * @brief 탐색선 보내기 콜백
	 */
	public void Callback_ExploreRewardUI(UIBase pUI, int iSel)
	{
		// If the status reply has not arrived yet, the popup stays hidden and
		// Callback_SendExploreStatusReq activates it later.
		if (!m_bExploreNetComplete)
		{
			((ExploreRewardUI)pUI).SetActive(false);
		}
		else
		{
			((ExploreRewardUI)pUI).SetActive(true);
		}
		
		((ExploreRewardUI)pUI).SetReward(EExploreReward.E_EndReward);
	}

	/***
	 * @brief 탐색 팝업 UI 콜백
	 */
	public void Callback_ExploreSerchUI(UIBase pUI, int iSel)
	{
		if (null == pUI)
			return;

		SearchPopupUI pSearchPopupUI = pUI as SearchPopupUI;

		if (null == pSearchPopupUI)
			return;

		// Reached both as the SearchPopupUI AddUI callback and from JCRecvFunc_ExploreSearch.
		// While m_SearchError still holds the 10 set before the request, the popup stays hidden. A
		// reply of 0 shows and sets it up, and any other code removes it.
		if (0 == m_SearchError)
		{
			if (false == pSearchPopupUI.GetActive())
				pSearchPopupUI.SetActive(true);

			pSearchPopupUI.Setting(m_SearchIndex);
		}
		else if (10 == m_SearchError)
		{
			pSearchPopupUI.SetActive(false);
		}
		else
		{
			UIManager.Instance().RemoveUI(pSearchPopupUI.m_strUIPanelName);
		}
	}

	/***
	 * @brief 패킷 받아오기 전까지 search UI 붙잡아줌
	 */
	public void JCRecvFunc_ExploreSearch(short sError)
	{
		m_SearchError = sError;

		// If the popup is not found, Callback_ExploreSerchUI returns at its null check and the
		// stored code is used when the AddUI callback runs.
		Callback_ExploreSerchUI(UIManager.Instance().GetUI("SearchPopupUI"), (int)m_SearchIndex);
	}

	/****************************************
	* @brief VIP 부족 팝업의 확인 버튼 텍스트 변경
	*/
	public void UICallback_Err_VipShortage(UIBase pUi, int nSel)
	{
		UILabel[] pLabelData = pUi.GetParentUI().GetComponentsInChildren<UILabel>(true);

		for (int i = 0; i < pLabelData.Length; ++i)
		{
			// Only labels whose parent is named PopupOKButton get the new text.
			if (pLabelData[i].transform.parent.name == "PopupOKButton")
			{
				pLabelData[i].text = DataManager.Instance().GetGameText("PurchaseUI_VIPInfoView");
			}
		}
	}

	public void PopupCallBack_Err_VipShortage( bool bOK )
	{
		if( bOK == false )		return;
	}
	public void UICallback_PurchaseGemUI( UIBase pUi, int nSel )
	{
		if( null == pUi )		return;
	}

	/**
	 * @brief BaseUI CloseUI 오버라이딩
	 */
	public override bool CloseUI()
	{
		// 나가기 예약이 되어있는 경우
		if (m_nRemoveCount > 0)
			return true;

		// 나가기 예약 함
		m_nRemoveCount = 5;

		// Only the first close reaches base.CloseUI; later calls during the countdown return true
		// at once.
		return base.CloseUI();
	}

	/**
	 * @brief 파괴
	 */
	public override void Release()
	{
		// Restores the energy display on the shared top bar, then destroys the completion effects
		// of every slot before the base release.
		ChangeEnergyIcon(false);

		for (int i = 0; i < 2; ++i)
		{
			for (int j = 0; j < 3; ++j)
			{
				if (null != m_pUIInfos[i].pShipSlot[j] && null != m_pUIInfos[i].pShipSlot[j].m_pCompleteEffect)
					UIManager.Instance().Destroy2DEffect(m_pUIInfos[i].pShipSlot[j].m_pCompleteEffect);
			}
		}

		base.Release();
	}
}
