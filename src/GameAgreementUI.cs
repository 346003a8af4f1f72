/*
 * Shows two agreement texts, loaded from text assets, in scrolling panels with a checkbox each,
 * and lets the player continue to login setup only when both boxes are checked. Create finds the
 * checkboxes and panels and starts both loads. Update fills the panels once both loads are done
 * and fills them a second time three frames later. ConfirmButton saves the agreement, removes this
 * UI and calls SDKInitialize on the login UI.
 */
using UnityEngine;
using System;
using System.IO;

class GameAgreementUI : UIBase
{
    UICheckbox m_pMobileServiceAgreeBtn;
    UICheckbox m_pPersonalInfoAgreeBtn;

    DragPanel m_pMobileServicePanel;
    DragPanel m_pPersonalInfoPanel;

    AssetLoad m_pAssetMobileService = null;
    AssetLoad m_pAssetPersonalInfo = null;

    bool m_bDragPanelSetting = false;
    /// <summary>
    /// Counts Updates after the first fill; at 3 the panels are filled a second time.
    /// </summary>
    int m_iReflesh = 0;

    public override void Create()
    {
        Transform[] pPanelTransform = m_pParent.GetComponentsInChildren<Transform>(true);
        Transform pTempTransform = null;

        UICheckbox _Button_CheckBox;

        for (int i = 0; i < pPanelTransform.Length; i++)
        {
            // Both checkboxes are named "CheckBox", so they are told apart by their parent's name.
            _Button_CheckBox = pPanelTransform[i].GetComponent < UICheckbox >();
            if (_Button_CheckBox != null)
            {
                switch (_Button_CheckBox.name)
                {
                    case "CheckBox":
                        if (_Button_CheckBox.transform.parent == null) continue;
                        switch (_Button_CheckBox.transform.parent.name)
                        {
                            case "MobileServiceAgreeBtn":
                                m_pMobileServiceAgreeBtn = _Button_CheckBox;
                                break;
                            case "PersonalInfoAgreeBtn":
                                m_pPersonalInfoAgreeBtn = _Button_CheckBox;
                                break;
                        }
                        break;
                }
            }
            else
            {
                pTempTransform = pPanelTransform[i];
                switch (pTempTransform.name)
                {
                    case "MobileServicePanel":
                        m_pMobileServicePanel = new DragPanel();
                        m_pMobileServicePanel.Create(pTempTransform.gameObject);
                        // The panels start empty until the text has loaded.
                        m_pMobileServicePanel.ResetUICount(0, true);
                        break;
                    case "PersonalInfoPanel":
                        m_pPersonalInfoPanel = new DragPanel();
                        m_pPersonalInfoPanel.Create(pTempTransform.gameObject);
                        m_pPersonalInfoPanel.ResetUICount(0, true);
                        break;
                }
            }
        }

        // The loads start here and are polled in Update through IsDone.
        m_pAssetMobileService = new AssetLoad(DataManager.Instance(), "ds_jpn/agreementmobileservice_jp.txt", false);
        m_pAssetPersonalInfo = new AssetLoad(DataManager.Instance(), "ds_jpn/agreementpersonalinfo_jp.txt", false);
        base.Create();
    }

    public override void Release()
    {
        m_pAssetMobileService.Dispose();
        m_pAssetPersonalInfo.Dispose();
        base.Release();
    }

    /// <summary>
    /// Returns false without calling the base, so a close request leaves the screen open.
    /// </summary>
    public override bool CloseUI()
    {
        return false;
    }

    public override void OnClick(GameObject gs)
    {
        switch (gs.name)
        {
            case "ConfirmButton":
                // Both checkboxes must be ticked; otherwise an error popup appears and nothing is
                // saved.
                if (m_pMobileServiceAgreeBtn.isChecked && m_pPersonalInfoAgreeBtn.isChecked)
                {
                    DataManager.Instance().SaveGameAgreement();
                    UIManager.Instance().RemoveUI(ToString());

                    LoginUI pui = UIManager.Instance().GetUI("LoginUI") as LoginUI;

                    // Falls back to the small-size login screen, which is also cast to LoginUI.
                    if (pui == null)
                        pui = UIManager.Instance().GetUI("LoginSmallSizeUI") as LoginUI;

                    if (pui != null)
                        pui.SDKInitialize();

                }
                else
                {
                    UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("Service_Agree_Error_Popup_Text"),
                                    ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                }
                break;
        }
        // Base handling runs for every click, including after this UI has been removed.
        base.OnClick(gs);
    }

    public override bool Update()
    {
        // The counter starts only once the first fill has set m_bDragPanelSetting, so the second
        // fill happens on the third Update after that.
        if( m_bDragPanelSetting && m_iReflesh < 3 )
        {
            ++m_iReflesh;
            if (m_iReflesh == 3)
            {
                SettingDragPanel(m_pAssetMobileService.GetWWW().text, m_pMobileServicePanel, true);
                SettingDragPanel(m_pAssetPersonalInfo.GetWWW().text, m_pPersonalInfoPanel, true);
            }
        }
        if (m_pAssetMobileService.IsDone() && m_pAssetPersonalInfo.IsDone() && m_bDragPanelSetting == false)
        {
            // An exception in the first fill is swallowed and the flag is still set, so the first
            // pass is not retried; only the timed second pass runs again.
            try
            {
                SettingDragPanel(m_pAssetMobileService.GetWWW().text, m_pMobileServicePanel);
                SettingDragPanel(m_pAssetPersonalInfo.GetWWW().text, m_pPersonalInfoPanel);
            }
            catch
            {

            }
            m_bDragPanelSetting = true;
        }
        return base.Update();
    }

    /// <summary>
    /// Lays the text out one line per row. Splitting on both '\n' and '\r' with empty entries
    /// removed drops blank lines, so a "\r\n" break creates no empty row. One extra empty row is
    /// added at the end.
    /// </summary>
    public void SettingDragPanel(string text, DragPanel pDPanel, bool bReSetting = false)
    {
        string[] strContents = text.Split(new Char[] { '\n', '\r' }
                                        , StringSplitOptions.RemoveEmptyEntries);

        pDPanel.ResetUICount(strContents.Length + 1, true);
        UILabel[] pLabels;
        int iHeight = 0;
        float fPadding = 0;
        for (int i = 0; i < strContents.Length + 1; i++)
        {
            fPadding = 0;
            pLabels = pDPanel.GetItem(i).pPanelRootObj.GetComponentsInChildren<UILabel>(true);
            foreach (UILabel pUILabel in pLabels)
            {
                if (pUILabel.name == "TextLabel")
                {
                    if (strContents.Length > i)
                        pUILabel.text = strContents[i];
                    else
                        pUILabel.text = string.Empty;
                    // A row grows past its grid cell by the label's extra height. The padding is
                    // relativeSize.y * 18 + 10, so 3 gives 64; with a cell height of 40 the offset
                    // becomes 24, and if the label fits the offset is 0.
                    iHeight = ((int)pUILabel.relativeSize.y);
                    fPadding = iHeight * 18 + 10;
                    if (fPadding > pDPanel.m_pOwnerGrid.cellHeight)
                    {
                        fPadding -= pDPanel.m_pOwnerGrid.cellHeight;
                    }
                    else
                        fPadding = 0;
                    break;
                }
            }
            UIGridOffset[] pGrids = pDPanel.GetItem(i).pPanelRootObj.GetComponentsInChildren<UIGridOffset>();
            UIGridOffset pGrid = null;
            if (pGrids != null && pGrids.Length >= 1)
            {
                pGrid = pGrids[0];
                // The offset is reset before adding, so the second pass does not stack on the
                // first.
                pGrid.cellOffset = 0;
                pGrid.cellOffset += fPadding;
            }
        }
        pDPanel.Refresh(true);
    }
}
