/*
 * Shows the explore battle result: victory effects or the defeat panel, and a row of reward
 * buttons built from the network manager's random and fixed rewards. SetWinResult merges both
 * reward lists by item ID into iRewardID and iRewardCount, then clones the template RewardButton1
 * once for each distinct item. On a win, Update keeps redrawing each "RewardN" button as an alpha
 * count rises, and shows the quit menu once that count passes 255. On a loss the menu shows at
 * once. Next, Quit and Replay all go to CloseUI, which changes to the lobby scene and marks
 * explore as the replay stage type.
 */
using UnityEngine;
using System.IO;

public class ExploreResultUI : ResultUI
{
	public static float fUnitOffset = 138.0f;
	/// <summary>
	/// Horizontal spacing between shown reward buttons, counted from the template's position.
	/// </summary>
	public static float fRewardOffset = 112.0f;

	public int m_iSel = 0;
	
	public bool m_bGetReward = false;
	public GameObject m_GameMenu = null;
	public GameObject m_WinPanel = null;
	public GameObject m_DefeatPanel = null;
	public GameObject m_FxCamera = null;
	public int iWinStarCount = 3;
	
	public UISprite[] m_ExpSprite;
	public int[] m_iUPLevel;
	public float[] m_fBeginExp;
	public float[] m_fLastExp;
	public float m_UEXPBarSizeX = 0;
	public float m_UEXPBarSizeY = 0;
	public float m_EXPBarSizeX = 0;
	public float m_EXPBarSizeY = 0;
	public float m_HPBarSizeX = 0;
	public float m_HPBarSizeY = 0;

	protected bool m_bScaleEnd = false;
	
	public int iEffectCount = 0;
	public int iVictoryCount = 0;

	public UI2DEffect m_pStartEffect1 = null;
	public UI2DEffect m_pStartEffect2 = null;

	public int m_iMaxSlotCount = 0;
	
	/// <summary>
	/// Parallel arrays of 50 slots, filled from slot 0 upward with one slot per distinct item ID.
	/// Counts add up when an ID repeats.
	/// </summary>
	private int[]		iRewardID		= new int[50];
	private int[]		iRewardCount	= new int[50];

	/// <summary>
	/// True if any slot holds a nonzero ID, which after SetWinResult means at least one reward was
	/// merged in.
	/// </summary>
	private bool IsRewardItem()
	{
		for(int i=0; i<50; i++)
		{
			if(iRewardID[i] != 0)
				return true;
		}
		return false;
	}

	public override void Create()
	{
		base.Create();
		
		UIButton[] pButtons = m_pParent.GetComponentsInChildren<UIButton>(true);
		for(int i=0; i<pButtons.Length; i++)
		{
			// The template reward button starts hidden. SetWinResult shows it again only when the
			// first merged reward has a count above zero.
			if(pButtons[i].name == "RewardButton1")
			{
				SetActive(pButtons[i], false);
				break;
			}
		}
	}

	/// <summary>
	/// Both victory effects are destroyed and their references cleared before the base release.
	/// </summary>
	public override void Release()
	{
		if(m_pStartEffect1 != null)
		{
			UIManager.Instance().Destroy2DEffect(m_pStartEffect1);
			m_pStartEffect1 = null;
		}

		if(m_pStartEffect2 != null)
		{
			UIManager.Instance().Destroy2DEffect(m_pStartEffect2);
			m_pStartEffect2 = null;
		}
		base.Release();
	}
	
	public override void SetWinResult(EBattleResultType eResult, int iScore)
	{
		base.SetWinResult(eResult, iScore);
		m_iScore = iScore;
	
		int i;

		if(eResult == EBattleResultType.EBattleResultType_Win)
		{
			m_pStartEffect1 = UIManager.Instance().Create2DEffect("FxModeVictoryA");
			if(m_pStartEffect1 != null)
			{
				// Both effects share one position: the parent's local position offset by
				// Get2DEffectPosX(0) and Get2DEffectPosY(-162).
				UIManager.Instance().SetUI2DEffectPos(m_pStartEffect1, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(0), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-162), 1.0f));
			}

			m_pStartEffect2 = UIManager.Instance().Create2DEffect("FxModeVictoryB", true);
			if(m_pStartEffect2 != null)
			{
				UIManager.Instance().SetUI2DEffectPos(m_pStartEffect2, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(0), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-162), 1.0f));
			}
		}		
		else
		{
			// On any non-win result, MenuButton and Victory are hidden and Defeat is shown.
			Transform[] pTR = m_pParent.GetComponentsInChildren<Transform>(true);
			for(i=0;i<pTR.Length;i++)
			{
				if(pTR[i].name == "MenuButton")
				{
					SetActive(pTR[i].gameObject, false);
				}
				else if(pTR[i].name == "Victory")
				{
					SetActive(pTR[i].gameObject, false);
				}
				else if(pTR[i].name == "Defeat")
				{
					SetActive(pTR[i].gameObject, true);
				}
			}
			
		}		
		
		Transform[] pTransforms = m_pParent.GetComponentsInChildren<Transform>(true);
		
		GameObject pMenuButton = null;
		GameObject pRewardButton = null;
		
		if(pTransforms != null)
		{
			for(i=0;i<pTransforms.Length;i++)
			{
				if(pTransforms[i].name == "QuitButton")
				{
					// The QuitButton becomes m_GameMenu and starts hidden. Update returns false
					// while it is null and shows it later.
					m_GameMenu = pTransforms[i].gameObject;
					m_GameMenu.SetActive(false);
				}
				else if(pTransforms[i].name == "Victory")
				{
					m_WinPanel = pTransforms[i].gameObject;
					if(m_eResult == EBattleResultType.EBattleResultType_Win)
					{
						m_WinPanel.SetActive(true);
					}
					else
					{
						m_WinPanel.SetActive(false);
					}
				}
				else if(pTransforms[i].name == "Defeat")
				{
					m_DefeatPanel = pTransforms[i].gameObject;
					if(m_eResult == EBattleResultType.EBattleResultType_Lose)
					{
						m_DefeatPanel.SetActive(true);
					}
					else
					{
						m_DefeatPanel.SetActive(false);
					}
				}
				else if(pTransforms[i].name == "HeroIcon1")
				{
					pMenuButton = pTransforms[i].gameObject;
				}
				else if(pTransforms[i].name == "RewardButton1")
				{
					pRewardButton = pTransforms[i].gameObject;
				}
				else if(pTransforms[i].name == "FxCamera")
				{
					if(m_eResult == EBattleResultType.EBattleResultType_Win)
					{
						pTransforms[i].gameObject.SetActive(true);
					}
					else
					{
						pTransforms[i].gameObject.SetActive(false);
					}
				}
			}
			
		}

		UIButton[] pButtons = m_pParent.GetComponentsInChildren<UIButton>();

		for(i=0; i<pButtons.Length; i++)
		{
			if(pButtons[i].name == "NextButton" && m_eResult == EBattleResultType.EBattleResultType_Lose)
			{
				pButtons[i].gameObject.SetActive(false);
			}
		}

		// RewardButton1, 보상정보등록
		if(pRewardButton == null)
			return;

		// Reached only when a RewardButton1 template exists. Otherwise nothing is merged, no
		// reward is shown, and RefreshReward is not called.
		ItemBase pItem = null;
		int iCount = 0;
		// Entries with a non-positive ID or count, or with no item data, are skipped. For example,
		// random rewards 10×3 and 20×1, followed by fixed reward 10×2, give IDs {10,20} and counts
		// {5,1}.
		for(i=0; i<50; i++)					// 전리품
		{
			if(JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID <= 0) 		continue;
			if(JCNetworkManager.Instance.m_RandomReward[i].m_ItemCount <= 0)	continue;
			pItem = DataManager.Instance().GetItemData(JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID);
			if(pItem == null)													continue;
			
			int iSame = IsSameItem(iRewardID, JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID, iCount);
			if(iSame != -1)
			{
				iRewardCount[iSame]	+= JCNetworkManager.Instance.m_RandomReward[i].m_ItemCount;
			}
			else
			{
				iRewardID[iCount]	 = JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID;
				// iCount is the number of distinct IDs so far, and it limits IsSameItem's search.
				iRewardCount[iCount] += JCNetworkManager.Instance.m_RandomReward[i].m_ItemCount;
				iCount++;
			}
		}

		for(i=0; i<50; i++)					// 고정보상
		{
			if(JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID <= 0) 		continue;
			if(JCNetworkManager.Instance.m_FixedReward[i].m_ItemCount <= 0)	continue;
			pItem = DataManager.Instance().GetItemData(JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID);
			if(pItem == null)												continue;
			
			int iSame = IsSameItem(iRewardID, JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID, iCount);
			if(iSame != -1)
			{
				iRewardCount[iSame]	+= JCNetworkManager.Instance.m_FixedReward[i].m_ItemCount;
			}
			else
			{
				iRewardID[iCount]	 = JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID;
				iRewardCount[iCount] += JCNetworkManager.Instance.m_FixedReward[i].m_ItemCount;
				iCount++;
			}
		}

		GameObject	pNewObj;
		int			iReward = 0;
		
		// Slot 0 reuses the template itself. Later slots are clones put under the same parent at
		// unit scale.
		for(i=0; i<iCount; i++)
		{
			if(i == 0)												pNewObj = pRewardButton;
			else
			{
				pNewObj = (GameObject)GameObject.Instantiate(pRewardButton);
				if(pNewObj == null)									continue;
				pNewObj.transform.parent = pRewardButton.transform.parent;
				pNewObj.transform.localScale = new Vector3(1,1,1);
			}
			
			if(iRewardCount[i] <= 0)
			{
				pNewObj.SetActive(false);
			}
			else
			{
				pNewObj.SetActive(true);
				pNewObj.name = "Reward" + (i + 1);
				
				UILabel[] labels = pNewObj.GetComponentsInChildren<UILabel>(true);
				
				for(int j=0; j<labels.Length; j++)
				{
					if(labels[j].name == "QuantityLabel")
					{
						// Item ID 2004 shows a bare count, and other items show an "x" prefix.
						// RewardGold is shown only for ID 2301.
						if(iRewardID[i] == 2004)
						{
							labels[j].text		= "" + iRewardCount[i];
						}
						else
						{
							labels[j].text		= "x" + iRewardCount[i];
						}
					}
				}
				
				UISprite[] renders = pNewObj.GetComponentsInChildren<UISprite>(true);
				for(int j=0; j<renders.Length; j++)
				{
					if(renders[j].name == "RewardGold")
					{
						if(iRewardID[i] == 2301)
						{
							renders[j].gameObject.SetActive(true);
						}
						else
						{
							renders[j].gameObject.SetActive(false);
						}
					}
				}
				
				Transform[] transs		= pNewObj.GetComponentsInChildren<Transform>(true);
				for(int j=0; j<transs.Length; j++)
				{
					if(transs[j].name == "GetItem")
					{
						// GetItem is shown only on the reward whose ID equals the replay info's
						// selected item.
						if(UIManager.Instance().m_pReplayInfo.iSelItem == iRewardID[i])
						{
							transs[j].gameObject.SetActive(true);
						}
						else
						{
							transs[j].gameObject.SetActive(false);
						}
					}
				}
				// The alpha-count argument is 1 lower for each later slot. For example, with
				// m_iItemAlphaCount 160, slot 0 gets 1.6 and slot 2 gets -0.4. Update repeats this
				// call as the count rises.
				SetIconUI(iRewardID[i], pNewObj, 0, 0, 0, iRewardCount[i], 1, null, -(i)*1.0f + m_iItemAlphaCount/100f, false);
				SetIconTip(iRewardID[i], pNewObj, iRewardCount[i], 0.5f);
				
				// iReward counts shown buttons, so the third shown reward sits 2 × 112 = 224 to
				// the right of the template.
				if(i > 0)
					pNewObj.gameObject.transform.localPosition = new Vector3(pRewardButton.gameObject.transform.localPosition.x + iReward * fRewardOffset,
																				pRewardButton.gameObject.transform.localPosition.y, 0);
				iReward++;
			}
		}
		
		// The NoneRewardLabel is shown only when no reward ID was merged.
		if(!IsRewardItem())			//보상이 하나도 없는경우 NoneRewardLabel 표시
		{
			UILabel[] labels = m_pParent.GetComponentsInChildren<UILabel>(true);
			
			for(i=0; i<labels.Length; i++)
			{
				if(labels[i].name == "NoneRewardLabel")
				{
					SetActive(labels[i], true);
					break;
				}
			}
		}

		RefreshReward();
	}
	
	/// <summary>
	/// Linear search over the first iCount slots. It returns the slot index of iID, or -1 when the
	/// ID is absent or the array is null.
	/// </summary>
	public int IsSameItem(int[] iRewardID, int iID, int iCount)	// 같은 아이템이 있는가 찾아보자
	{
		if(iRewardID == null)			return -1;
		
		int i=0;
		for(i=0; i<iCount; i++)
		{
			if(iRewardID[i] == iID)
			{
				return i;
			}
		}
	
		return -1;
	}
	
	/// <summary>
	/// Every label under pObj gets the "Item" game text followed by the ID.
	/// </summary>
	public void SetButtonText(GameObject pObj, int iIteID)
	{
		if(pObj == null)
			return;
		
		int i = 0;
		
		UILabel[] nameLabels = pObj.GetComponentsInChildren<UILabel>();
		
		if(nameLabels == null)
			return;
		for(i=0;i<nameLabels.Length;i++)
		{
			if(nameLabels[i] == null)
				continue;
			nameLabels[i].text = DataManager.Instance().GetGameText("Item") + iIteID;
		}	
	}

	public override void OnClick(GameObject gs)
	{
		if(gs == null)
			return;
		
		// Other clicked objects are ignored here and are not passed to the base class.
		if(gs.name == "NextButton" || gs.name == "QuitButton" || gs.name == "ReplayButton")
		{
			CloseUI();
		}
	}

	public override bool Update()
	{		
		if(m_GameMenu == null)
		{
			return false;
		}
		
		base.Update();
		
		if(m_eResult == EBattleResultType.EBattleResultType_Win)
		{
			UIButton[] pButtons = m_pParent.GetComponentsInChildren<UIButton>(true);
			for(int j=0; j<pButtons.Length; j++)
			{
				for(int i=0; i<50; i++)
				{
					// Matches the names SetWinResult gave, "Reward1" up to "Reward50", so slot i
					// is redrawn with the current alpha count.
					if(pButtons[j].name == "Reward" + (i+1))
					{
						SetIconUI(iRewardID[i], pButtons[j].gameObject, 0, 0, 0, iRewardCount[i], 1, null, -(i)*1.0f + m_iItemAlphaCount/100f, false);
						SetIconTip(iRewardID[i], pButtons[j].gameObject, iRewardCount[i], 0.5f);
					}
				}
			}
			// The count grows by 16 at most once every 0.033 seconds. Starting from 0, it passes
			// 255 after 16 steps, about half a second at the earliest, and the quit menu then
			// appears.
			if(Time.time - m_fItemAlphaTimer > 0.033f)
			{
				m_iItemAlphaCount	+= 16;
				m_fItemAlphaTimer	 = Time.time;
			}
			if(m_iItemAlphaCount > 255)
			{
				m_GameMenu.gameObject.SetActive(true);
			}
		}
		else
		{
			m_GameMenu.gameObject.SetActive(true);
		}
		
		return true;
	}

	public override bool CloseUI()
	{
		// Changes to the lobby first, then looks up the lobby scene to set its replay stage type.
		SceneManager pSceneManager = SceneManager.Instance();
		
		if(pSceneManager != null)
		{
			pSceneManager.ChangeScene(SceneType.EScene_Lobby);
		}
		
		//탐험에서 다시하기 활성화.
		LobbyScene pLobbyScene = pSceneManager.GetScene(SceneType.EScene_Lobby) as LobbyScene;
		if(pLobbyScene != null)
		{
			// Marks Explore1 as the stage type the lobby replays. CloseUI returns true in every
			// case.
			pLobbyScene.m_iReplayStageType = EPlaySlotType.EPlaySlotType_Explore1;
		}
		
		return true;
	}	
}
