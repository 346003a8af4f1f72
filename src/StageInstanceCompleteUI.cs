/*
 * Drives the result screen shown after a stage is cleared. Create caches the child transforms,
 * hides the reward and bonus template buttons, binds the instance item icon and time label,
 * refreshes them from MapStartUI and starts the win sound. SetWinResult builds the result effects,
 * fills the leader portrait, experience bar and labels, merges duplicate rewards into the 50-slot
 * ID/count arrays and lays them out in two scroll grids. Update then steps the effect sequence
 * through the iVictoryCount and iEffectCount counters, shows the level-up window once and scrolls
 * both lists. OnClick handles quit and replay, and both it and CloseUI tear down effects through
 * UICloseed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StageInstanceCompleteUI : ResultUI
{
	private Transform[] m_pTransList = null;
	public int m_iSel = 0;
	public bool m_bGetReward = false;
	protected bool m_bScrollEnd = false;

	protected List<ResultUI.ScrollData> m_pBonusList = new List<ResultUI.ScrollData>();

	protected UIGrid m_pGridBonus = null;

	public int iWinStarCount = 3;

	public static float fUnitOffset = 138f;	//유니온 들어가는곳 가로 길이
	public static float fRewardOffset = 112f;

	public GameObject m_GameMenu;
	public GameObject m_WinPanel;
	public GameObject m_DefeatPanel;
	public GameObject m_FxCamera;

	public UILabel m_pLabelTimeNumber = null;
	public UISprite m_pInstanceItem = null;

	public UISprite[] m_ExpSprite;
	public int[] m_iUPLevel;
	public float[] m_fBeginExp;
	public float[] m_fLastExp;

	public float m_UEXPBarSizeX;
	public float m_UEXPBarSizeY;

	public float m_EXPBarSizeX;
	public float m_EXPBarSizeY;

	public float m_HPBarSizeX;
	public float m_HPBarSizeY;

	public GameObject m_pRewardEffect;
	public GameObject m_pRewardBack;

	protected bool m_bScaleEnd = false;
	public int iEffectCount = 0;
	public int iVictoryCount = 0;

	public UI2DEffect m_pBackEffect = null;
	public UI2DEffect m_pStartEffect = null;
	public UI2DEffect m_pEndEffect = null;
	public UI2DEffect m_pEndStarEffect = null;

	private UI2DEffect[] m_pLevelupEffets = null;
	/// <summary>
	/// Pre-battle experience, experience fraction and level, set elsewhere; SetWinResult compares
	/// them with the current values to get the gained experience and the number of levels gained.
	/// </summary>
	public static int m_iBeforeExp = 0;
	public static float m_fBeforeExpPer = 0.0f;
	public static int m_iBeforeLv = 0;

	private UITextureInfo pTexLeader = null;

	/// <summary>
	/// SetWinResult sets this to 1 and sizes the experience arrays to m_iMaxSlotCount + 1, so the
	/// leader's data sits at index 1 and index 0 is not written here; it stays 0 until then, which
	/// keeps Update's level-up loop from reading the still-null arrays.
	/// </summary>
	public int m_iMaxSlotCount = 0;
	/// <summary>
	/// One-shot guard so Update opens the level-up window at most once per result; SetWinResult
	/// clears it.
	/// </summary>
	private bool m_bLevelUpDraw = false;

	/// <summary>
	/// Set to true just before a replay asks MapStartUI to send completion, and cleared again in
	/// Create.
	/// </summary>
	public static bool m_bServerWait = false;

	public AudioSource m_pPlaySound = null;

	/// <summary>
	/// Index-aligned ID/count pairs for merged rewards, packed from index 0; an ID of 0 marks an
	/// empty slot, and counts are added with += so they rely on starting at zero from these
	/// initializers.
	/// </summary>
	private int[] iRandomRewardID = new int[50];
	private int[] iRandomRewardCount = new int[50];

	private int[] iFixedRewardID= new int[50];
	private int[] iFixedRewardCount = new int[50];

	/// <summary>
	/// True as soon as any of the 50 merged random reward slots holds a non-zero ID; since merging
	/// packs IDs from index 0, an empty result means no random reward at all.
	/// </summary>
	bool IsRandomRewardItem()
	{
		for(int i = 0 ; i < 50 ; i++)
		{
			if(iRandomRewardID[i] != 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same scan as IsRandomRewardItem, over the merged fixed reward IDs.
	/// </summary>
	bool IsFixedRewardItem()
	{
		for(int i = 0 ; i < 50 ; i++)
		{
			if(iFixedRewardID[i] != 0)
			{
				return true;
			}
		}
		return false;
	}

	public override void Create()
	{
		// Includes inactive children, so later name searches (such as "UserProf" in SetWinResult
		// and Update) also find objects that are hidden now.
		m_pTransList = m_pParent.GetComponentsInChildren<Transform>(true);
		m_fItemAlphaTimer = Time.time;

		base.Create();

		// The template buttons are hidden rather than removed: SetWinResult finds them again by
		// name through an inactive-inclusive search and uses them and their parent grids to build
		// the reward lists.
		UIButton[] pButtonList = m_pParent.GetComponentsInChildren<UIButton>(true);

		for(int i = 0; i < pButtonList.Length; i++)
		{
			if (pButtonList[i].name == "RewardButton1")
			{
				// 템플릿 버튼
				SetActive(pButtonList[i], false);

			}			
			else if (pButtonList[i].name == "BonusButton1")
			{
				// 템플릿 버튼
				SetActive(pButtonList[i], false);
			}
		}

		UISprite[] pTemplateButtonList = m_pParent.GetComponentsInChildren<UISprite>(true);

		for(int i = 0; i < pTemplateButtonList.Length; i++)
		{
			// There is no break, so if several sprites share this name the last one found wins.
			if (pTemplateButtonList[i].name == "InstanceItem")
			{
				m_pInstanceItem = pTemplateButtonList[i];
			}			
		}

		UILabel[] pTopTimeAll = m_pParent.GetComponentsInChildren <UILabel>(true);

		for(int i = 0; i < pTopTimeAll.Length; i++)
		{
			if(pTopTimeAll[i].name == "InstanceLabel")
			{
				m_pLabelTimeNumber = pTopTimeAll[i];
				break;
			}
		}
		// Must run after the two searches above, since it writes to m_pInstanceItem and
		// m_pLabelTimeNumber.
		RefreshMapStartUseItem();
		m_bServerWait = false;

		m_pPlaySound = SoundManager.Instance().PlayEffect("WIN_02", false);
	}

	/// <summary>
	/// Must be called after Create, because it reads m_pTransList and the reward lists rely on the
	/// template buttons found here.
	/// </summary>
	public void SetWinResult(int iCheckItem)
	{
		m_bLevelUpDraw = false;

		//아래부터 배경, 아이템(스테이지 성공), 리더(레벨업)

		//배경
		m_pBackEffect = UIManager.Instance().Create2DEffect( "FxBack", true );
		// The background, start and end effects all use the same point, offset from the parent
		// panel's local position.
		UIManager.Instance().SetUI2DEffectPos( m_pBackEffect,
		                               new Vector3( m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(-130), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-269), 1f ) );

		//아이템
		m_pStartEffect = UIManager.Instance().Create2DEffect( "FxGameResultA", false );
		if (m_pStartEffect != null)
		{
			UIManager.Instance().SetUI2DEffectPos( m_pStartEffect,
			                               new Vector3( m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(-130), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-269), 1f ) );
		}
		// Arms Update's wait on FxGameResultA; when its clip has played out Update creates
		// FxGameResultB and moves the counter on so that happens once.
		iVictoryCount ++;

		// First of the two CreateWinEffect calls; m_GameMenu is not yet found here, which works
		// because only the second call touches it.
		CreateWinEffect();

		//리더
		int i = 0;
		// Used below for the result experience check and the play time label.
		GameScene m_GameScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;

		m_iMaxSlotCount = 1;
		m_ExpSprite = new UISprite[m_iMaxSlotCount + 1];	//경험치
		m_iUPLevel = new int[m_iMaxSlotCount + 1];
		m_fBeginExp = new float[m_iMaxSlotCount + 1];
		m_fLastExp = new float[m_iMaxSlotCount + 1];

		UISprite[] pUISprite = m_pParent.GetComponentsInChildren<UISprite>(true);
		if (pUISprite == null)
		{
			return;
		}

		//유저 아이콘 세팅
		JCItemCharacter fFind = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Leader, 0);
		if (fFind != null)
		{
			var cha = DataManager.Instance().GetCharacterData(fFind.m_TID);
			var icon_id = cha.iIconID;
			var tex_path = UIBase.GetIconPath(icon_id);

			pTexLeader = UIManager.Instance().GetUITex(tex_path);

			if (pTexLeader != null)
			{
				for (int iCount = 0; iCount < m_pTransList.Length; iCount++)
				{
					if (m_pTransList[iCount].name == "UserProf")
					{
						// 계정
						UITexture[] pUIObjectLabel = m_pTransList[iCount].gameObject.GetComponentsInChildren<UITexture>(true);
						
						for (int i2 = 0; i2 < pUIObjectLabel.Length; i2++)
						{
							if (pUIObjectLabel[i2].name == "ItemCard")
							{
								pUIObjectLabel[i2].SetCustomTexture(pTexLeader);
							}
						}
					}
				}
			}
		}

		for (i = 0; i < pUISprite.Length; i++)
		{
			if (pUISprite[i].name == "UserExpSprite")
			{
				m_ExpSprite[m_iMaxSlotCount] = pUISprite[i];
				m_fLastExp[m_iMaxSlotCount] = JCNetworkManager.Instance.GetEXPPercent();
				m_fBeginExp[m_iMaxSlotCount] = m_fBeforeExpPer;
				m_iUPLevel[m_iMaxSlotCount] = JCNetworkManager.Instance.GetLV() - m_iBeforeLv;
				m_UEXPBarSizeX = pUISprite[i].transform.localScale.x;
				m_UEXPBarSizeY = pUISprite[i].transform.localScale.y;

				// The bar is only set while the user level is within the data's maximum level.
				if (JCNetworkManager.Instance.m_UserLevel<=DataManager.Instance().m_iUserMaxLevel)
				{
					if (m_GameScene.GetResultExp()>0)
					{
						// The bar starts at the pre-battle fraction. The target adds the levels
						// gained to the new fraction, e.g. 0 levels and 0.6 gives 0.6 (first
						// argument false), while 2 levels and 0.3 gives 2.3, which is above 1 so
						// the first argument is true.
						SetProgress(true, m_ExpSprite[m_iMaxSlotCount], m_fBeginExp[m_iMaxSlotCount], false);
						if (m_iUPLevel[m_iMaxSlotCount] + m_fLastExp[m_iMaxSlotCount] <= 1.0f)
						{
							SetProgress(false, m_ExpSprite[m_iMaxSlotCount], m_iUPLevel[m_iMaxSlotCount] + m_fLastExp[m_iMaxSlotCount], true);
						}
						else
						{
							SetProgress(true, m_ExpSprite[m_iMaxSlotCount], m_iUPLevel[m_iMaxSlotCount] + m_fLastExp[m_iMaxSlotCount], true);

						}
					}
					else
					{
						// With no experience gained this battle the bar is set straight to the
						// current fraction.
						SetProgress(true, m_ExpSprite[m_iMaxSlotCount], JCNetworkManager.Instance.GetEXPPercent(), false);
					}
				}
			}
		}


		UILabel[] pUILabel = m_pParent.GetComponentsInChildren<UILabel>(true);
		if (pUILabel == null)
		{
			return;
		}

		for (i = 0; i < pUILabel.Length; i++)
		{

			if (pUILabel[i].name == "LevelLabel")
			{
				pUILabel[i].text = DataManager.Instance().GetGameText("Word_LV") + JCNetworkManager.Instance.GetLV();
			}
			else if (pUILabel[i].name == "NameLabel")
			{
				pUILabel[i].text = JCNetworkManager.Instance.GetNickName();
			}
			else if (pUILabel[i].name == "PalyTimeLabel")
			{
				// Play time in whole seconds, shown as zero-padded minutes and seconds: 125 gives
				// "02:05"; minutes are not split into hours, so 3700 gives "61:40".
				int m_fPlayTime = (int)m_GameScene.GetPlayTime();
				int iMinutes = m_fPlayTime / 60;
				int iSec = m_fPlayTime % 60;

				if (iMinutes >= 10)
				{
					pUILabel[i].text = iMinutes.ToString() + ":";
				}
				else
				{
					pUILabel[i].text = "0" + iMinutes + ":";
				}

				if (iSec >= 10)
				{
					pUILabel[i].text += iSec.ToString();
				}
				else
				{
					pUILabel[i].text += "0" + iSec.ToString();
				}
			}
			else if (pUILabel[i].name == "UserExpLabel")
			{
				if (JCNetworkManager.Instance.m_UserLevel<=DataManager.Instance().m_iUserMaxLevel)
				{
					// "MAX" is shown only at the maximum level once the current experience has
					// reached the next threshold; otherwise the label reads "current/next".
					if (JCNetworkManager.Instance.m_UserLevel == DataManager.Instance().m_iUserMaxLevel &&
					    JCNetworkManager.Instance.GetNowLevelExp() == JCNetworkManager.Instance.GetNextLevelExp())
					{
						pUILabel[i].text = DataManager.Instance().GetGameText("Word_MAX");
					}
					else
					{
						pUILabel[i].text = JCNetworkManager.Instance.GetNowLevelExp() + "/" + JCNetworkManager.Instance.GetNextLevelExp();
					}
				}
			}
			else if (pUILabel[i].name == "GainExpLabel")
			{
				// Gain is the current total experience minus the static pre-battle value.
				pUILabel[i].text = DataManager.Instance().GetGameText("Word_Exp")+ "+" + (JCNetworkManager.Instance.GetEXP() - m_iBeforeExp);				
			}
		}

		Transform[] pTransform = m_pParent.GetComponentsInChildren<Transform>(true);
		GameObject pScrollBackButton = null;
		GameObject pBonusScrollBackButton = null;
		if (pTransform != null)
		{
			for (i = 0; i < pTransform.Length; i++)
			{
				if (pTransform[i].name == "MenuButton")
				{
					m_GameMenu = pTransform[i].gameObject;

					m_GameMenu.SetActive(true);
				}
				else if (pTransform[i].name == "ScorePanel")
				{
					m_WinPanel = pTransform[i].gameObject;
					m_WinPanel.SetActive(true);
				}
				else if(pTransform[i].name == "Defeat")
				{
					m_DefeatPanel = pTransform[i].gameObject;
					// The defeat panel is found and made visible only when the base result is a
					// loss.
					if(m_eResult == EBattleResultType.EBattleResultType_Lose)
					{
						m_DefeatPanel.SetActive(true);
					}
					else
					{
						m_DefeatPanel.SetActive(false);
					}
				}
				else if (pTransform[i].name == "RewardButton1")
				{
					// 스크롤 리스트
					pScrollBackButton = pTransform[i].gameObject;
					// The template's parent grid becomes the random reward grid, and likewise for
					// the bonus grid below; both are repositioned after their lists are filled.
					m_pGridScroll = pScrollBackButton.transform.parent.GetComponent<UIGrid>();
				}
				else if (pTransform[i].name == "BonusButton1")
				{
					// 보너스 스크롤 리스트
					pBonusScrollBackButton = pTransform[i].gameObject;
					m_pGridBonus = pBonusScrollBackButton.transform.parent.GetComponent<UIGrid>();
				}
				else if (pTransform[i].name == "FxCamera")
				{
					pTransform[i].gameObject.SetActive(true);
				}
			}
		}
				
		// One level-up effect slot per counted slot; Update fills index i from the experience data
		// at index i + 1.
		m_pLevelupEffets = new UI2DEffect[m_iMaxSlotCount];		

		//랜덤 보상 중복 처리
		int m_iItemCount = 0;
		// Merges random rewards by item ID. IsSameItem only searches the first m_iItemCount merged
		// entries, so for TIDs 101×2, 0, 205×1, 101×3 the result is IDs [101, 205] with counts [5,
		// 1]; zero TIDs are skipped. Reads indexes 0 to 49, so the network arrays need at least 50
		// entries.
		for (i = 0; i < 50; ++i)
		{
			if (JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID == 0)
				continue;

			int iSameIndex = IsSameItem(iRandomRewardID, JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID, m_iItemCount);

			if (iSameIndex != -1)
			{
				iRandomRewardCount[iSameIndex] += JCNetworkManager.Instance.m_RandomReward[i].m_ItemCount;
			}
			else 
			{
				iRandomRewardID[m_iItemCount] = JCNetworkManager.Instance.m_RandomReward[i].m_ItemTID;
				iRandomRewardCount[m_iItemCount] += JCNetworkManager.Instance.m_RandomReward[i].m_ItemCount;
				m_iItemCount++;
			}
		}

		// 고정 보상 중복 처리
		int m_iItemCount2 = 0;
		// Same merge for fixed rewards, which are shown in the bonus list.
		for (i = 0; i < 50; ++i)
		{
			if (JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID == 0)
				continue;

			int iSameIndex = IsSameItem(iFixedRewardID, JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID, m_iItemCount2);
			
			if (iSameIndex != -1)
			{
				iFixedRewardCount[iSameIndex] += JCNetworkManager.Instance.m_FixedReward[i].m_ItemCount;
			}
			else 
			{
				iFixedRewardID[m_iItemCount2] = JCNetworkManager.Instance.m_FixedReward[i].m_ItemTID;
				iFixedRewardCount[m_iItemCount2] += JCNetworkManager.Instance.m_FixedReward[i].m_ItemCount;
				m_iItemCount2++;
			}
		}

		// 랜덤 보상 템플릿설정
		SetScrollList(iRandomRewardID, iRandomRewardCount, m_pScrollList, iCheckItem, pScrollBackButton);
		m_pGridScroll.Reposition();
		
		// 보너스 보상 템플릿 설정
		SetScrollList(iFixedRewardID, iFixedRewardCount, m_pBonusList, iCheckItem, pBonusScrollBackButton);
		m_pGridBonus.Reposition();		

		
		// The "no reward" label depends only on random rewards; fixed rewards are not checked.
		if(IsRandomRewardItem() == false)
		{
			UILabel[] pNoneLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
			for(i = 0 ; i < pNoneLabel.Length ; i++)
			{
				if(pNoneLabel[i].name.Equals("NoneRewardLabel") == true)
				{
					SetActive(pNoneLabel[i], true);
					break;
				}
			}
		}

		RefreshReward();
	}

	/// <summary>
	/// Shows either the instance item or the gem icon, depending on what
	/// MapStartUI.RefreshTimeNumber returns, plus the number it hands back; MakePixelPerfect is
	/// needed because the two sprites can have different native sizes. Nothing is updated if
	/// MapStartUI is not open.
	/// </summary>
	public void RefreshMapStartUseItem()
	{
		MapStartUI mapStart = (MapStartUI)UIManager.Instance().GetUI("MapStartUI");
		if (mapStart == null)
		{
			return;
		}

		int time = 0;
		bool bCheckEnergy = mapStart.RefreshTimeNumber(out time);
		if (bCheckEnergy == false)
		{
			m_pInstanceItem.spriteName = "InstanceItem";
		}
		else
		{
			m_pInstanceItem.spriteName = "GemIcon";
		}

		m_pInstanceItem.MakePixelPerfect();
		m_pLabelTimeNumber.text = string.Empty + time;

		mapStart.SetSMissionRefresh();
		mapStart.BoosterItemCheakChange(MapStartUI.EBOOSTERITEM.E_EXP);
		mapStart.BoosterItemCheakChange(MapStartUI.EBOOSTERITEM.E_ITEM);
	}

	/// <summary>
	/// Callback for the SMissionUI opened in UIClosing; passes MapStartUI and its mission button to
	/// the new window.
	/// </summary>
	void UICallback_SMission(UIBase pUi, int iSel)
	{
		SMissionUI ui = pUi as SMissionUI;
		if (ui == null)
		{
			return;
		}

		MapStartUI uimap = (MapStartUI)UIManager.Instance().GetUI("MapStartUI");
		if (uimap == null)
		{
			return;
		}

		if (uimap.GetSMissionButton() != null)
		{		
			ui.SetSmissionButton(uimap, null, uimap.GetSMissionButton());
		}
	}

	/// <summary>
	/// Linear search of the first iCount IDs; returns the matching index, or -1 when there is none
	/// or the array is null.
	/// </summary>
	public int IsSameItem(int[] iRewardID, int iID, int iCount)
	{
		if (iRewardID == null)
		{
			return -1;
		}

		int i = 0;
		for (i = 0; i < iCount; ++i)
		{
			if (iRewardID[i] == iID)
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Only active labels are found, since no include-inactive flag is passed; each gets the "Item"
	/// text followed by the ID.
	/// </summary>
	public void SetButtonText(GameObject pObj, int iIteID)
	{        
		if (pObj == null)
		{
			return;
		}

		int i = 0;

		UILabel[] pTemplateButtonList = pObj.GetComponentsInChildren<UILabel>();
		if (pTemplateButtonList == null)
		{
			return;
		}
		for (i = 0; i < pTemplateButtonList.Length; i++)
		{
			if (pTemplateButtonList[i] == null)
			{
				continue;
			}
			pTemplateButtonList[i].text = DataManager.Instance().GetGameText("Item") + iIteID;
		}
	}

	public void OnPurchaseUI(UIBase pUI, int iSel)
	{
		// A direct cast, so a UI that is not a PurchaseUI throws here.
		PurchaseUI ui = (PurchaseUI)pUI;
		ui.RefreshPurchase((PurchaseUIType)iSel);
	}

	/// <summary>
	/// Popup callback: shows the equipped count against the level's equipment slot limit in red,
	/// e.g. "30/30", on the popup's "EquipMaxLabel".
	/// </summary>
	public void OnMaxEquip(UIBase pUI, int iSel)
	{
		GameObject pUI_ParentUI = pUI.GetParentUI();

		UILabel[] pLabel = pUI_ParentUI.GetComponentsInChildren<UILabel>(true);

		for (int i = 0; i < pLabel.Length; ++i)
		{
			if ("EquipMaxLabel" == pLabel[i].name)
			{
				UserExpData userexp = DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV());

				if(userexp != null)
				{
					SetColor(pLabel[i], Color.red);
					pLabel[i].text = JCNetworkManager.Instance.GetEquipItemCount().ToString() + "/" + userexp.Benefit[(int)EUserBenefitType.EUserBenefitType_Equipment_Slot].ToString();
					pLabel[i].gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Result of the equipment-full popup; only OK opens the inventory, and that then goes to
	/// OnInvenUI.
	/// </summary>
	public void ReqMaxEquip(bool bOk)
	{
		if (bOk == true)
		{
			UIManager.Instance().AddUI("InvenUI", OnInvenUI);
		}
	}

	public void OnInvenUI(UIBase pUI, int iSel)
	{
		// Closes this result screen first, which also runs UICloseed and UIClosing, before hiding
		// the map start screen and opening the equipment menu.
		CloseUI();

		MapStartUI uiMapStart = UIManager.Instance().GetUI("MapStartUI") as MapStartUI;
		if(uiMapStart != null)
		{
			uiMapStart.SetActive(false);
		}

		AllBGUI ui = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (ui != null)
		{
			ui.SetActiveTopMenu(true);
		}

		InvenUI uiInven = pUI as InvenUI;
		if (uiInven != null)
		{
			uiInven.GoEquipMenu();
		}
	}

	public override void Release()
	{
		base.Release();
	}

	public override bool CloseUI()
	{
		// Effects, sound and textures are torn down before the mission window check, and both come
		// before the base close.
		UICloseed ();
		UIClosing ();
		return base.CloseUI();
	}
	
	private void UICloseed()
	{
		UIManager.Instance().Destroy2DEffect( m_pBackEffect );
		UIManager.Instance().Destroy2DEffect( m_pStartEffect );
		UIManager.Instance().Destroy2DEffect( m_pEndEffect );
		UIManager.Instance().Destroy2DEffect( m_pEndStarEffect );
		if (m_pLevelupEffets != null)
		{
			for (int i = 0; i < m_pLevelupEffets.Length; ++i)
			{
				UIManager.Instance().Destroy2DEffect( m_pLevelupEffets[i] );
			}
		}

		m_pBackEffect = null;
		m_pStartEffect = null;
		m_pEndEffect = null;
		m_pEndStarEffect = null;

		if (m_pPlaySound != null)
		{
			SoundManager.Instance().StopEffect(m_pPlaySound);
		}
		
		UIManager.Instance().RemoveUI("StageInstanceCompleteUI");
		
		UIManager.Instance().ClearPieceTexture();	//리더 소대 캐릭터도 무조건 지워지도록 추가
		Resources.UnloadUnusedAssets();			//PVPMapUI::RefreshPVPMap 같은 함수에서 처리하면 테스트 플레이 시 리더 아이콘이 지워질 수 있음

		// 장비 추가 UI 나오사인
		MapStartUI uiMapStart = UIManager.Instance().GetUI("MapStartUI") as MapStartUI;
		if(uiMapStart != null)
		{
			// Refreshes the new-hero marker on the map start screen's hero button after the result
			// closes.
			if (uiMapStart.m_pButtonHero != null)
			{
				bool bCheck = JCNetworkManager.Instance.IsCheckHeroNew();
				SetNewIcon(uiMapStart.m_pButtonHero.gameObject, "Newimg", bCheck);
			}
		}
	}


	/// <summary>
	/// When a mission window is due, it opens one if none is open, hiding the achievement
	/// selection, then clears the flag; nothing happens while a tutorial is showing.
	/// </summary>
	void UIClosing()
	{
		if (TutorialManager.IsVisible() == true)
			return;

		MapStartUI uiMapStart = UIManager.Instance().GetUI("MapStartUI") as MapStartUI;
		if (uiMapStart != null)
		{
			if (uiMapStart.GetSMissionButton() != null)
			{
				if (SMissionUI.m_bMainShow == true)
				{
					SMissionUI uiSMission = UIManager.Instance().GetUI("SMissionUI") as SMissionUI;
					if (uiSMission == null)
					{
						UIBase.SetView("AchievementSelUI", false);
						UIManager.Instance().AddUI("SMissionUI", UICallback_SMission);
					}
					SMissionUI.m_bMainShow = false;
				}
			}
		}
	}

	public override void OnClick(GameObject gs)
	{
		if (gs == null)
		{
			return;
		}
		// Clicks are ignored while the level-up window is open.
		if (UIManager.Instance().IsUIName("UserLevelUpUI") == true)
		{
			return;
		}

		if (gs.name == "QuitButton" || gs.name == "ReplayButton")
		{
			if (m_pRewardEffect != null)
			{
				GameObject.Destroy(m_pRewardEffect);
			}
			if (m_pRewardBack != null)
			{
				GameObject.Destroy(m_pRewardBack);
			}

			SceneManager scene = SceneManager.Instance();
			if (scene != null)
			{
				UICloseed ();	// 씬전환시랑 중복되는 내용

				MapStartUI uiMapStart = UIManager.Instance().GetUI("MapStartUI") as MapStartUI;

				// Replay checks run in order, and each can stop it: full equipment slots (popup,
				// stop), too little energy (popup), RefreshTimeNumber true (buy popup that sends
				// completion on OK), then the boss limit.
				if (gs.name == "ReplayButton")
				{
					//장착 슬롯이 가득한 상태이면 이동시 경고메세지 표시
					UserExpData uexp = DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV());
					if (uexp != null && JCNetworkManager.Instance.GetEquipItemCount() >= uexp.Benefit[(int)EUserBenefitType.EUserBenefitType_Equipment_Slot])
					{
						UIManager.Instance().OpenPopup(
							new PopupCallBack(this.ReqMaxEquip), new UICallback(this.OnMaxEquip), DataManager.Instance().GetGameText("EErrorType_EquipmentFull"), ePopupType.ePopup_EquipFull, ePopupButtonType.eOKCancel);

						return;
					}

					StageInfo stage = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
					if (JCNetworkManager.Instance.GetEnergy() < stage.m_Energy)
					{
						UIManager.Instance().OpenPopup( null, null,string.Empty,
							ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, 2011);
					}                  
					else
					{
						int iValue = 0;
						if (uiMapStart != null && uiMapStart.RefreshTimeNumber(out iValue) == true)
						{
							UIManager.Instance().OpenBuyPopup(
								"AddCoinPopupUI", EUserActionType.EUserActionType_StageImmediately, 0, 0, SendCompleteFunc);
						}
						else
						{
							bool bIsBossStage = false;
							// A stage counts as a boss stage if any spawn entry has its boss flag
							// set to yes.
							for (int iCount = 0; iCount < stage.m_SpawnList.Count; ++iCount)
							{
								if (stage.m_SpawnList[iCount].m_Boss == (int)EBooleanType.EBooleanType_YES)
								{
									bIsBossStage = true;
									break;
								}
							}
							if (bIsBossStage == true)
							{
								int iBossCountMax = JCNetworkManager.Instance.GetBossStageResetCountMax(stage.m_Index);

								int iResetCount = JCNetworkManager.Instance.GetBossStageResetCount(stage.m_Index);
								int iPlayCount = JCNetworkManager.Instance.GetBossStagePlayCount(stage.m_Index);

								// A boss stage already scored that has no plays left in the
								// counter opens the reset-purchase popup instead of replaying.
								if (iPlayCount == 0 && JCNetworkManager.Instance.GetStageScore(stage.m_Index) > 0)
								{
									if (uiMapStart != null)
									{
										UIManager.Instance().OpenBuyPopup(EUserActionType.EUserActionType_StageBossCountReset, 0, null, null, uiMapStart.OnRefresh);
									}
								}
								else
								{
									if (uiMapStart != null)
									{
										m_bServerWait = true;
										uiMapStart.SendComplete();
									}
								}
							}
							else
							{
								if (uiMapStart != null)
								{
									m_bServerWait = true;
									uiMapStart.SendComplete();
								}
							}
						}
					}
				}
				else
				{
					// Quit only runs the mission window check here, after UICloseed above.
					UIClosing(); 
				}
			}
		}
	}

	public void SendCompleteFunc(bool bOK)
	{
		if (bOK == true)
		{
			MapStartUI uiMapStart = (MapStartUI)UIManager.Instance().GetUI("MapStartUI");
			if (uiMapStart != null)
			{
				uiMapStart.SendComplete();
			}
		}
	}

	public override bool Update()
	{
		// Hidden screens skip all per-frame work, including the base update.
		if (GetActive() == false)
		{
			return true;
		}
		
		base.Update();

		// Opens the level-up window once the level rises above UserLevelUpUI's stored level, while
		// the menu is showing and experience data exists for the new level.
		if (m_GameMenu != null && 
		    m_GameMenu.activeSelf == true &&
		    UserLevelUpUI.m_nDefaultLevel < JCNetworkManager.Instance.GetLV() &&
		    m_bLevelUpDraw == false &&
		    DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV()) != null )	//맥스레벨 86 도달 시  "유저 레벨이 UP 되었습니다." 메세지 및 레벨업 FX 보여줄 필요 없기 때문에 맨 마지막 조건으로 추가
		{
			if (ContinueManager.getInstance().IsViewContinueUI() != true)
			{
				// 컨티뉴 쪽에서 처리
				UserLevelUpUI uiUserUp = UIManager.Instance().GetUI("UserLevelUpUI") as UserLevelUpUI;
				if (uiUserUp == null)
				{
					if (TutorialManager.IsVisible() == false)
						UIManager.Instance().AddUI("UserLevelUpUI" );
				}
			}

			// Set even when the continue screen or a tutorial kept the window from opening, so
			// this is not retried.
			m_bLevelUpDraw = true;
		}

		if (iEffectCount == 1)
		{
			// 펙트 끝났는지 체크
			bool bCheck = false;

			if (m_pEndStarEffect != null)
			{
				if (m_pEndStarEffect.m_pEffect == null)
				{
					bCheck = true;
				}

				if (m_pEndStarEffect.m_pEffect != null)
				{
					Animator[] pAnimators = m_pEndStarEffect.m_pEffect.GetComponentsInChildren<Animator>();
					if (pAnimators != null && pAnimators.Length > 0)
					{
						AnimatorClipInfo[] fAniInfo = pAnimators[0].GetCurrentAnimatorClipInfo(0);
						if (fAniInfo != null && fAniInfo.Length > 0)
						{
							// The effect counts as finished once the elapsed real time times 1.2
							// passes the current clip's length, e.g. a 1.2 s clip finishes after
							// 1.0 s.
							if ((Time.realtimeSinceStartup - m_pEndStarEffect.m_fCreateTime) * 1.2f > fAniInfo[0].clip.length)
							{
								bCheck = true;
							}
						}
					}
				}

				if (bCheck == true)
				{
					// CreateWinEffect is called on every frame this check holds while iEffectCount
					// is still 1; the first call moves it to 2.
					CreateWinEffect();
				}
			}
		}

		if (iVictoryCount == 1)
		{
			bool bCheck = false;

			// A missing start effect moves the sequence on at once, but without the
			// CreateWinEffect call that a finished clip triggers.
			if (m_pStartEffect == null)
			{
				bCheck = true;
			}

			if( m_pStartEffect != null )
			{
				if (m_pStartEffect.m_pEffect == null)
				{
					bCheck = true;
				}
				else
				{
					Animator[] pAnimators =  m_pStartEffect.m_pEffect.GetComponentsInChildren<Animator>();
					if (pAnimators != null && pAnimators.Length > 0)
					{
						AnimatorClipInfo[] fAniInfo = pAnimators[0].GetCurrentAnimatorClipInfo(0);
						if (fAniInfo != null && fAniInfo.Length > 0)
						{
							if ((Time.realtimeSinceStartup - m_pStartEffect.m_fCreateTime) * 1.2f > fAniInfo[0].clip.length)
							{
								bCheck = true;
								CreateWinEffect();
							}
						}
					}
				}			
			}
			if (bCheck == true)
			{				
				m_pEndEffect = UIManager.Instance().Create2DEffect( "FxGameResultB", true );
				if (m_pEndEffect != null)
				{
					UIManager.Instance().SetUI2DEffectPos( m_pEndEffect,
					                               new Vector3( m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(-130), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-269), 1f ) );
				}
				iVictoryCount ++;
			}
		}

		for (int i = 0; i < m_iMaxSlotCount + 1; ++i)
		{
			// Only i below m_iMaxSlotCount acts, so with one slot this checks m_iUPLevel[1] once;
			// the null check keeps the level-up effect from being created again on later frames.
			if ((i < (m_iMaxSlotCount)) && (m_pLevelupEffets[i] == null) && m_iUPLevel[i + 1] > 0)
			{
				m_pLevelupEffets[i] = UIManager.Instance().Create2DEffect( "FxLevelUp", true );

				for (int iCount = 0; iCount < m_pTransList.Length; iCount++)
				{
					if (m_pTransList[iCount].name == "UserProf")
					{
						// 계정
						Vector3 iStartPos = GetUIPos(m_pTransList[iCount].gameObject, "ScorePanel");
						UIManager.Instance().SetUI2DEffectPos( m_pLevelupEffets[i],
						                               new Vector3( m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX((int)(iStartPos.x - 640f)), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY((int)(iStartPos.y - 360f)), 1f ) );
					}
				}
			}
		}
		
		UpdateScrollX( m_pScrollList, m_pGridScroll, 6, 15);
		UpdateScrollX( m_pBonusList, m_pGridBonus, 6, 15 );


		// Steps the base item alpha counter by 16 at most once per frame, and only after 0.033 s
		// has passed, so at 60 fps about every second frame.
		if (Time.time - m_fItemAlphaTimer > 0.033f)
		{
			m_iItemAlphaCount += 16;
			m_fItemAlphaTimer = Time.time;
		}

		return true;
	}

	/// <summary>
	/// Counts calls from its default of 0; the first comes from SetWinResult and the second from
	/// the finished start effect, and from the second call on the menu object is made active again,
	/// so m_GameMenu must be found by then.
	/// </summary>
	public void CreateWinEffect()
	{
		iEffectCount ++;
		if (iEffectCount >= 2)
		{
			m_GameMenu.gameObject.SetActive( true );
		}
	}
}
