/*
 * Builds and runs one limited-offer purchase panel inside a given parent UI object. One
 * AddLimitItemInfo overload fills a single-offer layout (LimitedPanel1) from LimitItemData. The
 * other fills a multi-package layout (LimitedPanel2 or LimitedPanel3, picked by package count)
 * from LimitMonthItemData. Each overload records which offer is shown, wires prices, buy buttons,
 * the package texture and the refund text, then sets m_bDraw. OnClick ignores input until m_bDraw
 * is set and after a close; a buy click stores the chosen item in LimitedEdition's static fields
 * and then either opens a linked UI or starts a payment. Closing only sets m_bClose, which callers
 * read through IsClose.
 */
using UnityEngine;
using System;

public class LimitedItemPanel
{
    private LimitedItemPanel m_pBuyLimitedItemPanel = null;

    /// <summary>
    /// Buy buttons indexed by package slot. The multi-package overload allocates four slots; the
    /// single-offer overload allocates three and fills only slot 0.
    /// </summary>
    private UIButton[] m_pBuyBtn = new UIButton[4];
    /// <summary>
    /// Sold-out markers per package slot. Only the multi-package overload fills this array, and it
    /// is never reallocated.
    /// </summary>
    private UISprite[] m_pSoldOutSprite = new UISprite[4];

    /// <summary>
    /// Refund-rule label found under the active layout. It stays null if the layout has none, and
    /// SettingRefundRegulationLabel then does nothing.
    /// </summary>
    private UILabel m_pRefundRegulationLabel;

    /// <summary>
    /// Root of the layout chosen by AddLimitItemInfo. Every later child search is scoped under it,
    /// so SetActive needs it to be set.
    /// </summary>
    private GameObject m_pParent = null;

    /// <summary>
    /// After AddLimitItemInfo finds a layout, exactly one of these two offer fields is non-null;
    /// that tells the other methods which mode the panel is in.
    /// </summary>
    private LimitItemData m_pviewLimitItem = null;
    private LimitMonthItemData m_pviewLimitMonthItem = null;

    /// <summary>
    /// Set only by CloseUI; once true, OnClick returns at once.
    /// </summary>
    bool m_bClose = false;
    /// <summary>
    /// Becomes true only at the end of a full AddLimitItemInfo run, so an early return leaves the
    /// panel unclickable.
    /// </summary>
    bool m_bDraw = false;

    /// <summary>
    /// Follows the active state of the "CheckBox" object through OnActivate; closing while it is
    /// true calls AddBillingPopupCutout.
    /// </summary>
    bool m_Cutout = false;

    /// <summary>
    /// Multi-package setup: picks the layout by package count, fills the per-slot price, buy button
    /// and sold-out state, then writes the refund text and asks LimitedEdition to refresh.
    /// </summary>
    public void AddLimitItemInfo(LimitMonthItemData pLimitMonthItem, GameObject pParent)
    {
        // Passing true includes inactive children, so layouts that are hidden now can still be
        // found and switched on.
        var _Trans = pParent.GetComponentsInChildren<Transform>(true);
        for(int i = 0; i < _Trans.Length; ++i)
        {
            if(_Trans[i].name == "LimitedPanel3")
            {
                // Four or more packages use LimitedPanel3 and fewer use LimitedPanel2; for
                // example, iPackageCount 3 shows LimitedPanel2 and hides LimitedPanel3.
                if (pLimitMonthItem.iPackageCount >= 4)
                {
                    _Trans[i].gameObject.SetActive(true);
                    m_pParent = _Trans[i].gameObject;
                }
                else
                {
                    _Trans[i].gameObject.SetActive(false);
                }
            }
            else if(_Trans[i].name == "LimitedPanel2")
            {
                if (pLimitMonthItem.iPackageCount < 4)
                {
                    _Trans[i].gameObject.SetActive(true);
                    m_pParent = _Trans[i].gameObject;
                }
                else
                {
                    _Trans[i].gameObject.SetActive(false);
                }
            }
            else if(_Trans[i].name == "LimitedPanel1")
            {
                _Trans[i].gameObject.SetActive(false);
            }
        }

        // Returns before any data is stored if no matching layout was found and no earlier call
        // set m_pParent; m_bDraw then stays false.
        if(m_pParent == null)
        {
            return;
        }

        m_pviewLimitItem = null;
        m_pviewLimitMonthItem = pLimitMonthItem;
        // A fresh array leaves slots without a matching button null, and
        // SetMonthItemBuyButtonEnable skips null slots.
        m_pBuyBtn = new UIButton[4];

        LimitedEdition _LimitedEdition = UIManager.Instance().GetUI("LimitedEdition") as LimitedEdition;
        if (_LimitedEdition == null)
        {
            return;
        }

        // These are cleared first so a texture from a previously shown offer stays unset when this
        // layout has no "packageimg".
        _LimitedEdition.m_pPackageTexture = null;
        _LimitedEdition.m_pPackageImg = null;

        UITexture[] _uitextures = m_pParent.GetComponentsInChildren<UITexture>(true);
        UITextureInfo _pTexInfo = null;
        foreach (var _uitex in _uitextures)
        {
            if (_uitex.name == "packageimg")
            {
                _LimitedEdition.m_pPackageTexture = _uitex;
                // The path uses the lower-cased language and the first package's back texture ID,
                // repeated as both folder and file name; for language "EN" and ID "abc" the path
                // is "limited_en/abc/abc".
                _pTexInfo = UIManager.Instance().GetUITex(string.Format("limited_{0}/{1}/{1}", DataManager.Instance().m_Language.ToLower(), m_pviewLimitMonthItem.pMonthItem[0].pData.m_pBillingInfo.m_pBackTextureID));
                _LimitedEdition.m_pPackageImg = _pTexInfo;
                m_pviewLimitMonthItem.pTexInfo = _pTexInfo;
                if (_pTexInfo != null)
                {
                    _uitex.SetCustomTexture(_pTexInfo);
                }
                else
                {
                    // When no texture is found, the image object is hidden instead of keeping its
                    // old picture.
                    _uitex.gameObject.SetActive(false);
                }
            }
        }

        var _Panels = m_pParent.GetComponentsInChildren<Transform>(true);
        foreach (var _Panel in _Panels)
        {
            if(_Panel.name == "RefundRegulationLabel")
            {
                UILabel _pLabel = _Panel.GetComponent<UILabel>();
                if (_pLabel != null)
                {
                    m_pRefundRegulationLabel = _pLabel;
                }
            }
            else if (_Panel.name == "VatLabel")
            {
                UILabel _pLabel = _Panel.GetComponent<UILabel>();
                if (_pLabel != null)
                {
                    // Switching the label on and then off leaves VatLabel hidden whatever its
                    // starting state was.
                    _pLabel.gameObject.SetActive(true);
                    _pLabel.gameObject.SetActive(false);
                }
            }

            // A root transform has no parent, and the BuyButton check below reads the parent's
            // name.
            if (_Panel.transform.parent == null)
            {
                continue;
            }

            // A BuyButton belongs to slot i when its parent is named "package" + (i + 1); a parent
            // named "package2" maps to slot 1. Price, button and sold-out marker are all searched
            // under that same parent.
            if (_Panel.name == "BuyButton")
            {
                for (int i = 0; i < m_pviewLimitMonthItem.iPackageCount; ++i)
                {
                    if (_Panel.transform.parent.name == "package" + (i + 1))
                    {
                        if(m_pviewLimitMonthItem.pMonthItem[i] == null)
                        {
                            continue;
                        }

                        var _UIlabel = _Panel.transform.parent.GetComponentsInChildren<UILabel>(true);
                        foreach (var _Label in _UIlabel)
                        {
                            if (_Label.name == "PriceLabel2")
                            {
                                // The displayed price comes from PayManager for the package's
                                // store TID.
                                _Label.text = PayManager.Intance().GetPriceVale(m_pviewLimitMonthItem.pMonthItem[i].pData.m_pBillingInfo.m_TID);
                            }
                        }

                        var _UIButtons = _Panel.transform.parent.GetComponentsInChildren<UIButton>(true);
                        foreach (var _Button in _UIButtons)
                        {
                            // The first VipBuyButton under the package holder is stored; it is
                            // disabled if the package is already bought (m_bBuy).
                            if (_Button.name == "VipBuyButton")
                            {
                                m_pBuyBtn[i] = _Button;
                                if (m_pviewLimitMonthItem.pMonthItem[i].pData.m_bBuy)
                                {
                                    m_pBuyBtn[i].EnableButton(false);
                                }
                                else
                                {
                                    m_pBuyBtn[i].EnableButton(true);
                                }
                                break;
                            }
                        }

                        var _UISprites = _Panel.transform.parent.GetComponentsInChildren<UISprite>(true);
                        foreach (var _Sprite in _UISprites)
                        {
                            // The sold-out marker is shown exactly when the package is bought, so
                            // it mirrors the disabled state of the button.
                            if (_Sprite.name == "SoldOut")
                            {
                                m_pSoldOutSprite[i] = _Sprite;
                                if (m_pviewLimitMonthItem.pMonthItem[i].pData.m_bBuy)
                                {
                                    m_pSoldOutSprite[i].gameObject.SetActive(true);
                                }
                                else
                                {
                                    m_pSoldOutSprite[i].gameObject.SetActive(false);
                                }
                            }
                        }
                    }
                }
            }
        }

        // Runs after m_pRefundRegulationLabel and m_pviewLimitMonthItem are set, because the text
        // depends on both.
        SettingRefundRegulationLabel();

        if (LimitedItemManager.Instance().GetLimitedEdition() != null)
        {
            LimitedItemManager.Instance().GetLimitedEdition().RefreshUIPanels();
        }

        m_bDraw = true;
    }

    /// <summary>
    /// Re-applies each package's bought state to its buy button and sold-out marker, and then
    /// refreshes LimitedEdition. IsPeriod calls it when an unbought package remains.
    /// </summary>
    public void SetMonthItemBuyButtonEnable()
    {
        if (m_pviewLimitMonthItem == null)
            return;

        // In single-offer mode m_pviewLimitMonthItem is null, so the check above already returns
        // before this point.
        if (m_pBuyBtn == null || m_pBuyBtn.Length < 1)
            return;

        if (LimitedItemManager.Instance().GetLimitedEdition() == null)
            return;

        for (int i = 0; i < m_pviewLimitMonthItem.iPackageCount; ++i)
        {
            // Only slots where both the button and the marker were found are updated.
            if (m_pBuyBtn[i] != null && m_pSoldOutSprite[i] != null)
            {
                if (m_pviewLimitMonthItem.pMonthItem[i].pData.m_bBuy)
                {
                    m_pBuyBtn[i].EnableButton(false);
                    m_pSoldOutSprite[i].gameObject.SetActive(true);
                }
                else
                {
                    m_pBuyBtn[i].EnableButton(true);
                    m_pSoldOutSprite[i].gameObject.SetActive(false);
                }
            }
        }

        LimitedItemManager.Instance().GetLimitedEdition().RefreshUIPanels();                
    }

    /// <summary>
    /// Single-offer setup: always uses LimitedPanel1, toggles child sections by link target,
    /// discount and view type, fills item icons, labels and texture, then writes the refund text.
    /// </summary>
    public void AddLimitItemInfo(LimitItemData pLimitItemInfo, GameObject pParent)
    {
        var _Trans = pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < _Trans.Length; ++i)
        {
            if (_Trans[i].name == "LimitedPanel1")
            {
                _Trans[i].gameObject.SetActive(true);
                m_pParent = _Trans[i].gameObject;
            }
            else if(_Trans[i].name == "LimitedPanel2")
            {
                _Trans[i].gameObject.SetActive(false);
            }
            else if(_Trans[i].name == "LimitedPanel3")
            {
                _Trans[i].gameObject.SetActive(false);
            }
        }

        if (m_pParent == null)
        {
            return;
        }

        // Setting the multi-package field to null switches SettingRefundRegulationLabel, IsPeriod
        // and OnClick into single-offer handling.
        m_pviewLimitItem = pLimitItemInfo;
        m_pviewLimitMonthItem = null;

        LimitedEdition _LimitedEdition = UIManager.Instance().GetUI("LimitedEdition") as LimitedEdition;
        if (_LimitedEdition == null)
        {
            return;
        }

        _LimitedEdition.m_pPackageTexture = null;
        _LimitedEdition.m_pPackageImg = null;

        var _Panels = m_pParent.GetComponentsInChildren<Transform>(true);
        // Reset on every child so only a ButtonType2 node sees true.
        bool _bInButtonType2 = false;
        for (int i = 0; i < _Panels.Length; ++i)
        {
            _bInButtonType2 = false;
            switch (_Panels[i].name)
            {
                case "DiscountInfo":
                case "ButtonType1":
                case "ButtonType2":
                    // With no link target, a discount percent (m_iPer) of 0 shows only ButtonType2
                    // and hides DiscountInfo and ButtonType1; any other percent does the reverse.
                    // For m_iPer 20, DiscountInfo and ButtonType1 are shown and ButtonType2 is
                    // hidden. With a link target, only ButtonType2 is shown.
                    if (m_pviewLimitItem.pData.m_eLinkUI == EUIName.EUIName_None)
                    {
                        if (_Panels[i].name == "ButtonType2")
                        {
                            _bInButtonType2 = true;
                        }

                        if (m_pviewLimitItem.pData.m_pBillingInfo.m_iPer == 0)
                        {
                            _Panels[i].gameObject.SetActive(_bInButtonType2);
                        }
                        else
                        {
                            _Panels[i].gameObject.SetActive(!_bInButtonType2);
                        }
                    }
                    else
                    {
                        if (_Panels[i].name == "ButtonType2")
                        {
                            _Panels[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            _Panels[i].gameObject.SetActive(false);
                        }                        
                    }                    
                    break;                
                // The refund-rule section appears only for offers paid directly, not for offers
                // that link to another UI.
                case "RefundRegulation":
                    if (m_pviewLimitItem.pData.m_eLinkUI == EUIName.EUIName_None)
                    {
                        _Panels[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        _Panels[i].gameObject.SetActive(false);
                    }                    
                    break;
                // Each buy-button or package variant is shown for specific m_byViewType values: 4
                // or 5 for BuyButtonType1, 3 for BuyButtonType2, 2 for BuyButtonType3, and 5 for
                // packageType1. Any other value hides all four.
                case "BuyButtonType1":
                    if((m_pviewLimitItem.pData.m_pBillingInfo.m_byViewType == 4) ||
                        (m_pviewLimitItem.pData.m_pBillingInfo.m_byViewType == 5))
                    {
                        _Panels[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        _Panels[i].gameObject.SetActive(false);
                    }
                    break;
                case "BuyButtonType2":
                    if((m_pviewLimitItem.pData.m_pBillingInfo.m_byViewType == 3))
                    {
                        _Panels[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        _Panels[i].gameObject.SetActive(false);
                    }
                    break;
                case "BuyButtonType3":
                    if ((m_pviewLimitItem.pData.m_pBillingInfo.m_byViewType == 2))
                    {
                        _Panels[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        _Panels[i].gameObject.SetActive(false);
                    }
                    break;
                case "packageType1":
                    if((m_pviewLimitItem.pData.m_pBillingInfo.m_byViewType == 5))
                    {
                        _Panels[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        _Panels[i].gameObject.SetActive(false);
                    }
                    break;
            }
        }

        // Slots ItemButton1 to ItemButton6 map to m_ContainItem[0] to m_ContainItem[5], and each
        // found slot gets an icon with the item count and a tooltip; SetActive repeats this same
        // fill.
        for (int i = 0; i < 6; ++i)
        {
            string _strButtonName = "ItemButton" + (i + 1);
            for (int j = 0; j < _Panels.Length; ++j)
            {
                if (_strButtonName == _Panels[j].name)
                {
                    UIManager.Instance().SetIconUI(
                        DataManager.Instance().GetItemData(m_pviewLimitItem.pData.m_pBillingInfo.m_ContainItem[i].m_ItemTID), 
                        _Panels[j].gameObject, 0, 0, 0, 
                        m_pviewLimitItem.pData.m_pBillingInfo.m_ContainItem[i].m_ItemCount, 
                        1);
                    LimitedEdition _Limited = UIManager.Instance().GetUI("LimitedEdition") as LimitedEdition;
                    if (_Limited != null)
                    {
                        _Limited.SetIconTip
                        (m_pviewLimitItem.pData.m_pBillingInfo.m_ContainItem[i].m_ItemTID,
                        _Panels[j].gameObject,
                        m_pviewLimitItem.pData.m_pBillingInfo.m_ContainItem[i].m_ItemCount,
                        0.5f);
                    }
                }
            }            
        }

        UITexture[] _uitextures = m_pParent.GetComponentsInChildren<UITexture>(true);
        UITextureInfo _pTexInfo = null;
        foreach(var _uitex in _uitextures)
        {
            if(_uitex.name == "packageimg")
            {
                _LimitedEdition.m_pPackageTexture = _uitex;
                // Same texture path rule as the multi-package overload, here using this offer's
                // back texture ID.
                _pTexInfo = UIManager.Instance().GetUITex(string.Format("limited_{0}/{1}/{1}", DataManager.Instance().m_Language.ToLower(), m_pviewLimitItem.pData.m_pBillingInfo.m_pBackTextureID));
                _LimitedEdition.m_pPackageImg = _pTexInfo;
                m_pviewLimitItem.pTexInfo = _pTexInfo;
                if (_pTexInfo != null)
                {
                    _uitex.SetCustomTexture(_pTexInfo);
                }
                else
                {
                    _uitex.gameObject.SetActive(false);
                }                
            }
        }

        var _UILabels = m_pParent.GetComponentsInChildren<UILabel>(true);
        foreach (var _Label in _UILabels)
        {
            if (_Label.name == "DiscountLabel")
            {
                // Shows the raw discount percent number, the same m_iPer that GetPrvPrice uses to
                // rebuild the original price.
                _Label.text = m_pviewLimitItem.pData.m_pBillingInfo.m_iPer.ToString();
            }
            else if (_Label.name == "PriceLabel2")
            {
                // Offers with a link target show the "LimitededtionLabel_NextUI" text instead of a
                // store price.
                if (m_pviewLimitItem.pData.m_eLinkUI == EUIName.EUIName_None)
                {
                    _Label.text = PayManager.Intance().GetPriceVale(m_pviewLimitItem.pData.m_pBillingInfo.m_TID);
                }
                else
                {
                    _Label.text = DataManager.Instance().GetGameText("LimitededtionLabel_NextUI");
                }
            }
            else if (_Label.name == "PriceLabel1")
            {
                // PriceLabel1 shows the pre-discount price that GetPrvPrice rebuilds from the
                // store price.
                _Label.text = GetPrvPrice(m_pviewLimitItem.pData);
            }
            else if (_Label.name == "RefundRegulation1Label")
            {
                // In this layout the refund label is named RefundRegulation1Label, not
                // RefundRegulationLabel as in the multi-package layouts.
                m_pRefundRegulationLabel = _Label;
            }
            else if (_Label.name == "VatLabel")
            {
                _Label.gameObject.SetActive(true);
                _Label.gameObject.SetActive(false);
            }
            else if (_Label.name == "TitleLabel")
            {
                _Label.text = DataManager.Instance().GetGameText(m_pviewLimitItem.pData.m_pBillingInfo.m_NameID);
            }
            else if (_Label.name == "SubLabel")
            {
                // Sub and info texts use the offer's name key with "_Sub" or "_Info" appended.
                _Label.text = DataManager.Instance().GetGameText(m_pviewLimitItem.pData.m_pBillingInfo.m_NameID + "_Sub");
            }
            else if (_Label.name == "InfoLabel1")
            {
                _Label.text = DataManager.Instance().GetGameText(m_pviewLimitItem.pData.m_pBillingInfo.m_NameID + "_Info");
            }
            else if (_Label.name == "ProductLabel")
            {
                // Builds one line per contained item, up to six, stopping at the first item whose
                // TID is 0 or less. Each line formats the "Dummy_Product" text with the item name
                // as {0} and the count as {1}.
                string _strText = string.Empty;
                for (int i = 0; i < 6; ++i)
                {
                    if (m_pviewLimitItem.pData.m_pBillingInfo.m_ContainItem[i].m_ItemTID <= 0)
                        break;
                    if (i != 0)
                        _strText += "\n";
                    _strText += string.Format(DataManager.Instance().GetGameText("Dummy_Product"), DataManager.Instance().GetItemData(m_pviewLimitItem.pData.m_pBillingInfo.m_ContainItem[i].m_ItemTID).pItemName, m_pviewLimitItem.pData.m_pBillingInfo.m_ContainItem[i].m_ItemCount);
                }
                _Label.text = _strText;
            }
        }
        

        var _UIButtons = m_pParent.GetComponentsInChildren<UIButton>(true);
        // Only slot 0 is filled in single-offer mode; OnClick reads the offer itself, not this
        // array.
        m_pBuyBtn = new UIButton[3];
        foreach(var _Button in _UIButtons)
        {
            if(_Button.name == "VipBuyButton")
            {
                m_pBuyBtn[0] = _Button;
                break;
            }
            else if(_Button.name == "InfoButton")
            {
                // The info button is visible only when the offer's action type is
                // EUserActionType_CharacterPopUp.
                if (m_pviewLimitItem.pData.m_pBillingInfo.m_eActionType == EUserActionType.EUserActionType_CharacterPopUp) 
                {
                    _Button.gameObject.SetActive(true);
                }
                else
                {
                    _Button.gameObject.SetActive(false);
                }
                break;
            }
        }

        // Every child named "CheckBox" starts unchecked each time the panel is filled.
        var _UICheckbuttons = m_pParent.GetComponentsInChildren<UICheckbox>(true);
        for(int i = 0; i < _UICheckbuttons.Length; ++i)
        {
            switch (_UICheckbuttons[i].name)
            {
                case "CheckBox":
                    _UICheckbuttons[i].Set(false);
                    break;
            }
        }

        SettingRefundRegulationLabel();

        if (LimitedItemManager.Instance().GetLimitedEdition() != null)
        {
            LimitedItemManager.Instance().GetLimitedEdition().RefreshUIPanels();
        }

        m_bDraw = true;
    }

    /// <summary>
    /// Writes the refund-rule text for whichever offer is shown; IsPeriod also calls it, so the
    /// text is refreshed on each check.
    /// </summary>
    private void SettingRefundRegulationLabel()
    {
        if (m_pRefundRegulationLabel == null)
        {
            return;
        }

        // Multi-package mode picks one of three texts. Period 2 is used if a package with
        // m_iMaxBuyCount 0 is met first, and period 1 if a package's SubID differs from the first
        // package's; otherwise period 0 is used. The loop stops at the first match, in slot order.
        if (m_pviewLimitMonthItem != null)
        {
            int _iMaxSellCount = 0;
            int _iPeriod = 0;
            int _iFirstSubID = m_pviewLimitMonthItem.pMonthItem[0].pData.m_iSubID;

            for (int i = 0; i < m_pviewLimitMonthItem.iPackageCount; ++i)
            {
                // Holds the max buy count of the last package visited, which is the package that
                // ended the loop when period 1 is chosen.
                _iMaxSellCount = m_pviewLimitMonthItem.pMonthItem[i].pData.m_iMaxBuyCount;
                if (m_pviewLimitMonthItem.pMonthItem[i] != null && m_pviewLimitMonthItem.pMonthItem[i].pData.m_iMaxBuyCount == 0)
                {
                    _iPeriod = 2;
                    break;
                }
                else if (m_pviewLimitMonthItem.pMonthItem[i] != null && _iFirstSubID != m_pviewLimitMonthItem.pMonthItem[i].pData.m_iSubID)
                {
                    _iPeriod = 1;
                    break;
                }
            }
            m_pRefundRegulationLabel.gameObject.SetActive(true);
            string _strText = string.Empty;

            // Example: three packages each with max count 3 and the same SubID give period 0, and
            // "Event_PopupText2" is formatted with 3. If the second package has a different SubID,
            // period 1 uses "Event_PopupText3" with 3 and that package's max count.
            switch (_iPeriod)
            {
                case 0:
                    _strText = DataManager.Instance().GetGameText("Event_PopupText2");
                    // An empty text entry clears the label instead of formatting an empty string.
                    if (!string.IsNullOrEmpty(_strText))
                    {
                        m_pRefundRegulationLabel.text = string.Format(_strText, m_pviewLimitMonthItem.iPackageCount);
                    }
                    else
                    {
                        m_pRefundRegulationLabel.text = string.Empty;
                    }
                    break;
                case 1:
                    _strText = DataManager.Instance().GetGameText("Event_PopupText3");
                    if (!string.IsNullOrEmpty(_strText))
                    {
                        m_pRefundRegulationLabel.text = string.Format(_strText, m_pviewLimitMonthItem.iPackageCount, _iMaxSellCount);
                    }
                    else
                    {
                        m_pRefundRegulationLabel.text = string.Empty;
                    }
                    break;
                case 2:
                    m_pRefundRegulationLabel.text = DataManager.Instance().GetGameText("Event_PopupText1");
                    break;
            }
        }
        else if (m_pviewLimitItem != null)
        {
            string _strText = string.Empty;
            // In single-offer mode a non-zero max count fills "RefundRegulation_03" with max,
            // daily and max counts; if that text is empty the label keeps its old text.
            if (m_pviewLimitItem.pData.m_iMaxBuyCount != 0)
            {
                _strText = DataManager.Instance().GetGameText("RefundRegulation_03");
                if (!string.IsNullOrEmpty(_strText))
                {
                    m_pRefundRegulationLabel.text = string.Format(_strText, m_pviewLimitItem.pData.m_iMaxBuyCount, m_pviewLimitItem.pData.m_iDayBuyCount, m_pviewLimitItem.pData.m_iMaxBuyCount);
                }
            }
            else
            {
                m_pRefundRegulationLabel.text = DataManager.Instance().GetGameText("Event_PopupText1");
            }
        }
    }

    /// <summary>
    /// Rebuilds the pre-discount price from the store's formatted price string. Each character is
    /// classed by SerchSimbol: digits build up the number, '.' switches to decimal digits, ','
    /// turns on grouped output, spaces are skipped, and any other character is the currency symbol.
    /// The number is then divided by (100 - m_iPer) / 100, truncated to an int and printed with the
    /// symbol on its original side. Returns empty when PayManager gives no price.
    /// </summary>
    public static string GetPrvPrice(LimitItemInfo pLimitItem)
    {
        string _strPrice = PayManager.Intance().GetPriceVale(pLimitItem.m_pBillingInfo.m_TID);
        if (string.IsNullOrEmpty(_strPrice))
            return string.Empty;

        String _strPriceResult = string.Empty;

        float _fPrice = 0;
        int _iPrice = 0;
        string _strChar;
        int _iState = 0;
        string _strMonetary = string.Empty;

        bool _bRight = false;
        bool _bHaveSpace = false;
        bool _bDot = false;
        float _fDotValue = 0.1f;

        for (int i = 0; i < _strPrice.Length; ++i)
        {
            _strChar = _strPrice.Substring(i, 1);
            string _StrTemp = SerchSimbol(_strChar, out _iState);

            // Only the last symbol character seen is kept, so a multi-character symbol keeps just
            // its final character. A symbol at index 0 is placed on the left; anywhere else puts
            // it on the right.
            if (_iState == 3)
            {
                _strMonetary = string.Empty + new string(_strChar.ToCharArray());

                if (i == 0)
                {
                    _bRight = false;
                }
                else
                {
                    _bRight = true;
                }
            }
            else if (_iState == 2)
            {
                // A ',' in the input is what sets this flag, and the flag selects grouped
                // formatting below.
                _bHaveSpace = true;
            }
            else if (_iState == 1)
            {
                _bDot = true;
            }
            else if (_iState == 0)
            {
                try
                {
                    int iTest = int.Parse(_strChar);
                    if (!_bDot)
                    {
                        _fPrice *= 10;
                        _fPrice += iTest;
                    }
                    else
                    {
                        // Decimal digits are added at 0.1, 0.01 and so on: for "8.25" the value is
                        // 8 + 2 * 0.1 + 5 * 0.01.
                        _fPrice += iTest * _fDotValue;
                        _fDotValue *= 0.1f;
                    }
                }
                catch { };
            }
            else
            {
                continue;
            }

        }

        // Example: "$8.00" with m_iPer 50 parses to 8, divides by 0.5 to get 16, and returns "$16"
        // since it has no comma and the symbol is at index 0.
        _iPrice = (int)(((float)_fPrice) / ((100 - pLimitItem.m_pBillingInfo.m_iPer) / (100.0f)));

        // Example: "1,200 W" with m_iPer 50 gives 2400 with the symbol on the right, formatted as
        // "2,400W" under a culture that groups with commas.
        if (_bHaveSpace)
        {
            if (_bRight)
            {
                _strPriceResult = string.Format("{0:#,##0}" + _strMonetary, _iPrice);
            }
            else
            {
                _strPriceResult = string.Format(_strMonetary + "{0:#,##0}", _iPrice);
            }
        }
        else
        {
            if (_bRight)
            {
                _strPriceResult = string.Format("{0}" + _strMonetary, _iPrice);
            }
            else
            {
                _strPriceResult = string.Format(_strMonetary + "{0}", _iPrice);
            }            
        }

        return _strPriceResult;
    }

    /// <summary>
    /// Classifies one character: 0 for a digit "0" to "9", 1 for '.', 2 for ',', -1 for a space or
    /// non-breaking space, and 3 for anything else. Only state 3 returns the character; the other
    /// states return empty.
    /// </summary>
    private static string SerchSimbol(string pTem, out int state)
    {
        for (int i = 0; i < 10; ++i)
        {
            if (pTem == string.Empty + i)
            {
                state = 0;
                return string.Empty;
            }
        }

        if (pTem == ".")
        {
            state = 1;
            return string.Empty;
        }
        else if (pTem == ",")
        {
            state = 2;
            return string.Empty;
        }
        else if (pTem == "\u00A0" || pTem == " ")
        {
            state = -1;
            return string.Empty;
        }

        state = 3;
        return pTem;
    }


    public bool IsDraw()
    {
        return m_bDraw;
    }

    /// <summary>
    /// Refreshes the refund text, then returns true while something can still be bought: the single
    /// offer is unbought, or any non-null multi-package slot is unbought. Returns false when
    /// everything is bought or no offer is assigned.
    /// </summary>
    public bool IsPeriod()
    {
        SettingRefundRegulationLabel();

        if (m_pviewLimitItem != null && !m_pviewLimitItem.pData.m_bBuy)
        {
            return true;
        }

        if (m_pviewLimitMonthItem != null)
        {
            for (int i = 0; i < m_pviewLimitMonthItem.iPackageCount; ++i)
            {
                if(m_pviewLimitMonthItem.pMonthItem[i] == null || m_pviewLimitMonthItem.pMonthItem[i].pData == null)
                {
                    continue;
                }

                if (!m_pviewLimitMonthItem.pMonthItem[i].pData.m_bBuy)
                {
                    // Buttons are re-synced only when an unbought package is found; on a false
                    // result they are left as they were.
                    SetMonthItemBuyButtonEnable();
                    return true;
                }
            }
        }

        return false;
    }
    

    public bool IsClose()
    {
        return m_bClose;
    }

    public void OnClick(GameObject gs)
    {
        // Clicks are dropped until AddLimitItemInfo has finished and after CloseUI has run.
        if(m_bClose == true || m_bDraw == false)
        {
            return;
        }

        if (gs.name == "CloseButton")
        {
            // If the cutout checkbox was active, AddBillingPopupCutout is recorded before closing.
            if (m_Cutout)
            {
                DataManager.Instance().AddBillingPopupCutout();
            }
            CloseUI();
        }
        else if (gs.name == "InfoButton")
        {
            CharacterData _pCharacterData = DataManager.Instance().GetCharacterData(m_pviewLimitItem.pData.m_pBillingInfo.m_ContainItem[0].m_ItemTID);

            if (_pCharacterData != null)
            {
            }
        }
        else
        {
            for (int i = 0; i < 4; ++i)
            {
                if (gs.name == "VipBuyButton")
                {
                    // Both static purchase fields are cleared before one is chosen, so a selection
                    // from an earlier click cannot carry over into this purchase.
                    LimitedEdition.m_pBuyLimitItem = null;
                    LimitedEdition.m_pBuyMonthItemLimitItem = null;
                    if ((i == 0) && m_pviewLimitItem != null)
                    {
                        LimitedEdition.m_pBuyLimitItem = m_pviewLimitItem;
                    }
                    else if (i >= 0 && m_pviewLimitMonthItem != null && m_pviewLimitMonthItem.pMonthItem[i] != null)
                    {
                        LimitedEdition.m_pBuyMonthItemLimitItem = m_pviewLimitMonthItem;
                        LimitedEdition.m_pBuyLimitItem = m_pviewLimitMonthItem.pMonthItem[i];
                    }

                    if (LimitedEdition.m_pBuyLimitItem != null)
                    {
                        // Offers with a link target open another UI instead of paying, and the
                        // static fields are cleared right after because no payment follows.
                        if (LimitedEdition.m_pBuyLimitItem.pData.m_eLinkUI != EUIName.EUIName_None)
                        {
                            LinkUI();
                            LimitedEdition.m_pBuyLimitItem = null;
                            LimitedEdition.m_pBuyMonthItemLimitItem = null;
                        }
                        else
                        {
                            LimitedEdition _LimitedEdition = UIManager.Instance().GetUI("LimitedEdition") as LimitedEdition;
                            if (_LimitedEdition != null)
                            {
                                // The payment result goes to LimitedEdition.OnBuyItem; the static
                                // purchase fields are left set while the payment runs.
                                PayManager.Intance().Pay(LimitedEdition.m_pBuyLimitItem.pData.m_pBillingInfo, new PayResultCallBack(_LimitedEdition.OnBuyItem));
                            }
                        }

                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Opens the UI named by the selected offer's m_eLinkUI, then closes this panel; CloseUI runs
    /// for every link value, including EUIName_None.
    /// </summary>
    public void LinkUI()
    {
        if (LimitedEdition.m_pBuyLimitItem == null)
        {
            return;
        }

        switch (LimitedEdition.m_pBuyLimitItem.pData.m_eLinkUI)
        {
            case EUIName.EUIName_None:
                break;
            case EUIName.EUIName_PurchaseGemUI_Cash:
                {
                    PurchaseGemUI _PurchaseGemUI = UIManager.Instance().GetUI("PurchaseGemUI") as PurchaseGemUI;
                    // If PurchaseGemUI is not open yet, it is created through AddUI and its panel
                    // is selected in the creation callback; otherwise the panel is selected on the
                    // existing instance.
                    if (_PurchaseGemUI == null)
                    {
                        UIManager.Instance().AddUI("PurchaseGemUI",
                                                  (pUi, iSel) =>
                                                  {
                                                      _PurchaseGemUI = pUi as PurchaseGemUI;
                                                      _PurchaseGemUI.SetPurchasePanel(EPurchasePanel.E_Cash);

                                                  }, 0);
                    }
                    else
                    {
                        _PurchaseGemUI.SetPurchasePanel(EPurchasePanel.E_Cash);
                    }
                }  
                break;
            case EUIName.EUIName_PurchaseGemUI_Energy:
                {
                    PurchaseGemUI _PurchaseGemUI = UIManager.Instance().GetUI("PurchaseGemUI") as PurchaseGemUI;
                    if (_PurchaseGemUI == null)
                    {
                        UIManager.Instance().AddUI("PurchaseGemUI",
                                                  (pUi, iSel) =>
                                                  {
                                                      _PurchaseGemUI = pUi as PurchaseGemUI;
                                                      _PurchaseGemUI.SetPurchasePanel(EPurchasePanel.E_Energy);
                                                  }, 2);
                    }
                    else
                    {
                        _PurchaseGemUI.SetPurchasePanel(EPurchasePanel.E_Energy);
                    }
                }               
                break;    
            case EUIName.EUIName_HaienBlessUI:
            case EUIName.EUIName_HaienBlessUI_Bless:
            case EUIName.EUIName_HaienBlessUI_Grow:
            case EUIName.EUIName_HaienBlessUI_Transcend:
                (this).LinkUI_HaienBlessUI(LimitedEdition.m_pBuyLimitItem.pData.m_eLinkUI);
                break;
        }

        CloseUI();
    }

    /// <summary>
    /// Maps each HaienBlessUI link variant to a selection value passed through AddUI; the plain
    /// variant passes 0, so the callback skips SelectPackage. Unknown values return without opening
    /// anything.
    /// </summary>
    private void LinkUI_HaienBlessUI(EUIName eLinkUI)
    {
        int _iSel = 0;
        switch (eLinkUI)
        {
            case EUIName.EUIName_HaienBlessUI:
                break;            
            case EUIName.EUIName_HaienBlessUI_Bless:
                _iSel = 20155;
                break;
            case EUIName.EUIName_HaienBlessUI_Grow:
                _iSel = 20156;
                break;
            case EUIName.EUIName_HaienBlessUI_Transcend:
                _iSel = 20157;
                break;
            default:
                return;
        }

        UIManager.Instance().AddUI("HaienBlessUI",
          (pUi, iSel) =>
          {
              HaienBlessUI _HaienBlessUI = pUi as HaienBlessUI;
              // A selection of 0 means the UI opens without choosing a package.
              if (_HaienBlessUI != null && iSel != 0)
              {
                  _HaienBlessUI.SelectPackage(iSel);
              }
          }, _iSel);
    }

    /// <summary>
    /// Only sets the flag; whatever polls IsClose handles the actual teardown.
    /// </summary>
    public void CloseUI()
    {
        m_bClose = true;
    }

    public void OnActivate(GameObject gs)
    {
        if (gs.name == "CheckBox")
        {
            // m_Cutout takes the checkbox object's own active state, which CloseUI-time logic in
            // OnClick reads.
            m_Cutout = gs.activeSelf;
        }
    }

    /// <summary>
    /// On activation, redraws the item icons and tooltips the same way as the single-offer fill. It
    /// reads m_pParent and m_pviewLimitItem, so it needs a completed single-offer setup; passing
    /// false does nothing.
    /// </summary>
    public void SetActive(bool bActive)
    {
        if (bActive)
        {
            var _Panels = m_pParent.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < 6; ++i)
            {
                string _strButtonName = "ItemButton" + (i + 1);
                for (int j = 0; j < _Panels.Length; ++j)
                {
                    if (_strButtonName == _Panels[j].name)
                    {
                        UIManager.Instance().SetIconUI(
                            DataManager.Instance().GetItemData(m_pviewLimitItem.pData.m_pBillingInfo.m_ContainItem[i].m_ItemTID),
                            _Panels[j].gameObject, 0, 0, 0,
                            m_pviewLimitItem.pData.m_pBillingInfo.m_ContainItem[i].m_ItemCount,
                            1);
                        LimitedEdition _Limited = UIManager.Instance().GetUI("LimitedEdition") as LimitedEdition;
                        if (_Limited != null)
                        {
                            _Limited.SetIconTip
                            (m_pviewLimitItem.pData.m_pBillingInfo.m_ContainItem[i].m_ItemTID,
                            _Panels[j].gameObject,
                            m_pviewLimitItem.pData.m_pBillingInfo.m_ContainItem[i].m_ItemCount,
                            0.5f);
                        }
                    }
                }
            }
        }
    }
    
}
