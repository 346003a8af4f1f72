/*
 * Drives a reward panel with two monthly-card rows (cash and energy), a repeating timed energy
 * reward and a chain of connection-time rewards, and sends claim requests for them. Create finds
 * the panel's widgets by child object name and stores them in RewardButtonInfo holders. RefreshUI
 * then sets each row to a complete, claimable or unavailable state through SetDailyItemComplete,
 * SetDailyItemPossible and SetDailyItemImPossible. Update runs each frame: it waits for the
 * opening fade before refreshing, rewrites countdown and count labels, and switches rows to
 * claimable when their time comes. Claim replies come back through the On...RewardGet callbacks,
 * which end in OnRecvReward to refresh this panel and the lobby's reward marker.
 */
using UnityEngine;

public class RewardUI : UIBase
{    
	/// <summary>
	/// Widget references for one reward row, filled by SetDailyUI from children with matching
	/// names, plus the row's live effects and its last claimable state. A field stays null when no
	/// matching child is found, and the state methods below null-check most of them.
	/// </summary>
	public class RewardButtonInfo
	{
		public GameObject pParent = null;
		public UIButton pAcceptButton = null;
        public UIButton pGoButton = null;
        public UILabel pCompleteLabel = null;
		public UILabel pAcceptButtonLabel = null;
		public UILabel pRemainTimeLabel = null;
		public UILabel pVipInfoLabel = null;
		public GameObject pIconUI = null;
        public GameObject pIconUI2 = null;
        public UI2DEffect pEffect = null;
        public UI2DEffect pEffect2 = null;
        /// <summary>
        /// SetDailyItemPossible sets this and SetDailyItemImPossible clears it. Update reads it on
        /// the timed row so that it polls the cooldown only while the row is not already claimable.
        /// </summary>
        public bool bPossible = false;
        public UILabel pTimeLabel = null;

        /// <summary>
        /// SetDailyUI appends to these lists instead of replacing them, so scanning the same row
        /// twice collects every sprite twice. SetDailyUIData clears them before it rescans.
        /// </summary>
        public System.Collections.Generic.List<UISprite> pCheckSprites = new System.Collections.Generic.List<UISprite>();
        public System.Collections.Generic.List<UISprite> pDeactiveSprites = new System.Collections.Generic.List<UISprite>();
    };

    /// <summary>
    /// Indexes m_pDailyUI. Loops run from CASH up to but not including MAXCNT, so MAXCNT equals the
    /// number of monthly-card rows, which matches the two-element array.
    /// </summary>
    public enum EDAILYUITYPE
    {
        CASH = 0,
        ENERGY,
        MAXCNT
    };


    public GameObject m_pRewardDataUI = null;
	/// <summary>
	/// The fade whose subtree contains a RewardPanel object. Update polls it until it completes.
	/// </summary>
	protected UIFade m_pFade = null;
    /// <summary>
    /// Set by OnClick on a row's Go button so that PurchaseGemUICallback later opens the purchase
    /// UI on the matching panel.
    /// </summary>
    private EPurchasePanel m_PurchaseGemUICallback_PanelIdx = EPurchasePanel.E_Cash;

	/// <summary>
	/// Starts true, so a panel with no matching fade counts as already shown. Create clears it only
	/// when it finds a RewardPanel fade. SetDailyItemPossible creates no effects while it is false.
	/// </summary>
	protected bool m_bFadeComplete = true;

	/// <summary>
	/// Both elements are replaced with empty holders in Create before the name scan, because the
	/// DailyReward1 and DailyReward2 cases write into existing elements.
	/// </summary>
	RewardButtonInfo[] m_pDailyUI = new RewardButtonInfo[2];
    RewardButtonInfo m_pTimeUI = new RewardButtonInfo();

    RewardButtonInfo m_pConnectionUI = new RewardButtonInfo();

    /// <summary>
    /// Does nothing beyond the base setup when base.Create leaves m_pParent null.
    /// </summary>
    public override void Create() 
	{
		base.Create();

		if(m_pParent == null)
			return;

		Transform[] pFade = null;
		// The search includes inactive children. The break exits only the inner loop, so if
		// several fades contain a RewardPanel, the last one found is kept.
		UIFade[] fadeUIs = m_pParent.GetComponentsInChildren<UIFade>(true);
		if( fadeUIs != null && fadeUIs.Length > 0 ) 
		{
			for(int i=0; i<fadeUIs.Length; i++ )
			{
				pFade = fadeUIs[i].gameObject.GetComponentsInChildren<Transform>(true); 
				
				for(int j=0; j<pFade.Length; ++j )
				{
					if( pFade[j].name == "RewardPanel" )
					{
						m_pFade = fadeUIs[i]; 
						m_bFadeComplete = false;
						break;
					}
				}
			}

		}

		// One pass over every descendant, dispatched by name. The array elements are created first
		// because two cases assign into them.
		Transform[] pChild = m_pParent.GetComponentsInChildren<Transform>(true);
		for(int i=0; i<m_pDailyUI.Length; ++i)
		{
			m_pDailyUI[i] = new RewardButtonInfo();
		}

		for(int i=0; i<pChild.Length; ++i)
		{
			switch(pChild[i].name)
			{
				case "EnergyReward":
				{
					m_pTimeUI = new RewardButtonInfo();
					SetDailyUI(m_pTimeUI, pChild[i].gameObject);

					// SetDailyUI must have found a DailyRewardLabel1 or DailyRewardLabel2 under
					// EnergyReward, because that label is used here as the row title.
					m_pTimeUI.pRemainTimeLabel.text = DataManager.Instance().GetGameText("TimeRewardInfo");

				}break;
				
                case "connectionreward":
                    {
                        m_pConnectionUI = new RewardButtonInfo();
                        SetDailyUI(m_pConnectionUI, pChild[i].gameObject);

                        m_pConnectionUI.pRemainTimeLabel.text = DataManager.Instance().GetGameText("connection_Title");
                    } break;

				case "AcceptObj":
				{
					m_pRewardDataUI = pChild[i].gameObject;
					// The received-items popup starts hidden. SetRecvReward and SetRecvRewardTwo
					// show it, and CloseUI hides it.
					m_pRewardDataUI.gameObject.SetActive(false);
				}break;

                case "DailyReward1":
                    {
                        m_pDailyUI[0].pParent = pChild[i].gameObject;
                        break;
                    }

                case "DailyReward2":
                    {
                        m_pDailyUI[1].pParent = pChild[i].gameObject;
                        break;
                    }
            }
		}

        // Both title labels have the same name, so each is identified by its parent's name.
        UILabel[] labels = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < labels.Length; ++i)
        {
            if("DailyRewardTitleLabel" == labels[i].name && "DailyReward" == labels[i].transform.parent.name)
            {
                labels[i].text = DataManager.Instance().GetGameText("DailyReward");
            }
            if ("DailyRewardTitleLabel" == labels[i].name && "TimeReward" == labels[i].transform.parent.name)
            {
                labels[i].text = DataManager.Instance().GetGameText("TimeReward");
            }
        }

        // Runs last because RefreshUI reads the widget references gathered above.
        RefreshUI();
	}


	/// <summary>
	/// Recomputes every row in turn: the monthly cards through SetDailyUIData, then the timed
	/// energy row, then the connection row. The timed row shows complete once its received count
	/// reaches iRecvPossibleCount, even if the cooldown has ended. For example, with a limit of 5
	/// and 5 receipts it shows complete. Below the limit, IsPosibleReward decides between claimable
	/// and unavailable.
	/// </summary>
	public void RefreshUI()
	{
		for(EDAILYUITYPE iLoop = EDAILYUITYPE.CASH; iLoop < EDAILYUITYPE.MAXCNT; ++iLoop)
			SetDailyUIData(iLoop);

        DailyReward dailyTimeReward = DataManager.Instance().GetDailyReward((int)EDailyRewardType.EDailyRewardType_Energy);
        bool bPossibleTimeReward = IsPosibleReward(EDailyRewardType.EDailyRewardType_Energy);
        
        SetDailyUIInfo(m_pTimeUI, dailyTimeReward);
        // m_DailyReward is indexed by the reward entry's iID, not by the reward type.
        if (JCNetworkManager.Instance.m_DailyReward[dailyTimeReward.iID].m_RecvCount >= dailyTimeReward.iRecvPossibleCount)
        {
            SetDailyItemComplete(m_pTimeUI);
        }
        else
        {
            if (bPossibleTimeReward)
            {   
                    SetDailyItemPossible(m_pTimeUI, true);
            }
            else
            {
                SetDailyItemImPossible(m_pTimeUI);
            }
        }

        // GetConnectionIndex counts the rewards already claimed in sequence, so
        // SetConnectionReward shows the next one.
        int iSelect = GetConnectionIndex();
        SetConnectionReward(iSelect);

        if (GetConnectionRewardActive())
        {
            SetDailyItemPossible(m_pConnectionUI, true);
        }
        else
        {
            SetDailyItemImPossible(m_pConnectionUI);
        }
	}


	/// <summary>
	/// Scans pUI's whole subtree, inactive objects included, and stores named buttons, labels,
	/// sprites and icon objects in pInfo. When a name repeats, single references keep the last
	/// match, while sprites are all appended. DailyRewardLabel1/2 and DailyRewardInfoLabel1/2 map
	/// to the same fields, so a row template may use either name. pInfo may be null; pUI is not
	/// checked.
	/// </summary>
	public void SetDailyUI(RewardButtonInfo pInfo, GameObject pUI)
	{
		if(pInfo == null)
			return;

		int iLoop = 0;
		UIButton[] pButtons = pUI.GetComponentsInChildren<UIButton>(true);
		for(iLoop=0; iLoop<pButtons.Length; ++iLoop)
		{
			if(pButtons[iLoop].name == "AcceptButton")
			{
				pInfo.pAcceptButton = pButtons[iLoop];
			}
			else if(pButtons[iLoop].name == "GoButton")
			{
				pInfo.pGoButton = pButtons[iLoop];
			}
		}
		
		UILabel[] pLabels = pUI.GetComponentsInChildren<UILabel>(true);
		for(iLoop=0; iLoop<pLabels.Length; ++iLoop)
		{
            if ("CompleteLabel" == pLabels[iLoop].name)
            {
                pInfo.pCompleteLabel = pLabels[iLoop];
            }
            else if (pLabels[iLoop].name == "AcceptButtonLabel")
			{
				pInfo.pAcceptButtonLabel = pLabels[iLoop];
			}

			else if("DailyRewardLabel1" == pLabels[iLoop].name)
			{
				pInfo.pRemainTimeLabel = pLabels[iLoop]; 
			}
			else if("DailyRewardLabel2" == pLabels[iLoop].name)
			{
				pInfo.pRemainTimeLabel = pLabels[iLoop]; 
			}
            else if ("DailyRewardInfoLabel1" == pLabels[iLoop].name)
			{
				pInfo.pVipInfoLabel = pLabels[iLoop]; 
			}
            else if ("DailyRewardInfoLabel2" == pLabels[iLoop].name)
            {
                pInfo.pVipInfoLabel = pLabels[iLoop];
            }
            else if ("ConnectionTimeLabel" == pLabels[iLoop].name)
            {
                pInfo.pTimeLabel = pLabels[iLoop];
            }            
        }

        UISprite[] pSprites = pUI.GetComponentsInChildren<UISprite>(true);
        for (iLoop = 0; iLoop < pSprites.Length; ++iLoop)
        {
            if ("CheckSprite" == pSprites[iLoop].name )
            {
                pInfo.pCheckSprites.Add(pSprites[iLoop]);    
            }
            else if ("DeactiveSprite" == pSprites[iLoop].name)
            {
                pInfo.pDeactiveSprites.Add(pSprites[iLoop]);
            }
        }


        // The icons are stored as GameObjects because SetIconUI fills them and the tooltip goes on
        // their parent.
        Transform[] pIcons = pUI.GetComponentsInChildren<Transform>(true);
		for(iLoop=0; iLoop<pIcons.Length; ++iLoop)
		{
			if(pIcons[iLoop].name == "ItemIcon")
			{
				pInfo.pIconUI = pIcons[iLoop].gameObject;
			}
            if(pIcons[iLoop].name == "ItemIcon2")
            {
                pInfo.pIconUI2 = pIcons[iLoop].gameObject;
            }
		}
	}
    
    /// <summary>
    /// Activates one template child under the row's parent according to the card type: typenone for
    /// 0, type1 for 1 or 2, type2 for 3. Only the active template is scanned, so the widget
    /// references point at the visible one. Each matching template found calls SetDailyUI, and its
    /// references overwrite the earlier ones. The method then loads the matching reward entry and
    /// chooses between the Go and Accept buttons.
    /// </summary>
    public void SetDailyUIData(EDAILYUITYPE eType)
    {
		RewardButtonInfo pInfo = null;

        int iMonthlyCardType = 0;
		long lMonthlyCardTime = 0;
        GetDailyData(eType, out pInfo, out iMonthlyCardType, out lMonthlyCardTime);

		if(pInfo == null || pInfo.pParent == null)
			return;

        // Cleared because SetDailyUI appends. Without this, every refresh would add the same
        // sprites again.
        pInfo.pCheckSprites.Clear();
        pInfo.pDeactiveSprites.Clear();

        Transform[] pChildList = pInfo.pParent.GetComponentsInChildren<Transform>(true);
        for (int iLoop = 0; iLoop < pChildList.Length; ++iLoop)
        {
            Transform pChild = pChildList[iLoop];
            switch (pChild.name)
            {
                case "typenone":
                    if(0 == iMonthlyCardType )
					{
						pChild.gameObject.SetActive(true);
						SetDailyUI(pInfo, pChild.gameObject);
					}
					else
					{
						pChild.gameObject.SetActive(false);
					}
                    break;
                case "type1":
					if(1 == iMonthlyCardType || 2 == iMonthlyCardType )
					{
						pChild.gameObject.SetActive(true);
						SetDailyUI(pInfo, pChild.gameObject);
					}
					else
					{
						pChild.gameObject.SetActive(false);
					}
                    break;
                case "type2":
					if(3 == iMonthlyCardType )
					{
						pChild.gameObject.SetActive(true);
						SetDailyUI(pInfo, pChild.gameObject);
					}
					else
					{
						pChild.gameObject.SetActive(false);
					}
                    break;
            }
        }


        // The cash row reads the premium monthly-card entry when the card type is 3 and the plain
        // monthly-card entry otherwise. The energy row always reads the energy monthly-card entry.
        DailyReward pDailyReward = null;
		switch(eType)
		{
			case EDAILYUITYPE.CASH: 
				if(iMonthlyCardType == 3)
				{
					pDailyReward = DataManager.Instance().GetDailyReward((int)EDailyRewardType.EDailyRewardType_PremiumMonthlyCard);
				}
				else
				{
					pDailyReward = DataManager.Instance().GetDailyReward((int)EDailyRewardType.EDailyRewardType_MonthlyCard);
				}
				break;

			case EDAILYUITYPE.ENERGY: pDailyReward = DataManager.Instance().GetDailyReward((int)EDailyRewardType.EDailyRewardType_EnergyMonthlyCard); break;
		}	
		
		if(pDailyReward != null)
        {
			SetDailyUIInfo(pInfo, pDailyReward);

			// Only an active card (type 1 or 2) can be complete. When its received count equals
			// the limit, the row is shown as done and the Go/Accept choice below is skipped.
			if(1 == iMonthlyCardType || 2 == iMonthlyCardType )
			{
				if(JCNetworkManager.Instance.m_DailyReward[pDailyReward.iID].m_RecvCount == pDailyReward.iRecvPossibleCount)
				{
					SetDailyItemComplete(pInfo);
					return;
				}
			}
			// lMonthlyCardTime is the stored end time from GetDailyData, and GetRemainTime turns
			// it into seconds left. Zero or less shows Go, which leads to purchase, instead of
			// Accept.
			long lRemainSec = DataManager.Instance().GetRemainTime(lMonthlyCardTime);
			if(0 >= lRemainSec)
			{
				SetActive(pInfo.pGoButton, true);
				SetActive(pInfo.pAcceptButton, false);
			}
			else
			{
				SetActive(pInfo.pGoButton, false);
				SetActive(pInfo.pAcceptButton, true);
			}
		}
    }


    /// <summary>
    /// Fills both icon slots from the first two entries of the reward type and count arrays.
    /// Nothing is set when the row has no first icon, even if a second one exists.
    /// </summary>
    public void SetDailyUIInfo(RewardButtonInfo pInfo, DailyReward pDailyInfo )
    {
		if(pInfo == null || pDailyInfo == null)
            return;

		if(pInfo.pIconUI != null)
        {
            SetDailyItemIcon(pInfo.pIconUI, pDailyInfo.iRewardType[0], pDailyInfo.iRewardCount[0]);
            SetDailyItemIcon(pInfo.pIconUI2, pDailyInfo.iRewardType[1], pDailyInfo.iRewardCount[1]);
        }
    }

    /// <summary>
    /// An item id with no data hides the icon instead of leaving old content. Otherwise the icon is
    /// filled and a tooltip with the item's coloured name and description is set on the icon's
    /// parent object.
    /// </summary>
    public void SetDailyItemIcon(GameObject pIconUI, int iTID, int iCount)
    {
        if (pIconUI == null)
            return;

        ItemBase pItemInfo = DataManager.Instance().GetItemData(iTID);
        if (pItemInfo != null)
        {
            SetIconUI(pItemInfo, pIconUI, 0, 0, 0, iCount, 1, null, 1.0f);

			if(pIconUI.transform.parent != null)
			{
				SetTip(pIconUI.transform.parent.gameObject, pItemInfo.GetItemColorName(), pItemInfo.pItemDescription, 0.0f, 0.0f);
			}
        }
        else
        {
            pIconUI.SetActive(false);
        }
    }

	/// <summary>
	/// Shows the claimed state: Accept disabled and hidden, Go hidden, complete label and check and
	/// deactive sprites shown, button label hidden. Both effects are destroyed and set to null so
	/// that a later SetDailyItemPossible can create them again.
	/// </summary>
	public void SetDailyItemComplete(RewardButtonInfo pInfo)
	{
		if(pInfo == null)
			return;

		if(pInfo.pAcceptButton != null)
		{
			SetEnabled(pInfo.pAcceptButton, false, true);
			pInfo.pAcceptButton.gameObject.SetActive(false);
		}

        if(pInfo.pCompleteLabel != null)
        {
            pInfo.pCompleteLabel.gameObject.SetActive(true);
        }

        if (pInfo.pGoButton != null)
 		{
 			SetActive(pInfo.pGoButton, false);
 		}

        if (pInfo.pCheckSprites != null)
        {
            for (int i = 0; i < pInfo.pCheckSprites.Count; ++i)
            {
                pInfo.pCheckSprites[i].gameObject.SetActive(true);
            }
        }

        if (pInfo.pDeactiveSprites != null)
        {
            for (int i = 0; i < pInfo.pDeactiveSprites.Count; ++i)
            {
                pInfo.pDeactiveSprites[i].gameObject.SetActive(true);
            }
        }
			
		if(pInfo.pAcceptButtonLabel != null)
			pInfo.pAcceptButtonLabel.gameObject.SetActive(false);

		if(pInfo.pEffect != null)
        {
			UIManager.Instance().Destroy2DEffect(pInfo.pEffect);
            pInfo.pEffect = null;
        }

        if (pInfo.pEffect2 != null)
        {
			UIManager.Instance().Destroy2DEffect(pInfo.pEffect2);
            pInfo.pEffect2 = null;
        }
	}

	/// <summary>
	/// Update calls this every frame for claimable rows. Effects are created only while pEffect is
	/// null, so repeated calls do not stack them, and only when bTimeUI is true and the fade has
	/// finished. Unlike SetDailyItemComplete, pInfo is not null-checked.
	/// </summary>
	public void SetDailyItemPossible(RewardButtonInfo pInfo, bool bTimeUI)
	{
        if (pInfo.pAcceptButton != null)
		{
            pInfo.pAcceptButton.gameObject.SetActive(true);
			SetEnabled(pInfo.pAcceptButton, true, true);
		}

        if (pInfo.pCheckSprites != null)
        {
            for (int i = 0; i < pInfo.pCheckSprites.Count; ++i)
            {
                pInfo.pCheckSprites[i].gameObject.SetActive(false);
            }
        }

        if (pInfo.pDeactiveSprites != null)
        {
            for (int i = 0; i < pInfo.pDeactiveSprites.Count; ++i)
            {
                pInfo.pDeactiveSprites[i].gameObject.SetActive(false);
            }
        }

        if (pInfo.pCompleteLabel != null)
        {
            pInfo.pCompleteLabel.gameObject.SetActive(false);
        }

        if (pInfo.pAcceptButtonLabel != null)
            pInfo.pAcceptButtonLabel.gameObject.SetActive(true);

        if(pInfo.pEffect == null &&  bTimeUI && m_bFadeComplete)
        {
            pInfo.pEffect = UIManager.Instance().Create2DEffect("FxTimeRewardActive");
            if(pInfo.pEffect != null)
            {
                // The icon's position relative to RewardPanel is offset by fixed amounts, mapped
                // by Get2DEffectPosX/Y, and added to the parent's local position. For example,
                // vPos.x of 700 passes 60 to Get2DEffectPosX.
                Vector3 vPos = GetUIPos(pInfo.pIconUI.gameObject, "RewardPanel");
                UIManager.Instance().SetUI2DEffectPos(pInfo.pEffect,new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX( (int)(vPos.x) - 640 ), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY( (int)(vPos.y) - 360 ), m_pParent.transform.localPosition.z));
                
                Vector3 vScale = new Vector3(0.90f, 0.90f, 0.90f);
                UIManager.Instance().SetUI2DEffectScale(pInfo.pEffect, vScale);
            }

            // A second effect is made only for rows that have a second icon.
            if (pInfo.pIconUI2 != null)
            {
                pInfo.pEffect2 = UIManager.Instance().Create2DEffect("FxTimeRewardActive");
                if (pInfo.pEffect != null)
                {
                    Vector3 vPos = GetUIPos(pInfo.pIconUI2.gameObject, "RewardPanel");
                    UIManager.Instance().SetUI2DEffectPos(pInfo.pEffect2, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX((int)(vPos.x) - 640), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY((int)(vPos.y) - 360), m_pParent.transform.localPosition.z));

                    Vector3 vScale = new Vector3(0.90f, 0.90f, 0.90f);
                    UIManager.Instance().SetUI2DEffectScale(pInfo.pEffect2, vScale);
                }
            }
        }

        pInfo.bPossible = true;
        
     }

	/// <summary>
	/// Leaves Accept visible but disabled, and hides the check sprites and complete label. Deactive
	/// sprites are not touched, so they keep their previous visibility. Any effects are destroyed
	/// so that a later claimable state creates fresh ones.
	/// </summary>
	public void SetDailyItemImPossible(RewardButtonInfo pInfo)
	{
        if (pInfo.pAcceptButton != null)
		{
            pInfo.pAcceptButton.gameObject.SetActive(true);
			SetEnabled(pInfo.pAcceptButton, false, true);
		}

        if (pInfo.pCheckSprites != null)
        {
            int i = 0;
            for (i = 0; i < pInfo.pCheckSprites.Count; ++i)
            {
                pInfo.pCheckSprites[i].gameObject.SetActive(false);
            }
        }

        if (pInfo.pCompleteLabel != null)
        {
            pInfo.pCompleteLabel.gameObject.SetActive(false);
        }

        if (pInfo.pAcceptButtonLabel != null)
            pInfo.pAcceptButtonLabel.gameObject.SetActive(true);

        if(pInfo.pEffect != null)
        {
			UIManager.Instance().Destroy2DEffect(pInfo.pEffect);
            pInfo.pEffect = null;
        }

        if (pInfo.pEffect2 != null)
        {
            UIManager.Instance().Destroy2DEffect(pInfo.pEffect2);
            pInfo.pEffect2 = null;
        }



        pInfo.bPossible = false;
    }
	

	/// <summary>
	/// For each monthly-card row, writes the remaining-time label. With at least a whole day left,
	/// the Monthly2 or Monthly3 text is formatted with the day count. Under a day, the _TimeLeft
	/// text is formatted with GetTimeText. After expiry, the MonthlyCard text is shown. For
	/// example, 200000 seconds gives 200000 / 86400 = 2 days, while 50000 seconds gives 0 and uses
	/// the time text.
	/// </summary>
	public void Update_DailyTime()
	{
		RewardButtonInfo pInfo = null;
        int iMonthlyCardType = 0;
		long lMonthlyCardTime = 0;

		for(EDAILYUITYPE iLoop = EDAILYUITYPE.CASH; iLoop < EDAILYUITYPE.MAXCNT; ++iLoop)
		{
			GetDailyData(iLoop, out pInfo, out iMonthlyCardType, out lMonthlyCardTime);
			if(pInfo == null)
				continue;

			// The variable changes meaning here: from the stored end time to the seconds
			// remaining.
			lMonthlyCardTime = DataManager.Instance().GetRemainTime(lMonthlyCardTime);
			if(lMonthlyCardTime > 0)
			{
                int iCount = (int)(lMonthlyCardTime / 86400);
				string pTimeLeftText = string.Empty;
	            if(iCount > 0)
	            {
					if(iLoop == EDAILYUITYPE.CASH)
                    {						
	                    pTimeLeftText = DataManager.Instance().GetGameText("Monthly2");
	                }
					else
					{
						pTimeLeftText = DataManager.Instance().GetGameText("Monthly3");
					}

                    // When the text lookup yields null, the label keeps its previous text.
                    if(pTimeLeftText != null)
                    {
                        pInfo.pRemainTimeLabel.text = string.Format(pTimeLeftText, iCount);
					}					
	            }
                else
                {
					if(iLoop == EDAILYUITYPE.CASH)
					{
						pTimeLeftText = DataManager.Instance().GetGameText("Monthly2_TimeLeft");
					}
					else
					{
					   pTimeLeftText = DataManager.Instance().GetGameText("Monthly3_TimeLeft");
					}

                    if(pTimeLeftText != null)
					{
	                    pInfo.pRemainTimeLabel.text = string.Format(pTimeLeftText, DataManager.Instance().GetTimeText(lMonthlyCardTime));
					}
                }

            }
            else
            {                
                if(pInfo.pRemainTimeLabel != null)
				{
					if(iLoop == EDAILYUITYPE.CASH)
					{
                		pInfo.pRemainTimeLabel.text = DataManager.Instance().GetGameText("MonthlyCard");
					}
					else
					{
						pInfo.pRemainTimeLabel.text = DataManager.Instance().GetGameText("MonthlyCard1");
					}
				}

                // An expired card is rebuilt every frame, which re-scans its children and
                // refills its sprite lists.
                SetDailyUIData(iLoop);
            }
        }
	}


	/// <summary>
	/// While the fade runs, m_bFadeComplete is reset to false each frame. On the first frame after
	/// it completes, RefreshUI runs again, this time with effects allowed. The method then
	/// refreshes the card timers, the timed row and the connection row, and always returns true.
	/// </summary>
	public override bool Update()
    {
        if (!m_bFadeComplete)
        {
			m_bFadeComplete = true;
			if(m_pFade != null && !m_pFade.IsCompleted())
			{
				m_bFadeComplete = false;
			}

            if(m_bFadeComplete)
				RefreshUI();
        }



        Update_DailyTime();

        bool bPossibleTimeReward = IsPosibleReward(EDailyRewardType.EDailyRewardType_Energy);
        DailyReward dailyreward = DataManager.Instance().GetDailyReward((int)EDailyRewardType.EDailyRewardType_Energy);

		// Falls back to the key itself when the text is missing or empty, so string.Format still
		// gets a format string.
		string strRewardCount = DataManager.Instance().GetGameText("Reward_Count");
		if(string.IsNullOrEmpty(strRewardCount))
		{
			strRewardCount = "Reward_Count";
		}		
		DailyReward dailyInfo = DataManager.Instance().GetDailyReward(0);

        if (dailyInfo != null)
        {
            // The format arguments are remaining receipts, received count and limit. For example,
            // a limit of 5 with 2 received passes 3, 2, 5.
            m_pTimeUI.pVipInfoLabel.text = string.Format(strRewardCount, dailyInfo.iRecvPossibleCount - JCNetworkManager.Instance.m_DailyReward[dailyreward.iID].m_RecvCount,
                                                                         JCNetworkManager.Instance.m_DailyReward[dailyreward.iID].m_RecvCount, dailyInfo.iRecvPossibleCount);
        }
       
        // While not claimable and not already flagged claimable, the row counts down to
        // m_RecvTime. When that reaches zero, the row switches to claimable here instead of
        // waiting for a refresh.
        if (!bPossibleTimeReward)
        {
            if( m_pTimeUI != null && m_pTimeUI.pAcceptButtonLabel != null && !m_pTimeUI.bPossible )
            {
                long lRemainTime = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_DailyReward[dailyreward.iID].m_RecvTime);
				
                if (lRemainTime > 0)
                {
                    m_pTimeUI.pTimeLabel.text = "[FFFFFF]" + DataManager.Instance().GetTimeText(lRemainTime);
                }
                else
                {
                    m_pTimeUI.pAcceptButtonLabel.text = DataManager.Instance().GetGameText("Claim");
                    SetDailyItemPossible(m_pTimeUI, true);
                }
            }
        }
        else
        {
            // While claimable, the zero time text, the Claim text and the claimable state are
            // written again every frame.
            if (m_pTimeUI != null && m_pTimeUI.pAcceptButtonLabel != null)
            {
                m_pTimeUI.pTimeLabel.text = "[FFFFFF]" + DataManager.Instance().GetTimeText(0);
                m_pTimeUI.pAcceptButtonLabel.text = DataManager.Instance().GetGameText("Claim");
                SetDailyItemPossible(m_pTimeUI, true);
            }
        }


        // Arguments are 6 minus the claimed count, the claimed count, and 6. For example, 2
        // claimed passes 4, 2, 6.
        m_pConnectionUI.pVipInfoLabel.text = string.Format(strRewardCount, 6 - GetConnectionIndex(), GetConnectionIndex(), 6);
        
        m_pConnectionUI.pTimeLabel.text = DataManager.Instance().GetTimeText(GetConnectionRewardTime());

        // This only switches the row to claimable. Switching back happens in RefreshUI.
        if (GetConnectionRewardActive())
        {
            SetDailyItemPossible(m_pConnectionUI, true);
        }
        return true;
    }

	public override void Release()
    {
        base.Release();
    }


	/// <summary>
	/// Returns the row holder for eType and the card type: 1 for an active cash card, 2 for an
	/// active energy card, otherwise 0. In both named cases the time is reset to the stored end
	/// time after the check, so callers get the raw value and pass it to GetRemainTime themselves.
	/// </summary>
	void GetDailyData(EDAILYUITYPE eType, out RewardButtonInfo pRewardButtonInfo, 
        out int iMonthlyCardType, out long i64MonthlyCardTime)
	{
        pRewardButtonInfo = m_pDailyUI[(int)eType];

        iMonthlyCardType = 0;
		switch(eType)
		{
			case EDAILYUITYPE.CASH:
				i64MonthlyCardTime = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_MonthlyCardCashTime);
				if(i64MonthlyCardTime > 0)
				{
					iMonthlyCardType = 1;
				}

				i64MonthlyCardTime = JCNetworkManager.Instance.m_MonthlyCardCashTime;
				break;

			case EDAILYUITYPE.ENERGY:
				i64MonthlyCardTime = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_MonthlyCardEnergyTime);
				if(i64MonthlyCardTime > 0)
				{
					iMonthlyCardType = 2;
				}

                i64MonthlyCardTime = JCNetworkManager.Instance.m_MonthlyCardEnergyTime;
                break;
			default:
                iMonthlyCardType = 0;
                i64MonthlyCardTime = 0;
                break;
		}
	}

    /// <summary>
    /// The close checks are not chained with the later checks, so every click is tested against all
    /// the buttons. The timed energy claim is sent only while its received count is below the
    /// limit. The connection claim sends GetConnectionIndex() + 1, the 1-based id of the next
    /// reward.
    /// </summary>
    public override void OnClick(GameObject gs)
    {
        if (gs == null)
            return;

        if (gs.name == "CloseButton")
        {
            CloseUI();
        }
        else if(gs.name == "AcceptCloseButton")
        {
            if (m_pRewardDataUI != null)
                m_pRewardDataUI.gameObject.SetActive(false);
        }
        if (m_pTimeUI.pAcceptButton != null && m_pTimeUI.pAcceptButton.gameObject == gs)
        {
            DailyReward DailyReward = DataManager.Instance().GetDailyReward((int)EDailyRewardType.EDailyRewardType_Energy);
            if (JCNetworkManager.Instance.m_DailyReward[DailyReward.iID].m_RecvCount < DailyReward.iRecvPossibleCount)
            {
                JCNetworkManager.Instance.SendDailyRewardReceiveReq(EDailyRewardType.EDailyRewardType_Energy, true, OnEnergyRewardGet);
            }  
        }

        if (m_pConnectionUI.pAcceptButton != null && m_pConnectionUI.pAcceptButton.gameObject == gs)
        {
            JCNetworkManager.Instance.SendDailyConnectionRewardReq(OnDailyConnectionRewardGet, true, GetConnectionIndex() + 1);
        }


        RewardButtonInfo pInfo = null;
        int iMonthlyCardType = 0;
		long lMonthlyCardTime = 0;
		for(EDAILYUITYPE iType = EDAILYUITYPE.CASH; iType < EDAILYUITYPE.MAXCNT; ++iType)
		{
			GetDailyData(iType, out pInfo, out iMonthlyCardType, out lMonthlyCardTime);
			if(pInfo == null)
				continue;

            if (pInfo.pAcceptButton != null && pInfo.pAcceptButton.gameObject == gs)
            {
				// The cash row sends the request that matches its card type. For type 0 it sends
				// nothing.
				if(iType == EDAILYUITYPE.CASH)
				{
					if(iMonthlyCardType == 1)
					{
	                    JCNetworkManager.Instance.SendDailyRewardReceiveReq(EDailyRewardType.EDailyRewardType_MonthlyCard, true, OnMonthyCardRewardGet);
					}
					else if(iMonthlyCardType == 3)
					{
						JCNetworkManager.Instance.SendDailyRewardReceiveReq(EDailyRewardType.EDailyRewardType_PremiumMonthlyCard, true, OnMonthyCardRewardGet);
					}
				}
				else
				{
					JCNetworkManager.Instance.SendDailyRewardReceiveReq(EDailyRewardType.EDailyRewardType_EnergyMonthlyCard, true, OnMonthyCardRewardGet);
				}
            }
        
            // The Go button stores the panel for this row and then opens an OK/Cancel popup.
            // PurchaseGemUICallback reads the stored panel when OK is chosen.
            if (pInfo.pGoButton != null && pInfo.pGoButton.gameObject == gs)
            {
                string GoButtonInfo = DataManager.Instance().GetGameText("InfoMonthlyForReward");
				if(iType == EDAILYUITYPE.CASH)
				{ m_PurchaseGemUICallback_PanelIdx = EPurchasePanel.E_Cash; }
				else
				{ m_PurchaseGemUICallback_PanelIdx = EPurchasePanel.E_Energy; }

				UIManager.Instance().OpenPopup(PurchaseGemUICallback, null, GoButtonInfo, ePopupType.ePopup_Basic
                    , ePopupButtonType.eOKCancel);
            }

        }
    }
    
    /// <summary>
    /// Returns false for an out-of-range type, a missing entry or a reached receipt limit. Monthly
    /// and energy monthly cards are claimable while their card time remains. The timed energy
    /// reward is claimable once the wait until m_RecvTime is over. Every other type falls through
    /// to false.
    /// </summary>
    public static bool IsPosibleReward( EDailyRewardType eType )
    {
        if (eType < 0 || eType >= EDailyRewardType.EDailyRewardType_Max)
            return false;

        DailyReward Daily = DataManager.Instance().GetDailyReward((int)eType);
        if (Daily == null)
            return false;


        if (JCNetworkManager.Instance.m_DailyReward[Daily.iID].m_RecvCount >= Daily.iRecvPossibleCount)
            return false;

        if (eType == EDailyRewardType.EDailyRewardType_MonthlyCard)
        {
            if(DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_MonthlyCardCashTime) > 0)
			    return true;
            else
                return false;
        }
        else if (eType == EDailyRewardType.EDailyRewardType_Energy)
        {
            long lTime = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_DailyReward[Daily.iID].m_RecvTime);
            if (lTime > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else if (eType == EDailyRewardType.EDailyRewardType_EnergyMonthlyCard)
        {
            if (DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_MonthlyCardEnergyTime) > 0)
                return true;
            else
                return false;
        }

        return false;
    }

    /// <summary>
    /// Checks each type from Energy up to Max, then the connection chain, and stops at the first
    /// claimable one. Types with values below Energy are not checked.
    /// </summary>
    public static bool IsPosibleAllReward()
    {
        for (int iLoop = (int)EDailyRewardType.EDailyRewardType_Energy; iLoop < (int)EDailyRewardType.EDailyRewardType_Max; ++iLoop)
        {
            if (IsPosibleReward((EDailyRewardType)iLoop))
                return true;
        }

        if (GetConnectionRewardActive())
            return true;

        return false;
    }
    /// <summary>
    /// On OK, sends the connection claim again with false and OnRecvReward as the reply handler.
    /// </summary>
    void DailyConnectionRewardGet_PopupCallBack(bool bOk)
    {
        if (bOk)
            JCNetworkManager.Instance.SendDailyConnectionRewardReq(OnRecvReward, false, GetConnectionIndex() + 1);
    }
    /// <summary>
    /// Success is read from m_bRewardResult, not from sError. On failure it shows a popup and skips
    /// the refresh.
    /// </summary>
    public void OnDailyConnectionRewardGet(short sError)
    {

        if (!JCNetworkManager.Instance.m_bRewardResult)
        {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetWarringText("EErrorType_ReceiveFailed"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            return;
        }

        OnRecvReward(sError);
    }

    /// <summary>
    /// On OK, sends the energy claim again with false and OnRecvReward as the reply handler.
    /// </summary>
    void EnergyRewardGet_PopupCallBack(bool bOk)
    {
        if (bOk)
            JCNetworkManager.Instance.SendDailyRewardReceiveReq(EDailyRewardType.EDailyRewardType_Energy, false, OnRecvReward);
    }

    /// <summary>
    /// Same pattern as OnDailyConnectionRewardGet: on failure it shows a popup, otherwise it
    /// continues to OnRecvReward.
    /// </summary>
    public void OnEnergyRewardGet(short sError)
    {
       

        if (!JCNetworkManager.Instance.m_bRewardResult)
        {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetWarringText("EErrorType_ReceiveFailed"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            return;
        }

        OnRecvReward(sError);
    }

    /// <summary>
    /// Shared by the cash, premium and energy monthly-card claims.
    /// </summary>
    public void OnMonthyCardRewardGet(short sError)
    {
        if (!JCNetworkManager.Instance.m_bRewardResult)
        {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetWarringText("EErrorType_ReceiveFailed"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            return;
        }
        OnRecvReward(sError);
    }

    /// <summary>
    /// Refreshes this panel, then sets the lobby's reward-panel marker from IsPosibleAllReward, so
    /// the marker matches the state after the claim.
    /// </summary>
    public void OnRecvReward(short sError)
    {       
        RefreshUI();

        LobbyUI pLobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if (pLobby != null)
        {
            if (IsPosibleAllReward())
            {
                pLobby.CheckNewUI((int)PANEL_INDEX.EPANEL_REWARD, true);
            }
            else
            {
                pLobby.CheckNewUI((int)PANEL_INDEX.EPANEL_REWARD, false);
            }
        }
    }


    /// <summary>
    /// Relabels the popup's OK button by finding any label whose parent is named PopupOKButton.
    /// </summary>
    public void UICallback_Err_VipShortage(UIBase pUi, int nSel)
    {
        UILabel[] pLabel = pUi.GetParentUI().GetComponentsInChildren<UILabel>(true);
        for (int iLoop = 0; iLoop < pLabel.Length; ++iLoop)
        {
            if (pLabel[iLoop].transform.parent.name == "PopupOKButton")
            {
                pLabel[iLoop].text = DataManager.Instance().GetGameText("PurchaseUI_VIPInfoView");
            }
        }
    }


	/// <summary>
	/// Opens PurchaseGemUI only when it is not already open. The stored panel index is passed to
	/// AddUI, and the callback casts its iSel to EPurchasePanel to select the panel.
	/// </summary>
	public void PurchaseGemUICallback(bool bOK)
    {
        if (!bOK)
            return;

        PurchaseGemUI pui = UIManager.Instance().GetUI("PurchaseGemUI") as PurchaseGemUI;
        if (pui == null)
        {
            UIManager.Instance().AddUI("PurchaseGemUI", (pUi, iSel) =>
            {
                PurchaseGemUI pUi_backup = pUi as PurchaseGemUI;
                if (pUi_backup != null)
                {
                    pUi_backup.SetPurchasePanel((EPurchasePanel)iSel);
                }
            }, (int)m_PurchaseGemUICallback_PanelIdx);
        }
    }


    /// <summary>
    /// Shows the one-item layout: Item1 holds the reward and Item2 is hidden. An item id with no
    /// data hides Item1 as well, though the popup stays shown.
    /// </summary>
    public void SetRecvReward(int iReward, int iCount)
    {
        if (m_pRewardDataUI == null)
            return;

        SoundManager.Instance().PlayEffect("RECEIVE_ITEM");

        m_pRewardDataUI.SetActive(true);
        Transform[] pChild = m_pRewardDataUI.GetComponentsInChildren<Transform>(true);

        for (int iLoop = 0; iLoop < pChild.Length; ++iLoop)
        {
            if (pChild[iLoop].name == "Item1")
            {
                ItemBase pItemInfo = DataManager.Instance().GetItemData(iReward);
                if (pItemInfo != null)
                {
                    pChild[iLoop].gameObject.SetActive(true);

                    SetIconUI(pItemInfo, pChild[iLoop].gameObject, 0, 0, 0, iCount, 1, null, 1.0f);
                }
                else
                {
                    pChild[iLoop].gameObject.SetActive(false);
                }
            }
            else if (pChild[iLoop].name == "Item2")
            {
                pChild[iLoop].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the two-item layout: Item1 is hidden and, inside Item2, ItemButton1 and ItemButton2
    /// get the two rewards. Every other descendant resets the id to 0 and is skipped, so only the
    /// two named buttons change. An id with no data hides its button.
    /// </summary>
    public void SetRecvRewardTwo(int iReward, int iCount, int iReward2, int iCount2)
    {
        if (m_pRewardDataUI == null)
            return;

        SoundManager.Instance().PlayEffect("RECEIVE_ITEM");

        m_pRewardDataUI.SetActive(true);
        int iItemId = 0;
        int iItemCount = 0;

        Transform[] pChild = m_pRewardDataUI.GetComponentsInChildren<Transform>(true);
        for (int iLoop = 0; iLoop < pChild.Length; ++iLoop)
        {
            if (pChild[iLoop].name == "Item1")
            {
                pChild[iLoop].gameObject.SetActive(false);                
            }
            else if (pChild[iLoop].name == "Item2")
            {
                pChild[iLoop].gameObject.SetActive(true);
                Transform[] pItemButtonList = pChild[iLoop].gameObject.GetComponentsInChildren<Transform>(true);
                for (int iItemLoop = 0; iItemLoop < pItemButtonList.Length; ++iItemLoop)
                {
                    if (pItemButtonList[iItemLoop].name == "ItemButton1")
                    {
                        iItemId = iReward;
                        iItemCount = iCount;
                    }
                    else if (pItemButtonList[iItemLoop].name == "ItemButton2")
                    {
                        iItemId = iReward2;
                        iItemCount = iCount2;
                    }
                    else
                    {
                        iItemId = 0;
                        iItemCount = 0;
                    }
                    if (iItemId != 0)
                    {
                        ItemBase pItemInfo = DataManager.Instance().GetItemData(iItemId);
                        if (pItemInfo != null)
                        {
                            pItemButtonList[iItemLoop].gameObject.SetActive(true);

                            SetIconUI(pItemInfo, pItemButtonList[iItemLoop].gameObject, 0, 0, 0, iItemCount, 1, null, 1.0f);
                        }
                        else
                        {
                            pItemButtonList[iItemLoop].gameObject.SetActive(false);
                        }
                    }
                    
                }
            }
        }
       
    }

    /// <summary>
    /// The first close only hides an open received-items popup and returns false, so the panel
    /// stays. Otherwise it destroys the timed and connection rows' effects, refreshes the lobby
    /// icons, removes this UI and returns true.
    /// </summary>
    public override bool CloseUI()
    {

		if(m_pRewardDataUI.gameObject.activeSelf)
		{
			m_pRewardDataUI.gameObject.SetActive(false);
			return false;
		}

		UIManager.Instance().Destroy2DEffect(m_pTimeUI.pEffect);
        m_pTimeUI.pEffect = null;

        UIManager.Instance().Destroy2DEffect(m_pTimeUI.pEffect2);
        m_pTimeUI.pEffect2 = null;

        UIManager.Instance().Destroy2DEffect(m_pConnectionUI.pEffect);
        m_pConnectionUI.pEffect = null;

        UIManager.Instance().Destroy2DEffect(m_pConnectionUI.pEffect2);
        m_pConnectionUI.pEffect2 = null;


        LobbyUI pLobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if (pLobby != null)
        {
            pLobby.CheckNewIcon();
        }
        RemoveUI();

		return true;
    }

    /// <summary>
    /// Removes this panel from the UI manager by its registered name.
    /// </summary>
    public virtual void RemoveUI()
    {
		UIManager.Instance().RemoveUI("RewardUI");
    }

    /// <summary>
    /// Estimates the current connection time as m_iDailyConnectionTime plus the ticks elapsed since
    /// m_iGetDailyConnectionTime. It walks the rewards in dictionary order and counts each one
    /// whose required time has passed and whose bit (1 &lt;&lt; iID) is set in
    /// m_DailyConnectionFlag. It stops at the first reward that is not yet due or is due but
    /// unclaimed. For example, flag 6 (bits 1 and 2) with rewards 1 to 3 due gives 2.
    /// </summary>
    public int GetConnectionIndex()
    {
        System.Collections.Generic.Dictionary<int, ConnectionReward> pList = DataManager.Instance().GetConnectionRewardDic();
        if (pList == null)
            return 0;

        long iTime = JCNetworkManager.Instance.m_iDailyConnectionTime + (JCNetworkManager.Instance.GetNowTicks() - JCNetworkManager.Instance.m_iGetDailyConnectionTime);
		int iCount = 0;

		foreach(ConnectionReward pReward in pList.Values)
        {
           
            int iClientIdx = pReward.iID - 1;
            if (iClientIdx < 0)
                continue;
            
            if (iTime > pReward.iReqTime)
            {
                if ((JCNetworkManager.Instance.m_DailyConnectionFlag & (1 << pReward.iID)) == 0)
                {
                    break;
                }
            }
            else
            {
                break;
            }
			iCount = iCount + 1;
        }

        return iCount;
    }

    /// <summary>
    /// Returns the time left until the next reward. It is 0 when a due reward is still unclaimed or
    /// when every reward is claimed. Otherwise it is the first future reward's iReqTime minus the
    /// estimated time. For example, iReqTime 600 with an estimate of 450 gives 150.
    /// </summary>
    public long GetConnectionRewardTime()
    {
        System.Collections.Generic.Dictionary<int, ConnectionReward> pList = DataManager.Instance().GetConnectionRewardDic();
        if (pList == null)
            return 0;

        long iTime = JCNetworkManager.Instance.m_iDailyConnectionTime + (JCNetworkManager.Instance.GetNowTicks() - JCNetworkManager.Instance.m_iGetDailyConnectionTime);

        foreach (ConnectionReward pReward in pList.Values)
        {
            int iClientIdx = pReward.iID - 1;
            if (iClientIdx < 0)
                continue;

            if (iTime > pReward.iReqTime)
            {
                if ((JCNetworkManager.Instance.m_DailyConnectionFlag & (1 << pReward.iID)) == 0)
                {
                    return 0;
                }
            }
            else
            {
                // This recomputes the same estimate held in iTime.
                return pReward.iReqTime - (JCNetworkManager.Instance.m_iDailyConnectionTime + (JCNetworkManager.Instance.GetNowTicks() - JCNetworkManager.Instance.m_iGetDailyConnectionTime));
            }
        }

        return 0;
    }

    /// <summary>
    /// iSelect is the 0-based count of claimed rewards, and the table is read by 1-based id. When
    /// there is no next reward, both icons are hidden.
    /// </summary>
    public void SetConnectionReward(int iSelect)
    {
        int iIdx = iSelect + 1;
        ConnectionReward pConnectionReward = DataManager.Instance().GetConnectionReward(iIdx);
        if (pConnectionReward == null)
        {
            m_pConnectionUI.pIconUI.SetActive(false);
            m_pConnectionUI.pIconUI2.SetActive(false);
            return;
        }           

        SetDailyItemIcon(m_pConnectionUI.pIconUI, pConnectionReward.iRewardItems[0], pConnectionReward.iRewardItemCounts[0]);
        SetDailyItemIcon(m_pConnectionUI.pIconUI2, pConnectionReward.iRewardItems[1], pConnectionReward.iRewardItemCounts[1]);
    }

    /// <summary>
    /// Walks the same way as GetConnectionIndex. It returns true at the first due reward whose bit
    /// is clear, and false at the first reward not yet due. For example, flag 2 with reward 2 due
    /// and bit 4 clear returns true.
    /// </summary>
    public static bool GetConnectionRewardActive()
    {
        System.Collections.Generic.Dictionary<int, ConnectionReward> pList = DataManager.Instance().GetConnectionRewardDic();
        if (pList == null)
            return false;

        long iTime = JCNetworkManager.Instance.m_iDailyConnectionTime + (JCNetworkManager.Instance.GetNowTicks() - JCNetworkManager.Instance.m_iGetDailyConnectionTime);

        foreach (ConnectionReward pReward in pList.Values)
        {
            int iClientIdx = pReward.iID - 1;
            if (iClientIdx < 0)
                continue;

            if (iTime > pReward.iReqTime)
            {
                if ((JCNetworkManager.Instance.m_DailyConnectionFlag & (1 << pReward.iID)) == 0)
                {
                    return true;
                }
            }
            else
            {
               return false;
            }
        }
 
        return false;
    }
}
