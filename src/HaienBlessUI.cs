/*
 * Shows a package screen: the player picks one of four packages keyed by item TIDs 20155, 20156,
 * 20157 and 20127, buys it through billing, then follows and claims its missions in a scrolling
 * list. Create finds child objects by name and calls Refresh. Refresh hides the buy camera when
 * the network manager holds mission data for the selected package and shows it otherwise, builds
 * one list row per mission definition, and sets the new badges on the select buttons. Update then
 * fills item icons only for rows scrolled into view. m_SelectPackage drives the filtering in every
 * method. GetPackageInfo sets m_pBillingInfo and m_pHaienTex, which SwitchCamera and the buy
 * button then use. The static helpers read the same network data, so other screens can call them
 * without an instance.
 */
using UnityEngine;
using System;

public class HaienBlessUI : UIBase
{ 
    /// <summary>
    /// Holds the purchase view, found by name in Create; SwitchCamera shows or hides it, and it
    /// stays null when no child is named BuyCamera.
    /// </summary>
    private GameObject m_pBuyCamera;
    private GameObject m_pMissionCamera;

    /// <summary>
    /// One flag per list row telling whether the row was inside the clip area on the last Update;
    /// Refresh reallocates it with every flag false, so visible rows get their icons set again on
    /// the next Update.
    /// </summary>
    private bool[] m_bShowUI;
    
    public UITextureInfo m_pHaienTex;
    public BillingInfo m_pBillingInfo;

    /// <summary>
    /// Holds the package selection overlay; while it is active, CloseButton closes the whole screen
    /// instead of going back to the selection.
    /// </summary>
    private Transform m_pSelectCamara;
    
	/// <summary>
	/// Configured in Create with a single button per row named RewardButton, so any click on that
	/// button reaches the final branch of OnClick.
	/// </summary>
	public DragPanel m_MissionPanel = new DragPanel();

    /// <summary>
    /// Selected package TID; it defaults to 20155 and is only changed by SelectPackage after that
    /// package's data check passes.
    /// </summary>
    private int m_SelectPackage = 20155;

    public HaienBlessUI()
    {

    }

    /// <summary>
    /// Looks up the named children and then draws the default package, with a scroll to the top.
    /// </summary>
    public override void Create()
    {
        base.Create();

        int i = 0;

        // Passing true includes inactive children, so objects hidden at startup such as the buy
        // camera are still found. If several children share a name, the last one found wins for
        // the cameras.
        Transform[] Transforms = m_pParent.GetComponentsInChildren<Transform>(true);
        for (i = 0; i < Transforms.Length; ++i)
        {
            if (Transforms[i].name == "BuyCamera")
            {
                m_pBuyCamera = Transforms[i].gameObject;
            }
            else if (Transforms[i].name == "MissionCamera")
            {
                m_pMissionCamera = Transforms[i].gameObject;
            }
            else if (Transforms[i].name == "ListPanel")
            {
                m_MissionPanel.Create(Transforms[i].gameObject);
                m_MissionPanel.SettingButtonCnt(1);
                m_MissionPanel.SettingButtonInfo(0, "RewardButton");
            }
            else if (Transforms[i].name == "SelectCamera")
            {
                m_pSelectCamara = Transforms[i];
            }
        }

        // Refresh also reallocates m_bShowUI, which Update indexes, so Create has to run before
        // the first Update.
        Refresh(true);
    }

    /// <summary>
    /// Maps the four package TIDs to the positions 0 to 3; any other value falls through and
    /// returns 0, the same as 20155.
    /// </summary>
    private int GetPackageIndex()
    {
        int Index = 0;
        switch (m_SelectPackage)
        {
            case 20155:
                Index = 0;
                break;
            case 20156:
                Index = 1;
                break;
            case 20157:
                Index = 2;
                break;
            case 20127:
                Index = 3;
                break;
        }

        return Index; 
    }

    /// <summary>
    /// Finds the billing entry for the selected package and fills the title, banner and refund
    /// texts from it.
    /// </summary>
    public void GetPackageInfo()
    {
        // Both fields are cleared first, so a package with no matching billing entry leaves them
        // null instead of holding the previous package's data.
        m_pHaienTex = null;
        m_pBillingInfo = null;

        System.Collections.Generic.Dictionary<int, BillingInfo> dicBillingInfo = DataManager.Instance().GetBillingInfoDic();
        if (dicBillingInfo == null)
            return;

        foreach (BillingInfo pBillingInfo in dicBillingInfo.Values)
        {
            if (pBillingInfo.m_eActionType == EUserActionType.EUserActionType_Package)
            {
                // An entry matches when it is for the current market and its first contained item
                // is the selected package. The loop stops at the first match in dictionary order.
                // It reads m_ContainItem[0], so each package-type entry needs at least one
                // contained item.
                if ((int)pBillingInfo.m_MarketID == DataManager.Instance().m_MarketID
                    && pBillingInfo.m_ContainItem[0].m_ItemTID == m_SelectPackage)
                {
                    m_pBillingInfo = pBillingInfo;
                    break;
                }
            }
        }

        if (m_pBillingInfo != null)
        {
            // The texture key is built as "haienbless_" plus the lowercase language plus "/" plus
            // the back texture ID. For example, language "EN" with texture "bg01" gives
            // "haienbless_en/bg01".
            m_pHaienTex = UIManager.Instance().GetUITex("haienbless_" + DataManager.Instance().m_Language.ToLower() + "/" + m_pBillingInfo.m_pBackTextureID);
        }

        if (m_pBillingInfo != null)
        {
            UILabel[] Labels = m_pParent.GetComponentsInChildren<UILabel>(true);
            for (int i = 0; i < Labels.Length; ++i)
            {
                if (Labels[i].name == "Refund1Label")
                {
                    string Refund = string.Empty;

                    // A nonzero max buy count selects the limited-purchase text. Its {0} and {2}
                    // slots both receive the max count, and {1} receives the daily count. If that
                    // text is empty, the label keeps its old text.
                    if (m_pBillingInfo.m_pLimitData.m_iMaxBuyCount != 0)
                    {
                        Refund = DataManager.Instance().GetGameText("RefundRegulation_03");
                        if (!string.IsNullOrEmpty(Refund))
                        {
                            Labels[i].text = string.Format(Refund, m_pBillingInfo.m_pLimitData.m_iMaxBuyCount, m_pBillingInfo.m_pLimitData.m_iDayBuyCount, m_pBillingInfo.m_pLimitData.m_iMaxBuyCount);
                        }
                    }
                    else
                    {
                        Labels[i].text = DataManager.Instance().GetGameText("Event_PopupText1");                        
                    }
                }
                else if (Labels[i].name == "TitleLabel")
                {
                    // TIDs outside the four known packages leave the title, banner text and banner
                    // image unchanged.
                    switch (m_SelectPackage)
                    {
                        case 20155:
                            Labels[i].text = DataManager.Instance().GetGameText("RakshuHand_Pack1_Title");
                            break;
                        case 20156:
                            Labels[i].text = DataManager.Instance().GetGameText("RakshuHand_Pack2_Title");
                            break;
                        case 20157:
                            Labels[i].text = DataManager.Instance().GetGameText("RakshuHand_Pack3_Title");
                            break;
                        case 20127:
                            Labels[i].text = DataManager.Instance().GetGameText("RakshuHand_Pack4_Title");
                            break;
                    }
                }
                else if (Labels[i].name == "BannerLabel")
                {
                    switch (m_SelectPackage)
                    {
                        case 20155:
                            Labels[i].text = DataManager.Instance().GetGameText("RakshuHand_Pack1_Explain_Text");
                            break;
                        case 20156:
                            Labels[i].text = DataManager.Instance().GetGameText("RakshuHand_Pack2_Explain_Text");
                            break;
                        case 20157:
                            Labels[i].text = DataManager.Instance().GetGameText("RakshuHand_Pack3_Explain_Text");
                            break;
                        case 20127:
                            Labels[i].text = DataManager.Instance().GetGameText("RakshuHand_Pack4_Explain_Text");
                            break;
                    }
                }                
            }

            UISprite[] Sprites = m_pParent.GetComponentsInChildren<UISprite>(true);
            for (int i = 0; i < Sprites.Length; ++i)
            {
                if (Sprites[i].name == "BannerImg")
                {
                    switch (m_SelectPackage)
                    {
                        case 20155:
                            Sprites[i].spriteName = "BannerImg1";
                            break;
                        case 20156:
                            Sprites[i].spriteName = "BannerImg2";
                            break;
                        case 20157:
                            Sprites[i].spriteName = "BannerImg3";
                            break;
                        case 20127:
                            Sprites[i].spriteName = "BannerImg4";
                            break;
                    }
                    // MakePixelPerfect resizes the widget to the newly assigned banner sprite, so
                    // banners of different sizes are not stretched.
                    Sprites[i].bMakePixelPerfect = true;
                    Sprites[i].MakePixelPerfect();
                }
            }
        }
    }

    /// <summary>
    /// Returns true when any server mission entry still in the Ing state has reached its goal
    /// according to IsGet. A group of 0 checks every package; any other value checks only that
    /// package. Missing mission data or a missing definition list returns false.
    /// </summary>
    public static bool IsNew(int m_Group = 0)
    {
        if (JCNetworkManager.Instance.m_pMissionPackageData == null)
        {
            return false;
        }

        // One instance is reused; Set copies each server entry into it in turn before the
        // definitions are searched.
        MISSION_PACKAGE_DATA pMissionPackageData = new MISSION_PACKAGE_DATA();

        if (JCNetworkManager.Instance.m_pMissionPackageData != null)
        {
            for (int i = 0; i < JCNetworkManager.Instance.m_pMissionPackageData.Length; ++i)
            {
                pMissionPackageData.Set(JCNetworkManager.Instance.m_pMissionPackageData[i]);

                int index = 0;
                System.Collections.Generic.List<MissionPackage> ListMissionPackage = DataManager.Instance().GetMissionPackageDic();
                if (ListMissionPackage == null)
                    return false;

                foreach (MissionPackage pMission in ListMissionPackage)
                {
                    // A server entry pairs with the definition whose package ID equals its group
                    // and whose ID equals its index.
                    if (pMission.m_iPackageID == pMissionPackageData.m_Group)
                    {
                        if (pMission.m_iID == pMissionPackageData.m_Index)
                        {
                            if (m_Group == 0 || m_Group == pMissionPackageData.m_Group)
                            {
                                if (pMissionPackageData.m_State == (int)EMissionState.EMissionState_Ing)
                                {
                                    if (IsGet(pMission, pMissionPackageData.m_Value))
                                    {
                                        return true;
                                    }
                                }
                                // After the first definition that matches and is in an allowed
                                // group, the search stops. An entry that is not yet complete
                                // therefore moves the check on to the next server entry.
                                break;
                            }
                        }
                    }
                    ++index;
                }
            }
        }


        return false;
    }

    /// <summary>
    /// Passing false shows the buy camera and fills its texture and price; passing true only hides
    /// it. Nothing happens when Create found no BuyCamera.
    /// </summary>
    public void SwitchCamera(bool bMissionCamera)
    {
        if (m_pBuyCamera != null)
        {
            if (bMissionCamera == false)
            {
                m_pBuyCamera.SetActive(true);

                UITexture HaienTex = m_pBuyCamera.GetComponentInChildren<UITexture>();
                if (HaienTex != null)
                {
                    // Uses the texture loaded by GetPackageInfo, so that method has to run first
                    // for the current package.
                    HaienTex.SetCustomTexture(m_pHaienTex);
                }
                UILabel[] Labels = m_pBuyCamera.GetComponentsInChildren<UILabel>(true);
                for (int i = 0; i < Labels.Length; ++i)
                {
                    if (Labels[i].name == "PriceLabel2")
                    {
                        if (m_pBillingInfo != null)
                        {
                            // The price text comes from PayManager using the billing TID; when no
                            // billing entry was found, the label keeps its previous text.
                            Labels[i].text = PayManager.Intance().GetPriceVale(m_pBillingInfo.m_TID);
                        }                        
                    }
                    else if (Labels[i].name == "VatLabel")
                    {
                        // The VAT label is switched on and then straight off in the same call, so
                        // it always ends up hidden.
                        Labels[i].gameObject.SetActive(true);
                        Labels[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                m_pBuyCamera.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Packages with no server mission data are refused with an info popup, and the selection stays
    /// unchanged.
    /// </summary>
    public void SelectPackage(int iTID)
    {
        if(IsMissionPackageData(iTID) == false)
        {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("ContentLook_Info"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
            return;
        }
        
        m_SelectPackage = iTID;

        // Reloads the billing entry, which the level check on the next line reads.
        GetPackageInfo();

        // If the player's level is below the package minimum, a popup opens and the method
        // returns. At that point the selection and billing info have already changed, but the list
        // is not refreshed and the select overlay stays open.
        if (m_pBillingInfo.m_iMinLevel > JCNetworkManager.Instance.GetLV())
        {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_UserLevelShortage"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
            return;
        }

        Refresh(true);

        // Hides the selection overlay so the selected package's view shows through.
        m_pSelectCamara.gameObject.SetActive(false);        
    }

    /// <summary>
    /// Routes clicks by object name; any name not checked here is looked up as a reward button in
    /// the mission list.
    /// </summary>
    public override void OnClick(GameObject gs)
    {
        if (gs == null)
        {
            return;
        }
        if (gs.name == "CloseButton")
        {
            // Closing works in two steps: from a package view it returns to the selection overlay,
            // and from the overlay it removes the screen.
            if(m_pSelectCamara.gameObject.activeSelf == true)
            {
                CloseUI();
                return;
            }

            m_pSelectCamara.gameObject.SetActive(true);
            //Select Title Translate
            UILabel[] Labels = m_pParent.GetComponentsInChildren<UILabel>(true);
            for (int i = 0; i < Labels.Length; ++i)
            {
                if (Labels[i].name == "TitleLabel")
                {
                    Labels[i].text = DataManager.Instance().GetGameText("RakshuHand_Pack_Title");
                }
            }
        }
        else if (gs.name == "VipBuyButton")
        {
            // Pays with whatever GetPackageInfo last found for the selected package; the result
            // arrives in HaienBlessUI_PayResultCallBack.
            PayManager.Intance().Pay(m_pBillingInfo, HaienBlessUI_PayResultCallBack);            
        }
        else if (gs.name == "SelectButton")
        {            
            if (gs.transform.parent != null)
            {
                // The slot order differs from the TID order: Select1 is 20156, Select2 is 20127,
                // Select3 is 20155 and Select4 is 20157. Refresh uses the same mapping for the new
                // badges, so the two have to change together.
                switch (gs.transform.parent.name)
                {
                    case "Select1":                        
                        SelectPackage(20156);
                        break;
                    case "Select2":                        
                        SelectPackage(20127);
                        break;
                    case "Select3":                        
                        SelectPackage(20155);
                        break;
                    case "Select4":                        
                        SelectPackage(20157);
                        break;                    
                }
            }                
        }
        else
        {
            int Page, Index;
            if (m_MissionPanel.GetButtonByGO(gs, out Page, out Index) == true)
            {
                // Page is the 0-based row, and server mission indices start at 1, so row 0 claims
                // index 1. If no entry matches, GetMissionPackageData returns a default entry, and
                // its group and index are still sent.
                MISSION_PACKAGE_DATA MissionPackage = GetMissionPackageData(Page + 1);
                
                JCNetworkManager.Instance.SendMissionPackageReceiveReq(OnGetMission, MissionPackage.m_Group, MissionPackage.m_Index);
            }
        }
    }

    /// <summary>
    /// Callback for a claim request; any error code other than None leaves the screen as it is.
    /// </summary>
    public void OnGetMission(short sError)
    {
        if(sError != (short)EErrorType.EErrorType_None)
        {
            return;
        }

        // Passing false redraws the rows without moving the scroll position.
        Refresh(false);

        SetLobbyNew();
    }



    /// <summary>
    /// Called by PayManager after a purchase; a null result is ignored.
    /// </summary>
    private void HaienBlessUI_PayResultCallBack(BillingInfo pBillingInfo)
    {
        if(pBillingInfo == null)
        {
            return;
        }

        // Hides the buy camera and redraws the list, then updates the lobby badge because new
        // missions may now be ready to claim.
        SwitchCamera(true);
        Refresh(false);

        SetLobbyNew();
    }

    public void SetLobbyNew()
    {
        LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if (pLobbyUI != null)
        {
            // IsNew is called with its default group 0, so the lobby badge reflects every package,
            // not only the selected one.
            if (IsNew() == true)
            {
                pLobbyUI.CheckNewUI((int)ENewType.ENewType_PackageMission, true);
            }
            else
            {
                pLobbyUI.CheckNewUI((int)ENewType.ENewType_PackageMission, false);
            }
        }
    }

    public override bool CloseUI()
    {
        // Removes the screen from UIManager by name and always reports success.
        UIManager.Instance().RemoveUI("HaienBlessUI");
        return true;
    }

	/// <summary>
	/// Before the base release, the achievement selection screen is shown again when the lobby is
	/// active.
	/// </summary>
	public override void Release ()
	{
        LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        AchievementSelUI pAchieveSelUI = UIManager.Instance().GetUI("AchievementSelUI") as AchievementSelUI;

        if (pAchieveSelUI != null && pLobbyUI != null)
        {
            if (pLobbyUI.GetActive() == true)
            {
                pAchieveSelUI.SetActive(true);
            }
        }
		base.Release ();
	}

	/// <summary>
	/// Runs every frame; it keeps returning true even when there is no panel or no mission list.
	/// </summary>
	public override bool Update ()
	{
        int Index = 0;

        if (m_MissionPanel == null)
        {
            return true;
        }
        m_MissionPanel.Update();

        System.Collections.Generic.List<MissionPackage> ListMissionPackage = DataManager.Instance().GetMissionPackageDic();
        if (ListMissionPackage == null)
            return true;

        // Walks the definitions with the same filter and order as Refresh, so Index matches the
        // row that Refresh filled for each mission.
        foreach (MissionPackage pMission in ListMissionPackage)
        {
            if (pMission != null && pMission.m_iPackageID != m_SelectPackage)
            {
                continue;
            }

            if (m_MissionPanel == null)
            {
                return true;
            }
            PanelItemInfo PanelInfo = m_MissionPanel.GetPanel(Index);

            if (PanelInfo == null)
                continue;

            if (m_MissionPanel.IsClipIn(PanelInfo.pPanelRootObj))
            {
                // Icons are set only when a row moves from outside to inside the clip area. Rows
                // that are never scrolled into view never load their item data, and a row scrolled
                // out and back in is set again.
                if (m_bShowUI[Index] == false)
                {
                    SetItemIcon(PanelInfo.pPanelRootObj, pMission);
                }
                m_bShowUI[Index] = true;
            }
            else
            {
                m_bShowUI[Index] = false;
            }

            ++Index;
        }
		
		return true;
	}

    /// <summary>
    /// Returns the server entry for the selected package with the given 1-based index. When there
    /// is no data or no match, it returns a newly created default entry.
    /// </summary>
    private MISSION_PACKAGE_DATA GetMissionPackageData(int Index = 1)
    {
        if (JCNetworkManager.Instance.m_pMissionPackageData != null)
        {            
            for (int i = 0; i < JCNetworkManager.Instance.m_pMissionPackageData.Length; ++i)
            {
                if (JCNetworkManager.Instance.m_pMissionPackageData[i].m_Group == m_SelectPackage && JCNetworkManager.Instance.m_pMissionPackageData[i].m_Index == Index)
                {
                    return JCNetworkManager.Instance.m_pMissionPackageData[i];
                }
            }
        }
        return new MISSION_PACKAGE_DATA();
    }

    private bool IsMissionPackageData()
    {
        return IsMissionPackageData(m_SelectPackage);
    }

    /// <summary>
    /// Static so that ShowCheck and SelectPackage can test a package by ID; it returns true when
    /// any server entry belongs to that group.
    /// </summary>
    private static bool IsMissionPackageData(int PackageID)
    {
        if (JCNetworkManager.Instance.m_pMissionPackageData != null)
        {
            for (int i = 0; i < JCNetworkManager.Instance.m_pMissionPackageData.Length; ++i)
            {
                if (JCNetworkManager.Instance.m_pMissionPackageData[i].m_Group == PackageID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Counts the definitions that pass the same filter used by Refresh and Update, so the row
    /// count matches their loops. Null entries pass this filter and are counted.
    /// </summary>
    private int GetMissionPackageSize()
    {
        System.Collections.Generic.List<MissionPackage> ListMissionPackage = DataManager.Instance().GetMissionPackageDic();
        if (ListMissionPackage == null)
            return 0;

        int Index = 0;
        foreach (MissionPackage pMission in ListMissionPackage)
        {
            if (pMission != null && pMission.m_iPackageID != m_SelectPackage)
            {
                continue;
            }
            ++Index;
        }
        return Index;
    }

	/// <summary>
	/// Redraws the whole screen for the selected package; bFirst also scrolls the list back to the
	/// top.
	/// </summary>
	public void Refresh (bool bFirst)
	{
        // Data for the selected package means the buy camera is hidden; without data it is shown
        // with its price and texture.
        if (IsMissionPackageData() == true)
            SwitchCamera(true);
        else
            SwitchCamera(false);

        System.Collections.Generic.List<global::MissionPackage> ListMissionPackage = DataManager.Instance().GetMissionPackageDic();
        if (ListMissionPackage == null)
            return;

        // Sizes the panel to the number of rows before any row is filled, so GetPanel(Index) below
        // has a row for each mission.
        m_MissionPanel.ResetUICount(GetMissionPackageSize(), true);
		m_MissionPanel.Refresh (false);
		
        int Index = 0;
        // One entry is reused across rows; when the network data is null it is never Set, so every
        // row sees its default values.
        MISSION_PACKAGE_DATA MissionPackage = new MISSION_PACKAGE_DATA();

        bool bClear = false;
        bool bget = false;
        bool bIng = true;

		foreach (global::MissionPackage pMission in ListMissionPackage)
        {
            if (pMission != null && pMission.m_iPackageID != m_SelectPackage)
            {
                continue;
            }

			PanelItemInfo PanelInfo = m_MissionPanel.GetPanel(Index);
			if (PanelInfo != null)
			{
				if (JCNetworkManager.Instance.m_pMissionPackageData != null)
				{
					// The n-th definition of the package, counting from 0, is paired with server
					// index n + 1. This assumes the definitions are listed in the same order as
					// the server indices.
					MissionPackage.Set(GetMissionPackageData(Index + 1));
				}

				if (MissionPackage.m_State == (int)EMissionState.EMissionState_Clear)
				{
					bClear = true;
				}
				else
				{
					bClear = false;
				}

				// Reaching the goal marks the row as claimable and no longer waiting; SetItemUI
				// then hides Reward again if the mission is already cleared.
				if (IsGet(pMission, MissionPackage.m_Value))
				{
					bget = true;
					bIng = false;
				}
				else
				{
					bget = false;
					bIng = true;
				}

				SetItemUI(pMission, PanelInfo.pPanelRootObj, bClear, bget, bIng, MissionPackage.m_Value, GetMaxCount(pMission));
			}
            ++Index;
		}
		// Allocated after the rows are filled, with every flag false, so the next Update sets
		// icons for all visible rows.
		m_bShowUI = new bool[m_MissionPanel.GetPanelCount ()];
		if (bFirst == true)
		{
			SetScroll(0, bFirst);
        }

        UIButton[] Buttons = m_pParent.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < Buttons.Length; ++i)
        {
            switch (Buttons[i].name)
            {
                case "SelectButton":
                    switch (Buttons[i].transform.parent.name)
                    {
                        case "Select1":
                            // Each select button shows the new badge when its package has a
                            // mission that is still in progress but has reached its goal.
                            SetNewIcon(Buttons[i].gameObject, "HaienBlessNew", IsNew(20156));
                            break;
                        case "Select2":
                            SetNewIcon(Buttons[i].gameObject, "HaienBlessNew", IsNew(20127));
                            break;
                        case "Select3":
                            SetNewIcon(Buttons[i].gameObject, "HaienBlessNew", IsNew(20155));
                            break;
                        case "Select4":
                            SetNewIcon(Buttons[i].gameObject, "HaienBlessNew", IsNew(20157));
                            break;
                    }
                    break;
            }
        }
	}

	/// <summary>
	/// Moves the list with NGUI's SpringPanel so that row iPos is at the top, clamping the position
	/// near the end of the list.
	/// </summary>
	public void SetScroll(int iPos, bool bFirst)
	{
		GameObject pParentGameObj = m_MissionPanel.GetParent();
		if (pParentGameObj == null)
		{
			return;
		}

		if (m_MissionPanel.m_pOwnerGrid == null)
		{
			return;
		}

		SpringPanel[] Spring = pParentGameObj.GetComponentsInChildren<SpringPanel>();	
		if (Spring == null)
		{
			return;
		}

		// The visible row count is the clip height divided by the cell height, with both cast to
		// int first. For example, a clip of 620 with cells of 150 gives 4 rows.
		int ClipItemCount = (int)m_MissionPanel.m_pOwnerPanel.clipRange.w / (int)m_MissionPanel.m_pOwnerGrid.cellHeight;

		float Pos = 0.0f;
		// Near the end, the row is clamped so the last rows fill the view, and Pos takes up the
		// leftover pixels. With 620, 150, 6 rows and iPos 5, iPos becomes 2 and Pos is 620 - 600 =
		// 20.
		if (iPos >= m_MissionPanel.GetPanelCount() - ClipItemCount)
		{
			iPos = m_MissionPanel.GetPanelCount() - ClipItemCount;
			Pos = m_MissionPanel.m_pOwnerPanel.clipRange.w - (ClipItemCount * m_MissionPanel.m_pOwnerGrid.cellHeight);
		}

		// This value is the third argument of SpringPanel.Begin, which NGUI treats as spring
		// strength. The first scroll uses 100, and later scrolls use 10, which moves more slowly.
		float Time = 100.0f;
		if (bFirst == false)
		{
			Time = 10.0f;
		}

		// The target y is -455 plus iPos cell heights minus Pos. For example, iPos 2, cells of 150
		// and Pos 20 give -455 + 300 - 20 = -175. Only the first SpringPanel found is moved.
		SpringPanel.Begin(Spring[0].gameObject, new Vector3(Spring[0].transform.localPosition.x, (-145.0f - 310) + ((iPos * (m_MissionPanel.m_pOwnerGrid.cellHeight)) - Pos), 0.0f), Time);
	}


    /// <summary>
    /// A mission counts as reached when its goal is at or below the current value. For example,
    /// goal 10 and value 10 give true. Missions without a count have a goal of 1, so any value of 1
    /// or more reaches them.
    /// </summary>
    public static bool IsGet(MissionPackage pMission, int iValue)
    {
        if (GetMaxCount(pMission) <= iValue)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fills the children named Item1 to Item6 from the mission's reward arrays at positions 0 to
    /// 5. Each array must have an entry for every ItemN child present. The root object itself is
    /// skipped.
    /// </summary>
    public void SetItemIcon(GameObject pObj, MissionPackage pMission)
    {
        if (pObj == null || null == pMission)
        {
            return;
        }

        Transform[] Transforms = pObj.GetComponentsInChildren<Transform>(true);
        int i = 0;
        int j = 0;
        for (i = 0; i < Transforms.Length; ++i)
        {
            if (Transforms[i] == null || pObj == Transforms[i].gameObject)
            {
                continue;
            }

            for (j = 0; j < 6; ++j)
            {
                if (Transforms[i].name == "Item" + (j + 1))
                {
                    SetItemUI(Transforms[i].gameObject, pMission.m_iItemTID[j], pMission.m_iItemCount[j], pMission.m_MissionImg[j]);
                }
            }
        }
    }

    /// <summary>
    /// Sets a mission row's state markers, title and progress. Reward shows when the goal is
    /// reached but not cleared, Complete when cleared, and Wait when neither is true; Ing is always
    /// hidden.
    /// </summary>
    public void SetItemUI(MissionPackage pMission, GameObject pObj, bool bClear, bool bGet, bool bIng, int Count, int Max)
    {
        if (pObj == null || null == pMission)
        {
            return;
        }
        
        Transform[] Transforms = pObj.GetComponentsInChildren<Transform>(true);
        int i = 0;
        int j = 0;
        for (i = 0; i < Transforms.Length; ++i)
        {
            if (Transforms[i] == null || pObj == Transforms[i].gameObject)
            {
                continue;
            }

            if (Transforms[i].name == "Reward")
            {
                if ((bGet == true) && (bClear == false))
                {
                    Transforms[i].gameObject.SetActive(true);
                }
                else
                {
                    Transforms[i].gameObject.SetActive(false);
                }
            }

            if (Transforms[i].name == "Complete")
            {
                if (bClear == true)
                {
                    Transforms[i].gameObject.SetActive(true);
                }
                else
                {
                    Transforms[i].gameObject.SetActive(false);
                }
            }

            if (Transforms[i].name == "Ing")
            {
                Transforms[i].gameObject.SetActive(false);
            }

            if (Transforms[i].name == "Wait")
            {
                if ((bClear == false) && (bIng == true))
                {
                    Transforms[i].gameObject.SetActive(true);
                }
                else
                {
                    Transforms[i].gameObject.SetActive(false);
                }
            }

            
            if (Transforms[i].name == "MissionTitleLabel")
            {
                UILabel KindLabel = Transforms[i].gameObject.GetComponent<UILabel>();
                if (KindLabel != null)
                {
                    KindLabel.text = pMission.m_MissionName;
                }
                // The title is handled, so the remaining name checks are skipped for this child.
                continue;
            }

            if (Transforms[i].name == "GaugeLabel")
            {
                UILabel Label = Transforms[i].GetComponent<UILabel>();
                if ( Label == null) 
                {
                    continue;
                }
                // Count is not clamped, so the label can read above the goal, for example 12/10.
                Label.text = "" + Count + "/" + Max;
            }
            else if (Transforms[i].name == "GaugeBar")
            {
                UISprite Gauge = Transforms[i].GetComponent<UISprite>();
                if ( Gauge == null )  
                {
                    continue;
                }
                float Percent = 0;
                // A goal of 0 would divide by zero, so the fill stays at 0. For example, 3 of 10
                // gives a fill of 0.3.
                if (Max > 0)
                {
                    Percent = (float)Count / (float)Max;
                }
                Gauge.fillAmount = Percent;
            }
        }
    }

    /// <summary>
    /// Fills one reward slot. An item TID missing from the item data hides the slot. A non-empty
    /// sprite name replaces the standard item icon with that sprite.
    /// </summary>
    public void SetItemUI(GameObject pObj, int iTID, int iCount, string strSpriteName)
    {
        if (pObj == null )
        {
            return;
        }

        ItemBase pItemBase = DataManager.Instance().GetItemData(iTID);
        if (null == pItemBase) 
        {
            pObj.SetActive(false);
            return;
        }

        // The 0.5 is passed through to SetIconTip unchanged.
        SetIconTip(iTID, pObj, iCount, 0.5f);

        pObj.SetActive(true);

        Transform[] Transforms = pObj.GetComponentsInChildren<Transform>(true);
        int i = 0;
        for (i = 0; i < Transforms.Length; ++i)
        {
            if (Transforms[i].name == "ItemIcon")
            {
                if (true == string.IsNullOrEmpty(strSpriteName))
                {
                    SetIconUI(pItemBase.iID, Transforms[i].gameObject, 0, 0, 0, iCount, 1, null, 1f, true);
                }
                else 
                {
                    Transforms[i].gameObject.SetActive(false);
                }
            }
            else if (Transforms[i].name == "ImgSprite")
            {
                UISprite ReceiptImgSprite = Transforms[i].GetComponent<UISprite>();
                if (ReceiptImgSprite == null)
                {
                    continue;
                }
                if (false == string.IsNullOrEmpty(strSpriteName))
                {
                    ReceiptImgSprite.gameObject.SetActive(true);
                    ReceiptImgSprite.spriteName = strSpriteName;
                    ReceiptImgSprite.bMakePixelPerfect = true;
                    ReceiptImgSprite.MakePixelPerfect();
                }
                else
                {
                    ReceiptImgSprite.gameObject.SetActive(false);
                }
            }
            else if (Transforms[i].name == "ItemNameLabel")
            {
                UILabel NameLabel = Transforms[i].GetComponent<UILabel>();
                if (NameLabel == null)
                {
                    continue;
                }
                NameLabel.text = pItemBase.pItemName;
            }
            else if (Transforms[i].name == "NumberLabel")
            {
                UILabel CntLabel = Transforms[i].GetComponent<UILabel>();
                if (CntLabel == null)
                {
                    continue;
                }
                // Character items with a count of 999 or more show as x 1. The upgrade stone shows
                // the bare number, and every other item shows x and the count.
                if ((pItemBase.iItemGroup == (int)EItemGroup.EItemGroup_Character) && (iCount >= 999))
                {
                    CntLabel.text = string.Format("x {0}", 1);
                }
                else if (pItemBase.iID == (int)EItem.EItem_UpgradeStone)
                {
                    CntLabel.text = string.Format("{0}", iCount);
                }
                else
                {
                    CntLabel.text = string.Format("x {0}", iCount);
                }
            }
        }
    }


    /// <summary>
    /// Returns the goal value for a mission: m_iReq[3] for counted mission types, 1 for the others,
    /// and 0 for null. Counted types need m_iReq to have at least four entries.
    /// </summary>
    public static int GetMaxCount(MissionPackage pMission)
    {
        if (pMission == null)
        {
            return 0;
        }

        if (GetMissionUseCount(pMission) == true)
            return pMission.m_iReq[3];
        else
            return 1;
    }

    /// <summary>
    /// Tells whether a mission type is measured by a count. Types not named here, and UserLevel,
    /// FriendCount, SpecialMissionClear, SpecificCharacter and CharacterRare, return false, so
    /// their goal is 1.
    /// </summary>
    public static bool GetMissionUseCount(MissionPackage pMission)
    {
        if (pMission == null)
        {
            return false;
        }

        switch ((ESpecialMissionType)pMission.m_iMissionType)
        {
            case ESpecialMissionType.ESpecialMissionType_StagePlay:
            case ESpecialMissionType.ESpecialMissionType_StageMonsterKill:
            case ESpecialMissionType.ESpecialMissionType_StageLevel:
            case ESpecialMissionType.ESpecialMissionType_StageItem:
                return true;
            case ESpecialMissionType.ESpecialMissionType_UserLevel:
                return false;
            case ESpecialMissionType.ESpecialMissionType_RandomBox:
            case ESpecialMissionType.ESpecialMissionType_CashPoint:
            case ESpecialMissionType.ESpecialMissionType_GamePoint:
            case ESpecialMissionType.ESpecialMissionType_Post:
            case ESpecialMissionType.ESpecialMissionType_FriendGive:
                return true;
            case ESpecialMissionType.ESpecialMissionType_FriendCount:
                return false;
            case ESpecialMissionType.ESpecialMissionType_FriendHelp:
            case ESpecialMissionType.ESpecialMissionType_AchievementClear:
                return true;
            case ESpecialMissionType.ESpecialMissionType_SpecialMissionClear:
                return false;
            case ESpecialMissionType.ESpecialMissionType_EquipmentGet:
            case ESpecialMissionType.ESpecialMissionType_EquipmentProduce:
            case ESpecialMissionType.ESpecialMissionType_EquipmentDismantle:
            case ESpecialMissionType.ESpecialMissionType_EquipmentSell:
            case ESpecialMissionType.ESpecialMissionType_EquipmentWear:
            case ESpecialMissionType.ESpecialMissionType_UnEquipment:
            case ESpecialMissionType.ESpecialMissionType_EquipmentUpgrade:
            case ESpecialMissionType.ESpecialMissionType_EquipmentMagical:
            case ESpecialMissionType.ESpecialMissionType_EquipmentOptionChange:
            case ESpecialMissionType.ESpecialMissionType_GoldDungeon:
            case ESpecialMissionType.ESpecialMissionType_DailyDungeon:
            case ESpecialMissionType.ESpecialMissionType_Dungeon:
            case ESpecialMissionType.ESpecialMissionType_DailyConquestPlay:
            case ESpecialMissionType.ESpecialMissionType_DailyConquestPoint:
            case ESpecialMissionType.ESpecialMissionType_DailyConquestStore:
            case ESpecialMissionType.ESpecialMissionType_RaidPlay:
            case ESpecialMissionType.ESpecialMissionType_RaidPoint:
            case ESpecialMissionType.ESpecialMissionType_RaidStore:
            case ESpecialMissionType.ESpecialMissionType_ArenaPlay:
            case ESpecialMissionType.ESpecialMissionType_ArenaPoint:
            case ESpecialMissionType.ESpecialMissionType_ArenaStore:
            case ESpecialMissionType.ESpecialMissionType_ExploreVoyagePlay:
            case ESpecialMissionType.ESpecialMissionType_SearchExploreIsland:
            case ESpecialMissionType.ESpecialMissionType_GuildAttendance:
            case ESpecialMissionType.ESpecialMissionType_GuildWarPlay:
            case ESpecialMissionType.ESpecialMissionType_GuildPoint:
            case ESpecialMissionType.ESpecialMissionType_GuildStore:
                return true;
            case ESpecialMissionType.ESpecialMissionType_SpecificCharacter:
            case ESpecialMissionType.ESpecialMissionType_CharacterRare:
                return false;
            case ESpecialMissionType.ESpecialMissionType_CharacterUpgrade:
                return true;
            case ESpecialMissionType.ESpecialMissionType_ExpPotion:
            case ESpecialMissionType.ESpecialMissionType_WearMaterial:
            case ESpecialMissionType.ESpecialMissionType_SkillUpgrade:
            case ESpecialMissionType.ESpecialMissionType_WorldArena:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true when the server holds mission data for any of the four packages, checked in
    /// select-button order.
    /// </summary>
    public static bool ShowCheck()
    {
        if (IsMissionPackageData(20156) == true)
            return true;
        if (IsMissionPackageData(20127) == true)
            return true;
        if (IsMissionPackageData(20155) == true)
            return true;
        if (IsMissionPackageData(20157) == true)
            return true;

        return false;
    }
}
