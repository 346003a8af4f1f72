/*
 * Drives a conquest map screen: a 13-stage path of Mark buttons over scrolling panels, a 3D leader
 * unit that walks between stages, a floor list of friends' progress, and four reward-box effects.
 * InitUI binds widgets by object name and captures base panel positions. Update then runs each
 * frame: a close countdown, horizontal drag scrolling, a fade-out/fade-in state machine, unit
 * walking and the next-stage highlight. Clicking a Mark walks the unit to the next stage; on
 * arrival either a start popup opens or clicks wait on the server. Server replies, ConquestOpen
 * and ConquestFadeStart move the current stage, normally the conquest TID minus one.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConquestUI : UIBase {
	/// <summary>
	/// 3D model of the leader-slot character. InitUnit rebuilds it and ReleaseUnit drops it, so it
	/// is null whenever no model could be built.
	/// </summary>
	protected GameUnit			m_pUnit;
	protected JCItemCharacter	m_pServerUnit;
	protected CharacterData		m_pClientData;
	protected Camera			m_pCamera;

	private UIButton			m_pCurrButton;
	private UIButton			m_pNextButton;
	private UIButton			m_pButtonInit;
	/// <summary>
	/// Every UIButton under the parent, captured once in InitUI. MoveUnit and the stage-button loop
	/// search it by name, so it must be filled before either runs.
	/// </summary>
	private UIButton[]			m_pButtonList = null;
	/// <summary>
	/// Slot i holds the button named Mark plus i, so the 13 entries match Mark0 to Mark12 and the
	/// bound m_iMaxStage.
	/// </summary>
	private UIButton[]			m_pStageList = new UIButton[13];
	/// <summary>
	/// Six floor rows in the scroll list. The next two arrays run parallel to them: the friend
	/// button in each row and the friend shown in that row.
	/// </summary>
	private UIButton[]			m_pButtonFloor = new UIButton[6];
	private UIButton[]			m_pButtonFriend = new UIButton[6];
	private JCFriend[]			m_pFriendList = new JCFriend[6];
	/// <summary>
	/// Up to five friends on the player's own TID, shown as icons; any friends beyond five are only
	/// counted in m_pLabelFriendNumber.
	/// </summary>
	private UIButton[]			m_pButtonFriendExt = new UIButton[5];
	private UITexture[]			m_pTextureFriendExt = new UITexture[5];
	private JCFriend[]			m_pFriendListExt = new JCFriend[5];
	private UIPanel				m_pPanelStage;
	private UIPanel				m_pPanelBG;
	private UIPanel				m_pPanelFX;
	private UIPanel				m_pPanelList;
	private GameObject			m_pObjectMap = null;
	private UILabel				m_pLabelFriendNumber = null;

	// Conquest Fade
	private UIPanel				m_pPanelFade;
	private UISprite			m_pSpriteFade;
	/// <summary>
	/// Time.time when the current fade half began; each half lasts one second.
	/// </summary>
	private float				m_fFadeTimer;

	/// <summary>
	/// Overlay alpha, 0 to 255, recomputed each frame from the elapsed fade time.
	/// </summary>
	private int					m_iFadeAlpha;
	/// <summary>
	/// Holds FADE_NONE, FADE_OUT or FADE_IN, and Update switches on it.
	/// </summary>
	private int					m_iFadeStep;

	/// <summary>
	/// Stage index before the last ConquestOpen; ConquestFadeStart uses it to choose where the walk
	/// starts.
	/// </summary>
	private int					m_iOldStage;
	/// <summary>
	/// Zero-based current stage: conquest TID minus one, or 12 when InitUI finds the TID past the
	/// last table entry.
	/// </summary>
	private int					m_iCurrStage;
	private int					m_iMaxStage = 13;
	
	/// <summary>
	/// These map UI pixels on a 1280x720 layout to world units: x = -10000 + ABS_X +
	/// px*ABS_WIDTH/1280 and y = ABS_Y + py*ABS_HEIGHT/720. A button at (640, 360) lands at world
	/// (-10000.65, 6.1).
	/// </summary>
	private const float	ABS_X		= -6f;
	private const float	ABS_Y		= 3.15f;
	private const float	ABS_WIDTH	= 10.7f;
	private const float	ABS_HEIGHT	= 5.9f;

	private const int	FADE_NONE	= 0;
	private const int	FADE_OUT	= 1;
	private const int	FADE_IN		= 2;

	/// <summary>
	/// True from MoveUnit until StopUnit. While set, Mark clicks start no new walk and MoveProcess
	/// interpolates the position.
	/// </summary>
	private bool				m_bIsMoveUnit;
	/// <summary>
	/// Set when a walk ends with no fade running; 0.1 s later Update picks between the start popup
	/// and the server wait.
	/// </summary>
	private bool				m_bIsEnterMode;
	private float				m_fEnterTimer;
	private float				m_fTimer;
	private float				m_fDelay;
	/// <summary>
	/// Walk endpoints and current point, in world units relative to the -10000+ABS_X / ABS_Y origin
	/// rather than absolute positions.
	/// </summary>
	private float				m_fStartX;
	private float				m_fStartY;
	private float				m_fEndX;
	private float				m_fEndY;
	private float				m_fCurrX;
	private float				m_fCurrY;
	/// <summary>
	/// Base local x of each scrolling layer, captured in InitUI. SetAutoPos adds its offset to
	/// these, so repeated calls do not accumulate.
	/// </summary>
	private float				m_fPanelBGX;	// panel_bg 기준
	private float				m_fPanelStageX;	// panel_stage 기준
	private float				m_fCameraX;	// camera 기준
	private float				m_fEffectX;	// fx_panel 기준

	private EffectElement		m_pEffectActiveStage = null;	// 스테이지 활성화 effect
	private EffectElement[]		m_pEffectBox = new EffectElement[4]; // 상자 effect (debug_effect_conquest_ex_treasurebox1.prefab)

	/// <summary>
	/// Frames left before teardown. CloseUI sets it to 5 and Update counts it down; meanwhile
	/// OnClick and further CloseUI calls do nothing.
	/// </summary>
	protected int				m_iCloseCount;

	/// <summary>
	/// Lets Update run RefreshRewardBox once, on the first frame where every box effect has its
	/// linked object.
	/// </summary>
	protected bool				m_bFirst = true;

	protected List<JCFriend> m_Friends = new List<JCFriend>();

	/// <summary>
	/// While true, OnClick ignores every click. It is set around server requests and on arrival at
	/// a treasure floor.
	/// </summary>
	protected bool				m_bServerWait;

	/// <summary>
	/// Drag state. A press right of x 150 sets it, and m_fScrollX holds the mouse x of the last
	/// processed frame.
	/// </summary>
	private bool				m_bScrollDown;
	private float				m_fScrollX;

	/// <summary>
	/// Confirmation handler. Only on OK does it block clicks and request a refresh;
	/// OnConquestRefresh clears the wait on success or error.
	/// </summary>
	public void OnInitializeButton(bool bOK) {
		if(bOK) {
			m_bServerWait = true;
			JCNetworkManager.Instance.SendConquestRefreshReq(new JCCallbackFunc(OnConquestRefresh));
		}
	}

	/// <summary>
	/// Shows the chest on m_pNextButton as open, remembers the old stage for ConquestFadeStart, and
	/// takes the new stage from the server TID. Stage buttons and boxes are refreshed here only
	/// when no fade runs; during a fade, SetNextFloor and Update apply them.
	/// </summary>
	public void ConquestOpen() {
		// 상자 오픈
		UISprite[] pSprite = m_pNextButton.gameObject.GetComponentsInChildren<UISprite>(true);
		for(int i=0; i<pSprite.Length; i++) {
			if(pSprite[i].name == "Chest") {
				pSprite[i].spriteName = "ChestOpen";
			}
		}
		m_iOldStage = m_iCurrStage;
		m_iCurrStage = JCNetworkManager.Instance.m_ConquestData.m_ConquestTID - 1;
		if(m_iFadeStep == FADE_NONE) {
			// Only Mark(current+1) stays enabled; current stage 4 enables only Mark5. Once the TID
			// passes the last table entry, no stage can be clicked.
			if(JCNetworkManager.Instance.m_ConquestData.m_ConquestTID <= DataManager.Instance().GetConquestDic().Count) {
				for(int i=0; i<m_pStageList.Length; i++) {
					if(i == (m_iCurrStage+1)) {
						SetEnabled(m_pStageList[i], true);
					} else {
						SetEnabled(m_pStageList[i], false);
					}
				}
			} else {
				for(int i=0; i<m_pStageList.Length; i++) {
					SetEnabled(m_pStageList[i], false);
				}
			}
			RefreshRewardBox();
		}
	}

	// 스테이지 페이드 & 유닛 이동
	public void ConquestFadeStart() {
		// Walks from Mark(old+1) to Mark(old+2): with m_iOldStage 3 the unit goes from Mark4 to
		// Mark5. Meanwhile the white overlay starts transparent and Update drives FADE_OUT.
		MoveUnit(m_iOldStage+2, 1f);
		SetColor(m_pSpriteFade, new Color32(255, 255, 255, 0));
		SetActive(m_pPanelFade, true);
		m_fFadeTimer = Time.time;
		m_iFadeStep = FADE_OUT;
	}

	// Gem 부족
	public void UICallback_Err_VipShortage(UIBase pUi, int nSel) {
		// Relabels the popup's OK button by finding labels whose parent object is named
		// PopupOKButton.
		UILabel[] aPopLabel = pUi.GetParentUI().GetComponentsInChildren<UILabel>(true);
		for(int i=0; i<aPopLabel.Length; i++) {
			if(aPopLabel[i].transform.parent.name == "PopupOKButton") {
				aPopLabel[i].text = DataManager.Instance().GetGameText("VIPBenefitView");
			}
		}
	}
	public void UICallback_PurchaseGemUI(UIBase pUi, int nSel) {
		if(pUi == null) return;
	}
	public void PopupCallBack_Err_VipShortage(bool bOK) {
		if(!bOK) return;
	}

	/// <summary>
	/// Server reply to the refresh request. The wait flag is cleared first, so clicks work again
	/// even on error. On success the view resets to the new stage without rebuilding the unit.
	/// </summary>
	public void OnConquestRefresh(short Error) {
		m_bServerWait = false;
		if(Error != 0) {
			DataManager.Log("ConquestUI.OnConquestRefresh() " + Error);
			return;
		}

		// 현재 타워
		m_iCurrStage = JCNetworkManager.Instance.m_ConquestData.m_ConquestTID - 1;

		// 캐릭터
		UIButton[] pButtonTemp = m_pParent.GetComponentsInChildren<UIButton>(true);
		// Stops at the first Mark0 under the parent, and the unit is placed there whatever
		// m_iCurrStage is.
		for(int i=0; i<pButtonTemp.Length; i++) {
			if(pButtonTemp[i].name == "Mark0") {
				m_pCurrButton = pButtonTemp[i];
				break;
			}
		}
		if(m_pUnit != null) {
			m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, true, true);
			m_pUnit.SetRotation(180);
			// Same UI-to-world mapping as the field constants; the literals -6 and 10.7 equal
			// ABS_X and ABS_WIDTH.
			m_pUnit.SetPosition(-10000 - 6 + m_pCurrButton.transform.localPosition.x*10.7f/1280f, ABS_Y + m_pCurrButton.transform.localPosition.y*ABS_HEIGHT/720f, 0f);
		}

		// 카메라
		m_pCamera.transform.position = new Vector3(-10000f, 0f, -10f);
		
		// 스테이지 버튼 enable 설정
		if(JCNetworkManager.Instance.m_ConquestData.m_ConquestTID <= DataManager.Instance().GetConquestDic().Count) {
			for(int i=0; i<m_pStageList.Length; i++) {
				if(i == (m_iCurrStage+1)) {
					SetEnabled(m_pStageList[i], true);
				} else {
					SetEnabled(m_pStageList[i], false);
				}
			}
		} else {
			for(int i=0; i<m_pStageList.Length; i++) {
				SetEnabled(m_pStageList[i], false);
			}
		}

		// 시작 지점 보이기
		UISprite[] pSprite = m_pParent.GetComponentsInChildren<UISprite>(true);
		// Relocks every Chest sprite under the parent, past stages included.
		for(int i=0; i<pSprite.Length; i++) {
			if(pSprite[i].name == "Chest") {
				pSprite[i].spriteName = "ChestLock";
			}
		}

		// 스테이지 위치 맞춰주기
		// Uses the base x values captured in InitUI, so the offset is not added twice.
		SetAutoPos(m_iCurrStage);

		// 상자 위치 맞춰주기
		RefreshRewardBox();
	}

	/// <summary>
	/// Rebuilds the floor rows and friend icons for a window of six consecutive TIDs. The start is
	/// TID-3, raised to at least 1, then moved back so the window ends at the last table entry.
	/// With 13 entries and TID 12, start 9 becomes 8 and the rows show TIDs 8 to 13. With TID 2 the
	/// start clamps to 1.
	/// </summary>
	public void RefreshFloor(bool bRefresh) {
		// 꺼주고 시작
		UIButton[] pButtonTemp = m_pParent.GetComponentsInChildren<UIButton>(true);
		// Hides every per-row friend button first, so rows without a matching friend stay hidden.
		for(int i=0; i<pButtonTemp.Length; i++) {
			for(int j=1; j<=6; j++) {
				if(pButtonTemp[i].name == "FriendMainButton"+j) {
					pButtonTemp[i].gameObject.SetActive(false);
					break;
				}
			}
		}

		// 친구 던전 정보
		Dictionary<string, JCFriend> pFriendDic = JCNetworkManager.Instance.m_FriendManager.m_MyFriends;
		int iTournamentTID = JCNetworkManager.Instance.m_ConquestData.m_ConquestTID;

		// 층 버튼 순회
		int iStartTID = iTournamentTID - 3;
		if(iStartTID < 1) {
			iStartTID = 1;
		}
		if((iStartTID+m_pButtonFloor.Length) > DataManager.Instance().GetConquestDic().Count) {
			iStartTID = DataManager.Instance().GetConquestDic().Count - m_pButtonFloor.Length + 1;
		}
		int iFloorIdx = 0;
		// Rows fill in dictionary enumeration order. The row state uses iStartTID+iFloorIdx, which
		// equals pConquest.TID only when entries come out in ascending TID order.
		foreach(ConquestInfo pConquest in DataManager.Instance().GetConquestDic().Values) {
			if(pConquest.TID >= iStartTID && pConquest.TID < (iStartTID+m_pButtonFloor.Length)) {

				// 층 이름
				UILabel[] pLabel = m_pButtonFloor[iFloorIdx].GetComponentsInChildren<UILabel>(true);
				for(int i=0; i<pLabel.Length; i++) {
					if(pLabel[i].name == "LayerLabel") {
						pLabel[i].text = pConquest.ConquestName;
						break;
					}
				}

				// 층 리스트 바탕
				UISprite[] pSprite = m_pButtonFloor[iFloorIdx].GetComponentsInChildren<UISprite>(true);
				for(int i=0; i<pSprite.Length; i++) {
					if(pSprite[i].name == "BoxSprite") {
						// The row equal to the player's TID is active, higher rows are not reached
						// yet, and lower rows are cleared.
						if(iTournamentTID == (iStartTID+iFloorIdx)) {
							pSprite[i].spriteName = "ListActive";
						} else if(iTournamentTID < (iStartTID+iFloorIdx)) {
							pSprite[i].spriteName = "ListNone";
						} else {
							pSprite[i].spriteName = "ListClear";
						}
					}
				}

				// 친구 리스트 갱신
				foreach(JCFriend pFriend in pFriendDic.Values) {
					if(pFriend.m_ConquestTID == pConquest.TID) {
						int iFriendIdx = iFloorIdx;
						if(iFriendIdx >= 0 && iFriendIdx < m_pButtonFloor.Length) {
							m_pFriendList[iFriendIdx] = pFriend;

							pButtonTemp = m_pButtonFloor[iFriendIdx].GetComponentsInChildren<UIButton>(true);
							for(int i=0; i<pButtonTemp.Length; i++) {
								if(pButtonTemp[i].name == "FriendMainButton"+(iFriendIdx+1)) {
									pButtonTemp[i].gameObject.SetActive(true);
								}
							}
						}
						break;
					}
				}

				// 파티 선택 버튼 이미지 세팅
				if(m_pFriendList[iFloorIdx] != null) {
					UITexture[] pTexture = m_pButtonFloor[iFloorIdx].GetComponentsInChildren<UITexture>(true);
					for(int i=0; i<pTexture.Length; i++) {
						if(pTexture[i].name == "ItemCard") {
							CharacterData pCharData = 
								DataManager.Instance().GetCharacterData(m_pFriendList[iFloorIdx].m_LeaderSlot.m_TID);
							if(pCharData != null) {
								// The icon path is unit/icon_ plus iIconID*10+iDisplayID,
								// zero-padded to four digits: iIconID 12 and iDisplayID 3 give
								// unit/icon_0123.
								UITextureInfo pTemp = 
									UIManager.Instance().GetUITex("unit/icon_"+string.Format("{0:0000}",(pCharData.iIconID*10+pCharData.iDisplayID)));
								if(pTemp != null) {
									pTexture[i].SetCustomTexture(pTemp);
								}
							}
						}
					}
				}

				iFloorIdx++;
			}
		}

		// 초기화 후
		for(int i=0; i<m_pButtonFriendExt.Length; i++) {
			SetColor(m_pButtonFriendExt[i], Color.white);
			m_pFriendListExt[i] = null;
		}

		int iIdx = 0;
		// Collects friends on the player's own TID. iIdx counts each one with a loadable icon, but
		// only the first five fill slots; leftover slots turn transparent and are cleared. With
		// eight such friends, five icons show and the label is formatted with 3.
		if(pFriendDic != null) {
			foreach(JCFriend pFriend in pFriendDic.Values) {
				if(pFriend.m_ConquestTID == JCNetworkManager.Instance.m_ConquestData.m_ConquestTID) {
					CharacterData pCharData = DataManager.Instance().GetCharacterData(pFriend.m_LeaderSlot.m_TID);
					if(pCharData != null) {
						UITextureInfo pTemp = UIManager.Instance().GetUITex("unit/icon_"+string.Format("{0:0000}",(pCharData.iIconID*10+pCharData.iDisplayID)));
						if(pTemp != null) {
							if(iIdx < 5) {
								m_pFriendListExt[iIdx] = pFriend;
								m_pTextureFriendExt[iIdx].SetCustomTexture(pTemp);
							}
							iIdx++;
						}
					}
				}
			}
			for(int i=iIdx; i<5; i++) {
				SetColor(m_pButtonFriendExt[i], Color.clear);
				m_pFriendListExt[i] = null;
			}

			// 남은 여행동무수
			if(iIdx > 5) {
				string szText = DataManager.Instance().GetGameText("ConquestOtherNumber");
				if(szText != null) {
					m_pLabelFriendNumber.text = string.Format(szText, iIdx - 5);
				}
				SetActive(m_pLabelFriendNumber, true);
			} else {
				SetActive(m_pLabelFriendNumber, false);
			}
		}
	}

	/// <summary>
	/// Runs at the white peak of the fade: rebuilds the unit at the current stage, relocks chests,
	/// sets stage buttons and refreshes the floor list.
	/// </summary>
	private void SetNextFloor() {
		// 캐릭터 제거
		InitUnit(m_iCurrStage);

		// 커넥션 갱신
		UISprite[] pSprite = m_pParent.GetComponentsInChildren<UISprite>(true);
		for(int i=0; i<pSprite.Length; i++) {
			if(pSprite[i].name == "Chest") {
				pSprite[i].spriteName = "ChestLock";
			}
		}

		// 스테이지 버튼 enable 설정
		if(JCNetworkManager.Instance.m_ConquestData.m_ConquestTID <= DataManager.Instance().GetConquestDic().Count) {
			for(int i=0; i<m_pStageList.Length; i++) {
				if(i == (m_iCurrStage+1)) {
					SetEnabled(m_pStageList[i], true);
				} else {
					SetEnabled(m_pStageList[i], false);
				}
			}
		} else {
			for(int i=0; i<m_pStageList.Length; i++) {
				SetEnabled(m_pStageList[i], false);
			}
		}
		
		// 파티 갱신
		RefreshFloor(false);
	}

	/// <summary>
	/// Binds every widget by object name, then sets the current stage and builds the unit, floor
	/// list and stage buttons. It then captures base panel positions and starts the effects. Order
	/// matters: SetAutoPos needs m_pStageList and the captured base x values, and InitUnit needs
	/// m_pCamera, which is found earlier.
	/// </summary>
	public override void InitUI() {
		base.InitUI();

		// Without a parent nothing can be found by name, so the rest is skipped and every widget
		// reference stays unset.
		if(m_pParent == null) {
			return;
		}

		// 망할 공지창 & top탭 할당버그 때문에 여기서도 해준다
		AllBGUI pAllBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if(pAllBGUI != null) {
			pAllBGUI.SetActiveTopMenu(true);
		}

		// Map
		Transform[] t = m_pParent.GetComponentsInChildren<Transform>(true);
		for(int i=0; i<t.Length; i++) {
			if(t[i].name == "Map") {
				m_pObjectMap = t[i].gameObject;
			}
		}

		// Camera
		Camera[] cam = m_pParent.GetComponentsInChildren<Camera>(true);
		for(int i=0; i<cam.Length; i++) {
			if(cam[i].name == "ChCamera") {
				m_pCamera = cam[i];
				break;
			}
		}

		// Fade Sprite
		UISprite[] aFadeSprite = m_pParent.GetComponentsInChildren<UISprite>(true);
		for(int i=0; i<aFadeSprite.Length; i++) {
			if(aFadeSprite[i].name == "FadeSprite") {
				m_pSpriteFade = aFadeSprite[i];
			}
		}

		// Button
		m_pButtonList = m_pParent.GetComponentsInChildren<UIButton>(true);
		for(int i=0; i<m_pButtonList.Length; i++) {
			if(m_pButtonList[i].name == "InitializeButton") {
				m_pButtonInit = m_pButtonList[i];
			}
		}

		// 우측 파티 선택 버튼
		UIButton[] pButtonTemp = m_pParent.GetComponentsInChildren<UIButton>(true);
		// Binds the five side buttons FriendButton1 to FriendButton5, and each one's ItemCard
		// texture, by index.
		for(int i=0; i<pButtonTemp.Length; i++) {
			if(pButtonTemp[i].name == "FriendButton1") {
				m_pButtonFriendExt[0] = pButtonTemp[i];
				
				UITexture[] pTexture = pButtonTemp[i].gameObject.GetComponentsInChildren<UITexture>(true);
				for(int j=0; j<pTexture.Length; j++) {
					if(pTexture[j].name == "ItemCard") {
						m_pTextureFriendExt[0] = pTexture[j];
					}
				}
			} else if(pButtonTemp[i].name == "FriendButton2") {
				m_pButtonFriendExt[1] = pButtonTemp[i];
				
				UITexture[] pTexture = pButtonTemp[i].gameObject.GetComponentsInChildren<UITexture>(true);
				for(int j=0; j<pTexture.Length; j++) {
					if(pTexture[j].name == "ItemCard") {
						m_pTextureFriendExt[1] = pTexture[j];
					}
				}
			} else if(pButtonTemp[i].name == "FriendButton3") {
				m_pButtonFriendExt[2] = pButtonTemp[i];
				
				UITexture[] pTexture = pButtonTemp[i].gameObject.GetComponentsInChildren<UITexture>(true);
				for(int j=0; j<pTexture.Length; j++) {
					if(pTexture[j].name == "ItemCard") {
						m_pTextureFriendExt[2] = pTexture[j];
					}
				}
			} else if(pButtonTemp[i].name == "FriendButton4") {
				m_pButtonFriendExt[3] = pButtonTemp[i];
				
				UITexture[] pTexture = pButtonTemp[i].gameObject.GetComponentsInChildren<UITexture>(true);
				for(int j=0; j<pTexture.Length; j++) {
					if(pTexture[j].name == "ItemCard") {
						m_pTextureFriendExt[3] = pTexture[j];
					}
				}
			} else if(pButtonTemp[i].name == "FriendButton5") {
				m_pButtonFriendExt[4] = pButtonTemp[i];
				
				UITexture[] pTexture = pButtonTemp[i].gameObject.GetComponentsInChildren<UITexture>(true);
				for(int j=0; j<pTexture.Length; j++) {
					if(pTexture[j].name == "ItemCard") {
						m_pTextureFriendExt[4] = pTexture[j];
					}
				}
			}
		}

		// 스크롤 영역 버튼들
		for(int i=0; i<pButtonTemp.Length; i++) {
			if(pButtonTemp[i].name == "ItemButton1") {
				m_pButtonFloor[0] = pButtonTemp[i];
				
				UIButton[] pFriendTemp = pButtonTemp[i].GetComponentsInChildren<UIButton>(true);
				for(int j=0; j<pFriendTemp.Length; j++) {
					if(pFriendTemp[j].name == "FriendButton") {
						pFriendTemp[j].name = "FriendMainButton1";
						m_pButtonFriend[0] = pFriendTemp[j];
					}
				}
			} else if(pButtonTemp[i].name == "ItemButton2") {
				m_pButtonFloor[1] = pButtonTemp[i];
				
				UIButton[] pFriendTemp = pButtonTemp[i].GetComponentsInChildren<UIButton>(true);
				for(int j=0; j<pFriendTemp.Length; j++) {
					if(pFriendTemp[j].name == "FriendButton") {
						pFriendTemp[j].name = "FriendMainButton2";
						m_pButtonFriend[1] = pFriendTemp[j];
					}
				}
			} else if(pButtonTemp[i].name == "ItemButton3") {
				m_pButtonFloor[2] = pButtonTemp[i];
				
				UIButton[] pFriendTemp = pButtonTemp[i].GetComponentsInChildren<UIButton>(true);
				for(int j=0; j<pFriendTemp.Length; j++) {
					if(pFriendTemp[j].name == "FriendButton") {
						pFriendTemp[j].name = "FriendMainButton3";
						m_pButtonFriend[2] = pFriendTemp[j];
					}
				}
			} else if(pButtonTemp[i].name == "ItemButton4") {
				m_pButtonFloor[3] = pButtonTemp[i];
				
				UIButton[] pFriendTemp = pButtonTemp[i].GetComponentsInChildren<UIButton>(true);
				for(int j=0; j<pFriendTemp.Length; j++) {
					if(pFriendTemp[j].name == "FriendButton") {
						pFriendTemp[j].name = "FriendMainButton4";
						m_pButtonFriend[3] = pFriendTemp[j];
					}
				}
			} else if(pButtonTemp[i].name == "ItemButton5") {
				m_pButtonFloor[4] = pButtonTemp[i];
				
				UIButton[] pFriendTemp = pButtonTemp[i].GetComponentsInChildren<UIButton>(true);
				for(int j=0; j<pFriendTemp.Length; j++) {
					if(pFriendTemp[j].name == "FriendButton") {
						pFriendTemp[j].name = "FriendMainButton5";
						m_pButtonFriend[4] = pFriendTemp[j];
					}
				}
			} else if(pButtonTemp[i].name == "ItemButton6") {
				m_pButtonFloor[5] = pButtonTemp[i];
				
				UIButton[] pFriendTemp = pButtonTemp[i].GetComponentsInChildren<UIButton>(true);
				for(int j=0; j<pFriendTemp.Length; j++) {
					if(pFriendTemp[j].name == "FriendButton") {
						pFriendTemp[j].name = "FriendMainButton6";
						m_pButtonFriend[5] = pFriendTemp[j];
					}
				}
			}
		}

		// 여행동무 수
		UILabel[] aLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
		for(int i=0; i<aLabel.Length; i++) {
			if(aLabel[i].name == "FriendLabel") {
				m_pLabelFriendNumber = aLabel[i];
				break;
			}
		}
		
		// 현재 타워
		if(JCNetworkManager.Instance.m_ConquestData.m_ConquestTID > DataManager.Instance().GetConquestDic().Count) {
			m_iCurrStage = 12;
		} else {
			m_iCurrStage = JCNetworkManager.Instance.m_ConquestData.m_ConquestTID - 1;
		}

		// 캐릭터
		InitUnit(m_iCurrStage);

		// 패널
		UIPanel[] pPanelTest = m_pParent.GetComponentsInChildren<UIPanel>(true);
		// LayerSelectPanel is skipped. The other named panels are the layers that SetAutoPos and
		// drag scrolling move together.
		for(int i=0; i<pPanelTest.Length; i++) {
			if(pPanelTest[i].name == "LayerSelectPanel") {
				continue;
			}
			if(pPanelTest[i].name == "PanelBG") {
				m_pPanelBG = pPanelTest[i];
			} else if(pPanelTest[i].name == "PanelStage") {
				m_pPanelStage = pPanelTest[i];
			} else if(pPanelTest[i].name == "FxPanel") {
				m_pPanelFX = pPanelTest[i];
			} else if(pPanelTest[i].name == "Panel(Clipped View)") {
				m_pPanelList = pPanelTest[i];
			} else if(pPanelTest[i].name == "FadePanel") {
				m_pPanelFade = pPanelTest[i];
			}
		}

		// 여행동무 리스트
		RefreshFloor(true);

		// 스테이지 버튼
		for(int i=0; i<m_pStageList.Length; i++) {
			for(int j=0; j<m_pButtonList.Length; j++) {
				if(m_pButtonList[j].name == "Mark"+i) {
					m_pStageList[i] = m_pButtonList[j];
					SetEnabled(m_pStageList[i], false, false);
					break;
				}
			}
			
			if(i <= m_iCurrStage) {
				// 지나온 스테이지는 열어주고
				UISprite[] pSprite = m_pStageList[i].gameObject.GetComponentsInChildren<UISprite>(true);
				for(int j=0; j<pSprite.Length; j++) {
					if(pSprite[j].name == "Chest") {
						pSprite[j].spriteName = "ChestOpen";
					}
				}
			}
		}
		// Base x values are captured once, before any SetAutoPos offset is applied.
		m_fPanelBGX = m_pPanelBG.transform.localPosition.x;
		m_fPanelStageX = m_pPanelStage.transform.localPosition.x;
		m_fCameraX = m_pCamera.transform.localPosition.x;
		m_fEffectX = m_pPanelFX.transform.localPosition.x;

		// 스테이지 위치 맞춰주기
		SetAutoPos(m_iCurrStage);

		// 스테이지 선택 테두리
		m_pEffectActiveStage = EffectManager.Instance().PlayEffect("CONQUEST_SELECT_BOT", Vector3.zero, 0f, 1f);

		// 상자 effect (debug_effect_conquest_ex_treasurebox1.prefab)
		for(int i=0; i<m_pEffectBox.Length; i++) {
			// One effect per reward stage. Its m_pEffectLink may still be null here, so
			// positioning waits until IsLoadRewardBox holds.
			m_pEffectBox[i] = EffectManager.Instance().PlayEffect("CONQUEST_TREASUREBOX", Vector3.zero, 0f, 1f);
		}

		m_bServerWait = false;
	}

	public void Callback_RuleUI(UIBase pUi, int nSel)
	{
		if(pUi == null)
			return;

		((RuleUI)pUi).SettingMainUI(this);
	}

	/// <summary>
	/// Starts a five-frame close countdown and shows the lobby again; Update does the actual
	/// teardown when the count reaches zero. Returns true in every case, and a second call during
	/// the countdown does nothing.
	/// </summary>
	public override bool CloseUI() {
		if(m_iCloseCount > 0) {
			return true;
		}
		
		m_iCloseCount = 5;

		LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if(pLobbyUI != null) {
			pLobbyUI.SetActive(true);
		}
		
		return true;
	}
	
	public override void OnClick(GameObject gs) {
		// Clicks are dropped while waiting on the server or while closing.
		if(m_bServerWait)
			return;
		
		if(m_iCloseCount > 0)
			return;

		switch (gs.name) {
			case "CloseButton":
				CloseUI();
				break;
			case "ShopButton":
				AllBGUI pAllBGUIShop = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
				if(pAllBGUIShop != null) {
					pAllBGUIShop.OpenShopUI(EShopType.EShopType_Conquest);
				}
				break;
			case "InitializeButton":
				break;
				
			case "RuleButton":
				UIManager.Instance().AddUI("RuleUI",new UICallback(Callback_RuleUI), 0);
				break;
				
			case "Mark0":
			case "Mark1":
			case "Mark2":
			case "Mark3":
			case "Mark4":
			case "Mark5":
			case "Mark6":
			case "Mark7":
			case "Mark8":
			case "Mark9":
			case "Mark10":
			case "Mark11":
			case "Mark12":
				// Any Mark click walks the unit from the current stage to the next one, not to the
				// clicked mark. It also disables UI interaction until the arrival or fade flow
				// turns it back on.
				if(!m_bIsMoveUnit) {
					MoveUnit(m_iCurrStage+1, 1f);
					UIManager.Instance().SetUIInteractiveEnable(false);
				}
				break;
				
			default:
			{
				// Side friend slots pass 100000+index as the selection, so OnConquestFriendUI can
				// tell them from floor rows. An empty slot opens nothing.
				for(int i=0; i<5; i++) {
					if(gs == m_pButtonFriendExt[i].gameObject) {
						if(m_pFriendListExt[i] == null) {
							break;
						}
						
						UIManager.Instance().AddUI("ConquestFriendUI", new UICallback(OnConquestFriendUI), 100000+i);
						
						return;
					}
				}
				
				for(int i=0; i<6; i++) {
					if(gs == m_pButtonFriend[i].gameObject) {
						if(m_pFriendList[i] == null) {
							break;
						}
						
						UIManager.Instance().AddUI("ConquestFriendUI", new UICallback(OnConquestFriendUI), i);
						
						return;
					}
				}
			}
			break;
		}
	}

	public void OnConquestFriendUI(UIBase pUI, int iSel) {
		// Decodes the selection sent by OnClick: 100002 selects m_pFriendListExt[2], while 2
		// selects m_pFriendList[2].
		if(iSel >= 100000) {
			((ConquestFriendUI)pUI).SetInfo(m_pFriendListExt[iSel - 100000]);
		} else {
			((ConquestFriendUI)pUI).SetInfo(m_pFriendList[iSel]);
		}	
	}

	public void UICallback_PurchaseUI(UIBase pUi, int nSel) {
		((PurchaseUI)pUi).RefreshPurchase((PurchaseUIType)nSel);
	}
	
	/// <summary>
	/// Scrolls the map so the given stage sits no further right than UI x 640. The offset is 0 for
	/// stages at x 640 or less, else -(x-640) clamped to -1280. For x 1000 the layers shift -360
	/// and the camera +1080; for x 2200 the shift clamps to -1280. The camera moves opposite at
	/// three times the panel offset.
	/// </summary>
	public void SetAutoPos(int iStage) {
		float fPosX = 0f;
		float fStagePosX = m_pStageList[iStage].transform.localPosition.x;
		if(fStagePosX <= 640) {
			fPosX = 0;
		} else {
			fPosX = -(fStagePosX-640);
			if(fPosX < -1280) {
				fPosX = -1280;
			}
		}

		m_pPanelBG.transform.localPosition = 
			new Vector3(m_fPanelBGX+fPosX, m_pPanelBG.transform.localPosition.y, m_pPanelBG.transform.localPosition.z);

		m_pPanelStage.transform.localPosition = 
			new Vector3(m_fPanelStageX+fPosX, m_pPanelStage.transform.localPosition.y, m_pPanelStage.transform.localPosition.z);

		m_pCamera.transform.localPosition = 
			new Vector3(m_fCameraX-fPosX*(3), m_pCamera.transform.localPosition.y, m_pCamera.transform.localPosition.z);

		m_pPanelFX.transform.localPosition = 
			new Vector3(m_fEffectX+fPosX, m_pPanelFX.transform.localPosition.y, m_pPanelFX.transform.localPosition.z);
	}

	/// <summary>
	/// True only when all four box effects exist and have their linked object.
	/// </summary>
	public bool IsLoadRewardBox() {
		for(int i=0; i<m_pEffectBox.Length; i++) {
			if(m_pEffectBox[i] == null || m_pEffectBox[i].m_pEffectLink == null) {
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Box i sits on stage 3+3i, that is 3, 6, 9 and 12. With current stage 7, boxes on 3 and 6
	/// play the open animation once and those on 9 and 12 loop idle. Positions use the UI-to-world
	/// mapping lowered by 0.17, and each box collider is turned off.
	/// </summary>
	public void RefreshRewardBox() {
		if(!IsLoadRewardBox()) return;

		// 상자 효과 위치 보정
		for(int i=0; i<m_pEffectBox.Length; i++) {
			if(m_pEffectBox[i] != null && m_pEffectBox[i].m_pEffectLink != null) {
				int iTargetStage = 3 + (i * 3);

				Animation pAnimBox = m_pEffectBox[i].m_pEffectLink.GetComponentInChildren<Animation>();
				if(pAnimBox != null) {
					if(iTargetStage > m_iCurrStage) {
						pAnimBox.Play("conquest_treasurebox_ani_idle1");
						pAnimBox.wrapMode = WrapMode.Loop;
					} else {
						pAnimBox.Play("conquest_treasurebox_ani_open1");
						pAnimBox.wrapMode = WrapMode.Once;
					}
				}

				EffectManager.Instance().SetEffectInfo(	m_pEffectBox[i], 
				                                       new Vector3(-10000 - 6 + m_pStageList[iTargetStage].transform.localPosition.x*ABS_WIDTH/1280f,
				                                                   		  ABS_Y + m_pStageList[iTargetStage].transform.localPosition.y*ABS_HEIGHT/720f - 0.17f,
				                                                   1f),
				                                       new Vector3(17.94754f, 195.2794f, 4.220908f), new Vector3(1.2f, 1.2f, 1.2f));

				BoxCollider pCollider = m_pEffectBox[i].m_pEffectLink.GetComponentInChildren<BoxCollider>();
				if(pCollider != null)
					pCollider.enabled = false;
			}
		}
	}

	/// <summary>
	/// On error the unit snaps back to the start of the last MoveUnit and input is re-enabled. On
	/// success, unless a reward UI is already open, the unit is hidden and the reward UI opened.
	/// </summary>
	public void OnConquestOpen(short Error) {
		m_bServerWait = false;
		if(Error != 0) {
			if(m_pUnit != null) {
				m_pUnit.SetPosition(-10000 - 6 + m_fStartX, ABS_Y + m_fStartY, 0f);
			}
			UIManager.Instance().SetUIInteractiveEnable(true);
			return;
		}

		ConquestRewardUI tt = UIManager.Instance().GetUI("ConquestRewardUI") as ConquestRewardUI;
		if (tt == null)
		{
			HideUnit();
			UIManager.Instance().AddUI("ConquestRewardUI", (UICallback)null, 0);
			UIManager.Instance().SetUIInteractiveEnable(true);
		}
	}

	/// <summary>
	/// Returns false on frames where this UI removes itself or opens the start popup. Otherwise it
	/// does the frame's work and base.Update and returns true.
	/// </summary>
	public override bool Update() {
		if(m_iCloseCount > 0) {
			m_iCloseCount--;
			
			// On the fifth frame after CloseUI, releases the unit and effects and removes the UI.
			if(m_iCloseCount == 0) {
				ReleaseUnit();

				UIManager.Instance().RemoveUI("ConquestUI");

				// effect destroy
				EffectManager.Instance().DestroyEffect(m_pEffectActiveStage);
				for(int i=0; i<m_pEffectBox.Length; i++) {
					EffectManager.Instance().DestroyEffect(m_pEffectBox[i]);
				}
				return false;
			}
		}

		if(m_bFirst && IsLoadRewardBox()) {
			RefreshRewardBox();
			m_bFirst = false;
		}
		
		if(!TutorialManager.IsVisible())
		{
		// Drag scrolling pauses while a tutorial is visible. Presses at x 150 or less, or while
		// RuleUI is open, start no drag.
		if (Input.GetMouseButtonDown(0))
		{
			if(Input.mousePosition.x > 150f && UIManager.Instance().GetUI("RuleUI") == null)
			{
				m_bScrollDown = true;
				m_fScrollX = Input.mousePosition.x;
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			m_bScrollDown = false;
		}
		if(m_bScrollDown)
		{
			// These two checks keep the background x within -1280..0 by moving m_fScrollX so the
			// applied delta stops exactly on the bound. With the background at -10 and a +30 move,
			// 20 would exceed 0, so m_fScrollX becomes -10+mouse and the delta is +10.
			if(m_pPanelBG.transform.localPosition.x + (Input.mousePosition.x - m_fScrollX) > 0.0f)
				{
					m_fScrollX = m_pPanelBG.transform.localPosition.x + Input.mousePosition.x;
				}
				if(m_pPanelBG.transform.localPosition.x + (Input.mousePosition.x - m_fScrollX) < -1280.0f)
				{
					m_fScrollX = m_pPanelBG.transform.localPosition.x + Input.mousePosition.x + 1280.0f;
				}
				// All three panels move by the same delta and the camera moves the opposite way at
				// three times it, matching SetAutoPos.
				m_pPanelBG.transform.localPosition = new Vector3(m_pPanelBG.transform.localPosition.x + (Input.mousePosition.x - m_fScrollX), m_pPanelBG.transform.localPosition.y, m_pPanelBG.transform.localPosition.z);
				m_pPanelStage.transform.localPosition = new Vector3(m_pPanelStage.transform.localPosition.x + (Input.mousePosition.x - m_fScrollX), m_pPanelStage.transform.localPosition.y, m_pPanelStage.transform.localPosition.z);
				m_pPanelFX.transform.localPosition = new Vector3(m_pPanelFX.transform.localPosition.x + (Input.mousePosition.x - m_fScrollX), m_pPanelFX.transform.localPosition.y, m_pPanelFX.transform.localPosition.z);
				m_pCamera.transform.localPosition = new Vector3(m_pCamera.transform.localPosition.x - (Input.mousePosition.x - m_fScrollX) * 3, m_pCamera.transform.localPosition.y, m_pCamera.transform.localPosition.z);
				m_fScrollX = Input.mousePosition.x;
		}
		}

		if(JCNetworkManager.Instance.m_ConquestData.m_ConquestTID > DataManager.Instance().GetConquestDic().Count) {
			SetEnabled(m_pButtonInit, false);
		}

		switch(m_iFadeStep) {
		// The overlay alpha falls from 255 to 0 over one second while the unit walks to Mark0.
		// After a second the overlay hides, but input returns and the step clears only on a frame
		// where MoveProcess reports arrival.
		case FADE_IN:
			{
				bool bMove = MoveProcess();
				if(Time.time - m_fFadeTimer > 1f) {
					m_iFadeAlpha = 0;
					SetColor(m_pSpriteFade, new Color32(255, 255, 255, 0));
					SetActive(m_pPanelFade, false);

					if(bMove) {
						UIManager.Instance().SetUIInteractiveEnable(true);
						
						m_iFadeStep = FADE_NONE;
					}
				} else {
					// After 0.4 s the alpha is 255-102 = 153.
					m_iFadeAlpha = (int)(255 - 255*(Time.time - m_fFadeTimer));
					SetColor(m_pSpriteFade, new Color32(255, 255, 255, (byte)m_iFadeAlpha));
				}
			}
			break;
			
		// Alpha rises with elapsed time. At the white peak the map is repositioned, the next floor
		// built, the unit sent toward Mark0 and the timer restarted for FADE_IN.
		case FADE_OUT:
			{
				MoveProcess();
				if(Time.time - m_fFadeTimer > 1f) {
					m_iFadeAlpha = 255;
					SetColor(m_pSpriteFade, new Color32(255, 255, 255, 255));
					SetAutoPos(m_iCurrStage);
					SetNextFloor();
					
					// Mark-1 matches no button, so the walk starts from the Mark that InitUnit
					// just chose and ends at Mark0.
					MoveUnit(0, 1f);
					m_fFadeTimer = Time.time;

					m_pCamera.transform.localPosition = new Vector3(-2.979359e+06f, 979640.3f, -7200f);
					
					m_iFadeStep = FADE_IN;
				} else {
					m_iFadeAlpha = (int)(255*(Time.time - m_fFadeTimer));
					SetColor(m_pSpriteFade, new Color32(255, 255, 255, (byte)m_iFadeAlpha));
				}
			}
			break;
			
		default:
			// With no fade running, wait 0.1 s after a walk ends before acting on the arrival.
			if(!m_bIsEnterMode) {
				if(MoveProcess()) {
					m_bIsEnterMode = true;
					m_fEnterTimer = Time.time;
				}
			}
			
			if(m_bIsEnterMode) {
				if(Time.time - m_fEnterTimer > 0.1f) {
					m_bIsEnterMode = false;
					// For a TID divisible by 3 only the wait flag is set, which blocks clicks
					// until something clears it, such as OnConquestOpen. Otherwise ConquestStartUI
					// opens, and its callback tears this UI down.
					if((JCNetworkManager.Instance.m_ConquestData.m_ConquestTID > 0) &&
					   (JCNetworkManager.Instance.m_ConquestData.m_ConquestTID%3 == 0)) {
						// 보물상자
						m_bServerWait = true;
					} else {
						UIManager.Instance().AddUI("ConquestStartUI", new UICallback(ConquestStartUI_Callback), 0);
					}
					
					// Returning here skips the unit update, the stage buttons and base.Update for
					// this frame.
					return false;
				}
			}
			break;
		}

		// The unit is updated only while no loading or reward UI is open. An inactive unit gets an
		// idle play and SetActiveCount; an active one restarts its idle loop when no animation
		// plays.
		if(m_pUnit != null) {
			if(UIManager.Instance().GetUI("LoadingUI") == null &&
			   UIManager.Instance().GetUI("ConquestRewardUI") == null) {
				if(m_pUnit.GetDraw().GetOwnwerModel() != null) {
					if(!m_pUnit.GetActive()) {
						if(!m_pUnit.GetDraw().IsPlayAnimation()) {
							m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, false, false);
						}
						m_pUnit.SetActiveCount();
					} else {
						if(!m_pUnit.GetDraw().IsPlayAnimation()) {
							m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, true, false);
						}
					}
				}
				m_pUnit.Update();
			}
		}

		// 스테이지 버튼 enable 설정
		if(JCNetworkManager.Instance.m_ConquestData.m_ConquestTID <= DataManager.Instance().GetConquestDic().Count) {
			for(int i=0; i<m_pStageList.Length; i++) {
				if(i == (m_iCurrStage+1)) {
					SetEnabled(m_pStageList[i], true);

					// 스테이지 선택 테두리 위치 보정
					if(m_pEffectActiveStage != null && m_pEffectActiveStage.m_pEffectLink != null) {
						EffectManager.Instance().SetEffectAttachTrans(m_pEffectActiveStage, m_pObjectMap.transform);
						
						EffectManager.Instance().SetEffectInfo(	m_pEffectActiveStage, 
						                                       new Vector3(m_pStageList[i].transform.localPosition.x,
						                                                   m_pStageList[i].transform.localPosition.y,
						                                                   -1f),
						                                       Vector3.zero, new Vector3(500f, 500f, 1f));
					}
				} else {
					SetEnabled(m_pStageList[i], false, false);
				}
			}
		} else {
			for(int i=0; i<m_pStageList.Length; i++) {
				SetEnabled(m_pStageList[i], false, false);
			}
		}

		base.Update();
		
		return true;
	}

	/// <summary>
	/// Start popup finished: release the unit and effects, remove this UI, then restore input.
	/// </summary>
	public void ConquestStartUI_Callback(UIBase pUI, int iSel) {
		ReleaseUnit();

		// effect destroy
		EffectManager.Instance().DestroyEffect(m_pEffectActiveStage);
		for(int i=0; i<m_pEffectBox.Length; i++) {
			EffectManager.Instance().DestroyEffect(m_pEffectBox[i]);
		}

		UIManager.Instance().RemoveUI("ConquestUI");
		
		UIManager.Instance().SetUIInteractiveEnable(true);
	}
	
	// 유닛 처리
	private void InitUnit(int iCurrStage) {
		UIButton[] pButtonTemp = m_pParent.GetComponentsInChildren<UIButton>(true);
		for(int i=0; i<pButtonTemp.Length; i++) {
			if(pButtonTemp[i].name == "Mark" + iCurrStage) {
				m_pCurrButton = pButtonTemp[i];
				m_pNextButton = pButtonTemp[i];
				break;
			}
		}
		JCItemCharacter pSlot = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Leader, 0);
		if(pSlot != null) {
			if(pSlot.IsSlotUnit(EPlaySlotType.EPlaySlotType_Leader)) {
				m_pClientData = DataManager.Instance().GetCharacterData(pSlot.m_TID);
			}
		}

		ModelInfo pModelInfo = null;
		if(m_pClientData != null) {
			pModelInfo = ModelManager.Instance().GetModel(m_pClientData.pResoureceFileName);
		}

		if(pModelInfo != null) {
			Vector3 vCharacterPos = new Vector3(-5f, 0f, 5f);

			ReleaseUnit();
			
			int iDisplayID = m_pClientData.iDisplayID;
			// Display ids below 1 are raised to 1 before loading.
			if(iDisplayID < 1) {
				iDisplayID = 1;
			}
			pModelInfo.PrepareLoadAniData(false);
			pModelInfo.PrepareLoadData(iDisplayID);
			pModelInfo.PrepareDataDefAni(iDisplayID);
			// Without asset bundles, the basic model is generated here directly.
			if(DataManager.bLoadAssetBundle == false) {
				ModelLoadData pLoadData = ModelManager.Instance().GetModelData(pModelInfo.GetBasicModel(), pModelInfo.GetFolder(), 
				                                 								eLoadType.eLoadBiped, false, pModelInfo, 0);
				pModelInfo.GenerateBasicModel(pLoadData.GetLinkObj(), EGenModelMode.EGenModel_Image);
			}
			
			m_pUnit = new GameUnit();
			m_pUnit.Create();
			m_pUnit.CreateModelDrawData(m_pClientData.iID, 1f);

			m_pUnit.SetRotation(180);
			m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, false, false);
			m_pUnit.SetActive(false);

			m_pUnit.SetPosition(
				-10000 - 6 + m_pCurrButton.transform.localPosition.x*10.7f/1280f, 
				ABS_Y + m_pCurrButton.transform.localPosition.y*ABS_HEIGHT/720f, 0f);

			m_pCamera.transform.position = new Vector3(-10000f, 0f, -10f);
		}
	}
	private void ReleaseUnit() {
		if(m_pUnit == null) {
			return;
		}

		m_pUnit.Release();
		m_pUnit = null;
	}
	/// <summary>
	/// Ignores targets outside 0..m_iMaxStage. Otherwise walks from Mark(n-1) to Mark(n) in world
	/// units, plays the walk animation and turns the unit toward the move.
	/// </summary>
	private void MoveUnit(int iNextStage, float fDelay) {
		if(iNextStage < 0 || iNextStage > m_iMaxStage) {
			return;
		}

		for(int i=0; i<m_pButtonList.Length; i++) {
			if(m_pButtonList[i].name == "Mark" + (iNextStage-1)) {
				m_pCurrButton = m_pButtonList[i];
			} else if(m_pButtonList[i].name == "Mark" + (iNextStage)) {
				m_pNextButton = m_pButtonList[i];
			}
		}
		if(m_pUnit != null) {
			m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Walk, true, true);
		}

		m_fTimer = Time.time;
		m_fDelay = fDelay;
		m_fStartX = m_pCurrButton.transform.localPosition.x*10.7f/1280f;
		m_fStartY = m_pCurrButton.transform.localPosition.y*ABS_HEIGHT/720f;
		m_fEndX = m_pNextButton.transform.localPosition.x*10.7f/1280f;
		m_fEndY = m_pNextButton.transform.localPosition.y*ABS_HEIGHT/720f;
		m_fCurrX = m_fStartX;
		m_fCurrY = m_fStartY;

		float dx = m_fEndX - m_fStartX;
		float dy = m_fEndY - m_fStartY;
		float targetAngle = 0f;

		// Turns the direction into degrees, with 0 along +y, 90 along +x and ±180 along -y. Inside
		// each 45° sector it is linear in the dx/dy ratio. dx 2, dy 1 gives 90-22.5 = 67.5, cast
		// to 67; dx 0, dy 0 matches no branch and leaves 0.
		if(Mathf.Abs (dx) > Mathf.Abs (dy) && dx > 0 && dy >= 0) {
			targetAngle = 90 - Mathf.Abs(45*dy/dx);
		} else if(Mathf.Abs (dx) <= Mathf.Abs (dy) && dx >= 0 && dy > 0) {
			targetAngle = Mathf.Abs(45*dx/dy);
		} else if(Mathf.Abs (dx) > Mathf.Abs (dy) && dx < 0 && dy >= 0) {
			targetAngle = -90 + Mathf.Abs(45*dy/dx);
		} else if(Mathf.Abs (dx) <= Mathf.Abs (dy) && dx <= 0 && dy > 0) {
			targetAngle = -Mathf.Abs(45*dx/dy);
		} else if(Mathf.Abs (dx) > Mathf.Abs (dy) && dx > 0 && dy <= 0) {
			targetAngle = 90 + Mathf.Abs(45*dy/dx);
		} else if(Mathf.Abs (dx) <= Mathf.Abs (dy) && dx >= 0 && dy < 0) {
			targetAngle = 180 - Mathf.Abs(45*dx/dy);
		} else if(Mathf.Abs (dx) > Mathf.Abs (dy) && dx < 0 && dy <= 0) {
			targetAngle = -90 - Mathf.Abs(45*dy/dx);
		} else if(Mathf.Abs (dx) <= Mathf.Abs (dy) && dx <= 0 && dy < 0) {
			targetAngle = -180 + Mathf.Abs(45*dx/dy);
		}
			
		if(m_pUnit != null) {
			m_pUnit.SetTargetRotation((int)targetAngle);
		}

		m_bIsMoveUnit = true;
	}
	/// <summary>
	/// Ends the walk: idle loop, face 180, and clear m_bIsMoveUnit so MoveProcess reports arrival
	/// only once.
	/// </summary>
	private void StopUnit() {
		if(m_pUnit != null) {
			m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, true, true);
			
			m_pUnit.SetTargetRotation(180);
		}

		m_bIsMoveUnit = false;
	}
	public void ShowUnit() {
		if(m_pUnit != null) {
			m_pUnit.SetActive(true);
		}
	}
	public void HideUnit() {
		if(m_pUnit != null) {
			m_pUnit.SetActive(false);
		}
	}
	/// <summary>
	/// Advances the walk one frame and returns true only on the frame the delay has elapsed. It
	/// returns false with no unit, with no walk, or mid-walk, and restarts the idle animation
	/// whenever none is playing.
	/// </summary>
	private bool MoveProcess() {
		if(m_pUnit == null) {
			return false;
		}

		if(!m_pUnit.GetDraw().IsPlayAnimation()) {
			m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, true, true);
		}

		if(!m_bIsMoveUnit) {
			return false;
		}
		
		if(Time.time - m_fTimer >= m_fDelay) {
			StopUnit();
			
			return true;
		}
		
		// Linear interpolation: with a 1 s delay, 0.25 s elapsed and x going from 1 to 3, the unit
		// is at 1.5.
		float fRatio = (Time.time - m_fTimer) / m_fDelay;
		if(fRatio > 1) {
			fRatio = 1;
		}
		m_fCurrX = m_fStartX + (m_fEndX - m_fStartX)*fRatio;
		m_fCurrY = m_fStartY + (m_fEndY - m_fStartY)*fRatio;
		m_pUnit.SetPosition(-10000 - 6 + m_fCurrX, ABS_Y + m_fCurrY, 0f);
		
		return false;
	}

	public void CloseVisitUI() {
		// Hides the unit before deactivating the screen.
		HideUnit();
		SetActive(false);
	}

	public override void SetActive(bool bActive) {
		base.SetActive(bActive);

		// On activation, re-enables inactive child textures that have a texture; inactive ones
		// without a texture stay off.
		if(bActive) {
			UITexture[] pTest = m_pParent.GetComponentsInChildren<UITexture>(true);
			int i = 0;
			for(i=0; i<pTest.Length; i++) {
				if(pTest[i].mainTexture == null) {
					continue;
				}
				
				if(pTest[i].gameObject.activeSelf)
					continue;
				
				pTest[i].gameObject.SetActive(true);
			}
		}
	}
}
