/*
 * Builds and runs the result screen shown after a mine stage, then sends the player back to the
 * lobby. Create hides the reward template and disables the next button, so it must run before
 * SetWinResult, whose win branch may enable that button. SetWinResult fills the user experience
 * bar and labels. It also merges random and fixed rewards into the parallel iRewardID/iRewardCount
 * arrays and lays out one button per distinct item. Update reapplies those icons each frame while
 * a timer raises m_iItemAlphaCount, and OnClick and CloseUI change the scene to the lobby.
 */
using UnityEngine;

public class MineResultUI : ResultUI
{


	public int m_iSel;						//선택결과
	public bool m_bGetReward		= false;		//원정티켓 보상받기
	
	public GameObject m_WinPanel;
	public GameObject m_DefeatPanel;
	public GameObject m_FxCamera;
	
	public UISprite[] m_ExpSprite;
	public int[] m_iUPLevel;
	
	public float[] m_fBeginExp;
	public float[] m_fLastExp;

	
	public new static float fUnitOffset		= 138f;
	public static float fRewardOffset		= 112f;
	
	public float m_UEXPBarSizeX;	// 유저경험치 가로크기
	public float m_UEXPBarSizeY;	// 유저경험치 세로크기
	public float m_EXPBarSizeX;	// 유닛경험치 가로크기
	public float m_EXPBarSizeY;	// 유닛경험치 세로크기
	public float m_HPBarSizeX;	// HP바 가로크기
	public float m_HPBarSizeY;	// HP바 세로크기

	protected bool		m_bScaleEnd;	//애니메이션 엔드

	
	public int iWinStarCount = 3;
	public int iEffectCount;
	public int iVictoryCount;
	
	/// <summary>
	/// Distinct reward item IDs, packed from index 0 with zero meaning an empty slot; the index
	/// lines up with iRewardCount and with the "Reward" + (index + 1) button names.
	/// </summary>
	private int[] iRewardID = new int[50];
	private int[] iRewardCount = new int[50];

	public UI2DEffect m_pStartEffect1;
	public UI2DEffect m_pStartEffect2;
	
	private UIButton m_pButtonNext;	// 다음던젼

	private GameObject[]	m_pResultObjs;
	private UI2DEffect[]	m_pLevelupEffets;
	
	public int m_iMaxSlotCount;	// 슬롯최대 카운트
	
	/// <summary>
	/// Scans all 50 slots and returns true at the first nonzero ID, so it answers whether
	/// SetWinResult packed any reward at all.
	/// </summary>
	private bool IsRewardItem()
	{
		for (int i = 0; i < 50; i++)
		{
			if(iRewardID[i] != 0)
				return true;
		}
		return false;
	}
	
	public override void Create()
	{
		base.Create ();

		// Passing true also returns inactive objects, so the hidden reward template is found.
		// NextButton stays disabled and cached for SetWinResult.
		UIButton[] Sprites = m_pParent.GetComponentsInChildren<UIButton>(true);
		for( int i=0; i<Sprites.Length; ++i )
		{
			if( Sprites[i].name == "RewardButton1" )
			{
				SetActive( Sprites[i], false );
			}
			else if( Sprites[i].name == "NextButton" )
			{
				SetEnabled(Sprites[i], false, true);
				m_pButtonNext = Sprites[i];
			}
		}
	}

	public override void SetWinResult(EBattleResultType eResult, int iScore)
	{
		base.SetWinResult(eResult, iScore);

		m_iScore = iScore;
		
		if( eResult == EBattleResultType.EBattleResultType_Win )
		{	
			//승리이펙트 생성
			m_pStartEffect1 = UIManager.Instance().Create2DEffect("FxModeVictoryA", false);
			if (m_pStartEffect1 != null)
			{
				UIManager.Instance().SetUI2DEffectPos(m_pStartEffect1, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(0),
				                                                                   m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-162),
				                                                                   1.0f));
			}
			m_pStartEffect2 = UIManager.Instance().Create2DEffect("FxModeVictoryB", true);
			if (m_pStartEffect2 != null)
			{
				UIManager.Instance().SetUI2DEffectPos(m_pStartEffect2, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(0),
				                                                                    m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-162),
				                                                                    1.0f));	
			}

			// Checks the stage after the one just played: with stage 3 selected, stage 4 is
			// tested.
			if (JCNetworkManager.Instance.IsGoMineNextStage (JCNetworkManager.Instance.GetSelStage () + 1))
			{
				SetEnabled(m_pButtonNext, true, true);
			}
		}
		else
		{
			// On a loss, hides the menu button and the victory panel and shows the defeat panel;
			// the reward loop below sets both panels again from m_eResult.
			Transform[] children = m_pParent.GetComponentsInChildren<Transform>(true);
			for (int i = 0; i < children.Length; ++i)
			{
				if (children[i].name == "MenuButton")
				{
					SetActive(children[i].gameObject, false);
				}
				else if (children[i].name == "Victory")
				{
					SetActive(children[i].gameObject, false);
				}
				else if (children[i].name == "Defeat")
				{
					SetActive(children[i].gameObject, true);
				}
			}
		}
		
		GameScene scene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
		EPlaySlotType eType = scene.GetNowStageType ();

		// Arrays get one slot per unit plus one extra at index m_iMaxSlotCount for the user. With
		// 5 slots they hold 6 entries, and only index 5 is filled here.
		m_iMaxSlotCount = JCNetworkManager.Instance.GetSlotCount (eType);

		m_ExpSprite = new UISprite[m_iMaxSlotCount + 1];	// 마지막 요소는 유저 요소
		
		m_iUPLevel = new int[m_iMaxSlotCount + 1];
		m_fBeginExp = new float[m_iMaxSlotCount + 1];
		m_fLastExp = new float[m_iMaxSlotCount + 1];
	
		UISprite[] rgSprites = m_pParent.GetComponentsInChildren<UISprite>(true);
		if (rgSprites == null)
			return;
		
		for(int i = 0; i < rgSprites.Length; ++i)
		{
			if (rgSprites[i].name == "UserExpSprite")
			{
				m_ExpSprite[m_iMaxSlotCount] = rgSprites[i];
				m_fLastExp[m_iMaxSlotCount] = JCNetworkManager.Instance.GetEXPPercent();
				m_fBeginExp[m_iMaxSlotCount] = scene.GetBeforeUserExpPercent();
				// Levels gained during the battle: going from level 7 to level 9 gives 2.
				m_iUPLevel[m_iMaxSlotCount] = JCNetworkManager.Instance.GetLV() - scene.GetBeforeUserLV();
				
				m_UEXPBarSizeX = rgSprites[i].transform.localScale.x;
				m_UEXPBarSizeY = rgSprites[i].transform.localScale.y;
				
				if(scene.GetResultExp() > 0)
				{
					
					SetProgress(true, m_ExpSprite[m_iMaxSlotCount], m_fBeginExp[m_iMaxSlotCount], false);		// 경험치 게선 전후 퍼센트 셋팅
					// The begin value is set first with the last flag false. The target is levels
					// gained plus the final percentage, so 2 levels ending at 0.3 gives 2.3.
					SetProgress(true, m_ExpSprite[m_iMaxSlotCount], m_iUPLevel[m_iMaxSlotCount] + m_fLastExp[m_iMaxSlotCount], true);
				}
				else
				{
					// With no experience gained, the bar is set once to the current percentage.
					SetProgress(true, m_ExpSprite[m_iMaxSlotCount], JCNetworkManager.Instance.GetEXPPercent(), false);		// 경험치 게선 전후 퍼센트 셋팅
				}
			}
		}
		
		UILabel[] rgLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
		if (rgLabel == null)
			return;
		
		for (int i = 0; i < rgLabel.Length; ++i)
		{
			if (rgLabel[i].name == "UerLabel")
			{
				rgLabel[i].text = DataManager.Instance().GetGameText("Word_LV") + JCNetworkManager.Instance.GetLV() + " " + JCNetworkManager.Instance.GetNickName();
			}
			else if (rgLabel[i].name == "PalyTimeLabel")
			{
				// Play time is cut to whole seconds and written as zero-padded mm:ss, so 125.7
				// becomes "02:05". Minutes are not capped, so 6000 seconds gives "100:00".
				int iPlayTime = (int)scene.GetPlayTime ();
				int iMin = iPlayTime / 60;
				int iSec = iPlayTime % 60;

				if (iMin >= 10)
					rgLabel[i].text = iMin.ToString() + ":";
				else
					rgLabel[i].text = "0" + iMin + ":";
				
				if (iSec >= 10)
					rgLabel[i].text += iSec.ToString();
				else
					rgLabel[i].text += "0" + iSec.ToString();
			}
			else if (rgLabel[i].name == "RnakLabel")
			{
				rgLabel[i].text = JCNetworkManager.Instance.GetLV().ToString();
			}
			else if (rgLabel[i].name == "UserExpLabel")
			{
				rgLabel[i].text = JCNetworkManager.Instance.GetNowLevelExp().ToString() + "/" + JCNetworkManager.Instance.GetNextLevelExp().ToString();
			}
			else if (rgLabel[i].name == "GainExpLabel")
			{
				rgLabel[i].text = scene.GetResultExp().ToString();
			}
		}
		
		//Get Item
		Transform[] tRewardUI = m_pParent.GetComponentsInChildren<Transform>(true);
		// Only the first object named HeroIcon1 or RewardButton1 is kept as the last match wins;
		// the button becomes the reward template below.
		GameObject pRewardIcon = null;
		GameObject pRewardButton = null;
		
		if (tRewardUI != null)
		{
			for (int i = 0; i < tRewardUI.Length; ++i)
			{
				if (tRewardUI[i].name == "MenuButton")
				{
					continue;
				}
				else if (tRewardUI[i].name == "Victory")
				{
					m_WinPanel = tRewardUI[i].gameObject;
					if (m_eResult == EBattleResultType.EBattleResultType_Win)
						m_WinPanel.SetActive(true);
					else
						m_WinPanel.SetActive(false);
				}
				else if (tRewardUI[i].name == "Defeat")
				{
					m_DefeatPanel = tRewardUI[i].gameObject;
					if (m_eResult == EBattleResultType.EBattleResultType_Lose)
						m_DefeatPanel.SetActive(true);
					else
						m_DefeatPanel.SetActive(false);
				}
				else if (tRewardUI[i].name == "HeroIcon1")
				{
					pRewardIcon = tRewardUI[i].gameObject;
				}
				else if (tRewardUI[i].name == "RewardButton1")
				{
					pRewardButton = tRewardUI[i].gameObject;
				}
				else if (tRewardUI[i].name == "FxCamera")
				{
					if (m_eResult == EBattleResultType.EBattleResultType_Win)
						tRewardUI[i].gameObject.SetActive(true);
					else
						tRewardUI[i].gameObject.SetActive(false);
				}
			}
		}
		
		// Counts the distinct items packed so far, and IsSameItem searches only that prefix.
		// Random rewards are merged first, then fixed ones. Equal IDs add up their counts: random
		// item A x2 plus fixed A x3 gives one slot with 5. Entries with ID 0 are skipped.
		int iCount = 0;
		for (int i = 0; i < 50; ++i)
		{
			if (JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID == 0)
				continue;
			
			int iSameRewardSlot = IsSameItem(iRewardID, JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID, iCount);
			if (iSameRewardSlot != -1)
			{
				iRewardCount[iSameRewardSlot] += JCNetworkManager.Instance.m_RandomReward[i].m_ItemCount;
			}
			else
			{
				iRewardID[iCount] = JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID;
				iRewardCount[iCount] += JCNetworkManager.Instance.m_RandomReward[i].m_ItemCount;
				++iCount;
			}
		}
		
		for (int i = 0; i < 50; ++i)
		{
			if (JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID == 0)
				continue;
			
			int iSameRewardSlot = IsSameItem(iRewardID, JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID, iCount);
			if (iSameRewardSlot != -1)
			{
				iRewardCount[iSameRewardSlot] += JCNetworkManager.Instance.m_FixedReward[i].m_ItemCount;
			}
			else
			{
				iRewardID[iCount] = JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID;
				iRewardCount[iCount] += JCNetworkManager.Instance.m_FixedReward[i].m_ItemCount;
				++iCount;
			}
		}
		
		GameObject pReward = null;
		
		// The first distinct reward reuses the template itself, and later ones are clones under
		// the same parent. Slot i sits i * fRewardOffset to the right, so the third slot (i = 2)
		// is 224 units right of the template.
		for (int i = 0; i < iCount; ++i)
		{
			if(i == 0)
			{
				pReward = pRewardButton;
			}
			else
			{
				pReward = GameObject.Instantiate(pRewardButton) as GameObject;
				// A clone that fails to instantiate is skipped, and its slot gets no button.
				if(pReward == null)
					continue;
				pReward.transform.parent = pRewardButton.transform.parent;
				pReward.transform.localScale = new Vector3(1, 1, 1);
			}

			pReward.SetActive(true);
			pReward.name = "Reward" + (i+ 1);
			rgLabel			= pReward.GetComponentsInChildren<UILabel>(true);
			for (int j = 0; j < rgLabel.Length; ++j)
			{
				if (rgLabel[j].name == "QuantityLabel")
				{
				    {
				        // Item 2004 shows a bare count, and every other item gets an "x" prefix,
				        // such as "x3".
				        if (iRewardID[i] == 2004)
				            rgLabel[j].text = "" + iRewardCount[i];
				        else
				            rgLabel[j].text = "x" + iRewardCount[i];
				    }
				}
			}
			
			rgSprites = pReward.GetComponentsInChildren<UISprite>(true);
			for (int j = 0; j < rgSprites.Length; ++j)
			{
				if (rgSprites[j].name == "RewardGold")
				{
					// The RewardGold sprite is shown only for item 2301.
					if (iRewardID[i] == 2301)
						rgSprites[j].gameObject.SetActive(true);
					else
						rgSprites[j].gameObject.SetActive(false);
				}
			}

			tRewardUI = pReward.GetComponentsInChildren<Transform>(true);
			for (int j = 0; j < tRewardUI.Length; ++j)
			{
				if (tRewardUI[j].name == "GetItem")
				{
					// The GetItem marker is shown only on the reward whose ID equals the replay
					// info's selected item.
					if (UIManager.Instance().m_pReplayInfo.iSelItem == iRewardID[i])
						tRewardUI[j].gameObject.SetActive(true);
					else
						tRewardUI[j].gameObject.SetActive(false);
				}
			}

			// The last argument staggers slots by one unit each. With m_iItemAlphaCount at 160,
			// slot 0 gets 1.6 and slot 2 gets -0.4.
			SetIconUI( iRewardID[i], pReward, 0, 0, 0, iRewardCount[i], 1, null, -i * 1.0f + m_iItemAlphaCount / 100.0f );
			SetIconTip( iRewardID[i], pReward, iRewardCount[i], 0.5f );
			if(i > 0)
				pReward.gameObject.transform.localPosition = new Vector3(pRewardButton.gameObject.transform.localPosition.x + i * fRewardOffset
			                                                             , pRewardButton.gameObject.transform.localPosition.y , 0.0f);
		}
		// If nothing was packed, the first NoneRewardLabel found is shown.
		if( IsRewardItem() == false )
		{
			UILabel[] WordLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
			for(int i=0; i<WordLabel.Length; ++i )
			{
				if( WordLabel[i].name == "NoneRewardLabel" )
				{
					SetActive( WordLabel[i], true );
					break;
				}
			}
		}
		RefreshReward();
		
	}
	
	/// <summary>
	/// Linear search of the first iCount IDs that returns the matching index, or -1 when there is
	/// no match or the array is null.
	/// </summary>
	public int IsSameItem(int[] iRewardID, int iID, int iCount)
	{
		if(iRewardID == null)
			return -1;
		
		int i = 0;
		
		for(i = 0; i < iCount; ++i)
		{
			if(iRewardID[i] == iID)
			{return i;}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Writes the "Item" game text followed by the ID into every label under pObj. Without the true
	/// flag, only labels in active objects are found.
	/// </summary>
	public void SetButtonText(GameObject pObj, int iIteID)
	{
	    if (pObj == null)
	        return;
	
	    int i = 0;
	    
	    UILabel[] rgLabel = pObj.GetComponentsInChildren<UILabel>();
	    if (rgLabel == null)
	        return;
	
	    for (i = 0; i < rgLabel.Length; ++i)
	    {
	        if (rgLabel[i] == null)
	            continue;
	        
	        rgLabel[i].text = DataManager.Instance().GetGameText("Item") + iIteID;
	        
	    }
	}
	
	/// <summary>
	/// Clicks are ignored while the user level-up UI is open.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		if (gs == null)
		    return;

		if (UIManager.Instance().IsUIName("UserLevelUpUI"))
		    return;

		// All three buttons lead to the lobby. The two replay flags record the choice, and both
		// are false for NextButton.
		if(gs.name == "NextButton" || gs.name == "QuitButton" || gs.name == "ReplayButton")
		{
			SceneManager sceneManager = SceneManager.Instance();
			if (sceneManager == null) return;
			
			LobbyScene _scene = (sceneManager.GetScene(SceneType.EScene_Lobby)) as LobbyScene;
			_scene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Stage;
			
			if (gs.name == "QuitButton")
				UIManager.Instance().m_pReplayInfo.bExitStage = true;
			else
				UIManager.Instance().m_pReplayInfo.bExitStage = false;

			if (gs.name == "ReplayButton")
				UIManager.Instance().m_pReplayInfo.bReplayStage = true;
			else
				UIManager.Instance().m_pReplayInfo.bReplayStage = false;

		    //다음
			if (gs.name == "NextButton")
			{

				// The replay info is reset and the selected stage advanced only if the next stage
				// is reachable. Otherwise the lobby opens with the same stage selected.
				int sel = JCNetworkManager.Instance.GetSelStage () + 1;
				
				if (JCNetworkManager.Instance.IsGoMineNextStage(sel)) {
					UIManager.Instance().m_pReplayInfo.Init();
		       		JCNetworkManager.Instance.SetSelStage(sel);
				}
			}
			
			sceneManager.ChangeScene(SceneType.EScene_Lobby);
		}
	}

	/// <summary>
	/// Only a win refreshes reward icons and advances the alpha counter.
	/// </summary>
	public override bool Update ()
	{
		base.Update ();

		if (m_eResult == EBattleResultType.EBattleResultType_Win)
		{
			UIButton[] RewardButton = m_pParent.GetComponentsInChildren<UIButton>(true);	// 비활성화 상태의 오브젝트도 리턴한다.
			
			for (int i = 0; i < RewardButton.Length; i++)
			{
				// Matches each button against the names Reward1 to Reward50 that SetWinResult gave
				// the reward buttons, so other buttons get no icon.
				for (int iSel = 0; iSel < 50; iSel++)
				{
					if(RewardButton[i].name == "Reward" + (iSel +1) )
					{
						SetIconUI( iRewardID[iSel], RewardButton[i].gameObject, 0, 0, 0, iRewardCount[iSel], 1, null, -iSel * 1.0f + m_iItemAlphaCount / 100.0f );
						SetIconTip( iRewardID[iSel], RewardButton[i].gameObject, iRewardCount[iSel], 0.5f );
					}
				}
			}

			// Adds 16 to the counter at most once per 0.033 seconds, whatever the frame rate.
			// After about 0.33 seconds it has risen by 160, which adds 1.6 to each slot's value
			// above.
			if (Time.time - m_fItemAlphaTimer > 0.033f)
			{
				m_iItemAlphaCount += 16;
				m_fItemAlphaTimer = Time.time;
			}
		}

		return true;
	}
	
	/// <summary>
	/// Starts the change to the lobby first, then marks the lobby's replay type as a plain stage.
	/// </summary>
	public override bool CloseUI()
	{
		SceneManager sceneManager = SceneManager.Instance();
		if(sceneManager != null)
			sceneManager.ChangeScene(SceneType.EScene_Lobby);
		
		LobbyScene _scene = (sceneManager.GetScene(SceneType.EScene_Lobby)) as LobbyScene;
		
		if(_scene != null)
			_scene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Stage;
		
		return true;
	}

}
