/*
 * Runs the stage-start screen in the lobby. It finds its widgets by name under m_pParent and shows
 * the stage's stars, the energy or mine-coin counter, the boss-chance count, the booster toggles
 * and the instant-clear price, with a separate branch for mine stages throughout. The Start button
 * passes several checks and then opens FriendSelUI; after that, StartGame, OnEnterStage and the
 * per-frame CheckPlayStage switch to the game scene once FriendSelUI's start effect ends. The
 * Complete button sends an instant-clear request through SendComplete, and OnLeave handles the
 * reply. Closing runs a frame countdown in Update that ends in ReleaseUI. Booster choices live in
 * DataManager arrays indexed by the stage's world and are saved on Release when one changed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// UIManager registers this screen under the name "MapStartUI"; ReleaseUI removes it by that name.
/// Most public methods are callbacks handed to UIManager popups or to network requests, so they run
/// later, after the request or popup that they answer.
/// </summary>
public class MapStartUI : UIBase
{
    /// <summary>
    /// Number of Update calls left before ReleaseUI runs. While it is above zero, OnClick ignores
    /// input, CloseUI does nothing and IsPossibleClose returns false. Trace for 2: the next Update
    /// sets it to 1 and returns true; the one after that sets it to 0, calls ReleaseUI and returns
    /// false.
    /// </summary>
    protected int m_iCloseCount = 0;

    protected UISprite m_pSpriteCoin = null;
    protected UILabel m_pPlayCoinLabel = null;
    protected UILabel m_pLabelTimeNumber = null;
    protected UILabel m_pLabelBossChance = null;
    protected UIButton m_pButtonBossChance = null;

    /// <summary>
    /// Bound in Refresh to the sprite named "InstanceItem". RefreshTimeNumber switches it between
    /// the time-item icon and the gem icon, so Refresh must bind it before RefreshTimeNumber first
    /// runs.
    /// </summary>
    public UISprite m_pInstanceItem = null;

    protected UISprite[] m_pStarUI = new UISprite[3];
    public UIButton m_pButtonHero = null;

    /// <summary>
    /// Handles the party slots. Create links it to this UI, OnClick sends it any button name not
    /// handled here, and Update ticks it. Its m_iPayAmount is the energy cost that the Complete
    /// button checks and that FriendSelUI receives.
    /// </summary>
    public ModeStart m_pModeStart = new ModeStart();

    /// <summary>
    /// Set by SendComplete while an instant-clear request is out and cleared first thing in
    /// OnLeave. OnClick drops every click while it is set.
    /// </summary>
    protected bool m_bServerWait;

    /// <summary>
    /// Set once a start request is sent. It blocks OnClick and stops CloseUI from restoring the
    /// previous screens. OnEnterStage clears it only on failure.
    /// </summary>
    public bool m_bReadyStage;
    /// <summary>
    /// Set by a successful OnEnterStage and consumed by CheckPlayStage, which changes the scene
    /// once the FriendSelUI effect has finished.
    /// </summary>
    public bool m_bStageSuccess;
    /// <summary>
    /// True when any spawn entry of the selected stage has m_Boss == 1. Refresh sets it, and
    /// OnLeave uses it to decide whether to redraw the boss-chance label.
    /// </summary>
    public bool m_bBoss;
    /// <summary>
    /// True from SendComplete until the result UI exists or the request fails. OnClick blocks on it
    /// together with the static StageInstanceCompleteUI.m_bServerWait.
    /// </summary>
    protected bool m_bStageInstanceComplete;

    /// <summary>
    /// Set when CloseUI has to recreate MapSelUI. Until the map reports loaded, Update skips all
    /// other work and clicks and closes are ignored. After that, a 2-frame close countdown starts.
    /// </summary>
    protected bool m_bMapSelLoad = false;

    protected StageInstanceCompleteUI m_pStageInstanceCompleteUI = null;

    protected UIButton m_pEXPBoost = null;
    protected UIButton m_pItemBoost = null;

    /// <summary>
    /// Becomes true only when BoosterItemCheakChange stores a value different from the one it read.
    /// Release then persists the booster arrays once.
    /// </summary>
    protected bool m_bBoosterItemChange = false;

    /// <summary>
    /// Captured in Create before Refresh runs. A mine stage moves RewardPanel to (0,-70,0), and
    /// Refresh uses this copy to put it back for other stages.
    /// </summary>
    protected Vector3 m_pRewardPanelFirstPosition = new Vector3();
    protected Vector3 m_pBoosterPanelFirstPosition = new Vector3();
    
    /// <summary>
    /// Inventory entry whose etc data has iID eTEMID_TimeAcc, found by RefreshTimeNumber. It keeps
    /// its last value when a later scan finds no such entry.
    /// </summary>
    public JCItemMaterial m_pTimeScrollItem = null;
    /// <summary>
    /// True when RefreshTimeNumber found no time item, so the instant clear costs gems. The
    /// Complete button then opens a purchase popup before SendComplete. The mine branch of
    /// RefreshTimeNumber leaves it unchanged.
    /// </summary>
    protected bool m_bTimeNumberZero = false;

    /// <summary>
    /// The two booster kinds. The value selects the button, the item-ID table and the DataManager
    /// flag array, and PopupCallBack_BoosterGoBuyPage also passes it as an int selection to
    /// PackageShopUI.
    /// </summary>
    public enum EBOOSTERITEM
    {
        E_EXP = 0,
        E_ITEM,
    }

    private EBOOSTERITEM ePackageShopUI_BoosterItem = EBOOSTERITEM.E_EXP;

    /// <summary>
    /// The order matters here. The panel positions must be copied before the Refresh at the end,
    /// because Refresh writes them back. m_bBoosterItemChange is reset before Refresh, so a flag
    /// that Refresh forces off for lack of items still counts as a change and is saved on Release.
    /// </summary>
    public override void Create()
    {
        base.Create();

        m_pModeStart.Create(m_pParent, this);
        m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_Stage, false);

        // Passing true includes inactive children, so panels that start hidden are still found.
        Transform[] pObject = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int iCnt = 0; iCnt < pObject.Length; iCnt++ )
        {
            if (pObject[iCnt].name == "ScorePanel")
            {
                if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
                {
                    pObject[iCnt].gameObject.SetActive(false);
                }
            }
            else if (pObject[iCnt].name == "RewardPanel")
            {
                // The position is copied by value. Later moves of the panel do not change this
                // stored starting point.
                m_pRewardPanelFirstPosition = new Vector3(pObject[iCnt].localPosition.x, pObject[iCnt].localPosition.y, pObject[iCnt].localPosition.z);
            }
            else if (pObject[iCnt].name == "BoostPanel")
            {
                m_pBoosterPanelFirstPosition = new Vector3(pObject[iCnt].localPosition.x, pObject[iCnt].localPosition.y, pObject[iCnt].localPosition.z);
            }
        }

        UIButton[] pButton = m_pParent.GetComponentsInChildren<UIButton>(true);
        for (int iCnt = 0; iCnt < pButton.Length; iCnt++)
        {
            if (pButton[iCnt].name == "HeroButton")
            {
                m_pButtonHero = pButton[iCnt];
                // Marks the hero button with a new-item image when the network manager reports new
                // heroes. SetActive repeats this each time the screen is shown.
                SetNewIcon(m_pButtonHero.gameObject, "Newimg", JCNetworkManager.Instance.IsCheckHeroNew());
                break;
            }
        }

        UISprite[] pSprite = m_pParent.GetComponentsInChildren<UISprite>(true);
        for (int iCnt = 0; iCnt < pSprite.Length; iCnt++)
        {
            if (pSprite[iCnt].name == "PlayCoin")
            {
                m_pSpriteCoin = pSprite[iCnt];

                // Mine stages pay with mine coins, so the coin icon and its scale are swapped.
                // SetActive(true) puts back "PlayCoinIcon" at 32x48 for other stage types.
                if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
                {
                    m_pSpriteCoin.spriteName = "GoldDungeonIcon";
                    m_pSpriteCoin.transform.localScale = new Vector3(42, 44, 1);
                }
            }
        }
        
        m_bBoosterItemChange = false;

        // Sets the mine-coin tip for every stage type here. SetActive(true) overwrites it with the
        // play-coin tip when the stage is not a mine stage.
        SetTip("CoinButton", DataManager.Instance().GetGameText("MineCoin"), DataManager.Instance().GetGameText("MineCoinTip"), 0, 0, 0.5f);

        // Binds the remaining labels and buttons and sets panel visibility. Update,
        // RefreshTimeNumber and RefreshBossChance depend on the fields it fills.
        Refresh();
    }
    
    public GameObject GetSMissionButton()
    {
        return m_pModeStart.GetSMissionButton();
    }
    
    public void SetSMissionRefresh()
    {
        m_pModeStart.SetSMissionRefresh();
    }

    /// <summary>
    /// Runs when FriendSelUI is created and passes it the energy cost of the current party setup.
    /// </summary>
    public void Accest_FriendSelUI_Callback(UIBase pUI, int iSel)
    {
        FriendSelUI pFriendSelUI = pUI as FriendSelUI;
        if (pFriendSelUI == null)
        {
            return;
        }
        pFriendSelUI.SetPayCount(m_pModeStart.m_iPayAmount);
    }

    /// <summary>
    /// Creation callback of the equipment-full popup. It writes "owned/limit" in red into the
    /// popup's EquipMaxLabel. The limit is the ItemInvenPlus benefit for the player's current
    /// level. Example: 100 owned with a limit of 100 shows "100/100".
    /// </summary>
    public void OnMaxEquip(UIBase pUI, int iSel)
    {
        // 장비 정보
        GameObject pEquipPanel = pUI.GetParentUI();

        UILabel[] pComponent = pEquipPanel.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pComponent.Length; i++)
        {
            if (pComponent[i].name == "EquipMaxLabel")
            {
                UserExpData expdata = DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV());

                if (expdata != null)
                {
                    SetColor(pComponent[i], Color.red);
                    pComponent[i].text = JCNetworkManager.Instance.GetEquipItemCount() + "/" + expdata.Benefit[(int)EAllianceEffectType.EAllianceEffectType_ItemInvenPlus];

                    pComponent[i].gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Answer to the equipment-full popup. OK removes FormationUI if it exists and opens InvenUI;
    /// OnInvenUI then hides this screen and jumps to the equipment menu. Cancel does nothing.
    /// </summary>
    public void ReqMaxEquip(bool bOk)
    {
        if (bOk)
        {
            if (UIManager.Instance().GetUI("FormationUI") != null)
            {
                UIManager.Instance().RemoveUI("FormationUI");
            }

            UIManager.Instance().AddUI("InvenUI", OnInvenUI);
        }
    }

    public void OnInvenUI(UIBase pUI, int iSel)
    {
        // Only hides this screen and does not remove it, so the stage selection stays alive behind
        // the inventory.
        SetActive(false);

        AllBGUI pBGUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
        if (pBGUI != null)
        {
            pBGUI.SetActiveTopMenu(true);
        }

        InvenUI pbUi = pUI as InvenUI;
        if (pbUi != null)
        {
            pbUi.GoEquipMenu();
        }

    }


    /// <summary>
    /// Maps the stage's 1-based world number to one of three item IDs for the given booster kind.
    /// Example: world 2 with E_ITEM returns eTEMID_ITEMUP_LV2. A world outside 1..3 logs an error
    /// and returns -1, and callers treat a negative value as no booster.
    /// </summary>
    public int GetBoosterItemID(EBOOSTERITEM eBooster)
    {
        StageInfo stageData = null;
        if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
        {
            stageData = DataManager.Instance().GetMineStageInfo(JCNetworkManager.Instance.GetSelStage());
        }
        else
        {
            stageData = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
        }

        int[] iBoosterExp = { (int)ETEMID.eTEMID_EXPUP_LV1, (int)ETEMID.eTEMID_EXPUP_LV2, (int)ETEMID.eTEMID_EXPUP_LV3 };
        int[] iBoosterItem = { (int)ETEMID.eTEMID_ITEMUP_LV1, (int)ETEMID.eTEMID_ITEMUP_LV2, (int)ETEMID.eTEMID_ITEMUP_LV3 };

        // Catches both 0 and worlds above the table size before either array is indexed.
        if (stageData.m_World - 1 < 0 || stageData.m_World - 1 >= iBoosterExp.Length || stageData.m_World - 1 >= iBoosterItem.Length)
        {
            DataManager.LogError("BoosterItemCheak() Difficult NotSetting : " + stageData.m_World);
            return -1;
        }


        switch (eBooster)
        {
            case EBOOSTERITEM.E_EXP:
                {
                    return iBoosterExp[stageData.m_World - 1];
                }
            case EBOOSTERITEM.E_ITEM:
                {
                    return iBoosterItem[stageData.m_World - 1];
                }
        }

        return -1;
    }

    /// <summary>
    /// Computes the new on/off state of a booster, stores it in DataManager, notes whether it
    /// changed, and redraws the booster button. It returns the owned item count. With
    /// bDefaultSetting false, as on a click, the stored flag is flipped; with true, as on refresh,
    /// it is kept. Either way a count of 0 forces it off. Example: stored false with 3 owned,
    /// clicked, becomes true; stored true with 0 owned, refreshed, becomes false.
    /// </summary>
    public int BoosterItemCheakChange(EBOOSTERITEM eBooster, bool bDefaultSetting = false)
    {
        //현재 데이타.
        StageInfo stageData = null;
        if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
        {
            stageData = DataManager.Instance().GetMineStageInfo(JCNetworkManager.Instance.GetSelStage());
        }
        else
        {
            stageData = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
        }

        UIButton pButton = null;

        int iItemCnt = 0;

        JCItemMaterial pData = null;
        ItemBase pItem = null;

        bool bNowSet = false;
        bool bNewSet = false;

        // The world number cast to Differ serves as the index into both DataManager booster
        // arrays, here and in StartGame and SendComplete.
        Differ eDifficulty = (Differ)stageData.m_World;
        int iBoosterItemID = GetBoosterItemID(eBooster);
        if (iBoosterItemID < 0)
        {
            DataManager.LogError("BoosterItemCheak() Difficult NotSetting : " + stageData.m_World);
            return 0;
        }

        switch (eBooster)
        {
            case EBOOSTERITEM.E_EXP:
                {
                    pButton = m_pEXPBoost;

                    pData = JCNetworkManager.Instance.GetItemMaterialInfo(iBoosterItemID);
                    if (pData != null)
                    {
                        iItemCnt = pData.m_Count;
                    }
                    else
                    {
                        iItemCnt = 0;
                    }

                    pItem = DataManager.Instance().GetItemData(iBoosterItemID);

                    bNowSet = DataManager.Instance().m_bBoosterItem_GetExp[(int)eDifficulty];
                }
                break;
            case EBOOSTERITEM.E_ITEM:
                {
                    pButton = m_pItemBoost;
                    pData = JCNetworkManager.Instance.GetItemMaterialInfo(iBoosterItemID);
                    if (pData != null)
                    {
                        iItemCnt = pData.m_Count;
                    }
                    else
                    {
                        iItemCnt = 0;
                    }
                    if (iItemCnt <= 0)
                    {
                        bNewSet = false;
                    }

                    pItem = DataManager.Instance().GetItemData(iBoosterItemID);

                    bNowSet = DataManager.Instance().m_bBoosterItem_GetItem[(int)eDifficulty];
                }
                break;
        }

        // A click flips the stored state, while a refresh re-applies it, so redraws never change
        // the player's choice unless items run out.
        if (!bDefaultSetting)
        {
            bNewSet = !bNowSet;
        }
        else
        {
            bNewSet = bNowSet;
        }
        
        // Nobody can keep a booster on without owning one; this clamp is also what turns flags off
        // after the last item is used.
        if (iItemCnt <= 0)
        {
            bNewSet = false;
        }

        switch (eBooster)
        {
            case EBOOSTERITEM.E_EXP:
                {
                    DataManager.Instance().m_bBoosterItem_GetExp[(int)eDifficulty] = bNewSet;
                }
                break;
            case EBOOSTERITEM.E_ITEM:
                {
                    DataManager.Instance().m_bBoosterItem_GetItem[(int)eDifficulty] = bNewSet;
                }
                break;
        }

        // Only a real change marks the data for saving, so refreshes that change nothing cause no
        // write on Release.
        if (bNowSet != bNewSet)
        {
            m_bBoosterItemChange = true;
        }

        //버튼이 없으면 리턴.
        if (pButton == null)
        {
            return iItemCnt;
        }

        if(pItem != null)
        {
            // Shows the item icon with its count and attaches the item's name and description as a
            // tip.
            SetIconUI(pItem.iID, pButton.gameObject, 0, 0, 0, iItemCnt);
            SetTip(pButton.gameObject, pItem.pItemName, pItem.pItemDescription, 0, 0, 0.5f);
        }

        Transform[] Children = pButton.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < Children.Length; ++i)
        {
            switch(Children[i].name)
            {
                // Both booster buttons use a child named "EXPCheck" as the on-mark, which is shown
                // exactly when the new state is on.
                case "EXPCheck":
                    {
                        if(bNewSet)
                        {
                            Children[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            Children[i].gameObject.SetActive(false);
                        }
                    }
                    break;
                case "QuantityLabel":
                    {
                        UILabel pLabel = Children[i].GetComponent<UILabel>();
                        if(pLabel != null)
                        {
                            // Item ID 2004 shows the bare count. Every other item gets an "x"
                            // prefix, so 5 owned shows as "x5".
                            if (pItem != null && pItem.iID == 2004)
                            {
                                pLabel.text = string.Empty + iItemCnt;
                            }
                            else
                            {
                                pLabel.text = "x" + iItemCnt;
                            }
                        }
                    }
                    break;
            }
        }
        
        return iItemCnt;
    }

    /// <summary>
    /// Popup answer. OK opens PackageShopUI with the booster kind as its selection value;
    /// UICallback_PackageShopUI then hides this screen and switches the shop to the Etc panel.
    /// </summary>
    public void PopupCallBack_BoosterGoBuyPage(bool bOk)
    {
        if (bOk == false)
        {
            return;
        }

        UIManager.Instance().AddUI("PackageShopUI", UICallback_PackageShopUI, (int)ePackageShopUI_BoosterItem);
    }

    public void UICallback_PackageShopUI(UIBase pUI, int iSel)
    {
        PackageShopUI pPackageShopUI = pUI as PackageShopUI;
        if(pPackageShopUI == null)
        {
            return;
        }

        SetActive(false);
        pPackageShopUI.SetPanel(EPackageProductType.EPackageProductType_Etc);
    }


    /// <summary>
    /// Click handler for a booster button. It toggles the booster through BoosterItemCheakChange
    /// and reads the stored flag back. The clamp in that call forces the flag off at zero count, so
    /// every click with no items reaches the popup below.
    /// </summary>
    private void OnBoosterClick(EBOOSTERITEM eBoosterType)
    {
        //현재 데이타.
        StageInfo stageData = null;
        if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
        {
            stageData = DataManager.Instance().GetMineStageInfo(JCNetworkManager.Instance.GetSelStage());
        }
        else
        {
            stageData = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
        }
        
        Differ eDifficulty = (Differ)stageData.m_World;
        
        int iItemCnt = 0;
        bool bSet = false;

        //갯수 , 설정 상태 가져오기.
        iItemCnt = BoosterItemCheakChange(eBoosterType);

        switch (eBoosterType)
        {
            case EBOOSTERITEM.E_EXP:
                {
                    bSet = DataManager.Instance().m_bBoosterItem_GetExp[(int)eDifficulty];
                }
                break;
            case EBOOSTERITEM.E_ITEM:
                {
                    bSet = DataManager.Instance().m_bBoosterItem_GetItem[(int)eDifficulty];
                }
                break;
        }

        if (iItemCnt <= 0 && bSet == false)
        {
            bool bDefaultAction = false;

            // Checks each package product type from 0 up to EPackageProductType_Max - 1. It stops
            // at the first shop that contains this booster, which selects the "sold in shop"
            // message instead of the "not for sale" one. Both popups have only an OK button.
            for(int i = 0; i < (int)EPackageProductType.EPackageProductType_Max; ++i)
            {
                if(DataManager.Instance().SetFindItemInPackageShop((EPackageProductType)i, GetBoosterItemID(eBoosterType)))
                {
                    bDefaultAction = true;
                    break;
                }
            }

            if(bDefaultAction == true)
            {
                UIManager.Instance().OpenPopup(null , null , DataManager.Instance().GetGameText("PopupUI_LackBoosterInfoWondershop") , ePopupType.ePopup_Basic , ePopupButtonType.eOK);
            }
            else
            {
                UIManager.Instance().OpenPopup(null , null , DataManager.Instance().GetGameText("PopupUI_LackBoosterNotSale") , ePopupType.ePopup_Basic , ePopupButtonType.eOK);
            }
        }
    }

    /// <summary>
    /// The guards run in order: an open tip, a pending server reply, an instant clear in flight, an
    /// open result UI, a stage already starting, a close countdown, and a map reload. Any of them
    /// drops the click before the name dispatch. Names not matched below go to m_pModeStart.
    /// </summary>
    public override void OnClick(GameObject gs)
    {
        if(IsTip() == true)
        {
            return;
        }

        if(m_bServerWait == true)
        {
            return;
        }

        if(m_bStageInstanceComplete || StageInstanceCompleteUI.m_bServerWait)
        {
            return;
        }

        if(UIManager.Instance().GetUI("StageInstanceCompleteUI") != null)
        {
            return;
        }

        if (m_bReadyStage)
        {
            return;
        }

        if (m_iCloseCount > 0)
        {
            return;
        }

        if (m_bMapSelLoad == true)
        {
            return;
        }

        if (gs.name == "CloseButton")
        {   
            CloseUI();
        }
        else if (gs.name == "EXPBoost")
        {
            OnBoosterClick(EBOOSTERITEM.E_EXP);
        }
        else if (gs.name == "ItemBoost")
        {
            OnBoosterClick(EBOOSTERITEM.E_ITEM);
        }
        else if (gs.name == "StartButton")
        {
            // bFriend records whether FriendSelUI was opened, and bPlayStage records whether the
            // start was refused by a popup. When no FriendSelUI opened, an existing ContinueUI
            // receives Stop(bPlayStage).
            bool bFriend = false;
            bool bPlayStage = true;

            // Refuses when every stage party slot is empty.
            if (JCNetworkManager.Instance.IsAllEmptyPlaySlot(EPlaySlotType.EPlaySlotType_Stage) == true)
            {
                UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("NeedOneParty"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                bPlayStage = false;
            }
            else
            {
                StageInfo pInfo = null;
                if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
                {
                    pInfo = DataManager.Instance().GetMineStageInfo(JCNetworkManager.Instance.GetSelStage());
                }
                else
                {
                    pInfo = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
                }

                bool bBossStage = false;
                for (int i = 0; i < pInfo.m_SpawnList.Count; i++)
                {
                    if (pInfo.m_SpawnList[i].m_Boss == 1)
                    {
                        bBossStage = true;
                        break;
                    }
                }

                UserExpData pUserData = DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV());
                // The equipment-full check is skipped while a ContinueUI exists. Otherwise
                // reaching the limit opens the inventory-full popup, whose OK leads to InvenUI.
                if (UIManager.Instance().GetUI("ContinueUI") == null &&
                    pUserData != null && JCNetworkManager.Instance.GetEquipItemCount() >= pUserData.Benefit[(int)EAllianceEffectType.EAllianceEffectType_ItemInvenPlus])
                {
                    UIManager.Instance().OpenPopup(ReqMaxEquip, OnMaxEquip, DataManager.Instance().GetGameText("EErrorType_EquipmentFull"), ePopupType.ePopup_EquipFull, ePopupButtonType.eOKCancel);
                    bPlayStage = false;
                }
                else if (bBossStage)
                {
                    int iBossCount = JCNetworkManager.Instance.GetBossStageResetCount(pInfo.m_Index);
                    int iBossCountMax = JCNetworkManager.Instance.GetBossStageResetCountMax(pInfo.m_Index);
                    int iBossPlayCount = JCNetworkManager.Instance.GetBossStagePlayCount(pInfo.m_Index);

                    // A boss stage with no plays left that already has a score offers a paid
                    // reset, and OnRefresh handles the purchase result. With a ContinueUI present
                    // no popup opens, and the code below calls Stop(true).
                    if (iBossPlayCount == 0
                        && JCNetworkManager.Instance.GetStageScore(pInfo.m_Index) > 0)
                    {
                        ContinueUI pContinueUI = (ContinueUI)UIManager.Instance().GetUI("ContinueUI");
                        if (pContinueUI == null)
                        {
                            UIManager.Instance().OpenBuyPopup(EUserActionType.EUserActionType_StageBossCountReset, 0, null, null, OnRefresh);
                        }
                    }
                    else
                    {
                        // Some slot is empty. The popup's OK still opens FriendSelUI through
                        // PopupNeedMoreUnit, so the player may start with a partial party.
                        if (UIManager.Instance().GetUI("ContinueUI") == null &&
                            JCNetworkManager.Instance.IsEmptyPlaySlot(EPlaySlotType.EPlaySlotType_Stage) == true)
                        {
                            UIManager.Instance().OpenPopup(PopupNeedMoreUnit, null, DataManager.Instance().GetGameText("notenoughparty"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);
                            bPlayStage = false;
                        }
                        else
                        {
                            UIManager.Instance().AddUI("FriendSelUI", Accest_FriendSelUI_Callback);
                            bFriend = true;
                        }
                    }
                }
                else if (UIManager.Instance().GetUI("ContinueUI") == null &&
                        JCNetworkManager.Instance.IsEmptyPlaySlot(EPlaySlotType.EPlaySlotType_Stage) == true)
                {
                    UIManager.Instance().OpenPopup(PopupNeedMoreUnit, null, DataManager.Instance().GetGameText("notenoughparty"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);
                    bPlayStage = false;
                }
                else
                {
                    UIManager.Instance().AddUI("FriendSelUI", Accest_FriendSelUI_Callback);
                    bFriend = true;
                }
            }

            if (bFriend == false)
            {
                ContinueUI pContinueUI = (ContinueUI)UIManager.Instance().GetUI("ContinueUI");
                if(pContinueUI != null)
                {
                    pContinueUI.Stop(bPlayStage);
                }
            }
        }
        else if (gs.name == "CompleteButton")
        {
            // The instant clear checks, in order: three stars on a non-mine stage, room in the
            // equipment inventory, enough energy for m_iPayAmount, and boss plays left. The first
            // failing check opens its popup and nothing is sent.
            bool bSend = false;

            UserExpData pUserData = DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV());
            if (JCNetworkManager.Instance.m_eStagePlayType != eSelStageType.MineStage &&
                JCNetworkManager.Instance.GetStageScore(JCNetworkManager.Instance.GetSelStage()) < 3)
            {
                UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("PopupUI_NeedStageStar"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            }
            else if (pUserData != null && JCNetworkManager.Instance.GetEquipItemCount() >= pUserData.Benefit[(int)EAllianceEffectType.EAllianceEffectType_ItemInvenPlus])
            {
                UIManager.Instance().OpenPopup(ReqMaxEquip, OnMaxEquip, DataManager.Instance().GetGameText("EErrorType_EquipmentFull"), ePopupType.ePopup_EquipFull, ePopupButtonType.eOKCancel);
            }
            else if (JCNetworkManager.Instance.GetEnergy() < m_pModeStart.m_iPayAmount)
            {
                // An empty message with the energy-shortage error code lets the money popup pick
                // its own text.
                UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)EServerErrorCode.EErrorCode_PLAYER_ENERGY_NOT_ENOUGH);
            }
            else
            {
                StageInfo pInfo = null;
                if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
                {
                    pInfo = DataManager.Instance().GetMineStageInfo(JCNetworkManager.Instance.GetSelStage());
                }
                else
                {
                    pInfo = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
                }

                bool bBossStage = false;
                for (int i = 0; i < pInfo.m_SpawnList.Count; i++)
                {
                    if (pInfo.m_SpawnList[i].m_Boss == 1)
                    {
                        bBossStage = true;
                        break;
                    }
                }

                if (bBossStage)
                {
                    int iBossCount = JCNetworkManager.Instance.GetBossStageResetCount(pInfo.m_Index);
                    int iBossCountMax = JCNetworkManager.Instance.GetBossStageResetCountMax(pInfo.m_Index);
                    int iBossPlayCount = JCNetworkManager.Instance.GetBossStagePlayCount(pInfo.m_Index);

                    // Same reset offer as on start. Here the reset popup opens even when a
                    // ContinueUI exists.
                    if (iBossPlayCount == 0
                        && JCNetworkManager.Instance.GetStageScore(pInfo.m_Index) > 0)
                    {
                        UIManager.Instance().OpenBuyPopup(EUserActionType.EUserActionType_StageBossCountReset, 0, null, null, OnRefresh);
                    }
                    else
                    {
                        bSend = true;
                    }
                }
                else
                {
                    bSend = true;
                }

                if (bSend == true)
                {
                    // Without a time item the clear costs gems, so a purchase popup asks first and
                    // SendCompleteFunc sends only on OK.
                    if (m_bTimeNumberZero)
                    {
                        UIManager.Instance().OpenBuyPopup("AddCoinPopupUI", EUserActionType.EUserActionType_StageImmediately, 0, 0, SendCompleteFunc, null);
                    }
                    else
                    {
                        SendComplete();
                    }
                }
            }
        }
        else if (gs.name == "HeroButton")
        {
            // If the character info screen is open, CombineUI and LocationUI are removed and it is
            // hidden. The lobby then builds the hero screen with this UI as its owner. CloseUI
            // later shows CharacterInfoUI again when HeroUI can close.
            CharacterInfoUI pcUI = (CharacterInfoUI)UIManager.Instance().GetUI("CharacterInfoUI");
            if (pcUI != null)
            {
                CombineUI pcbUI = (CombineUI)UIManager.Instance().GetUI("CombineUI");
                if(pcbUI != null)
                {
                    UIManager.Instance().RemoveUI("CombineUI");
                }
                LocationUI plUI = (LocationUI)UIManager.Instance().GetUI("LocationUI");
                if(plUI != null)
                {
                    UIManager.Instance().RemoveUI("LocationUI");
                }
                    
                pcUI.SetActive(false);
            }

            LobbyScene pLobby = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
            pLobby.CreateUI(HSceneUI.HEROUI, 0, this, 0);
        }
        else if (gs.name == "CoinButton")
        {
            // Energy can be bought only outside mine stages; in a mine stage the button does
            // nothing.
            if (JCNetworkManager.Instance.m_eStagePlayType != eSelStageType.MineStage)
            {
                AllBGUI pBGUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
                if (pBGUI != null)
                {
                    pBGUI.PurchaseEnergy();
                }
            }
        }
        else if (gs.name == "ChanceBuyButton")
        {
            StageInfo pInfo = null;
            if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
            {
                pInfo = DataManager.Instance().GetMineStageInfo(JCNetworkManager.Instance.GetSelStage());
            }
            else
            {
                pInfo = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
            }

            // Opens the boss play-count reset purchase, and OnRefresh shows the result.
            UIManager.Instance().OpenBuyPopup(EUserActionType.EUserActionType_StageBossCountReset, 0, null, null, OnRefresh);
        }
        else
        {
            m_pModeStart.OnClick(gs);
        }
    }

    /// <summary>
    /// Answer to the gem purchase popup; the instant clear is sent only on OK.
    /// </summary>
    public void SendCompleteFunc(bool bOK)
    {
        if (bOK)
        {
            SendComplete();
        }
    }

    /// <summary>
    /// Answer to the partial-party popup; OK continues to friend selection.
    /// </summary>
    public void PopupNeedMoreUnit(bool bOK)
    {
        if(bOK == false)
        {
            return;
        }

        UIManager.Instance().AddUI("FriendSelUI", Accest_FriendSelUI_Callback);
    }

    /// <summary>
    /// Creation callback that casts the UI to PurchaseUI and the selection to PurchaseUIType to
    /// choose what it refreshes.
    /// </summary>
    public void OnPurchaseUI(UIBase pUI, int iSel)
    {
        ((PurchaseUI)pUI).RefreshPurchase((PurchaseUIType)iSel);
    }

    /// <summary>
    /// Per-frame work. It waits for a reloaded MapSelUI, runs the close countdown, then ticks the
    /// parts, updates the coin counter and checks whether the game scene can start. It returns
    /// false on the frame ReleaseUI runs and on the frame the scene changes.
    /// </summary>
    public override bool Update()
    {
        if (m_bMapSelLoad == true)
        {
            MapSelUI pMapSelUI = (MapSelUI)UIManager.Instance().GetUI("MapSelUI");
            if (pMapSelUI != null)
            {
                // Mirrors OnMapSelUI, because the map may finish loading only after the creation
                // callback has run. The 2-frame countdown then removes this screen.
                if (true == pMapSelUI.IsLoadMap())
                {
                    m_bMapSelLoad = false;
                    m_iCloseCount = 2;
                }
            }

            return true;
        }

        if (m_iCloseCount > 0)
        {
            m_iCloseCount--;

            if (m_iCloseCount == 0)
            {
                ReleaseUI();

                return false;
            }

            return true;
        }
        
        m_pModeStart.Update();

        base.Update();

        // The result UI now exists, so the in-flight flag is cleared here too, in case its
        // creation callback did not do it.
        if (m_bStageInstanceComplete)
        {
            if (UIManager.Instance().GetUI("StageInstanceCompleteUI") != null)
            {
                m_bStageInstanceComplete = false;
            }
        }

        // The hero button stays disabled while FormationUI is open. When a tutorial is visible and
        // no FormationUI exists, the button keeps its current state.
        if (UIManager.Instance().GetUI("FormationUI") != null)
        {
            SetEnabled(m_pButtonHero, false);
        }
        else if (!TutorialManager.IsVisible())
        {
            SetEnabled(m_pButtonHero, true);
        }

        //재화 회복 타이머
        if (m_pPlayCoinLabel != null)
        {
            // Mine coins are shown against a fixed cap of 5, with NGUI color tags around the
            // count, for example 3 coins as "[1FFFFC]3[FFFFFF]/5".
            if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
            {
                int iNowMineCoin = DataManager.Instance().GetHaveNum((int)EProductType.EProductType_Mine_Coin);
                int iMaxMineCoin = 5;

                m_pPlayCoinLabel.text = "[1FFFFC]" + iNowMineCoin.ToString() + "[FFFFFF]/" + iMaxMineCoin.ToString();
            }
            else
            {
                int iPlayEnergy = JCNetworkManager.Instance.GetEnergy();
                int iPlayEnergyMax = JCNetworkManager.Instance.GetEnergyMax();
                long lRemainTime = JCNetworkManager.Instance.GetEnergyTime();

                // Full energy shows colored "cur/max". Below the cap it adds the time until the
                // next recovery, such as "30/60 (time)".
                if (iPlayEnergy >= iPlayEnergyMax)
                {
                    m_pPlayCoinLabel.text = "[1FFFFC]" + iPlayEnergy.ToString() + "[FFFFFF]/" + iPlayEnergyMax.ToString();
                }
                else
                {
                    m_pPlayCoinLabel.text = iPlayEnergy.ToString() + "/" + iPlayEnergyMax.ToString() +
                        " (" + DataManager.Instance().GetRemainTimeString(lRemainTime) + ")";
                }
            }
        }

        // CheckPlayStage has already changed the scene. Interaction, which OnEnterStage disabled,
        // is turned back on before returning false.
        if (CheckPlayStage() == true)
        {
            UIManager.Instance().SetUIInteractiveEnable(true, true);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Result of the boss-reset purchase. Error code 201 opens the cash-shortage popup and starts
    /// closing this screen, and every error is logged. On success the chance label is redrawn and a
    /// purchase-complete popup is shown.
    /// </summary>
    public void OnRefresh(Int16 sError)
    {
        if (sError != (short)EServerErrorCode.EErrorCode_OK)
        {
            if (201 == sError)
            {
                UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)EServerErrorCode.EErrorCode_PLAYER_CASH_NOT_ENOUGH);
                CloseUI();
            }
            DataManager.LogError("PurchaseUI.OnBuyItem() " + sError);
            return;
        }

        RefreshBossChance();
        

        UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("PurchaseUI_BuyComplete"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
    }

    /// <summary>
    /// Writes "remaining/max" boss plays into the localized format text with {0} and {1}. The buy
    /// button shows only when none are left, so 0 of 3 shows the button and 1 of 3 hides it. It
    /// needs m_pLabelBossChance, which Refresh binds only for a boss stage with at least one star.
    /// </summary>
    public void RefreshBossChance()
    {
        StageInfo pInfo = null;
        if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
        {
            pInfo = DataManager.Instance().GetMineStageInfo(JCNetworkManager.Instance.GetSelStage());
        }
        else
        {
            pInfo = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
        }

        int iBossPlayCount = JCNetworkManager.Instance.GetBossStagePlayCount(pInfo.m_Index);
        int iBossPlayCountMax = JCNetworkManager.Instance.GetBossStagePlayCountMax(pInfo.m_Index);

        string strCount = DataManager.Instance().GetGameText("BossStage_RemainCount");
        if (strCount != null)
        {
            m_pLabelBossChance.text = string.Format(strCount, iBossPlayCount, iBossPlayCountMax);
        }

        SetActive(m_pLabelBossChance, true);

        if (iBossPlayCount <= 0)
        {
            SetActive(m_pButtonBossChance, true);
        }
        else
        {
            SetActive(m_pButtonBossChance, false);
        }
    }

    /// <summary>
    /// Shows the instant-clear price. It returns false when a time item is owned, with its count
    /// written out and shown. Otherwise it returns true with the gem price from the
    /// StageImmediately action, shown with the gem icon. Mine stages return true at once and leave
    /// the labels untouched.
    /// </summary>
    public bool RefreshTimeNumber(out int nItemCnt)
    {
        nItemCnt = 0;

        if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
        {
            return true;
        }

        m_pInstanceItem.spriteName = "InstanceItem";
        m_pLabelTimeNumber.text = "0";

        Dictionary<int, JCItemMaterial> pMatList = JCNetworkManager.Instance.GetItemMaterialDic();
        // Stops at the first inventory material whose etc data has the time-item ID, so only that
        // one entry's count is shown.
        foreach (var pData in pMatList.Values)
        {
            ItemEtcData pEtcData = DataManager.Instance().GetItemEtcData(pData.m_TID);
            if (pEtcData != null && pEtcData.iID == (int)ETEMID.eTEMID_TimeAcc)
            {
                m_pTimeScrollItem = pData;

                nItemCnt = pData.m_Count;
                m_pLabelTimeNumber.text = string.Empty + pData.m_Count;

                m_bTimeNumberZero = false;

                // The sprite changes between the item and gem icons, so it is resized to the new
                // sprite's native size.
                m_pInstanceItem.MakePixelPerfect();

                return false;
            }
        }

        PriceData pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_StageImmediately);

        // The price's second amount gives both the shown text and the out value in the gem case.
        m_pLabelTimeNumber.text = string.Empty + pPriceData.GetAmount2();
        nItemCnt = pPriceData.GetAmount2();

        m_pInstanceItem.spriteName = "GemIcon";
        m_pInstanceItem.MakePixelPerfect();

        m_bTimeNumberZero = true;

        return true;
    }


    /// <summary>
    /// Sends the stage start with the chosen friend's account UID. A pending party-slot change is
    /// sent first so the server starts with the current party. m_bReadyStage locks clicks and
    /// CloseUI until OnEnterStage answers.
    /// </summary>
    public void StartGame(long FriendAccountUID)
    {
        if (m_pModeStart != null && m_pModeStart.m_bChangeUnit == true)
        {
            m_pModeStart.SendChangeSlot(null);
        }

        m_bReadyStage = true;

        JCNetworkManager mgr = JCNetworkManager.Instance;

        if (mgr.m_eStagePlayType != eSelStageType.MineStage)
        {
            StageInfo pStageData = null;

            pStageData = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
            Differ eDifficulty = (Differ)pStageData.m_World;

            // Season-two maps always send both boosters as off, whatever the stored flags say.
            // Other maps send the flags for the stage's world.
            if (JCNetworkManager.Instance.IsSeaonType(pStageData , SeasonMapType.SeasonTwoMap))
            {
                mgr.SendStageStartReq(OnEnterStage, FriendAccountUID, false, false);
            }
            else
            {
                mgr.SendStageStartReq(OnEnterStage, FriendAccountUID, DataManager.Instance().m_bBoosterItem_GetExp[(int)eDifficulty], DataManager.Instance().m_bBoosterItem_GetItem[(int)eDifficulty]);
            }
        }
        else
        {
            mgr.SendMineStartReq(OnEnterStage, FriendAccountUID);
        }
    }

    /// <summary>
    /// Starts the tutorial stage with no server request. It only sets the tutorial play type and
    /// changes the scene, and it sets m_bReadyStage so that clicks are blocked.
    /// </summary>
    public void TutorialStartGame(long FriendAccountUID)
    {
        m_bReadyStage = true;

        JCNetworkManager.Instance.m_PlayStageType = EPlaySlotType.EPlaySlotType_Tutorial;
        StageInfo pStageData = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());

        //튜토리얼 별숫자는 임시로 3번지정.
        SceneManager.Instance().ChangeScene(SceneType.EScene_Game);
        JCNetworkManager.Instance.m_iEndGameScore = 3;
    }

    /// <summary>
    /// Persists the booster flags once, and only if a value actually changed, before the base
    /// release.
    /// </summary>
    public override void Release()
    {
        if (m_bBoosterItemChange)
        {
            DataManager.Instance().SaveStageBoosterItem();
        }

        base.Release();
    }

    /// <summary>
    /// FormationUI is removed along with this screen so that it does not outlive it.
    /// </summary>
    public void ReleaseUI()
    {
        if (UIManager.Instance().GetUI("FormationUI") != null)
        {
            UIManager.Instance().RemoveUI("FormationUI");
        }

        UIManager.Instance().RemoveUI("MapStartUI");
    }

    /// <summary>
    /// Starts closing and restores the screen that was open before. It always returns true, and
    /// does nothing else while a countdown or map reload is running. If a stage start is already
    /// under way, only the countdown runs. Otherwise it brings back the character and hero screens
    /// when HeroUI can close, and in any other case the map selection, unless SMissionUI is open.
    /// </summary>
    public override bool CloseUI()
    {
        if (m_iCloseCount > 0)
        {
            return true;
        }

        if (m_bMapSelLoad == true)
        {
            return true;
        }

        // The close countdown length comes from the CloseUICount enum. It is replaced by 0 below
        // when MapSelUI has to be rebuilt.
        m_iCloseCount = (int)CloseUICount.CloseUICount_MapStart;

        if (m_bReadyStage == false)
        {
            CharacterInfoUI pCharacterUI = (CharacterInfoUI)UIManager.Instance().GetUI("CharacterInfoUI");
            HeroUI pHeroUI = (HeroUI)UIManager.Instance().GetUI("HeroUI");

            if (pCharacterUI != null && pHeroUI != null && pHeroUI.IsPossibleClose())
            {
                AllBGUI pBGUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
                if (pBGUI != null)
                {
                    pBGUI.SetActiveTopMenu(true);
                }

                pCharacterUI.SetActive(true);
                pCharacterUI.RefreshNowChInfo(true);


                CombineUI pcbUI = (CombineUI)UIManager.Instance().GetUI("CombineUI");
                if (pcbUI != null)
                {
                    pcbUI.SetActive(true);
                    pcbUI.RefreshNowItem();
                }
                LocationUI plUI = (LocationUI)UIManager.Instance().GetUI("LocationUI");
                if (plUI != null)
                {
                    plUI.SetActive(true);
                }
            }
            else
            {
                SMissionUI pSMissonUI = (SMissionUI)UIManager.Instance().GetUI("SMissionUI");
                AllBGUI pBGUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
                if (pSMissonUI == null)
                {
                    MapSelUI pSelUI = (MapSelUI)UIManager.Instance().GetUI("MapSelUI");
                    if (pSelUI == null)
                    {
                        //맵 스테이지 선택 화면이 없으면 재 생성.
                        m_iCloseCount = 0;
                        // The flag holds this screen open and input-locked until the new MapSelUI
                        // reports IsLoadMap. Then Update or OnMapSelUI starts a 2-frame countdown.
                        m_bMapSelLoad = true;
                        MapSelUI.SetChapterAutoPos(ChapterPos.None);
                        UIManager.Instance().AddUI("MapSelUI", OnMapSelUI);
                    }
                    else
                    {
                        // An existing map selection is only shown again and told to reload its
                        // map, so the countdown set above proceeds as usual.
                        pSelUI.SetActive(true);
                        pSelUI.ReloadMap();

                        if (pBGUI != null)
                        {
                            pBGUI.SetActiveTopMenu(true);
                        }
                    }
                }
                else
                {
                    if (pBGUI != null)
                    {
                        pBGUI.SetActiveTopMenu(true);
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Creation callback of the recreated MapSelUI. If the map is already loaded, it starts the
    /// 2-frame close countdown at once, the same check Update repeats each frame.
    /// </summary>
    private void OnMapSelUI(UIBase pUI, int iSel)
    {
        if (m_bMapSelLoad == true)
        {
            MapSelUI pMapSelUI = (MapSelUI)pUI;
            if (pMapSelUI != null)
            {
                if (true == pMapSelUI.IsLoadMap())
                {
                    m_bMapSelLoad = false;
                    m_iCloseCount = 2;
                }
            }
        }
    }

    /// <summary>
    /// Snapshots level and experience before the request so the result screen can show the change.
    /// Only non-mine stages send a request, so in a mine stage m_bServerWait and
    /// m_bStageInstanceComplete are cleared again at once and OnClick keeps taking clicks.
    /// </summary>
    public void SendComplete()
    {
        // A second call before the first request is resolved returns here, so double taps send
        // only one request.
        if (m_bStageInstanceComplete == true)
        {
            return;
        }

        m_bServerWait = true;
        m_bStageInstanceComplete = true;

        StageInstanceCompleteUI.m_iBeforeExp = JCNetworkManager.Instance.GetEXP();
        StageInstanceCompleteUI.m_fBeforeExpPer = JCNetworkManager.Instance.GetEXPPercent();
        StageInstanceCompleteUI.m_iBeforeLv = JCNetworkManager.Instance.GetLV();

        if (JCNetworkManager.Instance.m_eStagePlayType != eSelStageType.MineStage)
        {
            StageInfo pStageData = null;

            pStageData = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
            Differ eDifficulty = (Differ)pStageData.m_World;


            // Season-two maps clear instantly with both boosters off, as in StartGame.
            if (JCNetworkManager.Instance.IsSeaonType(pStageData , SeasonMapType.SeasonTwoMap))
            {
                JCNetworkManager.Instance.SendStageImmediatelyReq(OnLeave, 1, false, false);
            }
            else
            {
                JCNetworkManager.Instance.SendStageImmediatelyReq(OnLeave, 1, DataManager.Instance().m_bBoosterItem_GetExp[(int)eDifficulty], DataManager.Instance().m_bBoosterItem_GetItem[(int)eDifficulty]);
            }
        }
        else
        {
            m_bServerWait = false;
            m_bStageInstanceComplete = false;
        }
    }

    public void OnChangeSlot(Int16 sError)
    {

    }

    /// <summary>
    /// Popup creation callback that relabels every label whose parent is named "PopupOKButton" with
    /// the VIP-info text.
    /// </summary>
    public void UICallback_Err_VipShortage(UIBase pUi, int nSel)
    {
        UILabel[] pLable = pUi.GetParentUI().GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pLable.Length; i++)
        {
            if (pLable[i].transform.parent.name == "PopupOKButton")
            {
                pLable[i].text = DataManager.Instance().GetGameText("PurchaseUI_VIPInfoView");
            }
        }
    }

    public void UICallback_PurchaseGemUI(UIBase pUi, int nSel)
    {
        if (pUi == null)
        {
            return;
        }
    }
    public void PopupCallBack_Err_VipShortage(bool bOK)
    {
        if (bOK == false)
        {
            return;
        }
    }

    public void PopupCallBack_EVIPBenefitType_StagePlayCount(bool bOK)
    {
        if (bOK == false)
        {
            return;
        }
    }

    /// <summary>
    /// Reply to the instant-clear request. On success it opens the result UI with the replay
    /// selection, or clears the in-flight flags itself if a result UI already exists. It then
    /// redraws the time-item price and both boosters, which turns off any booster whose last item
    /// was used, and the boss chance for boss stages. On error it only clears the flags, so clicks
    /// work again.
    /// </summary>
    public void OnLeave(Int16 sError)
    {
        // @desc : 결과 처리
        m_bServerWait = false;

        if (sError == (Int16)EServerErrorCode.EErrorCode_OK)
        {
            if (UIManager.Instance().GetUI("StageInstanceCompleteUI") == null)
            {
                UIManager.Instance().AddUI("StageInstanceCompleteUI", StageInstanceCompleteUI_Callback, UIManager.Instance().m_pReplayInfo.iSelItem);
            }
            else
            {
                m_bStageInstanceComplete = false;

                StageInstanceCompleteUI.m_bServerWait = false; 
            }

            int iItemCnt;
            RefreshTimeNumber(out iItemCnt);

            BoosterItemCheakChange(EBOOSTERITEM.E_EXP , true);
            BoosterItemCheakChange(EBOOSTERITEM.E_ITEM , true);

            if (m_bBoss == true)
            {
                RefreshBossChance();
            }
        }
        else
        {
            m_bStageInstanceComplete = false;

            StageInstanceCompleteUI.m_bServerWait = false;
        }
    }

    /// <summary>
    /// Passes the selection to the result UI as its win result and clears both in-flight flags so
    /// that input resumes.
    /// </summary>
    public void StageInstanceCompleteUI_Callback(UIBase pUI, int iSel)
    {
        m_pStageInstanceCompleteUI = (StageInstanceCompleteUI)pUI;
        m_pStageInstanceCompleteUI.SetWinResult(iSel);

        m_bStageInstanceComplete = false;

        StageInstanceCompleteUI.m_bServerWait = false; 
    }

    /// <summary>
    /// Reply to the start request. On failure the screen is unlocked and FriendSelUI is reset so
    /// the player can choose again. On success all UI interaction is disabled while FriendSelUI
    /// plays its start effect; Update re-enables it after CheckPlayStage changes the scene.
    /// </summary>
    public void OnEnterStage(Int16 Error)
    {
        if (Error != (Int16)EServerErrorCode.EErrorCode_OK)
        {
            m_bReadyStage = false;
            FriendSelUI pUI = (FriendSelUI)UIManager.Instance().GetUI("FriendSelUI");
            if (pUI != null)
            {
                pUI.RePlayUI();
            }

            return;
        }

        UIManager.Instance().SetUIInteractiveEnable(false, true);
        m_bStageSuccess = true;

        FriendSelUI pFriendUI = (FriendSelUI)UIManager.Instance().GetUI("FriendSelUI");
        if (pFriendUI != null)
        {
            pFriendUI.PlayStartEffect();
        }
    }

    /// <summary>
    /// Runs every frame from Update. It changes to the game scene only after a successful start and
    /// after FriendSelUI reports its effect ended, and it clears m_bStageSuccess so that the switch
    /// happens once. If FriendSelUI is gone, it returns false and the flag stays set.
    /// </summary>
    public bool CheckPlayStage()
    {
        if (m_bStageSuccess == false)
        {
            return false;
        }

        FriendSelUI pFriendUI = (FriendSelUI)UIManager.Instance().GetUI("FriendSelUI");
        if (pFriendUI == null)
        {
            return false;
        }

        if (pFriendUI.IsPlayEffectEnd() == false)
        {
            return false;
        }

        JCNetworkManager.Instance.m_PlayStageType = EPlaySlotType.EPlaySlotType_Stage;

        LobbyScene pLobby = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
        if (pLobby != null)
        {
            pLobby.RemoveHeroUI();
        }

        SceneManager mgr = SceneManager.Instance();

        if (mgr != null)
        {
            SceneManager.Instance().ChangeScene(SceneType.EScene_Game);
        }

        m_bStageSuccess = false;

        return true;
    }

    public bool ChangeUnitSlot(int iUID)
    {
        return m_pModeStart.ChangeUnitSlot(iUID);
    }

    /// <summary>
    /// Showing the screen hides the top menu again and resets the slot type. It refreshes the hero
    /// new-mark and, outside mine stages, the play-coin icon and tip. It also re-applies both
    /// booster flags against the current item counts. Hiding runs only the base behavior.
    /// </summary>
    public override void SetActive(bool bActive)
    {
        base.SetActive(bActive);

        if (bActive)
        {
            AllBGUI pBGUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");

            if (pBGUI != null)
            {
                pBGUI.SetActiveTopMenu(false);
            }

            m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_Stage, false);

            if (m_pButtonHero != null)
            {
                SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
            }
            if (JCNetworkManager.Instance.m_eStagePlayType != eSelStageType.MineStage)
            {
                m_pSpriteCoin.spriteName = "PlayCoinIcon";
                m_pSpriteCoin.transform.localScale = new Vector3(32, 48, 1);
                SetTip("CoinButton", DataManager.Instance().GetGameText("PlayCoin"), DataManager.Instance().GetGameText("PlayCoinTip"), 0, 0, 0.5f);
            }

            BoosterItemCheakChange(EBOOSTERITEM.E_EXP , true);
            BoosterItemCheakChange(EBOOSTERITEM.E_ITEM , true);
        }
    }

    /// <summary>
    /// Rebuilds the whole screen for the selected stage. It binds widgets by name and sets each
    /// panel's visibility by stage type, score and boss presence. The order of the loops matters:
    /// panels are activated before the label search, and the instance sprite is bound before
    /// PriceLabel calls RefreshTimeNumber.
    /// </summary>
    public void Refresh()
    {
        StageInfo pInfo = null;
        if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
        {
            pInfo = DataManager.Instance().GetMineStageInfo(JCNetworkManager.Instance.GetSelStage());
        }
        else
        {
            pInfo = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
        }

        Differ eDifficulty = (Differ)pInfo.m_World;

        bool bBoss = false;
        for (int i = 0; i < pInfo.m_SpawnList.Count; ++i)
        {
            if (pInfo.m_SpawnList[i].m_Boss == 1)
            {
                bBoss = true;
                break;
            }
        }

        AllBGUI pBGUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
        if (pBGUI != null)
        {
            pBGUI.SetActiveTopMenu(false);
        }
        
        m_bBoss = bBoss;

        // The score stays 0 for mine stages, so every star and the boss-chance panel stay hidden
        // there.
        int iScore = 0;

        if (JCNetworkManager.Instance.m_eStagePlayType != eSelStageType.MineStage)
        {
            iScore = JCNetworkManager.Instance.GetStageScore(JCNetworkManager.Instance.GetSelStage());
        }

        UISprite[] pImageSlot = m_pParent.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < pImageSlot.Length; i++)
        {
            switch (pImageSlot[i].name)
            {
                // Each star shows when the score reaches its number. A score of 2 shows
                // StarSprite1 and StarSprite2 and hides StarSprite3.
                case "StarSprite1":
                    {
                        if (iScore >= 1)
                        {
                            pImageSlot[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            pImageSlot[i].gameObject.SetActive(false);
                        }

                    }
                    break;
                case "StarSprite2":
                    {
                        if (iScore >= 2)
                        {
                            pImageSlot[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            pImageSlot[i].gameObject.SetActive(false);
                        }
                    }
                    break;
                case "StarSprite3":
                    {
                        if (iScore >= 3)
                        {
                            pImageSlot[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            pImageSlot[i].gameObject.SetActive(false);
                        }
                    }
                    break;
                case "InstanceItem":
                    {
                        m_pInstanceItem = pImageSlot[i];
                    }
                    break;
            }
        }


        Transform[] pboxPanel = m_pParent.GetComponentsInChildren<Transform>(true);
        Transform pBoosterParent = null;
        for (int i = 0; i < pboxPanel.Length; i++)
        {
            switch (pboxPanel[i].name)
            {
                case "RewardPanel":
                    {
                        if (JCNetworkManager.Instance.m_eStagePlayType != eSelStageType.MineStage)
                        {
                            pboxPanel[i].gameObject.transform.localPosition = new Vector3(m_pRewardPanelFirstPosition.x, m_pRewardPanelFirstPosition.y, m_pRewardPanelFirstPosition.z);
                        }
                        else
                        {
                            pboxPanel[i].gameObject.transform.localPosition = new Vector3(0, -70, 0);
                        }
                    }
                    break;
                case "BoostPanel":
                    {
                        //2차 맵이면 If.
                        if (JCNetworkManager.Instance.IsSeaonType(pInfo , SeasonMapType.SeasonTwoMap))
                        {
                            pboxPanel[i].gameObject.SetActive(false);
                        }
                        //채광전이 아니면 활성화.
                        else if (JCNetworkManager.Instance.m_eStagePlayType != eSelStageType.MineStage)
                        {
                            pboxPanel[i].gameObject.SetActive(true);
                            pBoosterParent = pboxPanel[i];
                            pboxPanel[i].gameObject.transform.localPosition = new Vector3(m_pBoosterPanelFirstPosition.x, m_pBoosterPanelFirstPosition.y, m_pBoosterPanelFirstPosition.z);
                        }
                        else
                        {
                            pboxPanel[i].gameObject.SetActive(false);
                        }
                    }
                    break;
                case "CompletePanel":
                    {
                        if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
                        {
                            // A mine stage shows the instant-clear panel only in mine instant
                            // mode. Every other stage shows it.
                            if (JCNetworkManager.Instance.m_bMineInstantMode == true)
                            {
                                pboxPanel[i].gameObject.SetActive(true);
                            }
                            else
                            {
                                pboxPanel[i].gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            pboxPanel[i].gameObject.SetActive(true);
                        }
                    }
                    break;
                case "ChanceLeftPanel":
                    {
                        // The boss-chance panel appears only for a boss stage that already has at
                        // least one star, the same condition used to bind its label and refresh
                        // it.
                        if (bBoss == true && iScore >= 1)
                        {
                            SetActive(pboxPanel[i].gameObject, true);
                        }
                        else
                        {
                            SetActive(pboxPanel[i].gameObject, false);
                        }
                    }
                    break;
                case "ScorePanel":
                    {
                        if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
                        {
                            pboxPanel[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            pboxPanel[i].gameObject.SetActive(true);
                        }
                    }
                    break;
            }
        }

        // Without the includeInactive argument only active labels are found, which is why the
        // panels above are activated first. A label inside a hidden panel stays unbound.
        UILabel[] pLabel = m_pParent.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < pLabel.Length; i++)
        {
            switch (pLabel[i].name)
            {
                case "CoinPoint":
                    {
                        m_pPlayCoinLabel = pLabel[i];
                    }
                    break;
                case "PriceLabel":
                    {
                        // RefreshTimeNumber needs both the price label and m_pInstanceItem, which
                        // the sprite loop above bound.
                        m_pLabelTimeNumber = pLabel[i];

                        int iItemCnt;
                        RefreshTimeNumber(out iItemCnt);
                    }
                    break;
                case "ChanceLeftLabel":
                    {
                        if (bBoss == true && iScore >= 1)
                        {
                            m_pLabelBossChance = pLabel[i];
                        }
                    }
                    break;
            }
        }

        UIButton[] pButton = m_pParent.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < pButton.Length; i++)
        {
            switch (pButton[i].name)
            {
                case "HeroButton":
                    {
                        m_pButtonHero = pButton[i];
                    }
                    break;
                case "ChanceBuyButton":
                    {
                        m_pButtonBossChance = pButton[i];
                    }
                    break;
                case "EXPBoost":
                    {
                        m_pEXPBoost = pButton[i];
                        // Each booster is redrawn as soon as its button is bound. Earlier calls
                        // found no button and only stored the flag.
                        BoosterItemCheakChange(EBOOSTERITEM.E_EXP , true);
                    }
                    break;
                case "ItemBoost":
                    {
                        m_pItemBoost = pButton[i];
                        BoosterItemCheakChange(EBOOSTERITEM.E_ITEM , true);
                    }
                    break;
            }
        }

        if (bBoss == true && iScore >= 1)
        {
            RefreshBossChance();
        }

        if (UIManager.Instance().GetUI("ContinueUI") == null)
        {
            // A three-star non-mine stage with no ContinueUI open hands this screen to the
            // tutorial manager's use-time step.
            if (iScore == 3)
            {
                if (JCNetworkManager.Instance.m_eStagePlayType != eSelStageType.MineStage)
                {
                    TutorialManager.ExecuteUseTime(this);
                }
            }
        }
        
        
        RefreshUIPanels();
    }

    /// <summary>
    /// Opens friend selection directly, without the party checks the Start button makes.
    /// </summary>
    public void OpenFriendSelUI()
    {
        UIManager.Instance().AddUI("FriendSelUI", Accest_FriendSelUI_Callback); 
    }

    /// <summary>
    /// Reports the screen as not closable while its close countdown runs.
    /// </summary>
    public override bool IsPossibleClose()
    {
        if (m_iCloseCount > 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Redraws the instant-clear price after an item change and discards the count.
    /// </summary>
    public void RefreshItemInfo()
    {
        int iItemCnt;
        RefreshTimeNumber(out iItemCnt);
    }
}
