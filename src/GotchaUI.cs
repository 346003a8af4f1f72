/*
 * Runs the random-box pull screen: Create finds panels, cameras and banners by object name, loads
 * a presenter character kept hidden, and selects the starting box tab, and CheckLoadModelPossible
 * shows everything once loading is reported complete. A pull goes BuyGotchaClick, SetGotcha, an
 * optional buy popup, then SetGotchaDataSetting, which fades the panels out and sends the buy
 * request. SetItemCount stores the rewards and starts the camera-and-animation sequence that
 * Update advances every frame through UpdataGachaBuyEffect. When the pull animation crosses its
 * key frame, the result UI opens and Accest_GotchaResultUI_Callback fills it, and
 * OnReleseGotchaResultUI fades the panels back in. m_iGotchaResultState and m_GachaEffectState
 * together gate OnClick and CloseUI.
 */
using UnityEngine;

public class GotchaUI : UIBase
{
	/// <summary>
	/// Phases of the pull presentation. SetGachaEffectState turns START into MOVE (or replays ANI),
	/// MOVE advances to ANI, and RETURN advances to NONE; UpdataGachaBuyEffect handles MOVE, ANI
	/// and RETURN each frame.
	/// </summary>
	public enum GachaEffectState
	{
		NONE,
		START,
		MOVE,
		RETURN,
		ANI
	}

	
	/// <summary>
	/// Panel fade phase read by Update: 0 idle, 1 fading the panels out while a request is pending,
	/// 2 fading them back in. OnClick ignores every click unless this is 0.
	/// </summary>
	private int m_iGotchaResultState = 0;

	/// <summary>
	/// Presenter character; its current animation type decides whether buttons respond and which
	/// pull effect plays.
	/// </summary>
	private GameUnit m_pUnit = null;
	/// <summary>
	/// Animation type seen on the previous Update_Unit call, so the UI interaction toggle runs only
	/// when the type changes.
	/// </summary>
	private eAniType m_ePrvAniType = eAniType.eAni_End;

	private SpeechBoxUI m_pSpeechBoxUI;

	private Camera m_pChaCamera = null;
	private Camera m_pEffCamera = null;
	/// <summary>
	/// Screen point computed from the effect spawn position in the ANI phase and handed to the
	/// result UI as the start point for its items.
	/// </summary>
	private Vector3 m_vecItemStart3DPoint;

	/// <summary>
	/// Describes the current pull: box type, open type, item count, price, animation and the
	/// rewards from the last buy reply. SetGotchaDataSetting(pData) can replace the whole object.
	/// </summary>
	private GotchaData m_pNowGotchaData = new GotchaData();

	private CharacterData m_pClientData = null;
	private RandomboxMain m_RandomboxMainData = null;

	/// <summary>
	/// Frames left before the UI removes itself; 0 means no close is pending. CloseUI sets it to 5.
	/// </summary>
	private int m_iCloseCount = 0;

	private PriceData m_pPriceData_One;
	private PriceData m_pPriceData_Ten;

	private EUserActionType m_pPriceData_One_ActionType;
	private EUserActionType m_pPriceData_Ten_ActionType;

	private UIPanel m_pAllPanel = null;

	private UIPanel m_pRollingBannerPanel = null;
	private UIPanel m_pTabBannerPanel = null;

	/// <summary>
	/// Tab index that the next Create selects, then resets to 0. Being static, it can be set before
	/// the UI is built.
	/// </summary>
	static public int m_InitSelectIndex = 0;
	private GotchaTopMenuDragGrid m_TopMenuDragGrid = new GotchaTopMenuDragGrid();

	bool m_BuyState = false;
	float m_Tick = 0.0f;
	/// <summary>
	/// Current presentation phase; anything other than NONE blocks clicks and closing.
	/// </summary>
	GachaEffectState m_GachaEffectState = GachaEffectState.NONE;

	const float m_MoveTime = 2.0f;

	/// <summary>
	/// Character-camera local position and Euler angles at rest (Base) and zoomed for a pull
	/// (Target); MOVE blends Base to Target and RETURN blends back.
	/// </summary>
	Vector3 m_ChBasePos = new Vector3(51.0f, 104.0f, 0);
	Vector3 m_ChTargetPos = new Vector3(-1.0f, 104.0f, 0);
	Vector3 m_ChBaseRot = new Vector3(8.0f, 9.0f, 2.3f);
	Vector3 m_ChTargetRot = new Vector3(8.0f, 0.6f, 0.0f);

	/// <summary>
	/// Action type of the last pull request; SetGotchaRetry reuses it, and Refresh checks it to
	/// clear the first-pull effect.
	/// </summary>
	private EUserActionType m_eSelectActionType = EUserActionType.NONE;

	/// <summary>
	/// Free-pull state as of the last Refresh; Update calls Refresh again when the grid reports a
	/// different state.
	/// </summary>
	private bool m_PrevFreeState = false;

	private GotchRollingBanner m_MainRollingBanner = new GotchRollingBanner();

	/// <summary>
	/// Link from the selected box's main data; the detail button opens it in NoticeUI and is shown
	/// only when it differs from string.Empty.
	/// </summary>
	private string m_Url;

	/// <summary>
	/// Box type sent with the request when the current box type is Mileage; the mileage hero and
	/// gear popups set it before pulling.
	/// </summary>
	public ERandomBoxType m_pPriceData_Mileage_RandomBoxType = ERandomBoxType.ERandomBoxType_None;

	/* 첫 뽑기 2배 이펙트*/
	protected UI2DEffect	m_pFxFirstGotcha;

	/// <summary>
	/// 변수들의 초기화 및 UI의 생성
	/// </summary>
	public override void Create()
	{
		base.Create();

		// Without a parent object there is nothing to search, so every field below stays at its
		// default.
		if (m_pParent == null)
			return;

		Transform[] pTransarray = m_pParent.GetComponentsInChildren<Transform>(true);
		for(int i=0; i< pTransarray.Length; i++)
		{
			switch (pTransarray[i].name)
			{
				case "AllPanel":
					{
						m_pAllPanel = pTransarray[i].GetComponent<UIPanel>();
					}
					break;
				// Two clipped panels share this object name, so the parent's name decides which
				// field receives each one.
				case "Panel(Clipped View)":
					{
						switch (pTransarray[i].parent.name)
						{
							case "RollingBannerPanel":
								{
									m_pRollingBannerPanel = pTransarray[i].GetComponent<UIPanel>();
								}
								break;
							case "Tabbanner":
								{
									m_pTabBannerPanel = pTransarray[i].GetComponent<UIPanel>();
								}
								break;
						}
					}
					break;
				case "Tabbanner":
					{
						m_TopMenuDragGrid.Create(pTransarray[i].gameObject, 1);
					}
					break;

				case "RollingBannerPanel":
					{
						m_MainRollingBanner.Create(pTransarray[i].gameObject);
					}
					break;
			}
		}

		Camera[] pCameraArray = m_pParent.GetComponentsInChildren<Camera>(true);
		for (int i = 0; i < pCameraArray.Length; i++)
		{
			if (pCameraArray[i].name == "ChCamera")
			{
				m_pChaCamera = pCameraArray[i];
			}
			else if (pCameraArray[i].name == "ItemFxCamera")
			{
				m_pEffCamera = pCameraArray[i];
			}
		}

		// The effect camera takes the character camera's rotation and scale, so the ANI phase can
		// move a world point between the two cameras by translation alone.
		m_pEffCamera.transform.localRotation = m_pChaCamera.transform.localRotation;
		m_pEffCamera.transform.localScale = m_pChaCamera.transform.localScale;

		m_pClientData = DataManager.Instance().GetCharacterData(1997);

		ModelInfo pMInfo = ModelManager.Instance().GetModel(m_pClientData.pResoureceFileName);
		if (pMInfo != null)
		{
			m_pUnit = new GameUnit();
			m_pUnit.Create();

			int iDisplayID = m_pClientData.iDisplayID;
			// Display IDs below 1 are raised to 1 before the model data is prepared.
			if (iDisplayID < 1)
				iDisplayID = 1;

			pMInfo.PrepareLoadAniData(false);
			pMInfo.PrepareLoadData(iDisplayID);
			pMInfo.PrepareDataDefAni(iDisplayID);

			m_pUnit.CreateModelDrawData(m_pClientData.iID, 1.0f);
			// The unit is placed at a far-off point and hidden; CheckLoadModelPossible reveals it
			// and plays its appearance animation.
			m_pUnit.SetPosition(-4991.756f, -5000.544f, -4997.878f);
			m_pUnit.SetRotation(180);
			m_ePrvAniType = m_pUnit.GetDraw().GetAnimType();
			m_pUnit.SetActive(false);
		}

		EffectManager.Instance().GetEffectData("NPC0999_ITEMLIGHT");
		EffectManager.Instance().GetEffectData("NPC0999_ITEMLIGHT_SPARK");
		EffectManager.Instance().GetEffectData("NPC0999_ITEMLIGHT2");
		EffectManager.Instance().GetEffectData("NPC0999_ITEMLIGHT_SPARK2");
		EffectManager.Instance().GetEffectData("SHOP_CARD_IDLE");
		EffectManager.Instance().GetEffectData("SHOP_CARD_FLIP");
		EffectManager.Instance().GetEffectData("SHOP_CARD_FLIP_SPARK");

		m_pSpeechBoxUI = new SpeechBoxUI(m_pParent);
		m_iGotchaResultState = 0;

		// The UI starts inactive, and CheckLoadModelPossible switches it on once assets and models
		// are loaded.
		SetActive(false);

		UpdateMileageInfo();

		// 튜토리얼 StageTutorial 1에서 호출 시 초기 캐릭터 뽑기를 띄운다.
		if (TutorialManager.IsVisible() && TutorialManager.m_iStep == ETutorialType.ETutorialType_Stage1)
		{
			// During the first stage tutorial, picks the first order-list index from 1 whose entry
			// equals 3; index 0 is never checked, so a match at 0 leaves the selection at 0.
			for (int i = 1; i < JCNetworkManager.Instance.m_RandomBoxOrderDataList.Count; i++)
			{
				if (JCNetworkManager.Instance.m_RandomBoxOrderDataList[i] == 3)
				{
					m_InitSelectIndex = i;
					break;
				}
			}
			
		}
		
		m_TopMenuDragGrid.Refresh();
		m_TopMenuDragGrid.SelectState(m_InitSelectIndex);
		// Scroll position is the selected index over the last index; for example, index 2 of 5
		// tabs gives 2 / 4 = 0.5, the middle of the strip.
		m_TopMenuDragGrid.Reposition(true, false, ((float)m_InitSelectIndex / (float)(m_TopMenuDragGrid.GetObjectCount() - 1)), 0);
		m_InitSelectIndex = 0;

		// The grid's selected state is used directly as the ID of the random-box main data, which
		// sets prices, banner, link and button layout.
		SetGotchaType(m_TopMenuDragGrid.GetSelectState());
	}

	/// <summary>
	/// 변수들의 해제 및 UI의 해제, 자원의 반환
	/// </summary>
	public override void Release()
	{
		// Cleans up the speech box, any first-pull effect, the tab grid and the banner, then
		// unloads unused assets before the base release.
		m_pSpeechBoxUI.Release();
		if (m_pFxFirstGotcha != null) {
			UIManager.Instance().Destroy2DEffect(m_pFxFirstGotcha);
			m_pFxFirstGotcha = null;
		}

		m_TopMenuDragGrid.Release();
		m_MainRollingBanner.Release();

		Resources.UnloadUnusedAssets();
		base.Release();
	}

	/// <summary>
	/// UI루프 처리
	/// </summary>
	public override bool Update()
	{
		// Deferred close: with m_iCloseCount set to 5 by CloseUI, the fifth Update call reaches 0,
		// releases the unit, removes this UI and returns false without running the rest of the
		// frame.
		if (m_iCloseCount > 0)
		{
			m_iCloseCount--;
			if (m_iCloseCount <= 0)
			{
				if (m_pUnit != null)
				{
					m_pUnit.Release();
					m_pUnit = null;
				}

				UIManager.Instance().RemoveUI("GotchaUI");
				return false;
			}
		}

		// The presentation phase advances before the unit updates, so a phase change made here
		// takes effect on this frame's animation.
		UpdataGachaBuyEffect();

		if (m_pUnit != null)
			Update_Unit();

		switch (m_iGotchaResultState)
		{
			case 1:
			{
				// Dividing by 0.35 fades a panel fully in or out in about 0.35 unscaled seconds,
				// so the fade runs the same regardless of time scale.
				m_pAllPanel.alpha -= Time.unscaledDeltaTime / 0.35f;

				m_pRollingBannerPanel.alpha -= Time.unscaledDeltaTime / 0.35f;
				m_pTabBannerPanel.alpha -= Time.unscaledDeltaTime / 0.35f;
			}
			break;
			case 2:
			{
				m_pAllPanel.alpha += Time.unscaledDeltaTime / 0.35f;

				m_pRollingBannerPanel.alpha += Time.unscaledDeltaTime / 0.35f;
				m_pTabBannerPanel.alpha += Time.unscaledDeltaTime / 0.35f;
				// Only the main panel's alpha ends the fade-in; the banner panels are assumed to
				// reach 1 on the same frame.
				if (m_pAllPanel.alpha >= 1.0f)
					m_iGotchaResultState = 0;
			}
			break;
		}

		m_pSpeechBoxUI.Updata();
		m_TopMenuDragGrid.Update();
		// The grid can change free-pull availability on its own, for example when its timer ends,
		// so this catches the change and rebuilds the buttons.
		if (m_PrevFreeState != m_TopMenuDragGrid.GetFreeGotchaState())
		{
			Refresh();
		}

		return base.Update();
	}

	/// <summary>
	/// 캐릭터 클릭 시 랜덤으로 모션재생
	/// 프레스 중에만 사용됨
	/// </summary>
	public override void OnPress(GameObject gs)
	{
		if (gs.name == "TouchUI")
		{
			// Random motions play only while the character idles, so a click never cuts off a pull
			// or appearance animation.
			if (m_pUnit != null && m_pUnit.GetDraw() != null && m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_AttackIdle)
			{
				// Random.Range with int arguments returns 0 to 99, so each skill motion is chosen
				// with equal odds.
				if (Random.Range(0, 100) % 2 == 0)
					m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill1, true);
				else
					m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill2, true);
			}
			// The click line plays on every press of the touch area, even when the motion is not
			// changed.
			m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_CLICK);
		}

		m_TopMenuDragGrid.OnPress(gs);
	}

	/// <summary>
	/// 버튼을 누르고 뗀 경우 호출됨
	/// </summary>
	public override void OnRelease(GameObject gs)
	{
		m_TopMenuDragGrid.OnRelease(gs);
	}

	/// <summary>
	/// 영웅, 장비 뽑기를 \에서 경고창을 호출해야 하는 탭을 체크한다.
	/// </summary>
	public bool IsMileWarning(ERandomBoxType eERandomBoxType)
	{
		// True for the character, equipment and five event box types, which get the high-mileage
		// caution before a purchase; any other type, such as Normal, Premium or Mileage, returns
		// false.
		if (eERandomBoxType == ERandomBoxType.ERandomBoxType_Character || eERandomBoxType == ERandomBoxType.ERandomBoxType_Equipment || 
			eERandomBoxType == ERandomBoxType.ERandomBoxType_Event_1 || eERandomBoxType == ERandomBoxType.ERandomBoxType_Event_2 ||
			eERandomBoxType == ERandomBoxType.ERandomBoxType_Event_3 || eERandomBoxType == ERandomBoxType.ERandomBoxType_Event_4 ||
			eERandomBoxType == ERandomBoxType.ERandomBoxType_Event_5)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// 재화 구매버튼 체크
	/// </summary>
	public void BuyGotchaClick(int ItemCut, PriceData pPriceData, EUserActionType pActionType, EOpenType pEOpenType)
	{
		// 마일리지가 1만 이상일 경우 경고창을 호출한다.
		JCItemMaterial pItem = JCNetworkManager.Instance.GetItemMaterialInfo(2283);
		// Material item 2283 supplies the count checked against 10000. At or above that, on a
		// cautioned box type, the pull waits for the confirmation popup and proceeds only on OK.
		if (pItem != null && pItem.m_Count >= 10000 && IsMileWarning(m_pNowGotchaData.m_eERandomBoxType))
		{
			UIManager.Instance().OpenPopup(
				delegate(bool bOk)
				{
					if (bOk)
						SetGotcha(ItemCut, pPriceData, pActionType, pEOpenType);
				}
			   , null, DataManager.Instance().GetGameText("MileageCaution"));
		}
		else
		{
			SetGotcha(ItemCut, pPriceData, pActionType, pEOpenType);
		}
	}

	/// <summary>
	/// 버튼 클릭 시 호출
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		if (gs == null)
			return;

		// Clicks are ignored while the panels fade or a pull presentation runs, which keeps a
		// second request from starting mid-pull.
		if (m_iGotchaResultState != 0)
			return;

		if (m_GachaEffectState != GachaEffectState.NONE)
			return;

		// Close and rule buttons work only while the character is in one of the four resting or
		// click motions.
		if (m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_AttackIdle || m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_Appearance ||
			m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_Skill1 || m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_Skill2)
		{
			if (gs.name == "CloseButton")
			{
				CloseUI();
				return;
			}

			if (gs.name == "RuleButton")
			{
				UIManager.Instance().AddUI("RuleUI",
											delegate(UIBase pUi, int nSel)
											{
												if (pUi == null)
													return;

												((RuleUI)pUi).SettingMainUI(this);
											}
										, 0);
			}
		}

		// Any other animation, such as the Skill3 or Skill4 pull motions, means a pull is playing,
		// so no button below is handled.
		if (m_pUnit.GetDraw().GetAnimType() != eAniType.eAni_AttackIdle && m_pUnit.GetDraw().GetAnimType() != eAniType.eAni_Appearance &&
			m_pUnit.GetDraw().GetAnimType() != eAniType.eAni_Skill1 && m_pUnit.GetDraw().GetAnimType() != eAniType.eAni_Skill2)
		{
			// 가챠 중일경우 처리하지 않음.
			return;
		}

		// 1개
		switch (gs.name)
		{
			// The paid single button and the free button share one path; SetGotcha decides between
			// free and paid from the grid's current free state.
			case "Button2":
			case "FreeSummonButton":
			{
				BuyGotchaClick(1, m_pPriceData_One, m_pPriceData_One_ActionType, EOpenType.EOpenType_Normal);
			}
			break;
			// 10개
			case "Button1":
			{
				BuyGotchaClick(10, m_pPriceData_Ten, m_pPriceData_Ten_ActionType, EOpenType.EOpenType_Bundle);
			}
			break;

			case "NextButton":
			{
				m_TopMenuDragGrid.NextSelectState();
			}
			break;
			case "PrevButton":
			{
				m_TopMenuDragGrid.PrevSelectState();
			}
			break;

			case "DetailViewButton_Common":
			case "DetailViewButton_Jpn":
			{
				if (m_Url != string.Empty)
				{
					UIManager.Instance().AddUI("NoticeUI",
												delegate(UIBase pUI, int iSel)
												{
													((NoticeUI)pUI).ShowNotice(m_Url);
												}
											, 0);
				}
			}
			break;
			case "MileageButton":
				{
					// Mileage is shown through the same type setup as a tab, using main-data ID 5,
					// after the tab grid is reset.
					m_TopMenuDragGrid.Init();
					SetGotchaType(5);
				}
				break;
			case "MileageHeroButton":
				{	
					UIManager.Instance().OpenPopup(
							delegate(bool bOk)
							{
								if (bOk)
								{
									// Stores the character box type so SetGotchaDataSetting sends
									// it in place of the Mileage type; the pull goes straight to
									// the request with no buy popup.
									m_pPriceData_Mileage_RandomBoxType = ERandomBoxType.ERandomBoxType_Character;
									SetGotcha(10, m_pPriceData_Ten, EUserActionType.EUserActionType_RandomBoxMileageCharacter, EOpenType.EOpenType_MileageCharacter);
								}
							}
						   , null, DataManager.Instance().GetGameText("MilageGotcha_Hero_Popup_Text"));
				}
				break;
			case "MileageEquipButton":
				{
					UIManager.Instance().OpenPopup(
							delegate(bool bOk)
							{
								if (bOk)
								{
									m_pPriceData_Mileage_RandomBoxType = ERandomBoxType.ERandomBoxType_Equipment;
									SetGotcha(10, m_pPriceData_Ten, EUserActionType.EUserActionType_RandomBoxMileageEquipment, EOpenType.EOpenType_MileageEquipment);
								}
							}
						   , null, DataManager.Instance().GetGameText("MilageGotcha_Gear_Popup_Text"));
				}
				break;
		}

		// Every click is also forwarded to the tab grid, including ones handled above, so tab
		// buttons keep working.
		m_TopMenuDragGrid.OnClick(gs);
	}

	/// <summary>
	/// 메인 UI를 닫음
	/// </summary>
	public override bool CloseUI()
	{
		// A close is already counting down, so this returns true without doing it again.
		if (m_iCloseCount > 0)
			return true;

		GotchaResultUI pResultUI = (GotchaResultUI)UIManager.Instance().GetUI("GotchaResultUI");
		// With a result screen open, closing acts on that screen first and leaves this UI open.
		if (pResultUI != null)
		{
			pResultUI.CloseButton();
			return true;
		}

		// While the presentation runs, closing is refused but still reported as handled.
		if (m_GachaEffectState != GachaEffectState.NONE)
			return true;

		// Removal is deferred five Update frames, and the lobby is shown again right away.
		m_iCloseCount = 5;

		LobbyUI pLUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if (pLUI != null)
		{
			pLUI.SetActive(true);
			pLUI.m_pGotchaUI = null;
		}

		return true;
	}

	/// <summary>
	/// 가챠의 결과 상태를 구함
	/// </summary>
	public int GetGotchaResultState()
	{
		return m_iGotchaResultState;
	}

	/// <summary>
	/// 모델 로드 가능 여부 체크
	/// </summary>
	public void CheckLoadModelPossible()
	{
		// Runs only while the UI is hidden, ticking the unit until both managers report loading
		// complete, then shows the screen once.
		if (GetActive() == true)
			return;

		if (m_pUnit != null)
			m_pUnit.Update();

		if (AssetManager.Instance().IsLoadComplete() == true && ModelManager.Instance().IsLoadComplete() == true)
		{
			SetActive(true);

			LobbyUI pLUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
			if (pLUI != null)
				pLUI.SetActive(false);

			m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Appearance, false);
			m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_INN);
		}
		else
		{
			SetActive(false);
		}
	}

	/// <summary>
	/// 유닛의 상태를 갱신
	/// </summary>
	public void Update_Unit()
	{
		// While the unit is inactive, it only advances its activation counter and skips animation
		// handling.
		if (m_pUnit.GetActive() == false)
		{
			m_pUnit.SetActiveCount();
			return;
		}

		// 에니메이션 상태체크
		if (m_pUnit.GetDraw().GetOwnwerModel() != null && m_pUnit.GetDraw().IsPlayAnimation() == false)
			m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, true);

		AniEventInfo pAniInfo = m_pUnit.GetDraw().GetAniEvent();
		// UI input is enabled only for the resting and click motions, so it stays off during the
		// Skill3 and Skill4 pull motions until they finish and return to idle.
		if (m_ePrvAniType != m_pUnit.GetDraw().GetAnimType())
		{
			if (m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_AttackIdle || m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_Appearance ||
				m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_Skill1 || m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_Skill2)
			{
				UIManager.Instance().SetUIInteractiveEnable(true);
			}
			else
			{
				UIManager.Instance().SetUIInteractiveEnable(false);
			}
		}

		m_pUnit.Update();
		m_ePrvAniType = m_pUnit.GetDraw().GetAnimType();
	}

	public void CreateResultUI()
	{
		// With no rewards from the last reply, no result screen is created.
		if (m_pNowGotchaData.pRewardInfo == null || m_pNowGotchaData.pRewardInfo.Length <= 0)   
			return;

		// The result UI is requested by name; Accest_GotchaResultUI_Callback fills it once it
		// exists.
		UIManager.Instance().AddUI("GotchaResultUI", Accest_GotchaResultUI_Callback, 0);
	}

	/// <summary>
	/// InfoData에 아이템을 셋팅 함
	/// </summary>
	public void SetItemCount(JPPacketRandomBoxBuyAck Ack)
	{
		// A reply with no data clears the rewards and leaves the presentation idle, so the panels
		// stay faded until OnBuy or other code restores them.
		if (Ack.m_DataCount <= 0)
		{
			m_pNowGotchaData.pRewardInfo = null;
			return;
		}

		// Copies the item TID and count for each of the first m_DataCount entries in the reply,
		// then starts the presentation.
		m_pNowGotchaData.pRewardInfo = new RewardInfo[Ack.m_DataCount];
		for(int i=0; i< m_pNowGotchaData.pRewardInfo.Length; i++)
		{
			m_pNowGotchaData.pRewardInfo[i] = new RewardInfo();
			m_pNowGotchaData.pRewardInfo[i].m_TID = Ack.m_Data[i].m_ItemTID;
			m_pNowGotchaData.pRewardInfo[i].m_Count = Ack.m_Data[i].m_ItemCount;
		}
		
		SetGachaEffectState(GachaEffectState.START);
	}

	/// <summary>
	/// 가챠 화면에 아이템과 이펙트의 표시를 체크
	/// </summary>
	public void Accest_GotchaResultUI_Callback(UIBase pUi, int iSel)
	{
		// Turns input back on, because the pull motions turned it off in Update_Unit.
		UIManager.Instance().SetUIInteractiveEnable(true, true);

		// If the rewards are gone by the time the result UI exists, it is removed right away.
		if (m_pNowGotchaData.pRewardInfo == null || m_pNowGotchaData.pRewardInfo.Length <= 0)
		{
			UIManager.Instance().RemoveUI("GotchaResultUI");
			return;
		}

		for (var i = 0; i < m_pNowGotchaData.pRewardInfo.Length; i++)
		{
			((GotchaResultUI)pUi).SetItemInfos(m_pNowGotchaData.pRewardInfo[i].m_TID, m_pNowGotchaData.pRewardInfo[i].m_Count);
		}

		((GotchaResultUI)pUi).UISettingFinish(m_vecItemStart3DPoint, m_pEffCamera);
		UpdateMileageInfo();
	}

	/// <summary>
	/// 가챠 Data Setting
	/// </summary>
	public void SetGotchaDataSetting(GotchaData pData)
	{
		// Sets fade-out state 1 before sending, so the panels begin to hide while the reply is
		// pending.
		m_pNowGotchaData = pData;
		m_iGotchaResultState = 1;

		// Mileage pulls send the box type chosen by the mileage button in place of the Mileage
		// type itself.
		if (m_pNowGotchaData.m_eERandomBoxType != ERandomBoxType.ERandomBoxType_Mileage)
			JCNetworkManager.Instance.SendRandomBoxBuyReq(OnBuy, m_pNowGotchaData.m_eERandomBoxType, m_pNowGotchaData.m_eOpenType);
		else
			JCNetworkManager.Instance.SendRandomBoxBuyReq(OnBuy, m_pPriceData_Mileage_RandomBoxType, m_pNowGotchaData.m_eOpenType);
	}

	/// <summary>
	/// 가챠 Data Setting
	/// </summary>
	public void SetGotchaDataSetting()
	{
		// Resends the request using the current pull data as it is, with no mileage handling.
		m_iGotchaResultState = 1;
		JCNetworkManager.Instance.SendRandomBoxBuyReq(OnBuy, m_pNowGotchaData.m_eERandomBoxType, m_pNowGotchaData.m_eOpenType);
	}

	/// <summary>
	/// 뽑기 구입 완료시 호출
	/// </summary>
	public void OnBuy(short sError)
	{
		// Each failure case moves the fade state from 1 to 2 so the panels come back. Success
		// needs rewards already stored in pRewardInfo, and this method only checks them.
		if (sError != 0) { m_iGotchaResultState++; return; }

		if (m_pNowGotchaData == null) { m_iGotchaResultState++; DataManager.LogError("Gotcha m_pNowGotchaData Null");  return;}

		if (m_pNowGotchaData.pRewardInfo == null || m_pNowGotchaData.pRewardInfo.Length <= 0) { m_iGotchaResultState++; DataManager.LogError("Gotcha m_pNowGotchaData.pRewardInfo Null or Zero"); return; }
	}

	public void SendFirstRandomBoxTutorial()
	{
		// Sends the first-pull tutorial clear only for a single character pull while bit value 2
		// of m_Tutorial is clear.
		if (m_pNowGotchaData.m_eERandomBoxType == ERandomBoxType.ERandomBoxType_Character && m_pNowGotchaData.m_iItemCnt == 1 && (JCNetworkManager.Instance.m_Tutorial & 2) == 0)
		{
			JCNetworkManager.Instance.SendTutorialClearReq(ETutorialType.ETutorialType_FirstRandomBox, null);
		}
	}

	/// <summary>
	/// 뽑기 결과창이 나간 뒤 호출됨
	/// </summary>
	public void OnReleseGotchaResultUI()
	{
		m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_BUY);
		// Starts the fade-in handled by Update, which returns to 0 once the main panel is opaque.
		m_iGotchaResultState = 2;
	}

	/// <summary>
	/// 무료 뽑기 상태를 얻어옴
	/// </summary>
	public bool GetFreeGotchSelectState()
	{
		// Always returns false.
		return false;
	}

	/// <summary>
	/// 마일리지 모드 구분
	/// </summary>
	public bool IsMileageMode()
	{
		// True only for the two mileage open types, whatever the box type.
		if (m_pNowGotchaData.m_eOpenType == EOpenType.EOpenType_MileageCharacter || 
			m_pNowGotchaData.m_eOpenType == EOpenType.EOpenType_MileageEquipment)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// 마일리지 정보 Update
	/// </summary>
	public void UpdateMileageInfo()
	{
	}

	/// <summary>
	/// 랜덤박스 종류 획득
	/// </summary>
	public ERandomBoxType GetRandomBoxType()
	{
		return m_pNowGotchaData.m_eERandomBoxType;
	}

	/// <summary>
	/// 오픈 종류 획득
	/// </summary>
	public EOpenType GetOpenType()
	{
		return m_pNowGotchaData.m_eOpenType;
	}

	/// <summary>
	/// 캐릭터 / 장비 구분
	/// </summary>
	public void SetGotchaType(int ID)
	{
		// The ID selects the random-box main data; an unknown ID leaves all prices, the banner and
		// the buttons unchanged.
		m_RandomboxMainData = DataManager.Instance().GetRandomboxMainItem(ID);
		if (m_RandomboxMainData == null)
		{
			return;
		}

		m_pNowGotchaData.m_eERandomBoxType = (ERandomBoxType)m_RandomboxMainData.GetBoxType();

		// Each box type maps to its own one- and ten-pull price and action type. Any type without
		// a case, such as Mileage, keeps the previous tab's prices.
		switch (m_pNowGotchaData.m_eERandomBoxType)
		{
			case ERandomBoxType.ERandomBoxType_Character:
				{
					m_pPriceData_One = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxCharacterOne);
					m_pPriceData_Ten = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxCharacterTen);
					m_pPriceData_One_ActionType = EUserActionType.EUserActionType_RandomBoxCharacterOne;
					m_pPriceData_Ten_ActionType = EUserActionType.EUserActionType_RandomBoxCharacterTen;
				}
				break;
			case ERandomBoxType.ERandomBoxType_Equipment:
				{
					m_pPriceData_One = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEquipmentOne);
					m_pPriceData_Ten = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEquipmentTen);
					m_pPriceData_One_ActionType = EUserActionType.EUserActionType_RandomBoxEquipmentOne;
					m_pPriceData_Ten_ActionType = EUserActionType.EUserActionType_RandomBoxEquipmentTen;
				}
				break;
			case ERandomBoxType.ERandomBoxType_Normal:
				{
					m_pPriceData_One = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxNormalOne);
					m_pPriceData_Ten = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxNormalTen);
					m_pPriceData_One_ActionType = EUserActionType.EUserActionType_RandomBoxNormalOne;
					m_pPriceData_Ten_ActionType = EUserActionType.EUserActionType_RandomBoxNormalTen;
				}
				break;
			case ERandomBoxType.ERandomBoxType_Premium:
				{
					m_pPriceData_One = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxPremiumOne);
					m_pPriceData_Ten = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxPremiumTen);
					m_pPriceData_One_ActionType = EUserActionType.EUserActionType_RandomBoxPremiumOne;
					m_pPriceData_Ten_ActionType = EUserActionType.EUserActionType_RandomBoxPremiumTen;
				}
				break;
			case ERandomBoxType.ERandomBoxType_Event_1:
				{
					m_pPriceData_One = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent1One);
					m_pPriceData_Ten = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent1Ten);
					m_pPriceData_One_ActionType = EUserActionType.EUserActionType_RandomBoxEvent1One;
					m_pPriceData_Ten_ActionType = EUserActionType.EUserActionType_RandomBoxEvent1Ten;
				}
				break;
			case ERandomBoxType.ERandomBoxType_Event_2:
				{
					m_pPriceData_One = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent2One);
					m_pPriceData_Ten = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent2Ten);
					m_pPriceData_One_ActionType = EUserActionType.EUserActionType_RandomBoxEvent2One;
					m_pPriceData_Ten_ActionType = EUserActionType.EUserActionType_RandomBoxEvent2Ten;
				}
				break;
			case ERandomBoxType.ERandomBoxType_Event_3:
				{
					m_pPriceData_One = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent3One);
					m_pPriceData_Ten = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent3Ten);
					m_pPriceData_One_ActionType = EUserActionType.EUserActionType_RandomBoxEvent3One;
					m_pPriceData_Ten_ActionType = EUserActionType.EUserActionType_RandomBoxEvent3Ten;
				}
				break;
			case ERandomBoxType.ERandomBoxType_Event_4:
				{
					m_pPriceData_One = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent4One);
					m_pPriceData_Ten = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent4Ten);
					m_pPriceData_One_ActionType = EUserActionType.EUserActionType_RandomBoxEvent4One;
					m_pPriceData_Ten_ActionType = EUserActionType.EUserActionType_RandomBoxEvent4Ten;
				}
				break;
			case ERandomBoxType.ERandomBoxType_Event_5:
				{
					m_pPriceData_One = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent5One);
					m_pPriceData_Ten = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent5Ten);
					m_pPriceData_One_ActionType = EUserActionType.EUserActionType_RandomBoxEvent5One;
					m_pPriceData_Ten_ActionType = EUserActionType.EUserActionType_RandomBoxEvent5Ten;
				}
				break;
		}

		m_MainRollingBanner.SetInfo(ID);
		m_Url = m_RandomboxMainData.GetUrl();

		// Refresh runs last, so the buttons reflect the new box type, prices and link.
		Refresh();
	}

	/// <summary>
	/// UI 갱신
	/// </summary>
	public void Refresh()
	{
		if (m_RandomboxMainData == null)
		{
			return;
		}

		float fMileageCount = 0;
		// Mileage percent is the material count over 10000, clamped to 0 to 100; for example, a
		// count of 2500 gives 25, a gauge fill of 0.25 and the label "25.00%".
		JCItemMaterial pItem = JCNetworkManager.Instance.GetItemMaterialInfo(2283);
		if (pItem != null)
		{
			fMileageCount = (pItem.m_Count * 100.0f) / 10000.0f;
		}

		if (fMileageCount <= 0)
			fMileageCount = 0.0f;
		else if (fMileageCount >= 100.0f)
			fMileageCount = 100.0f;

		// Every button is looked up by name on each refresh; the Mileage box type hides the pull
		// and arrow buttons and shows only the two mileage buttons.
		UIButton[] pButtonArray = m_pParent.GetComponentsInChildren<UIButton>(true);
		for (int i= 0; i < pButtonArray.Length; ++i)
		{
			switch (pButtonArray[i].name)
			{
				case "Button2":
					{
						switch (m_pNowGotchaData.m_eERandomBoxType)
						{
							case ERandomBoxType.ERandomBoxType_Mileage:
								{
									SetActive(pButtonArray[i], false);
								}
								break;

							default:
								{
									SetPrice(pButtonArray[i].gameObject, m_pPriceData_One);

									// When a free pull is available, the paid single button is
									// hidden and FreeSummonButton takes its place.
									if (m_TopMenuDragGrid.GetFreeGotchaState() == false)
									{
										SetActive(pButtonArray[i], true);
									}
									else
									{
										SetActive(pButtonArray[i], false);
									}
								}
								break;
						}
					}
					break;

				case "Button1":
					{
						switch (m_pNowGotchaData.m_eERandomBoxType)
						{
							case ERandomBoxType.ERandomBoxType_Mileage:
								{
									SetActive(pButtonArray[i], false);
								}
								break;
							default:
								{
									SetActive(pButtonArray[i], true);
									SetPrice(pButtonArray[i].gameObject, m_pPriceData_Ten);
								}
								break;
						}
					}
					break;

				case "FreeSummonButton":
					{
						if (m_TopMenuDragGrid.GetFreeGotchaState() == true)
						{
							SetActive(pButtonArray[i], true);
							// Records the free state seen here so Update can detect when the grid
							// reports a change.
							m_PrevFreeState = true;
						}
						else
						{
							SetActive(pButtonArray[i], false);
							m_PrevFreeState = false;
						}
					}
					break;

				case "DetailViewButton_Common":
					{
						SetActive(pButtonArray[i], false);
					}
					break;

				case "DetailViewButton_Jpn":
					{
						if (m_Url != string.Empty)
						{
							SetActive(pButtonArray[i], true);
						}
						else
						{
							SetActive(pButtonArray[i], false);
						}
					}
					break;

				case "MileageHeroButton":
					{
						switch (m_pNowGotchaData.m_eERandomBoxType)
						{
							case ERandomBoxType.ERandomBoxType_Mileage:
								{
									SetActive(pButtonArray[i], true);

									// 100%가 안될 경우 뽑기 못하게 막음.
									if (fMileageCount < 100.0f)
										SetEnabled(pButtonArray[i], false);
									else
										SetEnabled(pButtonArray[i], true);
								}
								break;

							default:
								{
									SetActive(pButtonArray[i], false);
								}
								break;
						}
					}
					break;

				case "MileageEquipButton":
					{
						switch (m_pNowGotchaData.m_eERandomBoxType)
						{
							case ERandomBoxType.ERandomBoxType_Mileage:
								{
									SetActive(pButtonArray[i], true);

									// 100%가 안될 경우 뽑기 못하게 막음.
									if (fMileageCount < 100.0f)
										SetEnabled(pButtonArray[i], false);
									else
										SetEnabled(pButtonArray[i], true);
								}
								break;

							default:
								{
									SetActive(pButtonArray[i], false);
								}
								break;
						}
					}
					break;

				case "PrevButton":
					{
						switch (m_pNowGotchaData.m_eERandomBoxType)
						{
							case ERandomBoxType.ERandomBoxType_Mileage:
								{
									SetActive(pButtonArray[i], false);
								}
								break;

							default:
								{
									SetActive(pButtonArray[i], true);
								}
								break;
						}
					}
					break;

				case "NextButton":
					{
						switch (m_pNowGotchaData.m_eERandomBoxType)
						{
							case ERandomBoxType.ERandomBoxType_Mileage:
								{
									SetActive(pButtonArray[i], false);
								}
								break;

							default:
								{
									SetActive(pButtonArray[i], true);
								}
								break;
						}
					}
					break;

			}
		}

		UISprite[] pUISprites = m_pParent.GetComponentsInChildren<UISprite>(true);
		for (int i=0; i< pUISprites.Length; i++)
		{
			switch (pUISprites[i].name)
			{
				case "MileageGaugeBar":
					{
						pUISprites[i].fillAmount = fMileageCount / 100.0f;
					}
					break;

				case "MileageSelSprite":
					{
						switch (m_pNowGotchaData.m_eERandomBoxType)
						{
							case ERandomBoxType.ERandomBoxType_Mileage:
								{
									SetActive(pUISprites[i], true);
								}
								break;

							default:
								{
									SetActive(pUISprites[i], false);
								}
								break;
						}
					}
					break;

				case "MileageFull":
					{
						if (fMileageCount < 100.0f)
						{
							SetActive(pUISprites[i], false);
						}
						else
						{
							SetActive(pUISprites[i], true);
						}

					}
					break;

				case "MileageHeroNew":
				case "MileageEquipNew":
					{
						SetActive(pUISprites[i], false);
					}
					break;
			}
		}

		UILabel[] pUILabels = m_pParent.GetComponentsInChildren<UILabel>(true);
		for (int i=0; i< pUILabels.Length; i++)
		{
			switch (pUILabels[i].name)
			{
				case "MileageCountLabel":
					{
						pUILabels[i].text = fMileageCount.ToString("F2") + "%";
					}
					break;
			}
		}	

		// The first-pull effect is considered only for box type 3 while no pull is running or the
		// camera is returning.
		if(m_RandomboxMainData.GetBoxType() == 3 && (m_GachaEffectState == GachaEffectState.NONE || m_GachaEffectState == GachaEffectState.RETURN))
		{
			// Shown outside the tutorial while bit value 2 of m_Tutorial is clear, and destroyed
			// otherwise.
			if(!TutorialManager.IsVisible() && (JCNetworkManager.Instance.m_Tutorial & 2) == 0)
			{
				ShowdFxFirstGotcha();
			}
			else if(m_pFxFirstGotcha != null)
			{
				UIManager.Instance().Destroy2DEffect(m_pFxFirstGotcha);
				m_pFxFirstGotcha = null;
			}

			// After a single character pull returns, the effect is removed even though the check
			// above may have just shown it.
			if(m_eSelectActionType == EUserActionType.EUserActionType_RandomBoxCharacterOne && m_GachaEffectState == GachaEffectState.RETURN)
			{
				if(m_pFxFirstGotcha != null)
				{
					UIManager.Instance().Destroy2DEffect(m_pFxFirstGotcha);
					m_pFxFirstGotcha = null;
				}
			}
		}
		else
		{
			// Any other box type, or a pull in progress, removes the effect.
			if (m_pFxFirstGotcha != null)
			{
				UIManager.Instance().Destroy2DEffect(m_pFxFirstGotcha);
				m_pFxFirstGotcha = null;
			}
		}
	}

	/// <summary>
	/// 가격
	/// </summary>
	private void SetPrice(GameObject Obj, PriceData m_pPriceData)
	{
		// Fills the price label with the amount and sets the currency icon from the price type.
		UILabel[] pUILabels = Obj.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < pUILabels.Length; i++)
		{
			switch (pUILabels[i].name)
			{
				case "PriceLabel":
					{
						pUILabels[i].text = m_pPriceData.GetAmount().ToString();
					}
					break;
			}
		}

		UISprite[] pUISprites = Obj.GetComponentsInChildren<UISprite>(true);
		for (int i = 0; i < pUISprites.Length; i++)
		{
			switch (pUISprites[i].name)
			{
				case "PriceIcon":
					{
						UIBase.SetPaySprite(pUISprites[i], m_pPriceData.GetType());
					}
					break;

				case "Button1New":
				case "Button2New":
					{
						// The "New" badges show only for gold, the two dia types and coin prices.
						if (m_pPriceData.GetType() == ItemTable.eTYPE.eTYPE_GOLD ||
							m_pPriceData.GetType() == ItemTable.eTYPE.eTYPE_DIA ||
							m_pPriceData.GetType() == ItemTable.eTYPE.eTYPE_DIA2 ||
							m_pPriceData.GetType() == ItemTable.eTYPE.eTYPE_COIN)
						{
							SetActive(pUISprites[i], true);
						}
						else
							SetActive(pUISprites[i], false);
					}
					break;
			}
		}
	}
	/// <summary>
	/// 다이아 부족 체크 및 GotchaState설정
	/// </summary>
	public void SetGotcha(int nItemCnt, PriceData pPrice, EUserActionType ActionType, EOpenType eOpenType)
	{
		// Stores count, price and action first, so SetGotchaRetry and PopupCallBack_BuyItem can
		// reuse them.
		m_pNowGotchaData.m_iItemCnt = nItemCnt;
		m_pNowGotchaData.m_pPriceData = pPrice;
		m_eSelectActionType = ActionType;

		// Free is treated like Normal here. The grid's current free state decides again, so a
		// retry of a free pull becomes paid once the free pull is used.
		if (eOpenType == EOpenType.EOpenType_Normal || eOpenType == EOpenType.EOpenType_Free)
		{
			m_pNowGotchaData.m_eAniType = eAniType.eAni_Skill3;
			if (m_TopMenuDragGrid.GetFreeGotchaState() == true)
			{
				// Free pulls skip the buy popup and send the request at once.
				m_pNowGotchaData.m_eOpenType = EOpenType.EOpenType_Free;
				SetGotchaDataSetting(m_pNowGotchaData);
				return;
			}
			else
			{
				m_pNowGotchaData.m_eOpenType = EOpenType.EOpenType_Normal;
			}
		}
		else if(eOpenType == EOpenType.EOpenType_Bundle)
		{
			m_pNowGotchaData.m_eAniType = eAniType.eAni_Skill4;
			m_pNowGotchaData.m_eOpenType = EOpenType.EOpenType_Bundle;
		}
		else if(eOpenType == EOpenType.EOpenType_MileageCharacter || eOpenType == EOpenType.EOpenType_MileageEquipment)
		{
			// Mileage pulls send directly and close any open result screen, with no buy popup.
			m_pNowGotchaData.m_eAniType = eAniType.eAni_Skill3;
			m_pNowGotchaData.m_eOpenType = eOpenType;
			SetGotchaDataSetting(m_pNowGotchaData);
			UIManager.Instance().RemoveUI("GotchaResultUI");
			return;
		}

		// Paid normal and bundle pulls, and any open type not matched above, go through the buy
		// popup; only its OK path sends the request.
		UIManager.Instance().OpenBuyPopup("AddCoinPopupUI", ActionType, 0, 0, new PopupCallBack(PopupCallBack_BuyItem)
										, (UICallback)null);
	}

	public void PopupCallBack_BuyItem(bool bOk)
	{
		if (!bOk)
			return;

		// Sends the request with the stored pull data. Retry mode is set on any open result screen
		// before RemoveUI, so the flag is in place when it is removed.
		SetGotchaDataSetting(m_pNowGotchaData);
		GotchaResultUI pResultUI = (GotchaResultUI)UIManager.Instance().GetUI("GotchaResultUI");
		if (pResultUI != null)
		{
			pResultUI.SetRetryMode(true);
		}

		UIManager.Instance().RemoveUI("GotchaResultUI");
	}

	/// <summary>
	/// 가챠 비디오 이펙트 재생 상태 갱신
	/// </summary>
	private void UpdataGachaBuyEffect()
	{
		if (m_GachaEffectState == GachaEffectState.NONE)
			return;
		switch (m_GachaEffectState)
		{
			case GachaEffectState.MOVE:
				{
					// The first-pull effect is cleared as soon as the camera starts moving.
					if (m_pFxFirstGotcha != null) {
						UIManager.Instance().Destroy2DEffect(m_pFxFirstGotcha);
						m_pFxFirstGotcha = null;
					}

					// m_Tick grows at twice real time, so the move ends after about 0.5 unscaled
					// seconds.
					m_Tick += Time.unscaledDeltaTime * 2;
					// Ratio = (pi / 2) * min(1, tick), so sin(Ratio) eases out from 0 to 1. At
					// tick 0.5, sin(0.785) is about 0.707, and the camera x is 51 + (-52 * 0.707),
					// about 14.2.
					float Ratio = 3.141592f * Mathf.Min(1, m_Tick) * 90 / 180.0f;

					Vector3 vecPos = Vector3.Lerp(m_ChBasePos, m_ChTargetPos, Mathf.Sin(Ratio));
					m_pChaCamera.transform.localPosition = vecPos;

					Vector3 vecRot = Vector3.Lerp(m_ChBaseRot, m_ChTargetRot, Mathf.Sin(Ratio));
					m_pChaCamera.transform.localEulerAngles = vecRot;

					if (m_Tick > 1.0f)
					{
						SetGachaEffectState(GachaEffectState.ANI);
					}

					// Input stays off on every MOVE frame.
					UIManager.Instance().SetUIInteractiveEnable(false);
				}break;

			case GachaEffectState.ANI:
				{
					// 버튼을 누른타입임.
					if (m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_Skill3
						|| m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_Skill4)
					{
						float fKeyTimes = 0.0f;
						// Fraction of the animation at which the burst plays: the first value for
						// Skill3 (single) and the second for Skill4 (bundle).
						float[] fKeyTime = new float[] { 0.631128f, 0.679292f };
						float fSize = 1.0f;
						string Name = null;
						// 버튼을 누른타입에 따라 이펙트 파일이 틀림.
						if (m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_Skill3)
						{
							Name = "NPC0999_ATK1_SMOKE_BOOM";
							fKeyTimes = fKeyTime[0];
						}
						else
						{
							Name = "NPC0999_ATK2_SMOKE_BOOM";
							fKeyTimes = fKeyTime[1];
						}

						float fBeforeFrame = m_pUnit.GetDraw().GetBeforeFrame();
						float fAnimFrame = m_pUnit.GetDraw().GetAnimFrame();
						float fAnimLength = m_pUnit.GetDraw().GetAnimLength();
						float fCBF = fBeforeFrame / fAnimLength;
						float fCAF = fAnimFrame / fAnimLength;

						// Fires on the one frame where playback crosses the key fraction. For
						// example, with length 2.0, a previous frame of 1.25 (0.625) and a current
						// frame of 1.28 (0.64) cross 0.631 for Skill3.
						if (fCBF < fKeyTimes && fCAF >= fKeyTimes)
						{
							Transform Tran = m_pUnit.GetDraw().FindTransform("fire_dummy");

							// Moves the dummy's offset from the character camera over to the
							// effect camera; this works because Create gave both cameras the same
							// rotation and scale.
							Vector3 vecPos = Tran.position - m_pChaCamera.transform.position;
							vecPos = vecPos + m_pEffCamera.transform.position;
							m_vecItemStart3DPoint = D2DPoint(m_pEffCamera, vecPos);

							EffectManager.Instance().PlayEffect(Name, vecPos, 0.0f, fSize);

							// The result UI opens at the burst, while the phase stays ANI until
							// something requests RETURN.
							CreateResultUI();
						}
					}
				} break;

			case GachaEffectState.RETURN:
				{
					// Same 0.5-second eased blend as MOVE, running from the target pose back to
					// the base pose, and then the phase goes to NONE.
					m_Tick += Time.unscaledDeltaTime * 2;
					float Ratio = 3.141592f * Mathf.Min(1, m_Tick) * 90 / 180.0f;

					Vector3 vecPos = Vector3.Lerp(m_ChTargetPos, m_ChBasePos, Mathf.Sin(Ratio));
					m_pChaCamera.transform.localPosition = vecPos;

					Vector3 vecRot = Vector3.Lerp(m_ChTargetRot, m_ChBaseRot, Mathf.Sin(Ratio));
					m_pChaCamera.transform.localEulerAngles = vecRot;

					if (m_Tick > 1.0f)
					{
						SetGachaEffectState(GachaEffectState.NONE);
					}
				} break;
		}
	}

	public void SetGachaEffectState(GachaEffectState State)
	{
		// Every phase change restarts the blend timer, including a START that changes nothing.
		m_Tick = 0.0f;

		switch (State)
		{
			case GachaEffectState.START:
				{
					// A START that arrives during ANI replays the pull animation in place, with no
					// camera move, because the camera is already at the target.
					if (m_GachaEffectState == GachaEffectState.ANI)
					{
						SetGachaEffectState(GachaEffectState.ANI);
					}
					else
					{
						m_GachaEffectState = GachaEffectState.MOVE;
					}
				} break;

			case GachaEffectState.ANI:
				{
					// Plays the animation chosen by SetGotcha: Skill3 for single and mileage
					// pulls, Skill4 for bundles.
					m_pUnit.GetDraw().PlayAnimAction(m_pNowGotchaData.m_eAniType, true);
					m_GachaEffectState = State;
				} break;

			case GachaEffectState.RETURN:
				{
					// RETURN takes effect only from ANI; from any other phase the state is kept,
					// but Refresh still runs.
					if (m_GachaEffectState == GachaEffectState.ANI)
					{
						m_GachaEffectState = State;
					}

					Refresh();
				} break;

			default:
				m_GachaEffectState = State;
				break;
		}
	}

	/// <summary>
	/// 가챠 Retry Request
	/// </summary>
	public void SetGotchaRetry()
	{
		// Repeats the last pull with the same count passed on to SetGotcha.
		BuyGotchaClick(m_pNowGotchaData.m_iItemCnt, m_pNowGotchaData.m_pPriceData, m_eSelectActionType, m_pNowGotchaData.m_eOpenType);
	}

	public void TutorialSetGotcha()
	{
		m_pNowGotchaData.m_iItemCnt = 1;
		m_pNowGotchaData.m_pPriceData = m_pPriceData_One;
		// Sets up a single pull with the one-pull price and action, like the single-button path of
		// SetGotcha without the mileage caution.
		m_eSelectActionType = m_pPriceData_One_ActionType;

		m_pNowGotchaData.m_eAniType = eAniType.eAni_Skill3;
		if (m_TopMenuDragGrid.GetFreeGotchaState() == true)
		{
			m_pNowGotchaData.m_eOpenType = EOpenType.EOpenType_Free;
			SetGotchaDataSetting(m_pNowGotchaData);
			return;
		}
		else
		{
			m_pNowGotchaData.m_eOpenType = EOpenType.EOpenType_Normal;
		}

		UIManager.Instance().OpenBuyPopup("AddCoinPopupUI", m_eSelectActionType, 0, 0, new PopupCallBack(PopupCallBack_BuyItem)
										, delegate(UIBase pUI, int iSel)
										{
											// When the buy popup is built, its quantity label is
											// replaced with "FREE" and its "Free" object is shown.
											if (pUI != null)
											{
												var list = pUI.GetParentUI().GetComponentsInChildren<Transform>(true);
												for (int i = 0; i < list.Length; i++)
												{
													if (list[i].name == "QuantityLabel")
													{
														list[i].GetComponent<UILabel>().text = "FREE";
													}
													else if (list[i].name == "Free")
													{
														list[i].gameObject.SetActive(true);
													}
												}
											}
										});
	}

	public void TutorialHideEffect()
	{
		// Starts the fade-out and the pull presentation without a network request, then closes the
		// buy popup.
		m_iGotchaResultState = 1;
		SetGachaEffectState(GachaEffectState.START);

		UIManager.Instance().RemoveUI("AddCoinPopupUI");
	}

	public void TutorialShowEffect()
	{
		// Starts the fade-in and camera return, and relabels the single button's price "FREE". The
		// label is found by its grandparent being named Button2.
		m_iGotchaResultState = 2;
		SetGachaEffectState(GachaEffectState.RETURN);

		UILabel[] pUILabels = m_pParent.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < pUILabels.Length; i++)
		{
			if (pUILabels[i].name == "PriceLabel" && pUILabels[i].transform.parent.parent.name == "Button2")
			{
				pUILabels[i].text = "FREE";
			}
		}

		UIManager.Instance().RemoveUI("AddCoinPopupUI");
	}

	public void RefreshItemInfo()
	{
		Refresh();
	}

	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
	}

	private void ShowdFxFirstGotcha()
	{
		if (m_pFxFirstGotcha == null)
		{
			// Created only once; later calls keep the existing effect. It is placed at a fixed
			// offset from the parent's local position.
			m_pFxFirstGotcha = UIManager.Instance().Create2DEffect("FxFirstGotcha", true);

			if (m_pFxFirstGotcha != null)
                UIManager.Instance().SetUI2DEffectPos(m_pFxFirstGotcha, new Vector3(m_pParent.transform.localPosition.x + 1.307f, m_pParent.transform.localPosition.y - 2.828f, m_pParent.transform.localPosition.z));
		}
	}

}
