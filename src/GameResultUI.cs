/*
 * Builds and drives the end-of-battle result screen. On a win it chains victory 2D effects. For
 * either result it fills the user's level and EXP panel, clones a template hero card for each
 * occupied party slot, and merges random and fixed reward entries into one scroll list. Button
 * clicks lead back to the lobby. Create finds the reward grid and must run before SetWinResult,
 * which does the one-time population. Update then polls effect animations each frame, advancing
 * iVictoryCount and iEffectCount, and the second CreateWinEffect call opens story or level-up UIs
 * and shows the menu. m_bLevelUpDraw is shared between Update and CreateWinEffect so the level-up
 * check passes only once.
 */
using UnityEngine;

public class GameResultUI : ResultUI
{
	public int m_iSel = 0;
	public bool m_bGetReward = false;
	public GameObject m_GameMenu;
	public GameObject m_WinPanel = null;
	public GameObject m_DefeatPanel = null;
	public GameObject m_FxCamera = null;
	/// <summary>
	/// Horizontal spacing between neighbouring hero cards; the centering math at the end of
	/// SetWinResult uses it and half of it.
	/// </summary>
	public static float fUnitOffset = 138.0f;
	public static float fRewardOffset = 112.0f;
	public int iWinStarCount = 3;
	/// <summary>
	/// These three arrays are sized m_iMaxSlotCount+1 in SetWinResult, and the extra last index
	/// holds the user's own EXP bar data rather than a party slot.
	/// </summary>
	public int[] m_iUPLevel;
	public float[] m_fBeginExp;
	public float[] m_fLastExp;
	/// <summary>
	/// Indexed by the drawn card count, not the slot index; the placement loop in SetWinResult only
	/// positions cards whose index is below this array's length of five.
	/// </summary>
	private UI2DEffect[] m_pUserLvUpEffects = new UI2DEffect[5];
	public UISprite[] m_ExpSprite;
	/// <summary>
	/// Scales read from the bar sprites' transforms; m_EXPBarSizeX is captured only while it is
	/// still zero, so the first hero card's bar sets it.
	/// </summary>
	public float m_UEXPBarSizeX = 0.0f;
	public float m_UEXPBarSizeY = 0.0f;
	public float m_EXPBarSizeX = 0.0f;
	public float m_EXPBarSizeY = 0.0f;
	public float m_HPBarSizeX = 0.0f;
	public float m_HPBarSizeY = 0.0f;
	/// <summary>
	/// Merged reward list: distinct IDs are packed from index 0 with counts at the same index, and
	/// an ID of 0 marks an unused entry, which IsRewardItem relies on.
	/// </summary>
	private int[] iRewardID = new int[50];				// 보상 획득 아이템 ID
	private int[] iRewardCount = new int[50];			// 보상 획득 횟수

	public GameObject m_pRewardEffect = null;
	public GameObject m_pRewardBack = null;
	
	protected bool m_bScaleEnd = false;
	/// <summary>
	/// Stage counters for the win sequence: SetWinResult sets iVictoryCount to 1 and, through
	/// CreateWinEffect, iEffectCount to 1, and Update advances them as effect animations finish.
	/// </summary>
	public int iEffectCount = 0;
	public int	iVictoryCount = 0;
	public UI2DEffect			m_pBackEffect = null;
	public UI2DEffect			m_pStartEffect = null;
	public UI2DEffect			m_pEndEffect = null;
	public UI2DEffect			m_pEndStarEffect = null;
	/// <summary>
	/// Both are sized m_iMaxSlotCount in SetWinResult, and Update indexes them, so SetWinResult
	/// must have run before Update reaches its slot loop.
	/// </summary>
	private GameObject[]		m_pResultObjs = null;
	private UI2DEffect[]		m_pLevelupEffets = null;

	public int	m_iMaxSlotCount;
	private bool m_bLevelUpDraw;

	/// <summary>
	/// Scans all 50 entries and reports whether any reward ID is non-zero.
	/// </summary>
	bool IsRewardItem()
	{
		for ( int i=0; i < 50; i++ ) {
			if ( iRewardID[i] != 0 ) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Hides the template reward button and takes its parent UIGrid as m_pGridScroll, which
	/// SetWinResult later repositions. On event stages the Next and Replay buttons are hidden.
	/// </summary>
	public override void Create() 
	{
		base.Create();

		// Start time for the per-frame item alpha step in Update.
		m_fItemAlphaTimer = Time.time;

		UIButton[] scrollButton = m_pParent.GetComponentsInChildren<UIButton>(true);
		for( int i = 0; i < scrollButton.Length; ++i) {
			if(scrollButton[i].name == "RewardButton1")	{
				SetActive( scrollButton[i], false);
				m_pGridScroll = scrollButton[i].transform.parent.GetComponent<UIGrid>();
			} 
			else if(scrollButton[i].name == "NextButton") {
				if(JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.EventStage) scrollButton[i].gameObject.SetActive(false);
			}
			else if(scrollButton[i].name == "ReplayButton") {
				if(JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.EventStage) scrollButton[i].gameObject.SetActive(false);
			}
		}

		// During the tutorial with a story count of at most 1, the user's EXP is replaced by the
		// static tutorial total.
		if(JCNetworkManager.Instance.m_iStoryCount <= 1 && TutorialManager.IsVisible()) JCNetworkManager.Instance.m_UserEXP = m_iTutorialTotalEXP;
	}

	/// <summary>
	/// Populates the whole result screen for one battle result. Early returns occur when no sprites
	/// or labels are found, when the HeroIcon1 template or GameUI is missing, and when the
	/// RewardButton1 template is missing. The last return skips only the rewards.
	/// </summary>
	public override void SetWinResult( EBattleResultType eResult, int iScore)
	{
		base.SetWinResult( eResult, iScore);
		m_iScore = iScore;
		m_bLevelUpDraw = false;

		if(eResult == EBattleResultType.EBattleResultType_Win) {
			
			// The background effect is placed relative to the parent panel's local position,
			// offset by (-130, -269) through the 2D effect position helpers.
			m_pBackEffect = UIManager.Instance().Create2DEffect("FxBack", true);
			UIManager.Instance().SetUI2DEffectPos(m_pBackEffect, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(-130), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-269), 1.0f));

			// Scores of 0 or below are raised to 1. A score above 3 creates no start effect, so if
			// m_pStartEffect stays null, Update treats the opening stage as finished on its first
			// frame.
			if(m_iScore <= 0) m_iScore = 1;	// 예외

			if(m_iScore == 1) {
				m_pStartEffect = UIManager.Instance().Create2DEffect("FxVictory1A", false);
			} else if(m_iScore == 2) {
				m_pStartEffect = UIManager.Instance().Create2DEffect("FxVictory2A", false);
			} else if(m_iScore == 3) {
				m_pStartEffect = UIManager.Instance().Create2DEffect("FxVictory3A", false);
			}
			if(m_pStartEffect != null) UIManager.Instance().SetUI2DEffectPos(m_pStartEffect, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(-640), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-360), 0.0f));
			// iVictoryCount becomes 1, which lets Update poll the start effect. This first
			// CreateWinEffect call only raises iEffectCount to 1.
			iVictoryCount++;
			CreateWinEffect();
		}

		int i = 0;
		GameScene pGameScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;

		EPlaySlotType ePlaySlotType = pGameScene.GetNowStageType();
		m_iMaxSlotCount			= JCNetworkManager.Instance.GetSlotCount(ePlaySlotType);

		// With 4 slots these arrays get length 5, and index 4 belongs to the user's EXP bar.
		m_ExpSprite				= new UISprite[m_iMaxSlotCount+1];
		m_iUPLevel				= new int[m_iMaxSlotCount+1];
		m_fBeginExp				= new float[m_iMaxSlotCount+1];
		m_fLastExp				= new float[m_iMaxSlotCount+1];

		UISprite[] overlapButton = m_pParent.GetComponentsInChildren<UISprite>(true);
		if(overlapButton == null) return;

		for( i = 0; i < overlapButton.Length; ++i) {
			if(overlapButton[i].name == "UserExpSprite") {
				// The user EXP bar stores the current and pre-battle percent plus the number of
				// levels gained, all taken from the network manager and the game scene.
				m_ExpSprite[m_iMaxSlotCount] = overlapButton[i];
				m_fLastExp[m_iMaxSlotCount] = JCNetworkManager.Instance.GetEXPPercent();
				m_fBeginExp[m_iMaxSlotCount] = pGameScene.GetBeforeUserExpPercent();
				m_iUPLevel[m_iMaxSlotCount] = JCNetworkManager.Instance.GetLV() - pGameScene.GetBeforeUserLV();
				m_UEXPBarSizeX = overlapButton[i].transform.localScale.x;
				m_UEXPBarSizeY = overlapButton[i].transform.localScale.y;

				// 만렙이 아닌 경우에만 유저 경험치바 조절해 준다.
				if(JCNetworkManager.Instance.m_UserLevel <= DataManager.Instance().m_iUserMaxLevel) {
					// With EXP gained, the bar first jumps to the old percent, then animates
					// toward levels gained plus the new percent. For example, 0 levels and 0.8
					// gives 0.8 and takes the first branch; 1 level and 0.3 gives 1.3, which
					// exceeds 1.0 and takes the other branch.
					if(pGameScene.GetResultExp() > 0) {
						SetProgress( true, m_ExpSprite[m_iMaxSlotCount], m_fBeginExp[m_iMaxSlotCount], false, 0.05f);
						if((float)(m_iUPLevel[m_iMaxSlotCount] + m_fLastExp[m_iMaxSlotCount]) <= 1.0) SetProgress( false, m_ExpSprite[m_iMaxSlotCount], m_iUPLevel[m_iMaxSlotCount] + m_fLastExp[m_iMaxSlotCount], true, 0.05f);
						else SetProgress( true, m_ExpSprite[m_iMaxSlotCount], m_iUPLevel[m_iMaxSlotCount] + m_fLastExp[m_iMaxSlotCount], true, 0.05f);
					} else {
						// Without EXP gained, the bar is set straight to the current percent.
						SetProgress( true, m_ExpSprite[m_iMaxSlotCount], JCNetworkManager.Instance.GetEXPPercent(), false, 0.05f);
					}
				}
			} else if(overlapButton[i].name == "DefeatImgLabel1" ) {
				// Defeat image labels get their sprite name localized and are resized to the new
				// sprite's pixel size.
				SpriteNameLocalLanguage(overlapButton[i]);
				overlapButton[i].MakePixelPerfect();
			} else if(overlapButton[i].name == "DefeatImgLabel2" ) {
				SpriteNameLocalLanguage(overlapButton[i]);
				overlapButton[i].MakePixelPerfect();
			} else if(overlapButton[i].name == "DefeatImgLabel3" ) {
				SpriteNameLocalLanguage(overlapButton[i]);
				overlapButton[i].MakePixelPerfect();
			} else if(overlapButton[i].name == "DefeatImgLabel4" ) {
				SpriteNameLocalLanguage(overlapButton[i]);
				overlapButton[i].MakePixelPerfect();
			}
		}
		
		UILabel[] staticLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
		if(staticLabel == null) return;

		for( i = 0; i < staticLabel.Length; ++i) {
			if(staticLabel[i].name == "LevelLabel") {
				staticLabel[i].text = DataManager.Instance().GetGameText("Word_LV") + JCNetworkManager.Instance.GetLV();
			} else if(staticLabel[i].name == "NameLabel") {
				staticLabel[i].text = JCNetworkManager.Instance.GetNickName();
			} else if(staticLabel[i].name == "PalyTimeLabel") {		// 공유 레이블 - 클리어 시간, 공략법 시간
				// Formats play time as two-digit minutes and seconds, for example 125 s gives
				// "02:05". Minutes are not capped, so 3725 s gives "62:05".
				int iPlayTime = (int)pGameScene.GetPlayTime();
				int iMin = iPlayTime/60;												// 분
				int iSec = iPlayTime%60;												// 초
				if(iMin>=10) staticLabel[i].text = iMin+":";
				else staticLabel[i].text = "0" + iMin + ":";

				if(iSec >= 10) staticLabel[i].text += iSec;
				else staticLabel[i].text += "0" + iSec;
			} else if(staticLabel[i].name == "RnakLabel") {
				staticLabel[i].text = JCNetworkManager.Instance.GetLV().ToString();
			} else if(staticLabel[i].name == "UserExpLabel") {
				// 만렙 ( 플레이어 레벨 == 랭크 데이터의 최대 레벨 ) 인 상태에서, 플레이어의 EXP 와 해당 랭크 데이터의 최대 Exp 수치가 동일한 상황일 때에는 
				// 최대 레벨에 도달했다는 표시.
				if ( (JCNetworkManager.Instance.m_UserLevel == DataManager.Instance().m_iUserMaxLevel) &&
					( JCNetworkManager.Instance.GetNowLevelExp() == JCNetworkManager.Instance.GetNextLevelExp())) {
						staticLabel[i].text = DataManager.Instance().GetGameText("Word_MAX");
				} else {
					staticLabel[i].text = JCNetworkManager.Instance.GetNowLevelExp() + "/" + JCNetworkManager.Instance.GetNextLevelExp();
				}
			} else if(staticLabel[i].name == "GainExpLabel") {
				staticLabel[i].text = DataManager.Instance().GetGameText("Word_Exp") + "+" + pGameScene.GetResultExp();
			}
		}

		// Single pass over every child transform. It hides the menu until CreateWinEffect or the
		// defeat branch of Update shows it, switches the victory and defeat panels by result, and
		// remembers the hero card and reward button templates.
		Transform[] imageObj = m_pParent.GetComponentsInChildren<Transform>(true);
		GameObject leader = null;
		GameObject scrollButton = null;
		if(imageObj != null) {
			for( i = 0; i < imageObj.Length; ++i) {
				if(imageObj[i].name == "MenuButton") {
					m_GameMenu = imageObj[i].gameObject;
					m_GameMenu.SetActive(false);
				} else if(imageObj[i].name == "Victory") {
					m_WinPanel = imageObj[i].gameObject;
					if(m_eResult == EBattleResultType.EBattleResultType_Win) m_WinPanel.SetActive(true);						
					else m_WinPanel.SetActive(false);
				} else if(imageObj[i].name == "Defeat") {
					m_DefeatPanel = imageObj[i].gameObject;
					if(m_eResult == EBattleResultType.EBattleResultType_Lose) m_DefeatPanel.SetActive(true);
					else m_DefeatPanel.SetActive(false);
				} else if(imageObj[i].name == "HeroIcon1") {
					leader = imageObj[i].gameObject;
				} else if(imageObj[i].name == "RewardButton1") {
					scrollButton = imageObj[i].gameObject;
				} else if(imageObj[i].name == "FxCamera") {
					// On a win, the FxCamera object is enabled and a firework effect plays at the
					// origin.
					if(m_eResult == EBattleResultType.EBattleResultType_Win) {
						imageObj[i].gameObject.SetActive(true);
						EffectManager.Instance().PlayEffect("MAIN_RESULT_FIREWORK", Vector3.zero, 0.0f, 1.0f);
					} else {
						imageObj[i].gameObject.SetActive(false);
					}
				}
			}
		}
		UIButton[] quitButton = m_pParent.GetComponentsInChildren<UIButton>(true);		// 다음 스테이지 또는 Exit

		for( i = 0; i < quitButton.Length; ++i) {
			if(quitButton[i].name == "NextButton") {
				// Next is hidden when the stage after the selected one cannot be entered.
				if(JCNetworkManager.Instance.IsGoNextStage(JCNetworkManager.Instance.GetSelStage()+1) == false) {		// 마지막 스테이지
					quitButton[i].gameObject.SetActive(false);
				}
			}
		}
		if(leader == null) return;
		GameUI pGameUI = UIManager.Instance().GetUI("GameUI") as GameUI;
		if(pGameUI == null) return;
		int iDrawCount = 0;
		// These before-battle arrays are indexed by slot index i, while m_pResultObjs is indexed
		// by iDrawCount.
		int[] iBeforeEXP = pGameScene.GetBeforeCharEXP();
		int[] iBeforeLevel = pGameScene.GetBeforeCharLevel();
		m_pResultObjs = new GameObject[m_iMaxSlotCount];
		m_pLevelupEffets = new UI2DEffect[m_iMaxSlotCount];

		// 리더 텍스쳐인터페이스 참조
		JCItemCharacter pLeader = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Leader, 0);
		CharacterData pLeaderData = null;
		if(pLeader != null) pLeaderData = DataManager.Instance().GetCharacterData(pLeader.m_TID);
		UITextureInfo pTex2 = null;
		if(pLeaderData != null) {				
			pTex2 = UIManager.Instance().GetUITex( UIBase.GetIconPath( pLeaderData.iIconID));											// 버튼일 경우 아이콘으로 접근하면 되고, 메모리 절약되니까 굿~
		}

		// 결과 화면의 ItemCard 텍스쳐에 리더 캐릭터의 아이콘을 인계시켜 줌. 아이콘이 없으면 숨김.
		Transform[] leaderForFit = m_pParent.GetComponentsInChildren<Transform>(true);
		// Every ItemCard texture under the parent gets the leader icon, or is hidden when there is
		// none. The break only leaves the inner loop, so the outer loop still visits each
		// transform.
		for(i = 0; i < leaderForFit.Length; ++i) {
			UITexture[] leaderTexForFit = leaderForFit[i].gameObject.GetComponentsInChildren<UITexture>(true);
			for(int t=0; t<leaderTexForFit.Length; t++)
			{
				if(leaderTexForFit[t].name == "ItemCard")
				{
					if(pTex2 != null) leaderTexForFit[t].SetCustomTexture(pTex2);
					else leaderTexForFit[t].gameObject.SetActive(false);
					break;
				}
			}
		}

		// Empty slots are skipped, so iDrawCount counts only filled cards. Slot 0 reuses the
		// template itself and later slots get clones under the same parent at unit scale.
		for (i = 0; i < m_iMaxSlotCount; i++ ) {		// 만약 맥스 슬롯 갯수가 0이면 인스턴스 안시켜줌.

			JCItemCharacter pCharInfo = null;
			// 튜토리얼 스테이지는 스테이지 슬롯에서 참조
			if(ePlaySlotType == EPlaySlotType.EPlaySlotType_Tutorial)
				pCharInfo = JCNetworkManager.Instance.FindSlotCharacter( EPlaySlotType.EPlaySlotType_Stage, i);
			else pCharInfo = JCNetworkManager.Instance.FindSlotCharacter(ePlaySlotType, i);
			if(pCharInfo == null) continue;

			bool bEXPMax=false;
			// The UserLevel marker is shown only when the hero is at max level for its rarity and
			// its EXP equals that rarity's max EXP.
			if(DataManager.Instance().IsMaxLevel(pCharInfo.m_Rare, pCharInfo.m_Level) && pCharInfo.m_EXP == DataManager.Instance().GetMaxExp(pCharInfo.m_Rare)) bEXPMax = true;

			// 캐릭터 개체 인스턴스
			if(i == 0) m_pResultObjs[iDrawCount] = leader;
			else {
				m_pResultObjs[iDrawCount] = Instantiate(leader) as GameObject;
				if(m_pResultObjs[iDrawCount] == null) continue;
				m_pResultObjs[iDrawCount].transform.parent = leader.transform.parent;
				m_pResultObjs[iDrawCount].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}

			m_pResultObjs[iDrawCount].name = "CharEXP" + (i+1);

			// 정보갱신
			staticLabel = m_pResultObjs[iDrawCount].GetComponentsInChildren<UILabel>(true);

			imageObj = m_pResultObjs[iDrawCount].GetComponentsInChildren<Transform>(true);
			for(int j=0; j<imageObj.Length; ++j) {
				if(imageObj[j].name == "UserLevel") {
					if(bEXPMax== true) imageObj[j].gameObject.SetActive(true);
					else imageObj[j].gameObject.SetActive(false);
				}
			}

			for(int j=0; j < staticLabel.Length; ++j) {
				if(staticLabel[j].name == "CharacterExpLabel") {
					// Gained EXP is shown as "0" when unchanged and otherwise as "+N", for example
					// 1200 before and 1350 after gives "+150".
					if(pCharInfo.m_EXP - iBeforeEXP[i] == 0) {		// 경험치 변동 없으면 '+'가 붙은 상태로 '0'이 나옴.
						staticLabel[j].text = "0";
					} else {
						staticLabel[j].text = "+" + (pCharInfo.m_EXP - iBeforeEXP[i]);
					}
				} else if(staticLabel[j].name == "LVUpLabel") {
					// A hero that went from level 5 to 7 shows the LV word followed by "2UP!" and
					// gets a hero level-up effect, which is placed after the layout pass.
					if(iBeforeLevel[i] < pCharInfo.m_Level) {
						staticLabel[j].gameObject.SetActive(true);
						staticLabel[j].text = DataManager.Instance().GetGameText("Word_LV") + (pCharInfo.m_Level - iBeforeLevel[i]) + "UP!";

						m_pUserLvUpEffects[iDrawCount] = UIManager.Instance().Create2DEffect("FxHeroLevelUp", false);
					} else {
						staticLabel[j].gameObject.SetActive(false);
					}
				} else if(staticLabel[j].name == "LevelLabel") {
					staticLabel[j].text = DataManager.Instance().GetGameText("Word_LV") + pCharInfo.m_Level;
				}
			}

			overlapButton = m_pResultObjs[iDrawCount].GetComponentsInChildren<UISprite>(true);
			for(int j=0; j<overlapButton.Length; ++j) {
				if(overlapButton[j].name == "ExpBar") {
					if(m_EXPBarSizeX == 0) {
						m_EXPBarSizeX = overlapButton[j].transform.localScale.x;
						m_EXPBarSizeY = overlapButton[j].transform.localScale.y;
					}
					// The bar is driven from the before and after level and EXP pairs.
					SetCharExpProgress( overlapButton[j], iBeforeLevel[i], iBeforeEXP[i], pCharInfo.m_Level, pCharInfo.m_EXP, true);	
				} else if(overlapButton[j].name == "RareImg") {
					// The rarity star sprite name is built from the table value, and the frame
					// sprite name from the hero's grade.
					int iTable = DataManager.Instance().GetCharRare(pCharInfo.m_TID, (int)pCharInfo.m_Rare);
					overlapButton[j].spriteName = "StarSmall" + iTable;
					overlapButton[j].MakePixelPerfect();
				} else if(overlapButton[j].name == "BoxSprite") {
					overlapButton[j].spriteName = "HeroIcon" + pCharInfo.m_Grade;
				}
			}

			UITexture[] itemIcon = m_pResultObjs[iDrawCount].GetComponentsInChildren<UITexture>(true);
			for(int j=0; j<itemIcon.Length; ++j) {
				if(itemIcon[j].name == "ItemCard") {
					CharacterData pCharData = DataManager.Instance().GetCharacterData(pCharInfo.m_TID);
					if(pCharData != null) {				
						// When the icon texture is missing, continue skips both setting the
						// texture and resetting the card's colors to opaque white.
						pTex2 = UIManager.Instance().GetUITex( UIBase.GetIconPath( pCharData.iIconID));											// 버튼일 경우 아이콘으로 접근하면 되고, 메모리 절약되니까 굿~
						if(pTex2 == null) continue;
						itemIcon[j].SetCustomTexture(pTex2);
					}
					itemIcon[j].m_OriginColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					itemIcon[j].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				}
			}

			iDrawCount++;
		}
		
		// Centers the cards on x = 512. With 4 cards: 512 - (1*138 + 69) = 305, giving 305, 443,
		// 581, 719. With 3 cards: 512 - 138 = 374, giving 374, 512, 650.
		float fInitPos = 512.0f;	// 스테이지 슬롯이 짝수일 경우 ex) 4명 -> [▣ ▣ ▼ ▼] <-경험치 랜더링 된 결과
		if(iDrawCount%2 == 0)	fInitPos -= ((iDrawCount/2 -1) * fUnitOffset) + (fUnitOffset/2) ;
		else fInitPos -= ((iDrawCount/2)* fUnitOffset) ;

		// 인스턴스 된 만큼 루프 돌면서 위치 조정
		for(i = 0; i < iDrawCount; i++ ) {
			if(m_pUserLvUpEffects.Length > i) {
				m_pResultObjs[i].gameObject.transform.localPosition = new Vector3(fInitPos + i * fUnitOffset, leader.gameObject.transform.localPosition.y, 0.0f);
				// Each card's local position is converted to effect space by subtracting 640 from
				// x and 360 from negated y before going through the 2D effect position helpers.
				if(m_pUserLvUpEffects[i] != null) UIManager.Instance().SetUI2DEffectPos(m_pUserLvUpEffects[i], new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX((int)(m_pResultObjs[i].transform.localPosition.x - 640.0f)), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY((int)(-m_pResultObjs[i].transform.localPosition.y - 360.0f)), 1.0f));
			}
		}
		
		// - 보상 아이템
		if(scrollButton == null) return;
		// iDrawCount is reused from here as the number of distinct reward IDs filled so far.
		iDrawCount = 0;

		// 루프돌면서 보상 아이템을 보상 목록에 모음.. 같은 ID의 물품은 개수를 합산
		for ( i=0; i < 50; i++ ) {
												
			// 랜덤 보상일 경우
			if(JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID == 0) continue;
			// 일반 스테이지에서는 시즌이벤트 보상(Zf)이 들어오지 않음.
			if(JCNetworkManager.Instance.m_eStagePlayType!=eSelStageType.EventStage && JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID>=2000 && JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID < 3000) continue;

			// Only the filled prefix is searched, so a repeated ID adds to its existing count
			// instead of taking a new entry.
			int iIsSame = IsSameItem(iRewardID, JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID, iDrawCount);
			if(iIsSame != -1)
            {
				iRewardCount[iIsSame] += JCNetworkManager.Instance.m_RandomReward[i].m_ItemCount;
			}
			else	
			{				
				iRewardID[iDrawCount] = JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID;
				iRewardCount[iDrawCount] += JCNetworkManager.Instance.m_RandomReward[i].m_ItemCount;	
				iDrawCount++;
			}
		}

		// Fixed rewards go through the same merge. If random gives TID 101 x2 and fixed gives TID
		// 101 x3, the result is one entry of 101 with count 5.
		for ( i=0; i < 50; i++ ) {
			
			// 고정보상일 경우
			if(JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID == 0) continue;
			// 일반 스테이지에서는 시즌이벤트 보상(Zf)이 들어오지 않음.
			if(JCNetworkManager.Instance.m_eStagePlayType!=eSelStageType.EventStage && JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID>=2000 && JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID < 3000) continue;

			int iIsSame = IsSameItem(iRewardID, JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID, iDrawCount);
		
			if(iIsSame != -1)
            {
				iRewardCount[iIsSame] += JCNetworkManager.Instance.m_FixedReward[i].m_ItemCount;
			}
			else
            {
				iRewardID[iDrawCount] = JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID;
				iRewardCount[iDrawCount] += JCNetworkManager.Instance.m_FixedReward[i].m_ItemCount;
				iDrawCount++;
			}
		}

		// 스크롤 리스트 생성
		SetScrollList( iRewardID, iRewardCount, m_pScrollList, UIManager.Instance().m_pReplayInfo.iSelItem, scrollButton);
		m_pGridScroll.Reposition();

		// 예외처리 - 출력할 보상 없을 시 출력할 라벨
		UILabel[] staticLabel2 = m_pParent.GetComponentsInChildren<UILabel>(true);
		for( i = 0; i < staticLabel2.Length; ++i) {
			if(staticLabel2[i].name == "NoneRewardLabel") {
				if(IsRewardItem()) {
					SetActive(staticLabel2[i], false);
				} else {
					SetActive(staticLabel2[i], false);
				}
				break;
			}
		}

		// - 칸 이동 컨트롤 버튼 새로고침
		RefreshReward();
	}

	/// <summary>
	/// Linear search over the first iCount entries. It returns the first matching index, or -1 when
	/// there is no match, when iCount is 0, or when the array is null.
	/// </summary>
	public int IsSameItem(int[] iRewardID, int iID, int iCount)
	{
		if(iRewardID == null) return -1;
		int i = 0;
		for( i = 0; i < iCount; ++i) 
		{
			if(iRewardID[i] == iID) return i;
		}
		return -1;
	}

	/// <summary>
	/// Sets every active child label of the object to the Item game text followed by the item ID.
	/// </summary>
	public void SetButtonText(GameObject pObj, int iIteID)					// 획득한 아이템 설명 텍스트 출력
	{
		if(pObj == null) return;
		int i = 0;
		UILabel[] staticLabel = pObj.GetComponentsInChildren<UILabel>();
		if(staticLabel == null) return;

		for( i = 0; i < staticLabel.Length; ++i) 
		{
			if(staticLabel[i] == null) continue;
			staticLabel[i].text = DataManager.Instance().GetGameText("Item") + iIteID;
		}
	}

	/// <summary>
	/// Callback for the IntroUI opened from OnClick; it closes this UI.
	/// </summary>
	private void OnIntroUI(UIBase pUI, int iSel)
	{
		CloseUI();
	}

	/// <summary>
	/// Clicks are ignored while UserLevelUpUI is open. The four defeat buttons count as replay and
	/// also set bBeStrongButton. Next, Quit, Replay and the defeat buttons destroy the reward
	/// objects and record their choice in the replay info before leaving for the lobby.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		if(gs == null) return;
		if(UIManager.Instance().IsUIName("UserLevelUpUI") == true) return;
		bool bDefeatButton = false;
		if(gs.name == "DefeatButton1" || gs.name == "DefeatButton2" || gs.name == "DefeatButton3" || gs.name == "DefeatButton4") bDefeatButton = true;

		if(gs.name == "NextButton" || gs.name == "QuitButton" || gs.name == "ReplayButton" || bDefeatButton) 
		{
			if(m_pRewardEffect != null) Destroy(m_pRewardEffect);
			if(m_pRewardBack != null) Destroy(m_pRewardBack);
			SceneManager pSceneManager = SceneManager.Instance();
			if(pSceneManager == null) return;

			// 다음 스테이지를 진행하기 위해 로비씬 및 게임, 인트로씬 정리
			LobbyScene pScene = pSceneManager.GetScene(SceneType.EScene_Lobby) as LobbyScene;
			pScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Stage;

			// Exit 버튼에서 이동하는 경우와, Next 버튼에서 이동하는 경우를 구분
			if(gs.name == "QuitButton") UIManager.Instance().m_pReplayInfo.bExitStage = true;
			else UIManager.Instance().m_pReplayInfo.bExitStage = false;
			
			if(gs.name == "ReplayButton") UIManager.Instance().m_pReplayInfo.bReplayStage = true;
			else UIManager.Instance().m_pReplayInfo.bReplayStage = false;

			if(bDefeatButton) {
				UIManager.Instance().m_pReplayInfo.bBeStrongButton = true;
				UIManager.Instance().m_pReplayInfo.bReplayStage = true;
			} else {
				UIManager.Instance().m_pReplayInfo.bBeStrongButton = false;
			}

			if(gs.name == "NextButton") {	
				UIManager.Instance().m_pReplayInfo.Init();		// 스테이지 시작전 꼭 초기화!
				// 만약 다음 스테이지(Story)의 인트로 이벤트가 발생하면 인트로 스테이지까지 플레이 하도록 함.
				JCNetworkManager.Instance.SetSelStage(JCNetworkManager.Instance.GetSelStage() + 1);	// 다음 스테이지로 스테이지 정보를 갱신 후
				foreach (var val in DataManager.Instance().GetStageDic().Values) 
				{
					JCNetworkManager net = JCNetworkManager.Instance;
					if(net.GetSelStage() == val.m_Index && net.GetStageScore(val.m_Index) == 0)
					{		// 진행 가능한 스테이지로 이동중이고, 플레이 하지 않은 스테이지라면??
						// 10스테이지 마다 인트로 이벤트 검사
						if(val.m_Index > 1 && val.m_Index % 10 == 1 && val.m_Index%120 > 1)
						{				// 11, 21 이런식으로 10번 부터 끊어치는 부분은 lobby로 넘어가서 인트로 UI를 띄움.
							pSceneManager.ChangeScene(SceneType.EScene_Lobby);
							UIManager.Instance().AddUI("IntroUI", OnIntroUI);
							return;
						}
						else DataManager.Instance().CheckStageIntro(val);
					}
				}
			}
			// Every other path of these buttons ends here in the lobby.
			pSceneManager.ChangeScene(SceneType.EScene_Lobby);
		}
	}

	/// <summary>
	/// An inactive UI does no work. A win polls effect stages, scrolls the reward list and steps
	/// the item alpha. A loss runs the level-up check and shows the menu every frame. Both results
	/// then check the per-slot level-up effects.
	/// </summary>
	public override bool Update() 
	{
		if(GetActive() == false) return true;

		base.Update();

		if(m_eResult == EBattleResultType.EBattleResultType_Win) {

			// 연출단계
			if(iEffectCount == 1) {

				// 별 줄어드는 이펙트 2단계 출력 후 UI 합체 처리
				bool bPlay = false;
				if(m_pEndStarEffect != null) {
					if(m_pEndStarEffect.m_pEffect == null) bPlay = true;
					if(m_pEndStarEffect.m_pEffect != null) {
						Animator[] animator = m_pEndStarEffect.m_pEffect.GetComponentsInChildren<Animator>();
						if(animator != null && animator.Length > 0) {
							AnimatorClipInfo[] info = animator[0].GetCurrentAnimatorClipInfo(0);
							if(info != null && info.Length > 0) {
								// Elapsed real time is scaled by 1.2, so the next stage starts
								// once about 83% of the clip has played, for example after 1.5 s
								// of a 1.8 s clip.
								if((Time.realtimeSinceStartup - m_pEndStarEffect.m_fCreateTime) * 1.2f > info[0].clip.length) bPlay = true;
							}
						}
					}
					if(bPlay) CreateWinEffect();
				}
			}


			// Victory 박스 오픈
			if(iVictoryCount == 1) {
				bool bPlay = false;
				if(m_pStartEffect == null) bPlay = true;
				if(m_pStartEffect != null && m_pStartEffect.m_pEffect != null) {
					Animator[] animator = m_pStartEffect.m_pEffect.GetComponentsInChildren<Animator>();
					if(animator != null && animator.Length > 0) {
						AnimatorClipInfo[] info = animator[0].GetCurrentAnimatorClipInfo(0);
						if(info != null && info.Length > 0) {
							// Only this animated path calls CreateWinEffect; when the start effect
							// is null the end effect is created without it. Raising iVictoryCount
							// to 2 stops this block from running again.
							if((Time.realtimeSinceStartup - m_pStartEffect.m_fCreateTime) * 1.2f > info[0].clip.length) {
								bPlay = true;
								CreateWinEffect();
							}
						}
					}
				}
				if(bPlay) {
					if(m_iScore == 1) {
						m_pEndEffect = UIManager.Instance().Create2DEffect("FxVictory1B", true);
					} else if(m_iScore == 2) {
						m_pEndEffect = UIManager.Instance().Create2DEffect("FxVictory2B", true);
					} else if(m_iScore == 3) {
						m_pEndEffect = UIManager.Instance().Create2DEffect("FxVictory3B", true);
					}
					if(m_pEndEffect != null) UIManager.Instance().SetUI2DEffectPos(m_pEndEffect, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(-640), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-360), 0.0f));
					iVictoryCount++;
				}
			}

			// m_iItemAlphaCount rises by 16 at most once every 0.033 s of game time, so about 30
			// steps a second.
			UpdateScrollX(m_pScrollList, m_pGridScroll, 6, 15);
			if(Time.time - m_fItemAlphaTimer > 0.033f ) {
				m_iItemAlphaCount += 16;
				m_fItemAlphaTimer = Time.time;
			}
		} else {
			// Same level-up test as CreateWinEffect. The flag is set even if the continue UI
			// blocks the popup, so it is not retried.
			if(TutorialManager.IsVisible() == false &&
				UserLevelUpUI.m_nDefaultLevel < JCNetworkManager.Instance.GetLV() && 
				!m_bLevelUpDraw && 
				DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV()) != null

				) {
					if(ContinueManager.getInstance().IsViewContinueUI() == false) {
						UserLevelUpUI pLevelUpUI = UIManager.Instance().GetUI("UserLevelUpUI") as UserLevelUpUI;
						if(pLevelUpUI == null) {
							if(TutorialManager.IsVisible() == false) UIManager.Instance().AddUI("UserLevelUpUI", null);
						}
					}
					m_bLevelUpDraw = true;
				}
				m_GameMenu.gameObject.SetActive(true);
		}

		// 값 전부 보간되면 버튼 보이게
		bool bFinish = true;
		// Runs over every slot plus the user bar. A slot card gets one FxLevelUp effect, placed at
		// its ScorePanel, when its level-up count is positive and it has no effect yet.
		for( int i=0; i < m_iMaxSlotCount+1; i++ ) {
			// Slot
			if(i < m_iMaxSlotCount && m_pResultObjs[i] != null && m_pLevelupEffets[i] == null && m_iUPLevel[i] > 0) {
				m_pLevelupEffets[i] = UIManager.Instance().Create2DEffect("FxLevelUp", true);
				Vector3 objPos = GetUIPos(m_pResultObjs[i], "ScorePanel");
				UIManager.Instance().SetUI2DEffectPos(m_pLevelupEffets[i], new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX((int)(objPos.x - 640.0f)), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY((int)(objPos.y - 360.0f)), 1.0f));
			}

			if(m_ExpSprite[i] == null) continue;
			bFinish = false;
		}
		if(!bFinish) return true;

		if(m_WinPanel != null && !m_WinPanel.gameObject.activeSelf) return true;
        return true;
	}

	/// <summary>
	/// Destroys the reward objects and all 2D effects, resets the replay info and clears the
	/// selected stage to -1 before returning to the lobby.
	/// </summary>
	public void OpenLobbyUI() {

		if(m_pRewardEffect != null) Destroy(m_pRewardEffect);
		if(m_pRewardBack != null) Destroy(m_pRewardBack);
		SceneManager pSceneManager = SceneManager.Instance();
		UIManager.Instance().DestroyAll2DEffect();

		if(pSceneManager != null) {

			// 방치할 경우를 대비하여 리플레이 정보는 다시 초기화 해준다.
			UIManager.Instance().m_pReplayInfo.Init();
			JCNetworkManager.Instance.SetSelStage(-1); 
			pSceneManager.ChangeScene(SceneType.EScene_Lobby);
		}
	}

	/// <summary>
	/// The first call, from SetWinResult, only raises the counter. From the second call on, it
	/// first checks for a story message and otherwise queues the level-up UI and shows the menu.
	/// </summary>
	public void CreateWinEffect() {
		iEffectCount++;
		if(iEffectCount >= 2) {
			LobbyScene pLobbyScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
			// 메인스토리 1,2막 보여줘야 할 스테이지
			if(JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MainStage 
				&& pLobbyScene != null && pLobbyScene.m_eSelSeasonType == SeasonMapType.SeasonOneMap) {
					// 스토리 출력

					StageInfo pStageInfo = JCNetworkManager.Instance.GetLastClearStageInfo(SeasonMapType.SeasonOneMap);
					// The story applies to the last cleared season-one stage whose index minus 1
					// is a multiple of 120 (1, 121, 241, and so on) and that has no score. It
					// shows for world 2 at story count 1 or world 3 at story count 2, then returns
					// before the level-up check and before the menu is shown.
					if(((pStageInfo.m_Index - 1) % 120) == 0 && JCNetworkManager.Instance.GetStageScore(pStageInfo.m_Index) == 0) {
						if((pStageInfo.m_World == 2 && JCNetworkManager.Instance.m_iStoryCount == 1) ||
							(pStageInfo.m_World == 3 && JCNetworkManager.Instance.m_iStoryCount == 2)) {
								UIManager.Instance().AddUI("StoryMessageUI", (pUI, iSel) => {
									((StoryMessageUI)pUI).SetData((Differ)pStageInfo.m_World);
								});
								return;
							}
					}
			}
			if(TutorialManager.IsVisible() == false &&
				UserLevelUpUI.m_nDefaultLevel < JCNetworkManager.Instance.GetLV() && 
				m_bLevelUpDraw == false && 
				DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV()) != null

				) {
					if(ContinueManager.getInstance().IsViewContinueUI() == false) {
						UserLevelUpUI pLevelUpUI = UIManager.Instance().GetUI("UserLevelUpUI") as UserLevelUpUI;
						if(pLevelUpUI == null) {
							if(TutorialManager.IsVisible() == false) UIManager.Instance().AddUI("UserLevelUpUI", null);
						}
					}
					m_bLevelUpDraw = true;
				}
				m_GameMenu.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Lets other code see whether the level-up check has already run for this result.
	/// </summary>
	public bool GetLvUPDraw() { return m_bLevelUpDraw; }

	/// <summary>
	/// m_iTutorialTotalEXP is copied into the user's EXP in Create during the early tutorial.
	/// </summary>
	public static int m_iTutorialGetEXP = 0;
	public static int m_iTutorialTotalEXP = 0;
}
