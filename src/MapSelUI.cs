/*
 * Shows one chapter of stages as buttons over a background texture, lets the player switch
 * difficulty and chapter, and opens the stage start screen for a chosen stage. Create binds the
 * background, reads the season from the lobby scene and picks the stage to highlight, then
 * ReCreate binds scene objects by name and ReLoadMap chooses the starting chapter and difficulty.
 * LoadMap requests the chapter background; once the texture reports loaded, either at once or in a
 * later Update, SetButton filters the stage table for the current difficulty and chapter, fills up
 * to ten pooled StageButton wrappers and lays out the chapter navigation. A mine-map flag on
 * JCNetworkManager switches many steps to a separate stage table and separate template buttons.
 * Closing is deferred: CloseUI starts a two-frame countdown that Update finishes by removing the
 * UI.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

public class MapSelUI : UIBase
{
	/// <summary>
	/// Wraps one cloned stage button. The clone is made from a template button and reused across
	/// SetButton calls as long as the same template is passed.
	/// </summary>
	public class StageButton
	{
		/// <summary>
		/// Clone owned by this wrapper; it is destroyed and rebuilt when SetButton receives a
		/// different template.
		/// </summary>
		private UIButton m_pButton = null;
		/// <summary>
		/// Template the current clone was made from, compared in SetButton to decide whether the
		/// clone can be reused.
		/// </summary>
		private UIButton m_pRefButton = null;

		/// <summary>
		/// Countdown set by HideButton; Update decrements it and deactivates the clone once it is
		/// zero, so after HideButton the first Update leaves the button on (2 to 1) and the second
		/// hides it (1 to 0).
		/// </summary>
		private int m_iHideButton = 0;
		private int m_iScore = 0;
		private int m_iStage = 0;

		public StageButton() {}
		/// <summary>
		/// iDiffer indexes the three-entry sprite name arrays as iDiffer-1, so it must be 1 to 3;
		/// for example iDiffer 2 selects the second entry of each array. bCurrentStage only matters
		/// when iScore is zero or less.
		/// </summary>
		public void SetButton(int iDiffer, bool bBoss, int iStage, int iScore, UIButton pRefButton, bool bCurrentStage, int iX, int iY)
		{
			// A null template leaves the wrapper untouched, including any clone from an earlier
			// call.
			if(pRefButton == null) return;

			m_iStage = iStage;
			m_iScore = iScore; 

			// When a slot switches template, for example from a normal stage to a boss stage, the
			// old clone is destroyed so the new clone has the right layout.
			if(m_pButton != null && pRefButton != m_pRefButton)
			{
				GameObject.Destroy(m_pButton.gameObject);
				m_pButton = null;
			}

			m_pRefButton = pRefButton;
			if(m_pButton == null)
			{
				// The clone starts at the template's world position and rotation; assigning
				// transform.parent keeps the world transform, so localScale is copied afterwards
				// to match the template's local scale under the shared parent.
				m_pButton = UnityEngine.Object.Instantiate<UIButton>(pRefButton, pRefButton.transform.position, pRefButton.transform.rotation);
				m_pButton.transform.parent = pRefButton.transform.parent;
				m_pButton.transform.localScale = pRefButton.transform.localScale;
			}
			if(m_pButton == null) return;

			// Names the clone after the stage index, for example "Stage12".
			m_pButton.name = "Stage" + iStage;

			// ReCreate deactivates every template, so a fresh clone starts inactive and has to be
			// switched on here.
			if(!m_pButton.gameObject.activeSelf)
				m_pButton.gameObject.SetActive(true);

			// Passing true includes inactive children, so markers hidden by an earlier call are
			// still found and can be shown again.
			Transform[]		pChild = m_pButton.gameObject.GetComponentsInChildren<Transform>(true);
			GameObject 		pObjectClearSprite 	= null;		
			GameObject 		pObjectActiveSprite = null;	

			GameObject 		pObjectMapSprite 		= null;	
			GameObject 		pObjectClearSprite1 	= null;	

			GameObject 		pObjectClearSprite2 	= null;	

			GameObject[] 	pObjectClearStar 		= new GameObject[3]{null,null,null};

			for(int i = 0; i < pChild.Length; ++ i)
			{
				if(pChild[i].name == "MapClearSprite") 		pObjectClearSprite 	= pChild[i].gameObject;
				if(pChild[i].name == "MapActiveSprite") 	pObjectActiveSprite = pChild[i].gameObject;
				else if(pChild[i].name == "Star1") 			pObjectClearStar[0] = pChild[i].gameObject;
				else if(pChild[i].name == "Star2") 			pObjectClearStar[1] = pChild[i].gameObject;
				else if(pChild[i].name == "Star3") 			pObjectClearStar[2] = pChild[i].gameObject;
				else if(pChild[i].name == "MapSprite") 		pObjectMapSprite 	= pChild[i].gameObject;
				else if(pChild[i].name == "ClearSprite") 		pObjectClearSprite1 	= pChild[i].gameObject;
				else if(pChild[i].name == "ClearSprite1") 		pObjectClearSprite2	 	= pChild[i].gameObject;
			}
			
			// Each array is indexed by difficulty minus one, giving one sprite name per
			// difficulty.
			string[]		strNormalActiveSpriteName 	= {"StageActiveNormal","StageActiveHard", "StageActiveNightmare"};
			string[] 		strClearFrameName 			= {"ClearMarkNormal2", "ClearMarkHard2", "ClearMarkNightmare2"};
			string[] 		strClearFrameName1 			= {"ClearMarkNormal1", "ClearMarkHard1", "ClearMarkNightmare1"};

			string[] 		strActiveBossSpriteName 	= {"StageActiveNormal","StageActiveHard", "StageActiveNightmare"};
			string[] 		strClearBossFrameName 		= {"BossClearMarkNormal", "BossClearMarkHard", "BossClearMarkNightmare"};
			string[]		strBossClearEffectName 		= {"StageBoss_Normal", "StageBoss_Hard", "StageBoss_Nightmare"};

			// Sprites are matched by their own name and, for most, by their parent's name, because
			// the same child name can appear under different parents in the template.
			UISprite[]		pChildSprite = m_pButton.gameObject.GetComponentsInChildren<UISprite>(true);

			for(int i = 0; i < pChildSprite.Length; ++ i)
			{
				// The active-stage sprite is recolored only for normal stages; boss buttons keep
				// the sprite set on their template.
				if(pChildSprite[i].name == "ActiveSprite" &&
					pChildSprite[i].transform.parent.name == "MapActiveSprite" &&
					bBoss == false)
				{
					pChildSprite[i].spriteName = strNormalActiveSpriteName[iDiffer-1];
				}
				else if(pChildSprite[i].name == "ClearSprite" &&
					pChildSprite[i].transform.parent.name == "MapClearSprite")
				{
					// The clear frame under MapClearSprite uses the boss variant for boss stages
					// and the plain variant otherwise.
					if(bBoss == true) pChildSprite[i].spriteName = strClearBossFrameName[iDiffer-1];
					else 	  		  pChildSprite[i].spriteName = strClearFrameName[iDiffer-1];
				}
				else if(pChildSprite[i].name == "ClearSprite1" &&
					pChildSprite[i].transform.parent.name == "MapClearSprite")
				{
					// The secondary clear frame is changed only for normal stages.
					if(bBoss == false) 
					{
						pChildSprite[i].spriteName = strClearFrameName1[iDiffer-1];
					}
				}
				else if(pChildSprite[i].name == "EffectSprite" &&
					bBoss == true)
				{
					// Only boss buttons get the difficulty-specific effect sprite.
					pChildSprite[i].spriteName = strBossClearEffectName[iDiffer-1];
				}
			}

			// Cleared stage: show the clear marker, hide the active marker and light the first
			// iScore stars. For example iScore 2 lights Star1 and Star2 and hides Star3; any score
			// of 3 or more lights all three.
			if(iScore > 0)
			{
				if(pObjectClearSprite != null && pObjectClearSprite.activeSelf == false) pObjectClearSprite.SetActive(true);
				if(pObjectActiveSprite != null && pObjectActiveSprite.activeSelf == true) pObjectActiveSprite.SetActive(false);
				for(int i = 0; i < 3; ++ i)
				{
					if(pObjectClearStar[i] == null) continue;
					if(i < iScore)
					{
						if(!pObjectClearStar[i].activeSelf)
							pObjectClearStar[i].SetActive(true);
					}
					else if(pObjectClearStar[i].activeSelf)
					{
						pObjectClearStar[i].SetActive(false);
					}
				}
				// A cleared stage swaps the plain map sprite for the clear sprites.
				if(pObjectMapSprite != null && pObjectMapSprite.activeSelf == true) pObjectMapSprite.SetActive(false);
				if(pObjectClearSprite1 != null && pObjectClearSprite1.activeSelf == false) pObjectClearSprite1.SetActive(true);
				if(pObjectClearSprite2 != null && pObjectClearSprite2.activeSelf == true) pObjectClearSprite2.SetActive(false);
			}
			else
			{
				// Uncleared stage: hide the clear marker and show the plain map sprite.
				if(pObjectClearSprite != null && pObjectClearSprite.activeSelf == true) pObjectClearSprite.SetActive(false);
				for(int i = 0; i < 3; ++ i)
				{
					if(i >= iScore)
					{
						continue;
					}
					if(pObjectClearStar[i] != null &&pObjectClearStar[i].activeSelf)
						pObjectClearStar[i].SetActive(false);
				}
				if(pObjectMapSprite != null && pObjectMapSprite.activeSelf == false) pObjectMapSprite.SetActive(true);
				// The active marker follows bCurrentStage, and for the current stage the map
				// sprite is hidden again on the next line, so that stage shows only the active
				// marker.
				if(pObjectActiveSprite != null && pObjectActiveSprite.activeSelf != bCurrentStage) pObjectActiveSprite.SetActive(bCurrentStage);
				if(bCurrentStage == true && pObjectMapSprite != null && pObjectMapSprite.activeSelf == true) pObjectMapSprite.SetActive(false);
			}

			// Stage data uses a downward y axis, so y is negated and offset by 35: data (200, 100)
			// becomes local position (200, -65).
			m_pButton.transform.localPosition = new Vector3(iX, -iY+35, 0.0f);
			// A white disabled color keeps a disabled button from being tinted.
			m_pButton.disabledColor = Color.white;
			// Clears any pending HideButton countdown.
			m_iHideButton = 0;
		}

		/// <summary>
		/// Returns true only when gs is this wrapper's own clone; MapSelUI.OnClick uses it to find
		/// which slot was pressed.
		/// </summary>
		public bool OnClick(GameObject gs)
		{
			if(gs == null || m_pButton == null) return false;
			if(gs != m_pButton.gameObject) return false;
			return true;
		}
		public void HideButton()
		{
			m_iHideButton = 2;
		}
		public void Update()
		{
			if(m_iHideButton > 0)	m_iHideButton--;
			if(m_iHideButton == 0 && m_pButton != null)
			{
				m_pButton.gameObject.SetActive(false);
			}
		}
		public int GetScore()
		{
			return m_iScore;
		}
		public int GetStageIndex()
		{
			return m_iStage;
		}
		public UIButton GetButton()
		{
			return m_pButton;
		}
	}

	/// <summary>
	/// Groups the objects belonging to one difficulty. MapSelUI keeps one instance per Differ value
	/// in m_pModeUI, indexed by the enum cast to int, and ReCreate fills the fields by scene object
	/// name.
	/// </summary>
	public class ModeUI
	{
		public GameObject	m_pModeTitle;
		public GameObject 	m_pModeObj;
		public UISprite		m_pSimpbol;
		public UISprite		m_pUnCheckBG;
		public UICheckbox	m_pModeCheckBox;
		public GameObject	m_pModeSelect;
		/// <summary>
		/// Checkbox local position captured in ReCreate, so SetModeButton can move checkboxes
		/// around and later put them back.
		/// </summary>
		public Vector3		m_pModeCheckBoxPosition;


		/// <summary>
		/// Visibility that title and mode object should end up with once m_iChangeTime runs out.
		/// </summary>
		protected bool m_bChangeEnable = false;
		/// <summary>
		/// Number of Updtae calls left before m_bChangeEnable is applied to the title and mode
		/// object.
		/// </summary>
		protected int m_iChangeTime = 0;

		public ModeUI()
		{
		}

		/// <summary>
		/// Checkbox state, icon alpha and the unchecked background change at once, but the title
		/// and mode object change through Updtae. Enabling sets the counter to 1 and calls Updtae
		/// directly, so it takes effect now; disabling sets it to 2, so it takes effect on the
		/// second Updtae call from MapSelUI.Update.
		/// </summary>
		public void SetEnable(bool bEnable)
		{
			m_bChangeEnable = bEnable;
			if(!m_bChangeEnable)	
			{
				m_iChangeTime = 2;	
			}
			else
			{
				m_iChangeTime = 1;	
				Updtae();
			}

			// The icon and background are only restyled when a checkbox is bound, since they are
			// found inside the checkbox.
			if(null != m_pModeCheckBox)
			{
				m_pModeCheckBox.isChecked = bEnable;
				if( null != m_pSimpbol)
				{
					// Unselected difficulties show their icon dimmed to 0.8 alpha.
					m_pSimpbol.alpha = bEnable ? 1f : 0.8f;
				}

				if( null != m_pUnCheckBG)
				{
					m_pUnCheckBG.gameObject.SetActive( !bEnable );	
				}
			}
		}
		/// <summary>
		/// Counts down m_iChangeTime and applies the pending visibility only on the call that
		/// brings it from 1 to 0; with the counter already at zero it changes nothing, so later
		/// direct changes to the title stay in place.
		/// </summary>
		public void Updtae()
		{
			if(m_iChangeTime <= 0)	return;

			m_iChangeTime --;
		
			if(m_iChangeTime > 0)
				return;

			if(m_pModeTitle != null && m_pModeTitle.activeSelf != m_bChangeEnable) 
				m_pModeTitle.SetActive(m_bChangeEnable);
			if(null != m_pModeObj && m_pModeObj.activeSelf != m_bChangeEnable) 
				m_pModeObj.SetActive(m_bChangeEnable);
		}
	}

	public const int	  LAST_SEASONONEID		= 360;		// 시즌2 스테이지 ID가 시작하는 처음 번호 -1
	/// <summary>
	/// Number of chapters in the first season; also the chapter stride in the reward key, the
	/// chapter given to out-of-range worlds in ReLoadMap and the number of navigation slots OnClick
	/// searches.
	/// </summary>
	public const int 	  LAST_SEASONONETHEME	= 12;
	private const int 	  CHAPTER_NUMBER 		= 20;		// 챕터 최대 개수
	private const int 	  STAGEBUTTON_MAXCOUNT 	= 10;		// 스테이지 최대 버튼 개수

	/// <summary>
	/// Set once the chapter background has been applied; CloseUI refuses to close and Update keeps
	/// retrying while it is false.
	/// </summary>
	private bool 			m_bLoadTexture 		= false;

	// 참조 객체
	private UIPanel 			m_pPanelMap 		= null;	
	private UIPanel 			m_pPanelNavi 		= null;	
	private UISprite 			m_pSpriteNavi 		= null;	
	private UITextureInfo 		m_pTexInfoBG 		= null;
	private UITexture 			m_pTextureBG 		= null;

	private UIButton 			m_pButtonNext 		= null;
	private UIButton 			m_pButtonPrev 		= null;
	private UIButton 			m_pButtonNavi 		= null;
	/// <summary>
	/// Chapter navigation buttons, one slot per chapter; slots are filled lazily with copies of
	/// m_pButtonNavi by SetNaviChapterButton and the array is rebuilt in ReCreate.
	/// </summary>
	private UIButton[]			m_pButtonChapterList= null;
	private GameObject			m_pObjectTitleGold 	= null;
	private GameObject			m_pObjectTitleGold2 	= null;
	private GameObject			m_pObjectGoldFxCamera = null;
	private GameObject			m_pObjectGoldDeco 	= null;
	private UISprite			m_pSpriteGauge 		= null;
	private UISprite			m_pSpriteBoxIcon 	= null;
	private UISprite			m_pSpriteBoxIconDeactive = null;

	/// <summary>
	/// Template buttons for stage clones; in mine mode the Map and MapBoss fields hold the
	/// GoldStage templates instead.
	/// </summary>
	private UIButton			m_pButtonMapNormal		= null;
	private UIButton			m_pButtonMapBossNormal	= null;
	private UIButton			m_pButtonMapHard		= null;
	private UIButton			m_pButtonMapBossHard	= null;
	/// <summary>
	/// Template used for non-boss mine stages beyond chapter 1.
	/// </summary>
	private UIButton			m_pButtonExtend			 = null;

	/// <summary>
	/// One ModeUI per Differ value; new instances are created in each ReCreate.
	/// </summary>
	private ModeUI[]			m_pModeUI				= new ModeUI[(int)Differ.max];

	private GameObject			m_pObjectModeSelect		= null;

	private UIButton 			m_pButtonHero 		= null;
	private UIButton			m_pButtonStageReward 	= null;

	private UICamera 			m_pCameraMain 		= null;
	private UICamera 			m_pCameraTop 		= null;

	private UI2DEffect			m_pEffectActiveStage = null;

	/// <summary>
	/// Pool of stage button wrappers, created on demand in SetButton and reused between chapters.
	/// </summary>
	private StageButton[] 		m_pChangeStageButton = new StageButton[STAGEBUTTON_MAXCOUNT]; 
	private bool				m_bDiffToggle		 = false;

	/// <summary>
	/// While true, the next OnActivate only clears the flag instead of switching difficulty and
	/// reloading the map.
	/// </summary>
	private bool 				m_bFirstActivate	 = true;
	private Differ				m_PlayMode			 = Differ.Normal;	// 최대 도달한 난이도
	/// <summary>
	/// Difficulty currently displayed; it selects stages, templates, titles and reward keys.
	/// </summary>
	private Differ				m_iDifferMode 		 = Differ.Normal;

	/// <summary>
	/// Static so it can be set through SetChapterAutoPos before the screen is built; Boss makes
	/// LastStageEffectIdx look up the last boss stage, and a value of zero makes Create open the
	/// map at the selected stage.
	/// </summary>
	public static ChapterPos	m_iChapterPos 		 = ChapterPos.Last;

	public static Differ		m_eSettingDiffer 	 = Differ.Normal;	// 부모ui가 찍어둔 난이도

	private int					m_iCurChapter	 	= 0;	// 현재 챕터

	/// <summary>
	/// Stages of the current difficulty and chapter, rebuilt by SetButton; UpdateRewardInfo and the
	/// reward popup sum their scores.
	/// </summary>
	private List<StageInfo>		m_NowStages			= new List<StageInfo>();
	/// <summary>
	/// Index of the last cleared stage, 0 if none; the stage button with this index is marked
	/// current and stays playable.
	/// </summary>
	private int					m_ClearLastStage	= 0;
	/// <summary>
	/// Chapter of the last cleared stage, 1 if none; limits the navigation when viewing the highest
	/// reached difficulty.
	/// </summary>
	private int					m_ClearLastChapter	= 0;
	/// <summary>
	/// Stage index whose button receives the active-stage effect in SetButton.
	/// </summary>
	private int					m_SelEffectStageIndex	= 0;

	/// <summary>
	/// Recreates the active-stage effect when it or its object is missing, then picks one of four
	/// lookups by chapter position and mine mode. A found stage updates m_SelEffectStageIndex; a
	/// null result leaves the previous index.
	/// </summary>
	public StageInfo LastStageEffectIdx ()
	{
		if ((m_pEffectActiveStage == null || m_pEffectActiveStage.m_pEffect == null))
		{
			m_pEffectActiveStage = UIManager.Instance().Create2DEffect("FxStageActive", true);
		}

		StageInfo pStageInfo = null;

		if (ChapterPos.Boss == m_iChapterPos)
		{
			if (JCNetworkManager.Instance.m_bMineMapMode)
			{
				pStageInfo = JCNetworkManager.Instance.GetLastBossMineStageInfo ();
			}
			else
			{
				pStageInfo = JCNetworkManager.Instance.GetLastBossStageInfo ((int)m_eSettingDiffer, m_eSelSeasonType);
			}
		}
		else
		{
			if(JCNetworkManager.Instance.m_bMineMapMode)
			{
				pStageInfo = JCNetworkManager.Instance.GetLastClearMineStageInfo();
			}
			else
			{
				pStageInfo = JCNetworkManager.Instance.GetDifferLastClearStageInfo ((int)m_eSettingDiffer, m_eSelSeasonType);
			}
		}

		if (pStageInfo != null)
		{
			m_SelEffectStageIndex = pStageInfo.m_Index;
		}

		return pStageInfo;
	}

	/// <summary>
	/// Two-frame close countdown set by CloseUI; Update removes the UI when it reaches zero, and
	/// OnClick ignores input while it is positive.
	/// </summary>
	protected int				m_iCloseCount = 0;

	protected UILabel			m_pThemaLabel = null;
	protected GameObject 		m_pBoxPanel = null;

	protected UILabel			m_pLabelReward = null;

	private GameObject 			m_pSmissionButton = null;

	private GameObject			m_pSMissionInfoObejct = null;

	/// <summary>
	/// Season copied from the lobby scene; it selects the stage ID range, background folder, title
	/// text, checkbox layout and reward world offset.
	/// </summary>
	SeasonMapType m_eSelSeasonType;

	/// <summary>
	/// The order matters: the background texture is bound before any LoadMap, the season is read
	/// before LastStageEffectIdx uses it, and ReCreate(true) binds cameras and panels before
	/// ReLoadMap reaches LoadMap, which uses them.
	/// </summary>
	public override void Create()
	{
		base.Create();

		UITexture[] 		pTextures 		= m_pParent.GetComponentsInChildren<UITexture>(true);
		for(int i = 0; i < pTextures.Length; ++ i)
		{
			if(pTextures[i].name == "bg_0")
			{
				m_pTextureBG = pTextures[i];
				break;
			}
		}

		m_pEffectActiveStage 	= UIManager.Instance().Create2DEffect("FxStageActive",true);

		LobbyScene lobbySecne = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
		if (lobbySecne != null) 
		{
			m_eSelSeasonType = lobbySecne.m_eSelSeasonType;
			JCNetworkManager.Instance.m_eSeasonMapType = m_eSelSeasonType;
		}

		// 클릭된 스테이지 효과 인덱스
		StageInfo pStageInfo = LastStageEffectIdx ();
		// With chapter position zero the map opens at the chapter of the currently selected stage
		// instead of the last cleared one, while the effect index from LastStageEffectIdx stays as
		// set.
		if (m_iChapterPos == 0)
		{
			if(JCNetworkManager.Instance.m_bMineMapMode ==true)
			{
				pStageInfo = DataManager.Instance().GetMineStageInfo(JCNetworkManager.Instance.GetSelStage());
			}
			else
			{
				pStageInfo = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
			}
		}

		ReCreate(true);

		ReLoadMap(pStageInfo);
	}

	/// <summary>
	/// bFirstSetting true also binds cameras, panels and gauge sprites, which only happens once;
	/// everything else, including fresh ModeUI instances, is bound again on each call.
	/// </summary>
	public void ReCreate(bool bFirstSetting = false)
	{
		// On the first setting Create has already called LastStageEffectIdx.
		if (bFirstSetting != true)
			LastStageEffectIdx ();
		
		m_bFirstActivate = true;

		LobbyScene lobbySecne = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
		if (lobbySecne != null) 
		{
			m_eSelSeasonType = lobbySecne.m_eSelSeasonType;
			JCNetworkManager.Instance.m_eSeasonMapType = m_eSelSeasonType;
		}
		// 최종 스테이지 최신화
		SetStageClearInfo();

		AllBGUI pAllBGUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
		if(pAllBGUI != null)
		{
			if(JCNetworkManager.Instance.m_bMineMapMode)
			{
				pAllBGUI.SetPlayCoinLabel(E_PLAYCOINKIND.E_PLAYCOIN_MINE);
				pAllBGUI.SetTopMenuMove(eNowMoveUIType.Back);
			}
			else
			{
				pAllBGUI.SetPlayCoinLabel(E_PLAYCOINKIND.E_PLAYCOIN_ENERGY);
				pAllBGUI.SetTopMenuMove(eNowMoveUIType.Back);
			}
			pAllBGUI.TipSetting(JCNetworkManager.Instance.m_bMineMapMode);
		}

		for(int i = 0; i < (int)Differ.max; ++ i)
		{
			m_pModeUI[i] = new ModeUI();
		}

		// Only copies whose name contains "(Clone)" are destroyed; buttons that are part of the
		// scene stay.
		if(m_pButtonChapterList != null && m_pButtonChapterList.Length > 0)
		{
			for(int i = 0; i < m_pButtonChapterList.Length; ++ i)
			{
				if(m_pButtonChapterList[i] != null && m_pButtonChapterList[i].name.IndexOf("(Clone)") >= 0)
				{
					GameObject.Destroy(m_pButtonChapterList[i].gameObject);
				}
			}
			m_pButtonChapterList = null;
		}

		// A fresh array sized for CHAPTER_NUMBER (20) slots; SetButton refills it.
		m_pButtonChapterList = new UIButton[CHAPTER_NUMBER];

		if(bFirstSetting == true)
		{
			UICamera[] pCameras = m_pParent.GetComponentsInChildren<UICamera>(true);
			for(int i = 0; i < pCameras.Length; ++ i)
			{
				if(pCameras[i].name == "Camera")
				{
					m_pCameraMain = pCameras[i];
					// Both cameras stay off until the chapter background is applied in LoadMap or
					// Update.
					m_pCameraMain.gameObject.SetActive(false);
				}
				else if(pCameras[i].name == "TopCamera")
				{
					m_pCameraTop = pCameras[i];
					m_pCameraTop.gameObject.SetActive(false);
				}
			}

			UIPanel[] 			pPanel 			= m_pParent.GetComponentsInChildren<UIPanel>(true);
			for(int i = 0; i < pPanel.Length; ++ i)
			{
				if(pPanel[i].name == "Panel")
				{
					m_pPanelMap = pPanel[i];
				}
				else if(pPanel[i].name == "NavigationPanel")
				{
					m_pPanelNavi = pPanel[i];
				}
			}
		
			UISprite[] 		pSprites 		= m_pParent.GetComponentsInChildren<UISprite>(true);
			for(int i = 0; i < pSprites.Length; ++ i)
			{
				if(pSprites[i].name == "NavigationBarSprite")
				{
					m_pSpriteNavi			= pSprites[i];
				}
				else if(pSprites[i].name == "GaugeBar")
				{
					m_pSpriteGauge	= pSprites[i];
				}
				else if(pSprites[i].name == "BoxIcon")
				{
					m_pSpriteBoxIcon	= pSprites[i];
				}
				else if(pSprites[i].name == "BoxIconDeactive")
				{
					m_pSpriteBoxIconDeactive	= pSprites[i];
				}
			}
		}

		// Relies on m_pPanelMap, which is bound only in the first-setting call.
		UILabel[] pLabel1 = m_pPanelMap.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pLabel1.Length; ++ i)
		{
			// The title reads the gold-stage text in mine mode, otherwise the extend-stage or
			// adventure text depending on the season.
			if(pLabel1[i].name == "TitleLabel")
			{
				if(JCNetworkManager.Instance.m_bMineMapMode)
				{
					pLabel1[i].text = DataManager.Instance().GetGameText("GOLD_STAGE_STAGE_SELECT");
				}
				else
				{
					if (lobbySecne.m_eSelSeasonType == SeasonMapType.SeasonTwoMap)
					{
						pLabel1[i].text = DataManager.Instance ().GetGameText ("LOBBYMENU_ExtendStage");
					}
					else
					{
						pLabel1[i].text = DataManager.Instance ().GetGameText ("Adventure");
					}
				}
				break;
			}
			else if(pLabel1[i].name == "Label" && pLabel1[i].transform.parent.name == "StageRewardButton")
			{
				m_pLabelReward = pLabel1[i];
			}
		}

		UICheckbox[] pUICheckHardBox = m_pParent.GetComponentsInChildren<UICheckbox>(true);
		for(int i = 0; i < pUICheckHardBox.Length; ++ i)
		{
			UISprite[] 		pSprites 		= pUICheckHardBox[i].GetComponentsInChildren<UISprite>(true);
			UILabel[] 		pLabel 			= pUICheckHardBox[i].GetComponentsInChildren<UILabel>(true);
			// Normal and Hard checkboxes appear once the reached difficulty is Hard or higher,
			// NightMare once it is NightMare; a player who has only reached Normal sees no
			// checkboxes.
			if(pUICheckHardBox[i].name == "HardButton")
			{
				m_pModeUI[(int)Differ.Hard].m_pModeCheckBox		= pUICheckHardBox[i];
				m_pModeUI[(int)Differ.Hard].m_pModeCheckBoxPosition		= pUICheckHardBox[i].transform.localPosition;
				if(m_PlayMode >= Differ.Hard)
				{
					m_pModeUI[(int)Differ.Hard].m_pModeCheckBox.gameObject.SetActive(true);
				}
				else
				{
					m_pModeUI[(int)Differ.Hard].m_pModeCheckBox.gameObject.SetActive(false);
				}
				MapLevelCheckBoxInSprite( m_pModeUI[(int)Differ.Hard], pSprites );
			}
			else if(pUICheckHardBox[i].name == "NormalButton")
			{
				m_pModeUI[(int)Differ.Normal].m_pModeCheckBox		= pUICheckHardBox[i];
				m_pModeUI[(int)Differ.Normal].m_pModeCheckBoxPosition		= pUICheckHardBox[i].transform.localPosition;
				if(m_PlayMode >= Differ.Hard)
				{
					m_pModeUI[(int)Differ.Normal].m_pModeCheckBox.gameObject.SetActive(true);
				}
				else
				{
					m_pModeUI[(int)Differ.Normal].m_pModeCheckBox.gameObject.SetActive(false);
				}
				MapLevelCheckBoxInSprite( m_pModeUI[(int)Differ.Normal], pSprites );
			}
			else if(pUICheckHardBox[i].name == "NightMareButton")
			{
				m_pModeUI[(int)Differ.NightMare].m_pModeCheckBox	= pUICheckHardBox[i];
				m_pModeUI[(int)Differ.NightMare].m_pModeCheckBoxPosition		= pUICheckHardBox[i].transform.localPosition;
				if(m_PlayMode >= Differ.NightMare)
				{
					m_pModeUI[(int)Differ.NightMare].m_pModeCheckBox.gameObject.SetActive(true);
				}
				else
				{
					m_pModeUI[(int)Differ.NightMare].m_pModeCheckBox.gameObject.SetActive(false);
				}
				MapLevelCheckBoxInSprite( m_pModeUI[(int)Differ.NightMare], pSprites );
			}
		}
		// A single pass over all descendants binds titles, mode objects and selection buttons; the
		// gold decoration and effect camera start hidden and LoadMap shows them for mine mode.
		Transform[] pChild= m_pParent.GetComponentsInChildren<Transform>(true);
		for(int i = 0; i < pChild.Length; ++ i)
		{
			if(pChild[i].name == "HardMode")
			{
				m_pModeUI[(int)Differ.Hard].m_pModeObj = pChild[i].gameObject;
			}
			else if(pChild[i].name == "NightMareMode")
			{
				m_pModeUI[(int)Differ.NightMare].m_pModeObj = pChild[i].gameObject;
			}
			else if(pChild[i].name == "MapTitle")
			{
				m_pModeUI[(int)Differ.Normal].m_pModeTitle	= pChild[i].gameObject;
			}
			else if(pChild[i].name == "MapTitleHard")
			{
				m_pModeUI[(int)Differ.Hard].m_pModeTitle	= pChild[i].gameObject;
			}
			else if(pChild[i].name == "MapTitleNightmare")
			{
				m_pModeUI[(int)Differ.NightMare].m_pModeTitle	= pChild[i].gameObject;
			}
			else if(pChild[i].name == "MapTitleGold")
			{
				m_pObjectTitleGold = pChild[i].gameObject;
			}
			else if(pChild[i].name == "MapTitleGold1")
			{
				m_pObjectTitleGold2 = pChild[i].gameObject;
			}
			else if(pChild[i].name == "GoldDungeonDeco")
			{
				m_pObjectGoldDeco = pChild[i].gameObject;
				m_pObjectGoldDeco.SetActive(false);
			}
			else if(pChild[i].name == "FxCamera")
			{
				m_pObjectGoldFxCamera = pChild[i].gameObject;
				m_pObjectGoldFxCamera.SetActive(false);
			}
			else if(pChild[i].name == "BoxPanel")
			{
				m_pBoxPanel = pChild[i].gameObject;
			}
			else if(pChild[i].name == "StageRewardButton")
			{
				if(JCNetworkManager.Instance.m_bMineMapMode)
				{
					pChild[i].gameObject.SetActive(false);
				}
				else
				{
					pChild[i].gameObject.SetActive(true);
				}	
			}
			else if(pChild[i].name == "NormalButton" && pChild[i].parent.name == "ModeSelect")
			{
				m_pModeUI[(int)Differ.Normal].m_pModeSelect = pChild[i].gameObject;
			}
			else if(pChild[i].name == "HardButton" && pChild[i].parent.name == "ModeSelect")
			{
				m_pModeUI[(int)Differ.Hard].m_pModeSelect = pChild[i].gameObject;
			}
			else if(pChild[i].name == "NightMareButton" && pChild[i].parent.name == "ModeSelect")
			{
				m_pModeUI[(int)Differ.NightMare].m_pModeSelect = pChild[i].gameObject;
			}
			else if(pChild[i].name == "ModeSelectPopup")
			{
				m_pObjectModeSelect = pChild[i].gameObject;
				m_pObjectModeSelect.SetActive(false);
			}
			else if(pChild[i].name == "SmissionInfo" && pChild[i].parent.name == "Front")
			{
				m_pSMissionInfoObejct = pChild[i].gameObject;
			}
		}

		// Runs after the checkboxes and their saved positions are bound, because it needs all
		// three.
		SetModeButton();

		UIButton[] 		pButtons 		= m_pParent.GetComponentsInChildren<UIButton>(true);
		for(int i = 0; i < pButtons.Length; ++ i)
		{
			// Normal templates are kept only outside mine mode and GoldStage templates only in
			// mine mode, so the same fields hold whichever set applies; every template is hidden
			// because only clones are shown.
			if(pButtons[i].name == "Map")		
			{
				if(JCNetworkManager.Instance.m_bMineMapMode == false)
				m_pButtonMapNormal = pButtons[i]; 
				pButtons[i].gameObject.SetActive(false);
			}
			else if(pButtons[i].name == "MapBoss")
			{
				if(JCNetworkManager.Instance.m_bMineMapMode == false)
				m_pButtonMapBossNormal = pButtons[i];
				pButtons[i].gameObject.SetActive(false);
			}

			if(pButtons[i].name == "GoldStage")
			{
				if(JCNetworkManager.Instance.m_bMineMapMode)
				m_pButtonMapNormal = pButtons[i];
				pButtons[i].gameObject.SetActive(false);
			}
			else if(pButtons[i].name == "GoldStageBoss")
			{
				if(JCNetworkManager.Instance.m_bMineMapMode)
				m_pButtonMapBossNormal = pButtons[i];
				pButtons[i].gameObject.SetActive(false);
			}

			else if(pButtons[i].name == "MapHard")		
			{
				m_pButtonMapHard = pButtons[i]; 
				m_pButtonMapHard.gameObject.SetActive(false);
			}
			else if(pButtons[i].name == "MapBossHard")	
			{
				m_pButtonMapBossHard = pButtons[i];
				m_pButtonMapBossHard.gameObject.SetActive(false);
			}
			else if(pButtons[i].name == "NavigationButton")
			{
				m_pButtonNavi = pButtons[i];
				m_pButtonNavi.gameObject.SetActive(false);
			}
			else if(pButtons[i].name == "GoldStage1")
			{
				m_pButtonExtend	= pButtons[i];
				m_pButtonExtend.gameObject.SetActive(false);
			}
			else if(pButtons[i].name == "NextButton")
			{
				m_pButtonNext		= pButtons[i];
			}
			else if(pButtons[i].name == "PrevButton")
			{
				m_pButtonPrev		= pButtons[i];
			}
			else if(pButtons[i].name == "Hero")
			{
				m_pButtonHero	= pButtons[i];
			}
			else if(pButtons[i].name == "SmissionButton")
			{
				m_pSmissionButton	= pButtons[i].gameObject;
			}
			else if(pButtons[i].name == "StageRewardButton")
			{
				m_pButtonStageReward	= pButtons[i];
			}
		}
		// Refreshes the new mark on the hero button.
		if(m_pButtonHero != null)
		{
			SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
		}

		if(m_pSmissionButton != null)
		{
			RefreshSmissionButton();
		}
	}

	/// <summary>
	/// Shows the new mark on the special mission button when SMissionUI.IsNew reports it.
	/// </summary>
	public void RefreshSmissionButton()
	{
		SetNewIcon(m_pSmissionButton, "NewImg", SMissionUI.IsNew(this, GetSMissionInfoObject()));
	}

	public GameObject GetSMissionInfoObject()
	{
		return m_pSMissionInfoObejct;
	}

	/// <summary>
	/// A null stage opens chapter 1 on Normal. Otherwise the stage's world becomes the difficulty
	/// and its theme the chapter; a world at or beyond Differ.max becomes NightMare at chapter
	/// LAST_SEASONONETHEME.
	/// </summary>
	public void ReLoadMap( StageInfo pInfo)
	{
		m_bFirstActivate = true;

		if(null == pInfo )
		{
			m_iCurChapter = 1;

			m_iDifferMode = Differ.Normal;
		}
		else
		{
			m_iDifferMode = (Differ)pInfo.m_World;
			if(	m_iDifferMode >= Differ.max)
			{
				m_iDifferMode = Differ.NightMare;
				m_iCurChapter = LAST_SEASONONETHEME;
			}
			else
			{
				m_iCurChapter = pInfo.m_Theme;
			}
		}

		// Mine mode hides every difficulty checkbox.
		if(JCNetworkManager.Instance.m_bMineMapMode == true)
		{
			for(int i = 0; i < (int)Differ.NightMare + 1; ++i)
			{
				if(m_pModeUI[i].m_pModeCheckBox != null)
					m_pModeUI[i].m_pModeCheckBox.gameObject.SetActive(false);	
			}
		}

		// In mine mode, when the material dungeon view flag is set and that UI is not open yet, it
		// is added with a callback that configures and hides it.
		if(JCNetworkManager.Instance.m_bMineMapMode == true && IsSetView("MaterialDungeonselUI") == true)
		{
			MaterialDungeonselUI pUI = UIManager.Instance().GetUI( "MaterialDungeonselUI" ) as MaterialDungeonselUI;
			if(null == pUI)
			{
				UIManager.Instance().AddUI("MaterialDungeonselUI", UICallback_MaterialDungeonselUI );
			}
		}

		// LoadMap runs with m_iDifferMode already set, and SetDifferMode afterwards updates
		// checkboxes and the navigation icons for the new chapter buttons.
		LoadMap(m_iCurChapter);
		SetDifferMode(m_iDifferMode);
	}
	/// <summary>
	/// Binds the unchecked background and the mode icon from a checkbox's sprites; if a name occurs
	/// twice the last match is kept.
	/// </summary>
	void MapLevelCheckBoxInSprite(ModeUI pModeUI, UISprite[] pUICheckboxInUISprite )
	{
		for(int i = 0; i < pUICheckboxInUISprite.Length; ++ i)
		{
			switch(pUICheckboxInUISprite[i].name)
			{
			case "DeactiveSprite"	: pModeUI.m_pUnCheckBG = pUICheckboxInUISprite[i]; break;	
			case "ModeIcon"			: pModeUI.m_pSimpbol = pUICheckboxInUISprite[i]; 	break;	
			}
		}
	}
	/// <summary>
	/// Once the material dungeon UI exists, fills its window, hides it and resets the fade of its
	/// parent UI.
	/// </summary>
	void UICallback_MaterialDungeonselUI( UIBase pUi, int iSel )
	{
		MaterialDungeonselUI pMaterialDungeonUi = pUi as MaterialDungeonselUI;
		if(null != pMaterialDungeonUi)
		{
			pMaterialDungeonUi.SettingWindow();
			pMaterialDungeonUi.SetActive(false);
			UIManager.Instance().ResetUIFade(pMaterialDungeonUi.GetParentUI());
		}
	}

	/// <summary>
	/// Does nothing until all three checkboxes are bound. In season two the Normal checkbox is
	/// hidden, NightMare moves to Hard's saved slot and Hard to Normal's, closing the gap;
	/// otherwise every checkbox returns to its saved position.
	/// </summary>
	public void SetModeButton()
	{
		if(m_pModeUI[(int)Differ.Normal].m_pModeCheckBox == null || 
			m_pModeUI[(int)Differ.NightMare].m_pModeCheckBox == null ||
			m_pModeUI[(int)Differ.Hard].m_pModeCheckBox == null)
			return;
		
		if(JCNetworkManager.Instance.m_bMineMapMode)
		{
			for(int i = 0; i < (int)Differ.max; ++ i)
			{
				if(m_pModeUI[i].m_pModeCheckBox != null)
				{
					m_pModeUI[i].m_pModeCheckBox.gameObject.SetActive(false);
					m_pModeUI[i].m_pModeSelect.SetActive(false);
				}
			}
		}
		else if(m_eSelSeasonType == SeasonMapType.SeasonTwoMap)
		{
			m_pModeUI[(int)Differ.Normal].m_pModeCheckBox.gameObject.SetActive(false);

			m_pModeUI[(int)Differ.NightMare].m_pModeCheckBox.gameObject.transform.localPosition = m_pModeUI[(int)Differ.Hard].m_pModeCheckBoxPosition;
			m_pModeUI[(int)Differ.Hard].m_pModeCheckBox.gameObject.transform.localPosition = m_pModeUI[(int)Differ.Normal].m_pModeCheckBoxPosition;
		}
		else
		{
			m_pModeUI[(int)Differ.Normal].m_pModeCheckBox.gameObject.SetActive(true);
			m_pModeUI[(int)Differ.Normal].m_pModeCheckBox.gameObject.transform.localPosition = m_pModeUI[(int)Differ.Normal].m_pModeCheckBoxPosition;
			m_pModeUI[(int)Differ.NightMare].m_pModeCheckBox.gameObject.transform.localPosition = m_pModeUI[(int)Differ.NightMare].m_pModeCheckBoxPosition;
			m_pModeUI[(int)Differ.Hard].m_pModeCheckBox.gameObject.transform.localPosition = m_pModeUI[(int)Differ.Hard].m_pModeCheckBoxPosition;
		}
	}

	/// <summary>
	/// Defaults to stage 0 and chapter 1; m_PlayMode only changes when a last cleared stage is
	/// found, so it otherwise keeps its previous value.
	/// </summary>
	public void SetStageClearInfo()
	{
		m_ClearLastStage	= 0;
		m_ClearLastChapter	= 1;

		StageInfo pStageInfo = null;
		if(JCNetworkManager.Instance.m_bMineMapMode)
			pStageInfo = JCNetworkManager.Instance.GetLastClearMineStageInfo();
		else
			pStageInfo = JCNetworkManager.Instance.GetLastClearStageInfo (m_eSelSeasonType);
		if (pStageInfo != null)
		{
			m_PlayMode			= (Differ)pStageInfo.m_World;
			m_ClearLastStage	= pStageInfo.m_Index;
			m_ClearLastChapter	= pStageInfo.m_Theme;
		}
	}

	/// <summary>
	/// Runs every frame from Update. The label shows stars earned over three per stage; for example
	/// 10 stages holding 17 stars show "17/30" with a gauge fill of 0.567.
	/// </summary>
	public void UpdateRewardInfo ()
	{
		int score = 0;

		if (m_NowStages.Count == 0)
		{
			m_pLabelReward.text = "0/0";
			m_pSpriteGauge.fillAmount = 0;
		}
		else
		{
			for (int i = 0; i < m_NowStages.Count; i++)
			{
				score += JCNetworkManager.Instance.GetStageScore (m_NowStages [i].m_Index);
			}

			m_pLabelReward.text = score + "/" + (m_NowStages.Count * 3);
			m_pSpriteGauge.fillAmount = (float)score / (float)(m_NowStages.Count * 3);
		}

		bool show = false;

		// The gauge stays visible while any of the three reward tiers is unclaimed; with Normal 1,
		// Hard 2 and NightMare 3, Hard in season two checks world 1 + 2 = 3 and theme chapter
		// minus one.
		for (int i = 0; i < 3; i++)
		{
			int world = (int)m_iDifferMode - 1;
			int theme = m_iCurChapter - 1;

			if (m_eSelSeasonType == SeasonMapType.SeasonTwoMap)
			{
				world += 2;
			}

			if (!JCNetworkManager.Instance.IsStageRewardReceive (world, theme, i))
			{
				show = true;
				break;
			}
		}

		// 보상 체크
		StageClearReward reward;
		// Reward key is difficulty times 12 plus chapter; Hard chapter 3 gives 2 * 12 + 3 = 27.
		DataManager.Instance ().GetStageClearRewardDic ().TryGetValue (((int)m_iDifferMode) * LAST_SEASONONETHEME + m_iCurChapter, out reward);
		if (reward != null)
		{
			bool newIcon = false;

			for (int i = 0; i < 3; i++)
			{
				// The new mark appears when the star total reaches a tier's threshold that has not
				// been received yet.
				if (score >= reward.iRewardStar [i])
				{
					if (!JCNetworkManager.Instance.IsStageRewardReceive ((int)m_iDifferMode - 1, m_iCurChapter - 1, i))
					{
						newIcon = true;
						break;
					}
				}
			}

			SetNewIcon (m_pButtonStageReward.gameObject, "NewImg", newIcon);
		}

		if (show)
		{
			SetActive (m_pSpriteGauge.gameObject, true);
			SetActive (m_pSpriteBoxIcon.gameObject, true);
			SetActive (m_pSpriteBoxIconDeactive.gameObject, false);
		}
		else
		{
			SetActive (m_pSpriteGauge.gameObject, false);
			SetActive (m_pSpriteBoxIcon.gameObject, false);
			SetActive (m_pSpriteBoxIconDeactive.gameObject, true);
		}
	}

	public override bool Update()
	{
		// CloseUI sets the counter to 2, so the first Update brings it to 1 and the second removes
		// this UI and, if it allows closing, MapStartUI, then returns false.
		if(m_iCloseCount > 0)
		{
			m_iCloseCount --;
			if(m_iCloseCount == 0)
			{
				UIManager.Instance().RemoveUI("MapSelUI");

				MapStartUI pUI = UIManager.Instance().GetUI("MapStartUI") as MapStartUI;
				if(null != pUI && true == pUI.IsPossibleClose() )
					UIManager.Instance().RemoveUI("MapStartUI");	

				return false;
			}
		}

		// 최종 스테이지 보상 정보 표시
		UpdateRewardInfo ();

		// When LoadMap found the background not yet loaded, each frame checks again and finishes
		// the setup once it is.
		if(m_bLoadTexture == false && m_pTexInfoBG != null && m_pTexInfoBG.IsLoad() == true)
		{
			m_bLoadTexture = true;

			m_pTextureBG.SetCustomTexture(m_pTexInfoBG);
			m_pCameraMain.gameObject.SetActive(true);
			m_pCameraTop.gameObject.SetActive(true);

			SetButton();
			AllBGUI pAllBGUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
			if(pAllBGUI != null) 
			{
				pAllBGUI.SetActiveTopMenu(true);
			}
		}

		// 난이도 UI 활성/비활성, 이벤트 처리
		for(int i = 0; i < (int)Differ.max; ++i)
		{
			m_pModeUI[i].Updtae();
		}

		// Opens the special mission UI once, when the flag is set, no tutorial is visible and the
		// mission button exists; the flag is cleared so it does not open again.
		if(TutorialManager.IsVisible() == false && m_pSmissionButton != null && SMissionUI.m_bMainShow == true)
		{
			SMissionUI pUI = UIManager.Instance().GetUI("SMissionUI") as SMissionUI;
			if(null == pUI)
			{
				UIBase.SetView ("AchievementSelUI", false);
				UIManager.Instance().AddUI("SMissionUI", UICallback_SMission);
			}

			SMissionUI.m_bMainShow = false;
		}

		base.Update();

		return true;
	}
	public override void OnPress(GameObject gs)
	{
	}
	public override void OnMouseOut(GameObject gs)
	{
	}

	/// <summary>
	/// The first activation after ReCreate or ReLoadMap only clears m_bFirstActivate. Later ones
	/// switch difficulty by the sender's name and clamp the chapter to the last cleared chapter of
	/// that difficulty: viewing chapter 8 and switching to a difficulty last cleared at chapter 3
	/// loads chapter 3, and without any clear record chapter 1.
	/// </summary>
	public override void OnActivate(GameObject gs)
	{
		UIButton[] 		pButtons 	= m_pParent.GetComponentsInChildren<UIButton>(true);
		if(m_bFirstActivate == false)
		{
			if(gs.name == "NormalButton")
			{
				SetDifferMode(Differ.Normal);
			}
			else if(gs.name == "HardButton")
			{
				SetDifferMode(Differ.Hard);
			}
			else if(gs.name == "NightMareButton")
			{
				SetDifferMode(Differ.NightMare);
			}

			// 마지막 도달 스테이지 확인
			StageInfo pStageInfo = JCNetworkManager.Instance.GetDifferLastClearStageInfo((int)m_iDifferMode, m_eSelSeasonType);
			if(m_iCurChapter <= 0) 
			{
				m_iCurChapter = 1;
			}

			if(pStageInfo == null) m_iCurChapter = 1;
			else if(m_iCurChapter > pStageInfo.m_Theme) m_iCurChapter = pStageInfo.m_Theme;

			LoadMap(m_iCurChapter);
		}

		m_bFirstActivate = false;

		base.OnActivate(gs);
	}

	/// <summary>
	/// Refuses to close until the background is loaded. The mine flag is cleared before the
	/// pending-close check; the first accepted call starts the two-frame countdown, destroys 2D
	/// effects and restores the top bar to energy and the lobby.
	/// </summary>
	public override bool CloseUI()
	{
		if(IsLoadMap() == false)
			return false;

		JCNetworkManager.Instance.m_bMineMapMode = false;

		if(m_iCloseCount > 0) return true;
		if(GetActive() == false)
		{
			SetActive(true);
		}

		m_iCloseCount = 2;

		UIManager.Instance().DestroyAll2DEffect();

		AllBGUI pAllBGUI		= UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if(pAllBGUI != null)
		{
			pAllBGUI.SetActive(true);
			pAllBGUI.SetPlayCoinLabel(E_PLAYCOINKIND.E_PLAYCOIN_ENERGY);
			pAllBGUI.ChangePoint(E_Reward_Type.E_Reward_Type_Energy, JCNetworkManager.Instance.GetEnergy());
			pAllBGUI.TipSetting(JCNetworkManager.Instance.m_bMineMapMode);
		}

		LobbyUI pLobbyUI	= UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if(pLobbyUI != null) pLobbyUI.SetActive(true);
		
		return true;

	}
	/// <summary>
	/// Callback handed to CheckStageIntro: destroys 2D effects and hides this UI.
	/// </summary>
	public void OnClose(UIBase pUI, int iSel )
	{
		UIManager.Instance().DestroyAll2DEffect();
		SetActive(false);
	}

	/// <summary>
	/// Ignored while closing. Named buttons are handled first, and every click that does not return
	/// early is also matched against the stage button clones.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		if(gs == null)
		{
			return;
		}
		int i = 0;

		if(m_iCloseCount > 0) return;

		if (gs.name == "CompleteButton")
		{
			if (SMissionUI.IsCompletSMission (-1, -1, -1) >= 0)
			{
				JCNetworkManager.Instance.SendSpecialMissionRewardReq (null, JCNetworkManager.Instance.m_iSpecialEventPlayID);
			}
		}
		else if (gs.name == "SmissionInfoBtn")
		{
			SpecialMission smission = DataManager.Instance ().GetSpecialMission (JCNetworkManager.Instance.m_iSpecialEventPlayID);
			if (smission != null)
			{
				SMissionUI.GoMission (smission);
			}
		}
		else if(gs.name == "CloseButton")
		{
			CloseUI();
			return;	
		}
		else if(gs.name == "Hero")
		{
            UIManager.Instance().DestroyAll2DEffect();
            LobbyScene pLobby = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;

			pLobby.CreateUI(HSceneUI.HEROUI, 0, this);
		}
		else if(gs.name == "SmissionButton")
		{
			// 이벤트 미션 UI
			UIBase.SetView("AchievementSelUI", false);
			UIManager.Instance().AddUI("SMissionUI", UICallback_SMission);
		}
		else if(gs.name == "StageRewardButton")
		{
			// The popup callback sums the current chapter's stars when the popup is created; world
			// here is the difficulty value itself plus 2 in season two, so Hard in season two
			// passes 4.
			UIManager.Instance ().AddUI ("StageRewardPopupUI", (pUI, iSel) =>
			{
				int world = (int)m_iDifferMode;

				if(m_eSelSeasonType == SeasonMapType.SeasonTwoMap)
				{
					world += 2;
				}

				int score = 0;
				for(int j = 0; j < m_NowStages.Count; j++)
				{
					score += JCNetworkManager.Instance.GetStageScore(m_NowStages[j].m_Index);
				}

				(pUI as StageRewardPopupUI).SetReward (world, m_iCurChapter, score);
			});
		}
		else if(gs.name == "NextButton")
		{
			// No upper bound is checked here; SetButton hides the Next button on the last
			// reachable chapter.
			m_iCurChapter ++;
			LoadMap(m_iCurChapter);
		}
		else if(gs.name == "PrevButton")
		{
			// At chapter 1 the value is clamped back and no reload happens.
			m_iCurChapter --;
			if(m_iCurChapter < 1)
			{
				m_iCurChapter = 1;
			}
			else
				LoadMap(m_iCurChapter);
		}
		else if(gs.name.IndexOf("NavigationButton") >= 0)
		{
			// Only the first LAST_SEASONONETHEME slots are searched; a match loads that chapter,
			// numbered from 1.
			for(i = 0; i < LAST_SEASONONETHEME; ++ i)
			{
				if(m_pButtonChapterList[i] != null && gs == m_pButtonChapterList[i].gameObject)
				{
					m_iCurChapter = i+1;
					LoadMap(m_iCurChapter);
					return;
				}
			}
		}
		else if(gs.name == "NormalButton" || gs.name == "HardButton" || gs.name == "NightMareButton")
		{
			// Selection popup buttons only toggle the popup; checkbox buttons with the same names
			// switch difficulty through OnActivate.
			if(gs.transform.parent.name == "ModeSelect")
			{
				m_pObjectModeSelect.SetActive(!m_pObjectModeSelect.activeSelf);
			}
		}

		for(i = 0; i < STAGEBUTTON_MAXCOUNT; ++ i)
		{
			if(m_pChangeStageButton[i] == null)
				continue;

			if(m_pChangeStageButton[i].OnClick(gs) == false) continue;
			ClickStageButton(i);
			break;
		}
	}

	private	void UICallback_SMission( UIBase pUi, int iSel )
	{
		SMissionUI pSMissionUI = pUi as SMissionUI;
		if(null == pSMissionUI)
			return;

		if (m_pSmissionButton != null)
		{
			pSMissionUI.SetSmissionButton( this, GetSMissionInfoObject(), m_pSmissionButton );
		}
	}

	/// <summary>
	/// A stage can be started when it has stars or is the last cleared stage; anything else shows
	/// the not-ready popup. Normal stages are level-checked here, while in mine mode pStageInfo
	/// stays null and the mine level check below applies instead.
	/// </summary>
	public void ClickStageButton(int iIndex)
	{
		if(iIndex < 0 || iIndex >= STAGEBUTTON_MAXCOUNT) return;

		int 		iScore 		= m_pChangeStageButton[iIndex].GetScore();
		int 		iStage 		= m_pChangeStageButton[iIndex].GetStageIndex();
		StageInfo 	pStageInfo	= null;

		if(false == JCNetworkManager.Instance.m_bMineMapMode)
		{
			pStageInfo = DataManager.Instance().GetStageInfo(iStage);
		}

		if(iScore > 0 || m_ClearLastStage == iStage)
		{
			if(pStageInfo != null)
			{
				if(pStageInfo.m_UserLevel > JCNetworkManager.Instance.m_UserLevel)
				{
					// 플레이어 레벨이 낮습니다.
					string strMsg = DataManager.Instance().GetGameText("NextLevelPlay");
					string strLevel = string.Empty;

					if(false == string.IsNullOrEmpty(strMsg) )
						strLevel = System.String.Format( strMsg, pStageInfo.m_UserLevel );

					UIManager.Instance().OpenPopup(null,null, strLevel, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
					return;
				}
			}
		}
		else
		{
			// 아직 도달하지 못한 스테이지입니다.
			UIManager.Instance().OpenPopup(null,null, DataManager.Instance().GetGameText("EErrorType_Notreadytostage"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
			return;
		}

		// When CheckStageIntro returns true the flow stops here, with OnClose as its callback.
		bool bResult = DataManager.Instance().CheckStageIntro(pStageInfo,new UICallback(this.OnClose));
		if (bResult)
		{
			return;
		}

		if(JCNetworkManager.Instance.m_bMineMapMode == true)
		{
			MineStageInfo pMineInfo	= DataManager.Instance().GetMineStageInfo(iStage);
			if(pMineInfo == null) 
				return;

			if(pMineInfo.m_UserLevel > JCNetworkManager.Instance.m_UserLevel)
			{
				// 플레이어 레벨이 낮습니다.
				string strText = string.Empty;
				string strMsg = DataManager.Instance().GetGameText("Popup_RequireLevelGoldDungeon");
				if(false == string.IsNullOrEmpty(strMsg) )
					strText = System.String.Format( strMsg, pMineInfo.m_Index, pMineInfo.m_UserLevel );

				UIManager.Instance().OpenPopup(null,null, strText, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
				return;
			}

			// Records the play type and instant-clear flag for the start screen.
			JCNetworkManager.Instance.m_eStagePlayType = eSelStageType.MineStage;
			JCNetworkManager.Instance.m_bMineInstantMode = pMineInfo.m_bImmidiateClear;
		}
		else
		{
			JCNetworkManager.Instance.m_eStagePlayType = eSelStageType.NormalStage;
			JCNetworkManager.Instance.m_bMineInstantMode = false;
		}

		OpenMapStartUI(iStage);
	}
	public override void Release()
	{
		base.Release();
	}
	/// <summary>
	/// Reactivation reloads textures, refreshes the hero new mark and reapplies the checkbox
	/// layout.
	/// </summary>
	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
		if(bActive)
		{
			TextureRefresh();
			if(m_pButtonHero != null)
			{
				SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
			}
			SetModeButton();
		}
	}
	/// <summary>
	/// Returns without effect when GetStageInfo finds nothing; otherwise clears 2D effects, stores
	/// the selected stage and adds MapStartUI with OnMapStartUI as callback.
	/// </summary>
	public void OpenMapStartUI(int iStageIndex)
	{
		StageInfo pInfo = DataManager.Instance().GetStageInfo(iStageIndex);
		if(pInfo == null) return;

		UIManager.Instance().DestroyAll2DEffect();
		JCNetworkManager.Instance.SetSelStage(iStageIndex);

		UIManager.Instance().AddUI("MapStartUI", OnMapStartUI );
	}
	public bool IsLoadMap()
	{
		return m_bLoadTexture;
	}
	/// <summary>
	/// Clears the loaded flag first, so CloseUI is blocked and Update retries until the new
	/// background is applied. In mine mode chapter 1 uses the first gold title and later chapters
	/// the second; outside it the current difficulty's title is used.
	/// </summary>
	public void LoadMap(int iChapter)
	{
		m_bLoadTexture 		= false;

		GameObject pMapTitle = null;
		if(JCNetworkManager.Instance.m_bMineMapMode == true)
		{
			if(iChapter == 1)
			{
				pMapTitle = m_pObjectTitleGold;
				if(m_pObjectTitleGold2 != null && m_pObjectTitleGold2.activeSelf == true)
					m_pObjectTitleGold2.SetActive(false);
			}
			else
			{
				pMapTitle = m_pObjectTitleGold2;
				if(m_pObjectTitleGold != null && m_pObjectTitleGold.activeSelf == true)
					m_pObjectTitleGold.SetActive(false);
			}


			if(pMapTitle.activeSelf == false)
			{
				pMapTitle.SetActive(true);
			}
			m_pModeUI[(int)Differ.Hard].m_pModeTitle.SetActive(false);
			m_pModeUI[(int)Differ.Normal].m_pModeTitle.SetActive(false);
			m_pModeUI[(int)Differ.NightMare].m_pModeTitle.SetActive(false);
		}
		else
		{
			pMapTitle = m_pModeUI[(int)m_iDifferMode].m_pModeTitle;
			m_pObjectTitleGold.SetActive(false);
			m_pObjectTitleGold2.SetActive(false);
		}

		if(pMapTitle != null)
		{
			// The theme label is cleared here and filled with the chapter name by SetButton.
			UILabel[] pLabel1 = pMapTitle.GetComponentsInChildren<UILabel>(true);
			for(int i = 0; i < pLabel1.Length; ++ i)
			{
				if(pLabel1[i].name == "MapTitleLabel")
				{
					m_pThemaLabel		= pLabel1[i];
					m_pThemaLabel.text	= string.Empty;
				}
			}
		}
		if(m_pTextureBG != null)
		{
			if( false == JCNetworkManager.Instance.m_bMineMapMode )
			{
				if (m_eSelSeasonType == SeasonMapType.SeasonTwoMap) 
				{
				// Background name is chapter minus one: chapter 3 loads "stage2/bg2" in season
				// two, "stage/bg2" otherwise and "stage/gold_bg2" in mine mode.
				m_pTexInfoBG = UIManager.Instance().GetUITex("stage2/bg"+(iChapter-1));
				}
				else
				{
					m_pTexInfoBG = UIManager.Instance().GetUITex("stage/bg"+(iChapter-1));
				}
			}
			else
			{
				m_pTexInfoBG = UIManager.Instance().GetUITex("stage/gold_bg"+(iChapter-1));
			}
				
			// If the texture is already loaded the map is built right away; otherwise Update
			// finishes it.
			if(m_bLoadTexture == false && m_pTexInfoBG != null && m_pTexInfoBG.IsLoad() == true)
			{
				m_bLoadTexture = true;

				m_pTextureBG.SetCustomTexture(m_pTexInfoBG);
				m_pCameraMain.gameObject.SetActive(true);
				m_pCameraTop.gameObject.SetActive(true);

				m_pObjectGoldDeco.SetActive(JCNetworkManager.Instance.m_bMineMapMode);
				m_pObjectGoldFxCamera.SetActive(JCNetworkManager.Instance.m_bMineMapMode);

				SetButton();
				AllBGUI pAllBGUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
				if(pAllBGUI != null) 
				{
					pAllBGUI.SetActiveTopMenu(true);
				}
			}
		}
	}
	/// <summary>
	/// Creates a new active-stage effect before reloading the current chapter so SetButton has one
	/// to attach.
	/// </summary>
	public void ReloadMap()
	{
		m_pEffectActiveStage 	= UIManager.Instance().Create2DEffect("FxStageActive",true);
		LoadMap(m_iCurChapter);
	}
	/// <summary>
	/// Hard and above outside mine mode use the hard templates; in mine mode non-boss stages beyond
	/// chapter 1 use m_pButtonExtend; everything else uses the normal templates.
	/// </summary>
	public UIButton GetRefButton(bool bBoss)
	{
		if((int)m_iDifferMode >= (int)Differ.Hard && !JCNetworkManager.Instance.m_bMineMapMode)
		{
			if(bBoss == false) 	return m_pButtonMapHard;
			else 				return m_pButtonMapBossHard;
		}
		else
		{
			if(bBoss == false)
			{
				if(JCNetworkManager.Instance.m_bMineMapMode == true && m_iCurChapter > 1)
					return m_pButtonExtend;
				
				return m_pButtonMapNormal;
			}
			else 			return m_pButtonMapBossNormal;
		}
	}
	/// <summary>
	/// iChapter is zero-based and iCurrChapter one-based. Buttons are spaced 63 apart and centered
	/// on x 640: with 3 chapters they sit at 577, 640 and 703.
	/// </summary>
	public void SetNaviChapterButton(int iChapter, int iLastChapter, int iCurrChapter)
	{
		if(m_pButtonChapterList == null || m_pButtonChapterList.Length <= iChapter) return;

		if(m_pButtonChapterList[iChapter] == null)
		{
			m_pButtonChapterList[iChapter] = CopyButton(m_pButtonNavi, m_pPanelNavi.gameObject);
		}
		if(m_pButtonChapterList[iChapter] == null) return;

		const float MARGIN = 63;

		m_pButtonChapterList[iChapter].transform.localPosition = new Vector3(640 - ((iLastChapter-1) * MARGIN/2) + (iChapter * MARGIN),
			m_pButtonChapterList[iChapter].transform.localPosition.y,
			0);

		m_pButtonChapterList[iChapter].gameObject.SetActive(true);

		int 		i = 0;
		UILabel[] 	pLabel = m_pButtonChapterList[iChapter].gameObject.GetComponentsInChildren<UILabel>(true);
		if(pLabel != null)
		{
			for(i = 0; i < pLabel.Length; ++ i)
			{
				if(pLabel[i].name == "NavigationLabel")
				{
					// Labels show two digits, for example "01"; the current chapter is fully
					// opaque and the others at half alpha.
					if(iChapter == iCurrChapter-1)
					{
						pLabel[i].alpha = 1.0f;
						pLabel[i].text = string.Format("{0:00}", iChapter + 1); 
					}
					else
					{
						pLabel[i].alpha = 0.5f;
						pLabel[i].text = string.Format("{0:00}", iChapter + 1); 
					}
				}
			}
		}

		// Only the sprite for the current difficulty on the current chapter's button is shown.
		UISprite[] 			pSprite1 = m_pButtonChapterList[iChapter].gameObject.GetComponentsInChildren<UISprite>(true);
		if(pSprite1 != null)
		{
			for(i = 0; i < pSprite1.Length; ++i)
			{
				if(pSprite1[i].name == "NormalSprite")
				{
					if(m_iDifferMode == Differ.Normal)
					{
						if(iChapter == iCurrChapter-1)
						{
							SetActive(pSprite1[i], true);
						}
						else
						{
							SetActive(pSprite1[i], false);
						}
					}
					else
						SetActive(pSprite1[i], false);
				}
				else if(pSprite1[i].name == "HardSprite")
				{
					if(m_iDifferMode == Differ.Hard)
					{
						if(iChapter == iCurrChapter-1)
						{
							SetActive(pSprite1[i], true);
						}
						else
						{
							SetActive(pSprite1[i], false);
						}
					}
					else
						SetActive(pSprite1[i], false);
				}
				else if(pSprite1[i].name == "NightmareSprite")
				{
					if(m_iDifferMode == Differ.NightMare)
					{
						if(iChapter == iCurrChapter-1)
						{
							SetActive(pSprite1[i], true);
						}
						else
						{
							SetActive(pSprite1[i], false);
						}
					}
					else
						SetActive(pSprite1[i], false);
				}
			}
		}
	}
	/// <summary>
	/// A stage counts as a boss stage when any spawn entry has m_Boss equal to 1; null or no spawns
	/// give false.
	/// </summary>
	public bool IsBossStage(StageInfo pStage)
	{
		if(pStage == null) return false;
		int		i = 0;
		for(i = 0; i < pStage.m_SpawnList.Count; ++ i)
		{
			if(pStage.m_SpawnList[i].m_Boss == 1)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Season one covers stage indexes up to 360, any other type covers indexes above it: 360 is
	/// season one, 361 season two.
	/// </summary>
	public bool IsSeaonType(StageInfo pStage, SeasonMapType eType )
	{
		if (pStage == null)
		{
			return false;
		}

		if (eType == SeasonMapType.SeasonOneMap) 
		{
			if (pStage.m_Index <= LAST_SEASONONEID) {
				return true;
			}
		} 
		else 
		{
			if (pStage.m_Index > LAST_SEASONONEID) {
				return true;
			}			
		}

		return false;
	}
	/// <summary>
	/// Rebuilds m_NowStages from the stage table of the current mode, counting the highest theme as
	/// it goes; buttons follow the table's enumeration order. The reachable chapter count is every
	/// chapter when viewing a lower difficulty than reached, the last cleared chapter at the
	/// reached difficulty, and 0 above it, capped at the highest theme.
	/// </summary>
	public void SetButton()
	{
		int 		i = 0;

		// The effect is moved to the root first because a clone that holds it may be destroyed
		// when its slot changes template.
		if(m_pEffectActiveStage != null && m_pEffectActiveStage.m_pEffect != null)
			m_pEffectActiveStage.m_pEffect.transform.parent = m_pParent.transform;

		int 				iLastChapter 	= 0;
		StageInfo			pStage 			= null;
		Dictionary<int, StageInfo>		mapStages = null;
		Dictionary<int,MineStageInfo>	pMineStage = null;

		int iMaxChapter = 0;

		m_NowStages.Clear ();
		if(JCNetworkManager.Instance.m_bMineMapMode == true)
		{
			pMineStage	= DataManager.Instance().GetMineStageDic();
			foreach(MineStageInfo pInfo in pMineStage.Values)
			{
				if(pInfo.m_Theme > iMaxChapter) iMaxChapter = pInfo.m_Theme;

				if(pInfo.m_World == (int)m_iDifferMode && pInfo.m_Theme == m_iCurChapter)
				{
					m_NowStages.Add (pInfo);
				}
			}
		}
		else
		{		
			mapStages = DataManager.Instance ().GetStageDic ();
			foreach (StageInfo pInfo in mapStages.Values)
			{
				if (false == IsSeaonType (pInfo, m_eSelSeasonType))
					continue;
				if (pInfo.m_Theme > iMaxChapter)
					iMaxChapter = pInfo.m_Theme;

				if (pInfo.m_World == (int)m_iDifferMode && pInfo.m_Theme == m_iCurChapter)
				{
					m_NowStages.Add (pInfo);
				}
			}
		}

		if(m_iDifferMode < m_PlayMode)
		{
			iLastChapter = iMaxChapter;
		}
		else if(m_iDifferMode == m_PlayMode)
		{
			iLastChapter = m_ClearLastChapter; 
		}

		if(iLastChapter >= iMaxChapter)
		{
			iLastChapter = iMaxChapter;
		}

		if(m_NowStages.Count > 0 && m_pThemaLabel != null)
		{
			m_pThemaLabel.text = m_NowStages[0].m_ChapterName;
		}

		bool objStageSelectActivate = false;
		// 스테이지 버튼 출현
		for(i = 0; i < m_NowStages.Count && i < STAGEBUTTON_MAXCOUNT; ++ i)
		{
			if(m_pChangeStageButton[i] == null)
				m_pChangeStageButton[i] = new StageButton();
			if(m_pChangeStageButton[i] == null) 
				continue;

			UIButton 	pRefButton 	= GetRefButton(IsBossStage(m_NowStages[i]));
			int 		iScore 		= 0;

			// In mine mode a stage counts as fully cleared (3) when its index is at most
			// m_iMineTID, otherwise 0.
			if(JCNetworkManager.Instance.m_bMineMapMode)
			{
				if(JCNetworkManager.Instance.m_iMineTID >= m_NowStages[i].m_Index)
					iScore = 3;
			}
			else
			{
				iScore = JCNetworkManager.Instance.GetStageScore(m_NowStages[i].m_Index);
			}	
			m_pChangeStageButton[i].SetButton((int)m_iDifferMode, IsBossStage(m_NowStages[i]), m_NowStages[i].m_Index, iScore, pRefButton, m_ClearLastStage == m_NowStages[i].m_Index, m_NowStages[i].m_x, m_NowStages[i].m_y);

			pRefButton	= m_pChangeStageButton[i].GetButton();
			// The effect attaches only to the marked stage's button while that stage has no stars;
			// otherwise it is hidden below.
			if(m_NowStages[i].m_Index == m_SelEffectStageIndex && m_pChangeStageButton[i].GetScore() == 0 
				&& pRefButton != null && m_pEffectActiveStage != null && m_pEffectActiveStage.m_pEffect != null )
			{
				UIManager.Instance().SetUI2DEffectParent(m_pEffectActiveStage, pRefButton.gameObject);
				UIManager.Instance().SetUI2DEffectPos(m_pEffectActiveStage, Vector3.zero);

				m_pEffectActiveStage.m_pEffect.transform.parent = pRefButton.transform;
				m_pEffectActiveStage.m_pEffect.transform.localPosition = new Vector3(0,0,0);
				if(m_pEffectActiveStage.m_pEffect.activeSelf == false)
				m_pEffectActiveStage.m_pEffect.SetActive(true);
				objStageSelectActivate = true;
			}
		}

		// 남은 스테이지 버튼 숨김
		for(; i < STAGEBUTTON_MAXCOUNT; ++ i)
		{
			if(m_pChangeStageButton[i] != null && m_pChangeStageButton[i].GetButton() != null)
				m_pChangeStageButton[i].GetButton().gameObject.SetActive(false);
		}

		if(objStageSelectActivate == false)
		{
			if(m_pEffectActiveStage != null && m_pEffectActiveStage.m_pEffect != null)
				m_pEffectActiveStage.m_pEffect.SetActive(false);
		}

			if(74 + iLastChapter * 74 == 0f)
			{
				SetActive(m_pSpriteNavi, false);
			}
			else
			{
				SetActive(m_pSpriteNavi, true);
				if(m_pSpriteNavi != null)
				{
					// Bar width grows 74 per reachable chapter plus 74: four chapters give 370.
					m_pSpriteNavi.transform.localScale = new Vector3(74 + iLastChapter * 74, 28, 0.0f);
				}
			}

		// 챕터 버튼 정리
		for(i = 0; i < CHAPTER_NUMBER; ++ i)
		{
			// Chapters at or beyond the reachable count are hidden; the rest are placed by
			// SetNaviChapterButton.
			if(i>=iLastChapter)
			{
				if(m_pButtonChapterList[i] != null) m_pButtonChapterList[i].gameObject.SetActive(false);
				continue;
			}
			SetNaviChapterButton(i, iLastChapter, m_iCurChapter);
		}

		// Navigation is shown only when at least two chapters are reachable.
		bool bActiveNavi = false;
		if(iLastChapter > 1) bActiveNavi = true;

		if(m_pPanelNavi != null && m_pPanelNavi.gameObject.activeSelf != bActiveNavi)
		{
			m_pPanelNavi.gameObject.SetActive(bActiveNavi);
		}
		
		// Prev is hidden on chapter 1 and Next whenever no further chapter is reachable.
		if(m_pButtonPrev != null)
		{
			if(m_iCurChapter == 1) 
			{
				m_pButtonPrev.gameObject.SetActive(false);
			}
			else
			{
				m_pButtonPrev.gameObject.SetActive(true);
			}
		}

		if(m_pButtonNext != null)
		{
			if(iLastChapter > m_iCurChapter)	
			{
				m_pButtonNext.gameObject.SetActive(true);
			}
			else
			{
				m_pButtonNext.gameObject.SetActive(false);
			}
		}

		if(JCNetworkManager.Instance.m_bMineMapMode == true)
		{
			m_pModeUI[(int)Differ.Normal].m_pModeTitle.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Sets the difficulty, then updates titles, box panel, selection buttons, checkboxes and the
	/// navigation icons; it does not reload the map.
	/// </summary>
	public void SetDifferMode(Differ DifferMode)
	{
		m_iDifferMode = DifferMode;

		if(JCNetworkManager.Instance.m_bMineMapMode == true)
		{
			if(m_pObjectTitleGold != null && m_pObjectTitleGold.activeSelf == false)
				m_pObjectTitleGold.SetActive(true);

			m_pModeUI[(int)Differ.Normal].m_pModeSelect.SetActive(false);
			m_pModeUI[(int)Differ.Hard].m_pModeSelect.SetActive(false);
			m_pModeUI[(int)Differ.NightMare].m_pModeSelect.SetActive(false);
		}
		else
		{
			if(m_pObjectTitleGold != null && m_pObjectTitleGold.activeSelf == true)
				m_pObjectTitleGold.SetActive(false);

			// The reward box panel is shown only on Normal.
			if(DifferMode == Differ.Hard || DifferMode == Differ.NightMare)
			{
				if(m_pBoxPanel != null && m_pBoxPanel.activeSelf == true)
					m_pBoxPanel.SetActive(false);
			}
			else
			{
				if(m_pBoxPanel != null && m_pBoxPanel.activeSelf == false)
					m_pBoxPanel.SetActive(true);
			}

			// Season two has no Normal selection, so only Hard or NightMare is marked.
			if(m_eSelSeasonType == SeasonMapType.SeasonTwoMap)
			{
				m_pModeUI[(int)Differ.Normal].m_pModeSelect.SetActive(false);

				if(DifferMode == Differ.Hard)
				{
					m_pModeUI[(int)Differ.Hard].m_pModeSelect.SetActive(true);
					m_pModeUI[(int)Differ.NightMare].m_pModeSelect.SetActive(false);
				}
				else if(DifferMode == Differ.NightMare)
				{
					m_pModeUI[(int)Differ.Hard].m_pModeSelect.SetActive(false);
					m_pModeUI[(int)Differ.NightMare].m_pModeSelect.SetActive(true);
				}
			}
			else
			{
				if(DifferMode == Differ.Normal)
				{
					m_pModeUI[(int)Differ.Normal].m_pModeSelect.SetActive(true);
					m_pModeUI[(int)Differ.Hard].m_pModeSelect.SetActive(false);
					m_pModeUI[(int)Differ.NightMare].m_pModeSelect.SetActive(false);
				}
				else if(DifferMode == Differ.Hard)
				{
					m_pModeUI[(int)Differ.Normal].m_pModeSelect.SetActive(false);
					m_pModeUI[(int)Differ.Hard].m_pModeSelect.SetActive(true);
					m_pModeUI[(int)Differ.NightMare].m_pModeSelect.SetActive(false);
				}
				else if(DifferMode == Differ.NightMare)
				{
					m_pModeUI[(int)Differ.Normal].m_pModeSelect.SetActive(false);
					m_pModeUI[(int)Differ.Hard].m_pModeSelect.SetActive(false);
					m_pModeUI[(int)Differ.NightMare].m_pModeSelect.SetActive(true);
				}
			}

			m_pObjectModeSelect.SetActive(false);
		}

		// Only the selected difficulty's ModeUI is enabled, and none in mine mode.
		for(int i = 0; i < (int)Differ.max; ++ i)
		{
			// 난이도의 체크박스
			if((int)DifferMode == i && JCNetworkManager.Instance.m_bMineMapMode == false)
			{
				m_pModeUI[i].SetEnable(true);
			}
			else
			{
				m_pModeUI[i].SetEnable(false);
			}
		}


		GameObject[] pSelectmodIcon = new GameObject[3];
		// Stops at the first empty chapter slot; icon i belongs to difficulty i + 1 and is shown
		// only on the current chapter.
		for(int j = 0; j < m_pButtonChapterList.Length; ++ j)
		{
			if(m_pButtonChapterList[j] == null) break;

			Transform[] pChild = m_pButtonChapterList[j].GetComponentsInChildren<Transform>(true);
			for(int i = 0; i < pChild.Length; ++ i)
			{
				if(pChild[i].name == "NormalSprite")
				{
					pSelectmodIcon[0] = pChild[i].gameObject;
				}
				else if(pChild[i].name == "HardSprite")
				{
					pSelectmodIcon[1] = pChild[i].gameObject;
				}
				else if(pChild[i].name == "NightmareSprite")
				{
					pSelectmodIcon[2] = pChild[i].gameObject;
				}
			}

			for(int i = 0; i < pSelectmodIcon.Length; ++ i)
			{
				if((int)DifferMode == i+1)
				{
					if(j == m_iCurChapter-1)
					{
						pSelectmodIcon[i].SetActive(true);
					}
					else
					{
						pSelectmodIcon[i].SetActive(false);
					}
				}
				else
				{
					pSelectmodIcon[i].SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Static setter read by LastStageEffectIdx and Create when the screen is built.
	/// </summary>
	public static void SetChapterAutoPos(ChapterPos ChapterPos)
	{
		m_iChapterPos = ChapterPos;
	}
	/// <summary>
	/// Static setter for the difficulty used in LastStageEffectIdx lookups.
	/// </summary>
	public static void SetDiffer(Differ eDiffer)
	{
		m_eSettingDiffer = eDiffer;
	}

	/// <summary>
	/// Resets replay info, shows the start screen and hides this UI.
	/// </summary>
	public void OnMapStartUI(UIBase pUI, int iSel)
	{
		MapStartUI pMapStart = pUI as MapStartUI;
		if(pMapStart == null) return;
		UIManager.Instance().DestroyAll2DEffect();
		UIManager.Instance().m_pReplayInfo.Init();
		pMapStart.SetActive(true);
		SetActive(false);
	}
	/// <summary>
	/// Reports that closing is not possible while the close countdown is running.
	/// </summary>
	public override bool IsPossibleClose()
	{
		if(m_iCloseCount > 0) return false;
		return true;
	}
}
