/*
 * Runs the guild-creation panel: a dragable grid of 20 selectable banners laid out five to a row,
 * a price display, and a create button. Create must run first; it finds the price widgets and sets
 * up the DragPanel that Init and RefreshBanner fill. The selected banner index is kept in
 * m_pSelectBanner, which SelectBannerIdx and OnClick both read. Each new selection is also sent to
 * GuildUI as ChangeGuildFlag(index + 1). On create, the player's GamePoint or CashPoint is checked
 * against the price before the confirmation popup opens with the selected index.
 */
using UnityEngine;

public class GuildCreate
{
    /// <summary>
    /// Number of banner buttons in one drag row; RefreshBanner uses it to turn a row and button
    /// position into a banner index.
    /// </summary>
    public const int D_LINEITEMMAXCNT = 5;
    /// <summary>
    /// Total banners offered; button indices at or above this are hidden, and the name table in
    /// RefreshBanner has this many entries.
    /// </summary>
    public const int D_BANNERMAXCNT = 20;

    private GameObject m_pParent = null;

    DragPanel m_pDrag_Banner = new DragPanel();

    UILabel m_pPriceLabel = null;
    UISprite m_pPriceSprite = null;

    PriceData m_price = null;

    /// <summary>
    /// Flattened banner index (row * buttons per row + column); -1 until Create sets it to 0.
    /// </summary>
    int m_pSelectBanner = -1;

    public void Create(GameObject pParent)
    {
        m_pParent = pParent;
        if (m_pParent == null)
        {
            return;
        }

        // The price is fetched here and fetched again on every selection in SetSelectBanner,
        // always with the same action type and 0.
        m_price = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_CreateGuild, 0);

        m_pDrag_Banner = new DragPanel();
        m_pDrag_Banner.Create(pParent);
        // Each row holds five buttons, matched by the child names ItemButton1 to ItemButton5.
        m_pDrag_Banner.SettingButtonCnt(GuildCreate.D_LINEITEMMAXCNT);
        {
            m_pDrag_Banner.SettingButtonInfo((int)EGuildCreatePanelButtonIdx.E_LIST1, "ItemButton1");
            m_pDrag_Banner.SettingButtonInfo((int)EGuildCreatePanelButtonIdx.E_LIST2, "ItemButton2");
            m_pDrag_Banner.SettingButtonInfo((int)EGuildCreatePanelButtonIdx.E_LIST3, "ItemButton3");
            m_pDrag_Banner.SettingButtonInfo((int)EGuildCreatePanelButtonIdx.E_LIST4, "ItemButton4");
            m_pDrag_Banner.SettingButtonInfo((int)EGuildCreatePanelButtonIdx.E_LIST5, "ItemButton5");
        }       

        // Walks every child, inactive ones included, so the price widgets are found even while
        // hidden; a missing widget stays null and SetSelectBanner then skips it.
        Transform[] pTransformList = m_pParent.GetComponentsInChildren<Transform>(true);
        foreach (Transform pTransform in pTransformList)
        {
            if(pTransform.name == "PriceLabel")
            {
                m_pPriceLabel = pTransform.GetComponent<UILabel>();
            }
            else if(pTransform.name == "PaymentImg")
            {
                m_pPriceSprite = pTransform.GetComponent<UISprite>();
            }
        }

        m_pSelectBanner = 0;
    }

    /// <summary>
    /// Must follow Create: it fills the rows, then selects banner 0 and shows the price.
    /// </summary>
    public void Init()
    {
        RefreshBanner();
        SetSelectBanner(0);
    }

    /// <summary>
    /// Stores the index before calling SelectBannerIdx, because that method sends m_pSelectBanner
    /// rather than its argument to ChangeGuildFlag.
    /// </summary>
    private void SetSelectBanner(int iIndex)
    {
        m_pSelectBanner = iIndex;
        SelectBannerIdx(m_pSelectBanner);

        m_price = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_CreateGuild, 0);
        if(m_price != null)
        {
            if(m_pPriceLabel != null)
            {
                m_pPriceLabel.text = "" + m_price.GetAmount();
            }
            if(m_pPriceSprite != null)
            {
                UIBase.SetPaySprite(m_pPriceSprite, m_price.GetType());
            }
        }
    }

    /// <summary>
    /// Fills every drag row with its banner buttons, each with a name label and an icon texture.
    /// </summary>
    public void RefreshBanner()
    {
        // Holds one name for each of the D_BANNERMAXCNT banners.
        string[] strName =
        { 
            "Guild0",  
            "Guild1",  
            "Guild2",  
            "Guild3",  
            "Guild4",  
            "Guild5",  
            "Guild6",  
            "Guild7",  
            "Guild8",  
            "Guild9", 
            "Guild10", 
            "Guild11", 
            "Guild12", 
            "Guild13", 
            "Guild14", 
            "Guild15", 
            "Guild16", 
            "Guild17", 
            "Guild18", 
            "Guild19" 
        };

        // Rows needed = banners / per row, rounded up: 20 / 5 = 4 with no rest, so 4 rows; 22
        // banners would give 4 + 1 = 5.
        int DragUICount = (int)(GuildCreate.D_BANNERMAXCNT / GuildCreate.D_LINEITEMMAXCNT);
        int nRest = (int)(GuildCreate.D_BANNERMAXCNT % GuildCreate.D_LINEITEMMAXCNT);
        if (nRest > 0)
        {
            DragUICount = DragUICount + 1;
        }

        m_pDrag_Banner.ResetUICount(DragUICount);

        for (int i = 0; i < DragUICount; i++)
        {
            PanelItemInfo pPanelInfo = m_pDrag_Banner.GetItem(i);
            UIButton[] pBtnArr = pPanelInfo.pPanelRootObj.GetComponentsInChildren<UIButton>(true);
            foreach (UIButton iter in pBtnArr)
            {
                int UIButtonIdx = -1;
                {
                    // Turns a button name into its banner index: on row i = 2, "ItemButton3"
                    // matches j = 2, giving 2 * 5 + 2 = 12.
                    for (int j = 0; j < GuildCreate.D_LINEITEMMAXCNT; j++)
                    {
                        if (iter.name == "ItemButton" + (j + 1))
                        {
                            UIButtonIdx = (int)(i * GuildCreate.D_LINEITEMMAXCNT) + j;
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                
                // The button is shown first, so every button stays visible unless the checks below
                // hide it.
                iter.gameObject.SetActive(true);
                {
                    // Slots past the last banner (only possible when the count is not a multiple
                    // of five) are hidden and skipped.
                    if (UIButtonIdx >= GuildCreate.D_BANNERMAXCNT)
                    {
                        iter.gameObject.SetActive(false);
                        continue;
                    }

                    // A button whose name matched no ItemButtonN ends the scan of the rest of this
                    // row's buttons.
                    if (UIButtonIdx < 0)
                    {
                        break;
                    }
                }

                UILabel[] pLabelArr = iter.gameObject.GetComponentsInChildren<UILabel>(true);
                UILabel pLabel = null;
                for (int j = 0; j < pLabelArr.Length; j++)
                {
                    pLabel = pLabelArr[j];
                    if (pLabel.name == "ItemLabel")
                    {
                        // Index 12 gets the label text "Guild12".
                        pLabel.text = strName[(int)UIButtonIdx];
                        break;
                    }
                }

                // The index is shown 1-based and padded to four digits: index 12 loads
                // "guildbanner/icon_0013".
                string sPath = string.Format("guildbanner/icon_{0:0000}", (UIButtonIdx+1));
                UITextureInfo textureInfo = UIManager.Instance().GetUITex(sPath);

                UITexture[] pTextureArr = iter.gameObject.GetComponentsInChildren<UITexture>(true);
                UITexture pTexture = null;

                for (int j = 0; j < pTextureArr.Length; j++)
                {
                    pTexture = pTextureArr[j];
                    if (pTexture.name == "ItemCard")
                    {
                        pTexture.SetCustomTexture(textureInfo);
                        break;
                    }
                }
            }
        }

        m_pDrag_Banner.Refresh(true);
    }

    /// <summary>
    /// Hides the SelectSprite on every button in every row, then shows it only on the button at the
    /// flat index idx. Does nothing when GuildUI has no instance.
    /// </summary>
    private void SelectBannerIdx(int idx)
    {
        if(GuildUI.Instance() == null)
        {
            return;
        }

        int nCount = m_pDrag_Banner.GetPanelCount();
        UISprite pSelectSprite = null;

        for (int i = 0; i < nCount; i++)
        {
            PanelItemInfo pInfo = m_pDrag_Banner.GetItem(i);
            UIButton[] pBtnArr = pInfo.pPanelRootObj.GetComponentsInChildren<UIButton>(true);
            for (int j = 0; j < pBtnArr.Length; j++)
            {
                UISprite[] pSpriteArr = pBtnArr[j].gameObject.GetComponentsInChildren<UISprite>(true);

                pSelectSprite = null;
                foreach (UISprite rs_iter in pSpriteArr)
                {
                    if (rs_iter.name == "SelectSprite")
                    {
                        pSelectSprite = rs_iter;
                        break;
                    }
                }

                if (pSelectSprite != null)
                {
                    pSelectSprite.gameObject.SetActive(false);
                    
                }

                // The flat index uses this row's real button count, so it matches RefreshBanner's
                // numbering only when each row has five buttons in name order.
                if (idx == (i * pBtnArr.Length + j))
                {
                    pSelectSprite.gameObject.SetActive(true);
                    GuildUI.Instance().ChangeGuildFlag(m_pSelectBanner + 1);
                }
            }
        }
    }

    public void SetActive(bool bActive)
    {
        m_pParent.SetActive(bActive);
    }

    public void UICallback_GuildCreatePopupUI(UIBase pUi, int nSel)
    {
        if (pUi == null)
            return;

        GuildCreatePopupUI ui = (GuildCreatePopupUI)pUi;
        ui.SetBanner(nSel);
    }

    /// <summary>
    /// Clears the banner shown in GuildUI and goes back to the no-guild panel; always reports
    /// handled.
    /// </summary>
    public bool CloseUI()
    {
        if(GuildUI.Instance() == null)
        {
            return true;
        }

        GuildUI.Instance().ChangeGuildFlag(0);
        GuildUI.Instance().SetPanel(EGuildUIPanel.E_GuildNonePanel);
        return true;
    }

    public bool OnClick(GameObject gs)
    {
        bool bhandle = false;

        if(gs.name == "GuildCreateButton")
        {
            // Create sets the index to 0, so this prompt shows only while it is still -1.
            if(m_pSelectBanner < 0)
            {
                string text = DataManager.Instance().GetGameText("GuildUI_PopupDoSelectFlag");
                UIManager.Instance().OpenPopup( null, null, text, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0);
                return true;
            }
            // The price type is compared with 2004 and with 2005, and each is checked against a
            // different balance. The same number is passed to the not-enough-money popup.
            if (m_price.m_Type == 2004 && GameMoney.Instance().GamePoint < m_price.m_Amount)
            {
                UIManager.Instance().OpenPopup( null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, 2004, 0);
            }
            else if (m_price.m_Type == 2005 && GameMoney.Instance().CashPoint < m_price.m_Amount)
            {
                UIManager.Instance().OpenPopup( null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, 2005, 0);
            }
            else
            {
                // Opens the confirmation UI with the selected index; UICallback_GuildCreatePopupUI
                // then passes it to SetBanner.
                UIManager.Instance().AddUI("GuildCreatePopupUI", UICallback_GuildCreatePopupUI, m_pSelectBanner);
            }
            bhandle = true;
        }
        else if(gs.name == "CloseButton")
        {
            CloseUI();
            bhandle = true;
        }

        else
        {
            // Any other click is tested against the banner buttons. Every SelectSprite is hidden,
            // then the one on the clicked button is shown.
            int nCount = m_pDrag_Banner.GetPanelCount();
            UISprite pSelectSprite = null;

            for (int i = 0; i < nCount; i++)
            {
                PanelItemInfo pInfo = m_pDrag_Banner.GetItem(i);
                UIButton[] pBtnArr = pInfo.pPanelRootObj.GetComponentsInChildren<UIButton>(true);
                for (int j = 0; j < pBtnArr.Length; j++)
                {
                    UISprite[] pSpriteArr = pBtnArr[j].gameObject.GetComponentsInChildren<UISprite>(true);

                    pSelectSprite = null;
                    foreach (UISprite rs_iter in pSpriteArr)
                    {
                        if (rs_iter.name == "SelectSprite")
                        {
                            pSelectSprite = rs_iter;
                            break;
                        }
                    }

                    if (pSelectSprite != null)
                    {
                        pSelectSprite.gameObject.SetActive(false);
                    }

                    // A button counts as clicked when it has the same parent and the same name as
                    // gs, since every row reuses the names ItemButton1 to ItemButton5.
                    if (pBtnArr[j].transform.parent == gs.transform.parent)
                    {
                        if (pBtnArr[j].name == gs.name)
                        {
                            pSelectSprite.gameObject.SetActive(true);
                            // Same flat numbering as SelectBannerIdx, for example row 1, button 3
                            // gives 1 * 5 + 3 = 8, and GuildUI gets 9.
                            m_pSelectBanner = ((i * pBtnArr.Length) + j);
                            GuildUI.Instance().ChangeGuildFlag(m_pSelectBanner + 1);
                            bhandle = true;
                        }
                    }
                }
            }
        }
        
        // False when the click matched no known button, so the caller can pass it on.
        return bhandle;
    }
}
