/*
 * Displays rewards collected while accepting achievements one after another, reading the reward
 * list owned by AchievementUI (m_pRewardReceived). Create shows the Acept group, hides Confirm and
 * builds a ListPanelItem over ItemPanel. AddReward and RefreshList redraw from the parent's list,
 * and RefreshList also updates the progress gauge and switches to Confirm when every reward is in.
 * The close and cancel buttons both go through CloseUI, which stops the sound, refreshes the
 * parent and removes this UI.
 */
using UnityEngine;

public class AchievementAceptAllUI : UIBase
{
	UIPanel m_pPanel;
	/// <summary>
	/// Total number of rewards expected. It is the gauge denominator and must be set through
	/// SetRewardNumber before RefreshList.
	/// </summary>
	int m_iRewardNumber = 0;

	/// <summary>
	/// Kept from PlaySoundEffect so StopSoundEffect stops this specific sound.
	/// </summary>
	AudioSource m_pAudioSource = null;
	/// <summary>
	/// True for the close button, false for cancel; CloseUI branches on it.
	/// </summary>
	bool m_bCloseType = false;
	
	ListPanelItem m_pDragPanel = new ListPanelItem();

	public void PlaySoundEffect()
	{
		m_pAudioSource = SoundManager.Instance().PlayEffect("ACHIEVE_ALL", true);
	}

	public void StopSoundEffect()
	{
		SoundManager.Instance().StopEffect(m_pAudioSource);
	}

	public void SetRewardNumber(int iRewardNumber)
	{
		m_iRewardNumber = iRewardNumber;
	}

	//보상수령후 상테 갱신하는 루틴
	public void RefreshList(bool bRewardAll, int iRewardCount)
	{
		// The reward list lives on AchievementUI; if that UI is gone, this logs an error and does
		// nothing.
		AchievementUI pParentUI = (AchievementUI)UIManager.Instance().GetUI("AchievementUI");
		if(pParentUI==null)
		{
			DataManager.LogError("AchievementAceptAllUI.RefreshList() NULL");
			return;
		}

		// All-reward mode, or more than two rewards, uses the scrolling grid. Otherwise up to two
		// rewards fill fixed slots.
		if(bRewardAll == true || pParentUI.m_pRewardReceived.Count > 2)
		{
			Transform[] pServerButtons = (Transform[])m_pParent.GetComponentsInChildren<Transform>(true);
			for(int i = 0; i < pServerButtons.Length; ++i)
			{
				if(pServerButtons[i].name == "AceptConfirm")
					pServerButtons[i].gameObject.SetActive(false);
				else if(pServerButtons[i].name == "AceptAll")
					pServerButtons[i].gameObject.SetActive(true);
			}						

			// Rewards fill row by row, stopping at the list's end. For example, five rewards with
			// four columns fill row 0 completely and one cell of row 1.
			m_pDragPanel.ResetUICount(pParentUI.m_pRewardReceived.Count, true);
			int index = 0;
			for(int i = 0; i < m_pDragPanel.GetPanelCount(); ++i)
			{
				for(int j = 0; j < m_pDragPanel.GetCol(); ++j)
				{
					if (index == pParentUI.m_pRewardReceived.Count)
					{
						break;
					}
					m_pDragPanel.SetIcon(i, j, pParentUI.m_pRewardReceived[index].m_TID, 0, 0, 0, pParentUI.m_pRewardReceived[index].m_Count, true, true);
					index++;
				}
			}
			m_pDragPanel.Refresh(true);

			UISprite[] pSprites = (UISprite[])m_pParent.GetComponentsInChildren<UISprite>(true);
			for(int i = 0; i < pSprites.Length; ++i)
			{
				if(pSprites[i].name == "GaugeBar")
				{
					// Integer arithmetic: 3 of 5 rewards gives 426*3/5 = 1278/5 = 255 wide, at a
					// fixed height of 18.
					pSprites[i].transform.localScale = new Vector3(426 * iRewardCount / m_iRewardNumber, 18, 1.0f);
				}
			}						
			
			UILabel[] pLabels = (UILabel[])m_pParent.GetComponentsInChildren<UILabel>(true);
			for(int i = 0; i < pLabels.Length; ++i)
			{
				if(pLabels[i].name == "GaugeLabel")
				{
					pLabels[i].text = iRewardCount + " / " + m_iRewardNumber;
				}
			}

			//전체보상이랑 하나씩 보상이 다르다
			if(iRewardCount == m_iRewardNumber)
			{
				Transform[] pUIPanels = (Transform[])m_pParent.GetComponentsInChildren<Transform>(true);
				for(int i = 0; i < pUIPanels.Length; ++i)
				{
					if(pUIPanels[i].name == "Acept")
						pUIPanels[i].gameObject.SetActive(false);
					else if(pUIPanels[i].name == "Confirm")
						pUIPanels[i].gameObject.SetActive(true);
				}	

				StopSoundEffect();
			}
		}
		else
		{
			// Slots filled only in the two-slot mode below.
			UIButton pButton1 = null;
			UIButton pButton2 = null;
			
			Transform[] pServerButtons = (Transform[])m_pParent.GetComponentsInChildren<Transform>(true);
			for(int i = 0; i < pServerButtons.Length; ++i)
			{
				if(pServerButtons[i].name == "AceptConfirm")
					pServerButtons[i].gameObject.SetActive(true);
				else if(pServerButtons[i].name == "AceptAll")
					pServerButtons[i].gameObject.SetActive(false);
			}						

			//아이템이 두개인경우 두개다 대입해준다.
			if(pParentUI.m_pRewardReceived.Count == 1)
			{
				// One reward shows Item1 and hides Item2. The button search covers active objects
				// only, so it runs after Item1 is switched on.
				for(int i = 0; i < pServerButtons.Length; ++i)
				{
					if(pServerButtons[i].name == "Item1")
					{
						pServerButtons[i].gameObject.SetActive(true);
						
						UIButton[] pButtons = (UIButton[])m_pParent.GetComponentsInChildren<UIButton>(false);
						for(int j = 0; j < pButtons.Length; ++j)
						{
							if(pButtons[j].name == "ItemButton1")
							{
								pButton1 = pButtons[j];
							}
						}								
					}
					else if(pServerButtons[i].name == "Item2")
					{
						pServerButtons[i].gameObject.SetActive(false);					
					}
				}
			}
			else if(pParentUI.m_pRewardReceived.Count == 2)
			{
				// Two rewards show Item2 instead of Item1, and both ItemButton1 and ItemButton2
				// are looked up from active objects right after Item2 is switched on.
				for(int i = 0; i < pServerButtons.Length; ++i)
				{
					if(pServerButtons[i].name == "Item1")
					{
						pServerButtons[i].gameObject.SetActive(false);						
					}
					else if(pServerButtons[i].name == "Item2")
					{
						pServerButtons[i].gameObject.SetActive(true);
						
						UIButton[] pButtons = (UIButton[])m_pParent.GetComponentsInChildren<UIButton>(false);
						for(int j = 0; j < pButtons.Length; ++j)
						{
							if(pButtons[j].name == "ItemButton1")
							{
								pButton1 = pButtons[j];
							}
							
							if(pButtons[j].name == "ItemButton2")
							{
								pButton2 = pButtons[j];
							}
						}								
					}
				}				
			}
			else
			{
				// No rewards: both slots are hidden and no icon is set.
				for(int i = 0; i < pServerButtons.Length; ++i)
				{
					if(pServerButtons[i].name == "Item1")
					{
						pServerButtons[i].gameObject.SetActive(false);						
					}
					else if(pServerButtons[i].name == "Item2")
					{
						pServerButtons[i].gameObject.SetActive(false);
					}
				}
			}

			// The first reward goes to pButton1, and the second to pButton2 only when there are
			// exactly two.
			if(pParentUI.m_pRewardReceived.Count > 0)
			{
				SetIconUI(pParentUI.m_pRewardReceived[0].m_TID, pButton1.gameObject, 0, 0, 0, pParentUI.m_pRewardReceived[0].m_Count);
				SetIconTip(pParentUI.m_pRewardReceived[0].m_TID, pButton1.gameObject, pParentUI.m_pRewardReceived[0].m_Count, 0.5f);
			}

			if(pParentUI.m_pRewardReceived.Count == 2)
			{
				SetIconUI(pParentUI.m_pRewardReceived[1].m_TID, pButton2.gameObject, 0, 0, 0, pParentUI.m_pRewardReceived[1].m_Count);
				SetIconTip(pParentUI.m_pRewardReceived[1].m_TID, pButton2.gameObject, pParentUI.m_pRewardReceived[1].m_Count, 0.5f);				
			}
		}
	}
	
	public void AddReward(RewardInfo pInfo1, RewardInfo pInfo2)
	{
		AchievementUI pParentUI = (AchievementUI)UIManager.Instance().GetUI("AchievementUI");
		if(pParentUI==null)
		{
			DataManager.LogError("AchievementAceptAllUI.AddReward() NULL");
			return;
		}
	
		// Unlike RefreshList, this puts one reward per panel in column 0, with panel count reset
		// from the reward list.
		m_pDragPanel.ResetUICount(pParentUI.m_pRewardReceived.Count, false);
		for (int i = 0; i < m_pDragPanel.GetPanelCount(); ++i)
		{
			m_pDragPanel.SetIcon(i, 0, pParentUI.m_pRewardReceived[i].m_TID, 0, 0, 0, pParentUI.m_pRewardReceived[i].m_Count, true, true);
		}
		m_pDragPanel.Refresh(false);
	}

	public override void Create()
	{
		base.Create();

		if(m_pParent == null)
			return;		


		// Starting state: the accept view is visible and the confirm view hidden until all rewards
		// arrive.
		Transform[] pUIPanels = (Transform[])m_pParent.GetComponentsInChildren<Transform>(true);
		for(int i = 0; i < pUIPanels.Length; ++i)
		{
			if(pUIPanels[i].name == "Acept")
				pUIPanels[i].gameObject.SetActive(true);
			else if(pUIPanels[i].name == "Confirm")
				pUIPanels[i].gameObject.SetActive(false);
		}	

		UIPanel[] pChildren = (UIPanel[])m_pParent.GetComponentsInChildren<UIPanel>(true);
		for(int i = 0; i < pChildren.Length; ++i)
		{
			if(pChildren[i].name == "ItemPanel")
			{
				m_pPanel = pChildren[i];

				m_pDragPanel.Create(pChildren[i].gameObject);
				// Each list row uses four item cards and four buttons named ItemButton1 to
				// ItemButton4.
				m_pDragPanel.SettingIconCnt(4, "ItemCard");
				m_pDragPanel.SettingButtonCnt(4);
				m_pDragPanel.SettingButtonInfo(0, "ItemButton1");
				m_pDragPanel.SettingButtonInfo(1, "ItemButton2");
				m_pDragPanel.SettingButtonInfo(2, "ItemButton3");
				m_pDragPanel.SettingButtonInfo(3, "ItemButton4");
				// Only the first panel named ItemPanel is used.
				break;
			}				
		}
		
		m_pDragPanel.Update(this);	
		m_pDragPanel.Refresh(true);	
	}

	public override bool Update()
	{		
		// The drag list is updated every frame; returning true keeps this UI alive.
		m_pDragPanel.Update(this);		
		return true;
	}

	public override bool CloseUI()
	{
		//전부보상 받고 창을 닫는다.
		if(m_bCloseType == true)
		{
			// Close path: this UI is removed first, then the parent checks level-up and new marks,
			// redraws its list for the current main type and clears m_bWaitServer.
			StopSoundEffect();

			UIManager.Instance().RemoveUI("AchievementAceptAllUI");

			AchievementUI pParent = (AchievementUI)UIManager.Instance().GetUI("AchievementUI");
			if(pParent != null)
			{
				pParent.CheckUserLevelUp();

				pParent.CheckTotalNew();
				pParent.CheckDailyNew();
				pParent.RefreshList(pParent.m_AchievementMainType);

				pParent.m_bWaitServer = false;
			}			
		}
		else//현재까지 받은 보상만 받는다.
		{
			AchievementUI pParent = (AchievementUI)UIManager.Instance().GetUI("AchievementUI");

			StopSoundEffect();

			if(pParent != null)
			{
				// Cancel path: the parent's pending accepts are cancelled before the same refresh
				// steps, and this UI is removed last.
				pParent.CancelAllAccept();							
				pParent.CheckUserLevelUp();

				pParent.CheckTotalNew();
				pParent.CheckDailyNew();
				pParent.RefreshList(pParent.m_AchievementMainType);
				pParent.m_bWaitServer = false;

			}

			UIManager.Instance().RemoveUI("AchievementAceptAllUI");
		}

		return true;
	}

	public override void OnClick(GameObject gs)
	{	
		if(gs == null)
			return;
		
		if (gs.name == "CloseButton")
		{
			// The flag must be set before CloseUI, which reads it to pick its branch.
			m_bCloseType = true;
			CloseUI();

			return;
		}
		else if (gs.name == "CancelButton")
		{
			m_bCloseType = false;
			CloseUI();
			
			return;
		}		
	}
}
