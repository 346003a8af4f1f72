/*
 * Shows a purchase screen with three tabs (cash, game point, energy), a paged list of billing
 * products, and animated counters for the player's three balances. Create finds the named child
 * objects and builds a four-button DragPanel. OnActivate sets m_ePurchasePanel from the tab that
 * was activated. Refresh then calls BillingDataCheck to filter and order the products, and
 * SettingUIInfo fills each button from its product. Update refreshes the counters every frame and
 * counts down m_nRemoveCount, which CloseUI and the close button set, before the screen removes
 * itself. Purchases go through PayManager.Pay, or through the buy popup, and end in
 * PurchaseGemUI_PayResultCallBack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps its state in parallel arrays of length 3 indexed by ePointType: 0 is cash, 1 is game point
/// and 2 is energy or play coin.
/// </summary>
public class PurchaseGemUI : UIBase {
    /// <summary>
    /// MAX is 3, which matches the length of every per-point array below.
    /// </summary>
    public enum ePointType {
        CASHPOINT,
        GOLDPOINT,
        PLAYCOIN,
        MAX
    }

    /// <summary>
    /// Frames left before the UI removes itself; 0 means no close is pending. While it is above 0,
    /// clicks are ignored and CloseUI does nothing more.
    /// </summary>
    private int m_nRemoveCount;
    private GameObject m_pPurchasePanelParent;
    /// <summary>
    /// Selects which filter BillingDataCheck applies and which tab content Refresh shows.
    /// </summary>
    protected EPurchasePanel m_ePurchasePanel;

    /// <summary>
    /// Scrolling list that holds four button slots per item; it is created in Create only when a
    /// "PurchasePanel" child exists.
    /// </summary>
    protected DragPanel m_pBillingPanel;

    /// <summary>
    /// True until the first RefreshPoint, which seeds m_iPoints directly with no animation.
    /// </summary>
    protected bool m_bSetFirst = true;
    /// <summary>
    /// Latest target value of each balance.
    /// </summary>
    protected int[] m_iPoints = new int[3];
    /// <summary>
    /// Value an animation starts from; GetChangePoint adds a fraction of m_iChangePoints to it.
    /// </summary>
    protected int[] m_iBeginPoints = new int[3];
    /// <summary>
    /// Full delta that an animation adds over m_fChangeTime.
    /// </summary>
    protected int[] m_iChangePoints = new int[3];
    /// <summary>
    /// Value actually written to each label, which may still be moving toward m_iPoints.
    /// </summary>
    protected int[] m_iDisplayPoints = new int[3];
    /// <summary>
    /// Seconds of animation left per point; exactly 0 means idle.
    /// </summary>
    protected float[] m_fChangeTimes = new float[3];
    /// <summary>
    /// Label scales captured in Create, so the 1.1x pulse can be undone.
    /// </summary>
    protected Vector3[] m_fOriginLabelSize = new Vector3[3];
    protected UILabel[] m_PointLabels = new UILabel[3];
    protected Vector3[] m_fOriginSpriteSize = new Vector3[3];
    protected UISprite[] m_PointSprites = new UISprite[3];
    protected float m_fChangeTime = 0.5f;
    /// <summary>
    /// Products shown for the current tab, in display order. Button list indexes in OnClick and
    /// UICallback_BuyPopupUI point into this list.
    /// </summary>
    protected List<BillingInfo> m_pBillingList = new List<BillingInfo>();

    /// <summary>
    /// Tab checkboxes stored in EPurchasePanel order: Tap_Cash, Tap_GamePoint, Tap_Energy.
    /// </summary>
    protected UICheckbox[] m_PurchaseTap = new UICheckbox[3];

    /// <summary>
    /// Runs every frame from Update. It reads the current balances, starts animations for any that
    /// changed, advances running ones by Time.deltaTime, then writes the labels. bEffect is passed
    /// to ChangePoint as bNow, so true makes a change apply at once with no effect spawned.
    /// </summary>
    public void RefreshPoint(bool bEffect = true) {
        int energy = 0;
        int energyMax = 0;
        long energyTime = 0L;
        int gamePoint = GameMoney.Instance().GamePoint;
        int cashPoint = GameMoney.Instance().CashPoint;
        int socialPoint = JCNetworkManager.Instance.m_SocialPoint;
        energy = JCNetworkManager.Instance.GetEnergy();
        energyMax = JCNetworkManager.Instance.GetEnergyMax();
        energyTime = JCNetworkManager.Instance.GetEnergyTime();
        // While the conquest UI is active, the conquest data's balances replace the global ones.
        // energyMax and energyTime still come from the network manager.
        UIBase uI = UIManager.Instance().GetUI("NewconquestUI");
        if (uI != null && uI.GetActive()) {
            JCConquestData jCConquestDatum = JCNetworkManager.Instance.m_ConquestData;
            gamePoint = jCConquestDatum.iGamePoint;
            cashPoint = jCConquestDatum.iCashPoint;
            socialPoint = jCConquestDatum.iSocialPoint;
            energy = jCConquestDatum.iEnergyPoint;
        }
        // The first call only records values. Without this, the first refresh would animate every
        // counter up from 0.
        if (this.m_bSetFirst) {
            this.m_iPoints[0] = cashPoint;
            this.m_iPoints[1] = gamePoint;
            this.m_iPoints[2] = energy;
            this.m_bSetFirst = false;
        }
        else {
            // Only values that differ from the stored target start a change, so a steady balance
            // leaves its animation alone.
            if (this.m_iPoints[0] != cashPoint) {
                this.ChangePoint(0, cashPoint, bEffect);
            }
            if (this.m_iPoints[1] != gamePoint) {
                this.ChangePoint(1, gamePoint, bEffect);
            }
            if (this.m_iPoints[2] != energy) {
                this.ChangePoint(2, energy, bEffect);
            }
        }
        int index = 0;
        index = 0;
        // An idle slot shows its target directly. A running slot is decremented first, and
        // GetChangePoint then clamps it to 0 once it runs out, so that same pass already restores
        // the original label scale.
        while (index < 3) {
            if (this.m_fChangeTimes[index] == 0f) {
                this.m_iDisplayPoints[index] = this.m_iPoints[index];
            }
            else {
                this.m_fChangeTimes[index] -= Time.deltaTime;
                this.m_iDisplayPoints[index] = this.GetChangePoint(index);
            }
            // Labels are drawn 1.1x larger only while their counter is moving.
            if (this.m_fChangeTimes[index] == 0f) {
                if (this.m_PointLabels[index] != null) {
                    this.m_PointLabels[index].gameObject.transform.localScale = this.m_fOriginLabelSize[index];
                }
            }
            else if (this.m_PointLabels[index] != null) {
                this.m_PointLabels[index].gameObject.transform.localScale = this.m_fOriginLabelSize[index] * 1.1f;
            }
            index++;
        }
        if (this.m_PointLabels[0] != null) {
            this.m_PointLabels[0].text = string.Empty + this.m_iDisplayPoints[0];
        }
        if (this.m_PointLabels[1] != null) {
            // The game-point label gets a colour prefix once the stored value reaches the max
            // count of item 2004; if that item data is missing, it always shows plainly.
            ItemEtcData itemData = DataManager.Instance().GetItemData(2004) as ItemEtcData;
            if (itemData != null && this.m_iPoints[1] >= itemData.iItemMaxCount) {
                this.m_PointLabels[1].text = string.Concat("[1FFFFC]", this.m_iDisplayPoints[1]);
            }
            else {
                this.m_PointLabels[1].text = string.Empty + this.m_iDisplayPoints[1];
            }
        }
        if (this.m_PointLabels[2] != null) {
            // At or above max energy the label shows "current/max" with markup. Below max it
            // appends the remaining time string built from energyTime.
            if (this.m_iPoints[2] >= energyMax) {
                this.m_PointLabels[2].text = string.Concat("[1FFFFC]", this.m_iDisplayPoints[2], "[FFFFFF]/", energyMax);
            }
            else {
                this.m_PointLabels[2].text = string.Concat(new object[] { this.m_iDisplayPoints[2], "/", energyMax, " (", DataManager.Instance().GetRemainTimeString(energyTime), ")" });
            }
        }
    }

    /// <summary>
    /// Starts moving counter iType toward iChangeValue. With bNow set, it clears the animation and
    /// jumps straight to the value. It spawns a per-type 2D effect only when the change is animated
    /// and that type's icon sprite is active in the hierarchy.
    /// </summary>
    public void ChangePoint(int iType, int iChangeValue, bool bNow = false) {
        int point = 0;
        // A change that arrives mid-animation measures its delta from the value currently
        // displayed, not from the old target.
        if (this.m_fChangeTimes[iType] == 0f) {
            point = this.m_iPoints[iType];
        }
        else {
            point = this.GetChangePoint(iType);
        }
        // Example: target 100, idle, new value 200 gives a delta of 100, begin 100 and 0.5 s on
        // the timer.
        this.m_iChangePoints[iType] = iChangeValue - point;
        this.m_fChangeTimes[iType] = this.m_fChangeTime;
        this.m_iBeginPoints[iType] = this.m_iPoints[iType];
        this.m_iPoints[iType] = iChangeValue;
        if (bNow) {
            this.m_iChangePoints[iType] = 0;
            this.m_fChangeTimes[iType] = 0f;
            this.m_iBeginPoints[iType] = iChangeValue;
            this.m_iPoints[iType] = iChangeValue;
        }
        // Values are already updated above, so a hidden icon only skips the effect.
        if (!this.m_PointSprites[iType].gameObject.activeInHierarchy) {
            return;
        }
        string str = string.Empty;
        if (!bNow) {
            switch ((PurchaseGemUI.ePointType)iType) {
                case PurchaseGemUI.ePointType.CASHPOINT: {
                    str = "FxTopGem";
                    break;
                }
                case PurchaseGemUI.ePointType.GOLDPOINT: {
                    str = "FxTopGold";
                    break;
                }
                case PurchaseGemUI.ePointType.PLAYCOIN: {
                    str = "FxTopPlayCoin";
                    break;
                }
                default:
                    {
                        break;
                    }
            }
            if (!string.IsNullOrEmpty(str)) {
                UI2DEffect uI2DEffect = UIManager.Instance().Create2DEffect(str, false);
                if (uI2DEffect != null) {
                    // Takes the icon's position relative to "PurchasePanel", applies fixed
                    // offsets, converts it through the UIManager helpers, then adds the parent's
                    // local position; z is raised by 1.
                    Vector3 uIPos = base.GetUIPos(this.m_PointSprites[iType].gameObject, "PurchasePanel");
                    UIManager.Instance().SetUI2DEffectPos(uI2DEffect, new Vector3(this.m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX((int)uIPos.x - 640), this.m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY((int)uIPos.y - 360), this.m_pParent.transform.localPosition.z + 1f));
                }
            }
        }
    }

    /// <summary>
    /// Linear interpolation over m_fChangeTime. Once the timer is at or below 0 it resets the timer
    /// to exactly 0 and returns the target, which is what marks the slot idle for RefreshPoint.
    /// </summary>
    public int GetChangePoint(int iType) {
        if (this.m_fChangeTimes[iType] <= 0f) {
            this.m_fChangeTimes[iType] = 0f;
            return this.m_iPoints[iType];
        }
        // Example: 0.3 s left of 0.5 gives rate 0.4, so begin 100 with delta 100 shows 140.
        float rate = (this.m_fChangeTime - this.m_fChangeTimes[iType]) / this.m_fChangeTime;
        return this.m_iBeginPoints[iType] + (int)(this.m_iChangePoints[iType] * rate);
    }

    /// <summary>
    /// Binds the scene objects by name, searching with inactive children included. Every later
    /// method depends on these references.
    /// </summary>
    public override void Create() {
        base.Create();
        Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < componentsInChildren.Length; i++) {
            if (componentsInChildren[i].name == "PurchasePanel") {
                this.m_pPurchasePanelParent = componentsInChildren[i].gameObject;
                break;
            }
        }
        // Without the panel, it returns before binding the billing list, tabs, labels, sprites or
        // the first RefreshPoint.
        if (this.m_pPurchasePanelParent == null) {
            return;
        }
        // Four buttons per item slot, named ItemButton1 to ItemButton4.
        this.m_pBillingPanel = new DragPanel();
        this.m_pBillingPanel.Create(this.m_pPurchasePanelParent);
        this.m_pBillingPanel.SettingButtonCnt(4);
        this.m_pBillingPanel.SettingButtonInfo(0, "ItemButton1");
        this.m_pBillingPanel.SettingButtonInfo(1, "ItemButton2");
        this.m_pBillingPanel.SettingButtonInfo(2, "ItemButton3");
        this.m_pBillingPanel.SettingButtonInfo(3, "ItemButton4");
        int index = 0;
        index = 0;
        // Shows the Android notice, hides the iOS notice, and stores each tab checkbox in its
        // EPurchasePanel index.
        while (index < componentsInChildren.Length) {
            if (componentsInChildren[index].name == "AndroidNotice") {
                componentsInChildren[index].gameObject.SetActive(true);
            }
            else if (componentsInChildren[index].name == "iosNotice") {
                componentsInChildren[index].gameObject.SetActive(false);
            }
            else {
                UICheckbox component = componentsInChildren[index].GetComponent<UICheckbox>();
                if (component != null) {
                    string name = component.name;
                    if (name != null) {
                        if (name == "Tap_Cash") {
                            this.m_PurchaseTap[0] = component;
                        }
                        else if (name == "Tap_GamePoint") {
                            this.m_PurchaseTap[1] = component;
                        }
                        else if (name == "Tap_Energy") {
                            this.m_PurchaseTap[2] = component;
                        }
                    }
                }
            }
            index++;
        }
        // Saves each balance label and its starting scale for the pulse in RefreshPoint.
        UILabel[] uILabelArray = this.m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int j = 0; j < uILabelArray.Length; j++) {
            if (uILabelArray[j].name == "GemPoint") {
                this.m_PointLabels[0] = uILabelArray[j];
                this.m_fOriginLabelSize[0] = uILabelArray[j].gameObject.transform.localScale;
            }
            else if (uILabelArray[j].name == "GoldPoint") {
                this.m_PointLabels[1] = uILabelArray[j];
                this.m_fOriginLabelSize[1] = uILabelArray[j].gameObject.transform.localScale;
            }
            else if (uILabelArray[j].name == "CoinPoint") {
                this.m_PointLabels[2] = uILabelArray[j];
                this.m_fOriginLabelSize[2] = uILabelArray[j].gameObject.transform.localScale;
            }
        }
        // Icon sprites serve as anchors for the effects in ChangePoint.
        UISprite[] uISpriteArray = this.m_pParent.GetComponentsInChildren<UISprite>(true);
        for (int k = 0; k < uISpriteArray.Length; k++) {
            if (uISpriteArray[k].name == "GemIcon") {
                this.m_PointSprites[0] = uISpriteArray[k];
            }
            else if (uISpriteArray[k].name == "GoldIcon") {
                this.m_PointSprites[1] = uISpriteArray[k];
            }
            else if (uISpriteArray[k].name == "PlayCoinIcon") {
                this.m_PointSprites[2] = uISpriteArray[k];
            }
        }
        // Counters are bound by now, so this call seeds m_iPoints through the m_bSetFirst path.
        this.RefreshPoint(true);
    }

    /// <summary>
    /// Casts the enum straight to a tab index, so EPurchasePanel values must match the order in
    /// which Create stores the tabs.
    /// </summary>
    public void SetPurchasePanel(EPurchasePanel ePanel) {
        this.m_PurchaseTap[(int)ePanel].isChecked = true;
    }

    /// <summary>
    /// Rebuilds m_pBillingList for the current tab and resizes the drag panel to match. It returns
    /// false only when no billing dictionary exists; an empty result still returns true.
    /// </summary>
    public bool BillingDataCheck() {
        Dictionary<int, BillingInfo> billingInfoDic = DataManager.Instance().GetBillingInfoDic();
        if (billingInfoDic == null) {
            return false;
        }
        // Slots are indexed by m_DisplayID - 1 and sized to the whole dictionary. A product with
        // DisplayID 0, a DisplayID above the count, or a slot already taken is dropped.
        BillingInfo[] billingInfoArray = new BillingInfo[billingInfoDic.Values.Count];
        int count = 0;
        foreach (BillingInfo value in billingInfoDic.Values) {
            // Cash needs a matching market ID, a jewel or monthly action, and price item 2281.
            // Game point needs the game-point action. Energy accepts energy and monthly-energy
            // actions. Any other panel value accepts every product.
            switch (this.m_ePurchasePanel) {
                case EPurchasePanel.E_Cash: {
                    if ((int)value.m_MarketID != DataManager.Instance().m_MarketID || value.m_eActionType != EUserActionType.EUserActionType_Jewel && value.m_eActionType != EUserActionType.EUserActionType_Monthly || value.m_PriceItemID != 2281) {
                        continue;
                    }
                    break;
                }
                case EPurchasePanel.E_GamePoint: {
                    if (value.m_eActionType != EUserActionType.EUserActionType_BuyGamePoint) {
                        continue;
                    }
                    break;
                }
                case EPurchasePanel.E_Energy: {
                    if (value.m_eActionType != EUserActionType.EUserActionType_BuyEnergy && value.m_eActionType != EUserActionType.EUserActionType_MonthlyEnergy) {
                        continue;
                    }
                    break;
                }
            }
            if (value.m_DisplayID - 1 >= 0 && value.m_DisplayID - 1 < billingInfoDic.Values.Count && billingInfoArray[value.m_DisplayID - 1] == null) {
                billingInfoArray[value.m_DisplayID - 1] = value;
                count++;
            }
        }
        // The second pass walks the slots in display order and skips three kinds of entry.
        this.m_pBillingList.Clear();
        long remainTime = (long)0;
        for (int i = 0; i < billingInfoArray.Length; i++) {
            if (billingInfoArray[i] != null) {
                // A nonzero limit main ID groups products, and only the first product of each
                // group in display order is listed.
                if (billingInfoArray[i].m_pLimitData.m_pMainID != 0) {
                    bool flag = false;
                    int n = 0;
                    while (n < this.m_pBillingList.Count) {
                        if (this.m_pBillingList[n].m_pLimitData.m_pMainID != billingInfoArray[i].m_pLimitData.m_pMainID) {
                            n++;
                        }
                        else {
                            flag = true;
                            break;
                        }
                    }
                    if (flag) {
                        continue;
                    }
                }
                // A monthly card with time still running is left out of the list until it expires.
                remainTime = (long)0;
                if (billingInfoArray[i].m_eActionType == EUserActionType.EUserActionType_Monthly) {
                    remainTime = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_MonthlyCardCashTime);
                }
                else if (billingInfoArray[i].m_eActionType == EUserActionType.EUserActionType_MonthlyEnergy) {
                    remainTime = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_MonthlyCardEnergyTime);
                }
                if (remainTime > (long)0) {
                    continue;
                }
                // A limited product already marked bought is hidden; unlimited ones are always
                // added.
                if (billingInfoArray[i].m_pLimitData.m_iMaxBuyCount != 0) {
                    if (billingInfoArray[i].m_pLimitData.m_bBuy) {
                        continue;
                    }
                    this.m_pBillingList.Add(billingInfoArray[i]);
                }
                else {
                    this.m_pBillingList.Add(billingInfoArray[i]);
                }
            }
        }
        int pageCount = this.m_pBillingList.Count / 4;
        if (this.m_pBillingList.Count % 4 != 0) {
            pageCount++;
        }
        // The drag panel's item count follows the filtered list.
        this.m_pBillingPanel.ResetUICount(this.m_pBillingList.Count, true);
        return true;
    }
    /// <summary>
    /// Rebuilds and redraws the current tab. An empty list returns before the panel is refreshed or
    /// the TradingLawInfoButton state is changed.
    /// </summary>
    public void Refresh() {
        if (!this.BillingDataCheck()) {
            return;
        }
        if (this.m_pBillingList == null || this.m_pBillingList.Count <= 0) {
            return;
        }
        this.m_pBillingPanel.Refresh(false);
        int count = this.m_pBillingList.Count / 4;
        if (this.m_pBillingList.Count % 4 != 0) {
            count++;
        }
        int index = 0;
        int buttonIndex = 0;
        int listIndex = 0;
        // Each list entry fills button 0 of its panel slot; a slot with no panel is skipped.
        for (index = 0; index < this.m_pBillingList.Count; index++) {
            PanelItemInfo panel = this.m_pBillingPanel.GetPanel(index);
            if (panel == null) {
                continue;
            }
            listIndex = index;
            if (listIndex >= this.m_pBillingList.Count) {
                panel.pButtons[buttonIndex].gameObject.SetActive(false);
            }
            else {
                this.SettingUIInfo(panel.pButtons[0].gameObject, this.m_pBillingList[listIndex], index);
            }
        }
        // The trading-law info button is shown on the cash and energy tabs and hidden on the
        // game-point tab.
        UIButton[] componentsInChildren = this.m_pParent.GetComponentsInChildren<UIButton>(true);
        index = 0;
        while (index < componentsInChildren.Length) {
            string name = componentsInChildren[index].name;
            if (name != null) {
                if (name == "TradingLawInfoButton") {
                    switch (this.m_ePurchasePanel) {
                        case EPurchasePanel.E_Cash:
                        case EPurchasePanel.E_Energy: {
                            base.SetActive(componentsInChildren[index], true);
                            break;
                        }
                        case EPurchasePanel.E_GamePoint: {
                            base.SetActive(componentsInChildren[index], false);
                            break;
                        }
                    }
                }
            }
            index++;
        }
    }

    /// <summary>
    /// Fills one product button by walking every descendant of gs. Direct children named "Monthly"
    /// and "Limited" are toggled and then skipped. Other objects are handled by label name, or,
    /// when they have no UILabel, by sprite name.
    /// </summary>
    public void SettingUIInfo(GameObject gs, BillingInfo pInfo, int nIdx) {
        if (gs == null) {
            return;
        }
        // Bonus count is the first slot from 1 to 5 with a positive item ID and count; slot 0 is
        // read separately as the main item.
        int itemCount = 0;
        for (int i = 1; i < 6; i++) {
            if (pInfo.m_ContainItem[i].m_ItemTID > 0 && pInfo.m_ContainItem[i].m_ItemCount > 0) {
                itemCount = pInfo.m_ContainItem[i].m_ItemCount;
                break;
            }
        }
        Transform[] componentsInChildren = gs.GetComponentsInChildren<Transform>(true);
        for (int j = 0; j < componentsInChildren.Length; j++) {
            Transform gameObject = componentsInChildren[j];
            // The name checks below apply only to direct children, so deeper objects with these
            // names fall through to the label and sprite cases.
            if (gameObject.parent.gameObject == gs) {
                string name = gameObject.name;
                if (name != null) {
                    if (name == "Monthly") {
                        long remainTime = (long)0;
                        if (pInfo.m_eActionType == EUserActionType.EUserActionType_Monthly) {
                            remainTime = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_MonthlyCardCashTime);
                        }
                        else if (pInfo.m_eActionType == EUserActionType.EUserActionType_MonthlyEnergy) {
                            remainTime = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_MonthlyCardEnergyTime);
                        }
                        if (remainTime > (long)0) {
                            gameObject.gameObject.SetActive(true);
                        }
                        else {
                            gameObject.gameObject.SetActive(false);
                        }
                        continue;
                    }
                    else if (name == "Limited") {
                        if (pInfo.m_pLimitData.m_iMaxBuyCount != 0) {
                            gameObject.gameObject.SetActive(true);
                        }
                        else {
                            gameObject.gameObject.SetActive(false);
                        }
                        continue;
                    }
                }
            }
            UILabel component = gameObject.GetComponent<UILabel>();
            if (component != null) {
                string str = component.name;
                if (str != null) {
                    if (str == "NameLabel") {
                        component.text = pInfo.m_Name;
                    }
                    else if (str == "PriceLabel") {
                        // Price item 2281 shows a price from PayManager, while 2005 shows the
                        // stored price string; other price items leave the label unchanged.
                        if (pInfo.m_PriceItemID == 2281) {
                            component.text = PayManager.Intance().GetPriceVale(pInfo.m_TID);
                        }
                        else if (pInfo.m_PriceItemID == 2005) {
                            component.text = pInfo.m_PriceString;
                        }
                    }
                    else if (str == "RemainLabel") {
                        long remain = (long)0;
                        if (pInfo.m_eActionType == EUserActionType.EUserActionType_Monthly) {
                            remain = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_MonthlyCardCashTime);
                        }
                        else if (pInfo.m_eActionType == EUserActionType.EUserActionType_MonthlyEnergy) {
                            remain = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_MonthlyCardEnergyTime);
                        }
                        if (!(remain > (long)0)) {
                            component.gameObject.SetActive(false);
                        }
                        else {
                            // 0x15180 is 86400, the number of seconds in a day. Example: 200000 s
                            // left shows 2 days, and 50000 s gives 0 days, so it shows the time
                            // string instead.
                            long days = remain / (long)0x15180;
                            if (days > (long)0) {
                                string gameText = DataManager.Instance().GetGameText("MonthlyCardDayLeft");
                                // When the game text is missing, a hard-coded format string is
                                // used instead.
                                if (gameText == null) {
                                    component.text = string.Format("월정액 [1ffffc]({0}일 남음)", days);
                                }
                                else {
                                    component.text = string.Format(gameText, days);
                                }
                            }
                            else {
                                string str1 = DataManager.Instance().GetGameText("MonthlyCardTimeLeft");
                                if (str1 == null) {
                                    component.text = string.Format("월정액 [1ffffc]({0} 남음)", DataManager.Instance().GetRemainTimeString(remain));
                                }
                                else {
                                    component.text = string.Format(str1, DataManager.Instance().GetRemainTimeString(remain));
                                }
                            }
                            component.gameObject.SetActive(true);
                        }
                    }
                    else if (str == "DailyLabel") {
                        if (pInfo.m_eActionType != EUserActionType.EUserActionType_Monthly && pInfo.m_eActionType != EUserActionType.EUserActionType_MonthlyEnergy) {
                            component.gameObject.SetActive(false);
                        }
                        else {
                            component.text = string.Concat(pInfo.m_ContainItem[0].m_ItemCount.ToString(), "Day");
                            component.gameObject.SetActive(true);
                        }
                    }
                    else if (str == "CountLabel1") {
                        // Both count labels look in daily reward 3 for a specific reward type
                        // (2005 and 2011) and leave the text unchanged when it is absent.
                        DailyReward reward = DataManager.Instance().GetDailyReward(3);
                        for (int k = 0; k < reward.iRewardType.Length; k++) {
                            if (reward.iRewardType[k] == 2005) {
                                component.text = reward.iRewardCount[k].ToString();
                                break;
                            }
                        }
                    }
                    else if (str == "CountLabel2") {
                        DailyReward dailyReward = DataManager.Instance().GetDailyReward(3);
                        for (int l = 0; l < dailyReward.iRewardType.Length; l++) {
                            if (dailyReward.iRewardType[l] == 2011) {
                                component.text = dailyReward.iRewardCount[l].ToString();
                                break;
                            }
                        }
                    }
                    else if (str == "InfoLabel") {
                        // Monthly products pick their text by the ID of the slot-0 item. Others
                        // show the bonus text, or hide the label when there is no bonus.
                        component.gameObject.SetActive(true);
                        if (pInfo.m_eActionType == EUserActionType.EUserActionType_Monthly) {
                            if (pInfo.m_ContainItem[0].m_ItemTID == 3658) {
                                component.text = DataManager.Instance().GetGameText("Gems_monthy_normal");
                            }
                            else if (pInfo.m_ContainItem[0].m_ItemTID == 3663) {
                                component.text = DataManager.Instance().GetGameText("Gems_monthy_premium");
                            }
                        }
                        else if (pInfo.m_eActionType == EUserActionType.EUserActionType_MonthlyEnergy) {
                            if (pInfo.m_ContainItem[0].m_ItemTID == 3659) {
                                component.text = DataManager.Instance().GetGameText("Energy_monthy_normal");
                            }
                        }
                        else if (itemCount <= 0) {
                            component.gameObject.SetActive(false);
                        }
                        else {
                            string gameText1 = DataManager.Instance().GetGameText("Gems_bonus");
                            if (gameText1 != null) {
                                component.text = string.Format(gameText1, itemCount.ToString());
                            }
                        }
                    }
                    else if (str == "LimitedLavel" && component.transform.parent != null && component.transform.parent.name == "Limited" && pInfo.m_pLimitData.m_iMaxBuyCount != 0) {
                        if (pInfo.m_eActionType != EUserActionType.EUserActionType_BuyEnergy && pInfo.m_eActionType != EUserActionType.EUserActionType_MonthlyEnergy) {
                            component.text = DataManager.Instance().GetGameText("BillingProduct_73");
                        }
                        else {
                            string str2 = DataManager.Instance().GetGameText("Totalshop_tap04_purchase_info");
                            if (str2 != null) {
                                component.text = string.Format(str2, pInfo.m_pLimitData.m_iDayBuyCount, pInfo.m_pLimitData.m_iMaxBuyCount);
                            }
                        }
                    }
                }
            }
            else {
                // Objects with neither a UILabel nor a UISprite are ignored.
                UISprite uISprite = gameObject.GetComponent<UISprite>();
                if (!(uISprite != null)) {
                    continue;
                }
                string name1 = uISprite.name;
                if (name1 != null) {
                    if (name1 == "Bg_Gold") {
                        if (pInfo.m_eActionType != EUserActionType.EUserActionType_BuyGamePoint) {
                            uISprite.gameObject.SetActive(false);
                        }
                        else {
                            uISprite.gameObject.SetActive(true);
                        }
                    }
                    else if (name1 == "Bg_Energy") {
                        if (pInfo.m_eActionType != EUserActionType.EUserActionType_BuyEnergy && pInfo.m_eActionType != EUserActionType.EUserActionType_MonthlyEnergy) {
                            uISprite.gameObject.SetActive(false);
                        }
                        else {
                            uISprite.gameObject.SetActive(true);
                        }
                    }
                    else if (name1 == "Bg_Gem") {
                        if (pInfo.m_eActionType != EUserActionType.EUserActionType_Jewel && pInfo.m_eActionType != EUserActionType.EUserActionType_Monthly) {
                            uISprite.gameObject.SetActive(false);
                        }
                        else {
                            uISprite.gameObject.SetActive(true);
                        }
                    }
                    else if (name1 == "BonusSprite") {
                        if (itemCount <= 0) {
                            uISprite.gameObject.SetActive(false);
                        }
                        else {
                            uISprite.gameObject.SetActive(true);
                        }
                    }
                    else if (name1 == "GemIconSprite") {
                        if (pInfo.m_PriceItemID != 2005) {
                            uISprite.gameObject.SetActive(false);
                        }
                        else {
                            uISprite.gameObject.SetActive(true);
                        }
                    }
                    else if (name1 == "GemSprite2") {
                        if (pInfo.m_eActionType != EUserActionType.EUserActionType_Jewel || pInfo.m_pLimitData.m_iMaxBuyCount == 0) {
                            uISprite.gameObject.SetActive(false);
                        }
                        else {
                            uISprite.gameObject.SetActive(true);
                        }
                    }
                    else if (name1 == "GemSprite1") {
                        if (pInfo.m_eActionType != EUserActionType.EUserActionType_Jewel || pInfo.m_pLimitData.m_iMaxBuyCount != 0) {
                            uISprite.gameObject.SetActive(false);
                        }
                        else {
                            uISprite.gameObject.SetActive(true);
                        }
                    }
                    else if (name1 == "GemSprite") {
                        uISprite.spriteName = pInfo.m_pBackTextureID;
                        uISprite.MakePixelPerfect();
                    }
                }
            }
        }
    }

    /// <summary>
    /// When the close countdown reaches 0, this removes the UI and returns false without touching
    /// the panel or counters. Example: a count of 5 removes the UI on the fifth Update after the
    /// close.
    /// </summary>
    public override bool Update() {
        if (this.m_nRemoveCount > 0) {
            this.m_nRemoveCount--;
            if (this.m_nRemoveCount <= 0) {
                UIManager.Instance().RemoveUI("PurchaseGemUI");
                return false;
            }
        }
        this.m_pBillingPanel.Update();
        this.RefreshPoint(true);
        return base.Update();
    }

    /// <summary>
    /// Before releasing, it refreshes the purchase UI if one exists and re-checks the lobby's new
    /// icons while the lobby is active.
    /// </summary>
    public override void Release() {
        PurchaseUI uI = (PurchaseUI)UIManager.Instance().GetUI("PurchaseUI");
        if (uI != null) {
            uI.Refresh();
        }
        LobbyUI lobbyUI = (LobbyUI)UIManager.Instance().GetUI("LobbyUI");
        if (lobbyUI != null && lobbyUI.GetActive()) {
            lobbyUI.CheckNewIcon();
        }
        base.Release();
    }

    /// <summary>
    /// The first call starts the countdown and closes through base. Later calls during the
    /// countdown only return true.
    /// </summary>
    public override bool CloseUI() {
        if (this.m_nRemoveCount > 0) {
            return true;
        }
        this.m_nRemoveCount = 5;
        return base.CloseUI();
    }

    /// <summary>
    /// Tab activation picks the filter. Any activation then rebuilds the list and resets the scroll
    /// position.
    /// </summary>
    public override void OnActivate(GameObject gs) {
        base.OnActivate(gs);
        string name = gs.name;
        if (name != null) {
            if (name == "Tap_Cash") {
                this.m_ePurchasePanel = EPurchasePanel.E_Cash;
            }
            else if (name == "Tap_GamePoint") {
                this.m_ePurchasePanel = EPurchasePanel.E_GamePoint;
            }
            else if (name == "Tap_Energy") {
                this.m_ePurchasePanel = EPurchasePanel.E_Energy;
            }
        }
        this.Refresh();
        this.m_pBillingPanel.Reposition(true, false, 0f);
    }

    /// <summary>
    /// Handles clicks while no close is pending. The close button starts the same five-frame
    /// countdown as CloseUI, without calling base.CloseUI.
    /// </summary>
    public override void OnClick(GameObject gs) {
        int panelIndex;
        int buttonIndex;
        base.OnClick(gs);
        if (gs == null) {
            return;
        }
        if (this.m_nRemoveCount > 0) {
            return;
        }
        if (gs.name == "CloseButton") {
            this.m_nRemoveCount = 5;
        }
        else if (this.m_pBillingPanel.GetButtonByGO(gs, out panelIndex, out buttonIndex)) {
            // The list index is panelIndex plus buttonIndex from the drag panel, and it indexes
            // m_pBillingList.
            int listIndex = panelIndex + buttonIndex;
            // Products priced in item 2281 go straight to PayManager; all others open the buy
            // popup with their action type and index.
            if (this.m_pBillingList[listIndex].m_PriceItemID == 2281) {
                PayManager.Intance().Pay(this.m_pBillingList[listIndex], new PayResultCallBack(this.PurchaseGemUI_PayResultCallBack));
                return;
            }
            UIManager.Instance().OpenBuyPopup(this.m_pBillingList[listIndex].m_eActionType, this.m_pBillingList[listIndex].m_iActionIndex);
        }
        else if (gs.name == "TradingLawInfoButton") {
            // Opens NoticeUI and, through the callback, shows a fixed notice page in it.
            UIManager.Instance().AddUI("NoticeUI", new UICallback((UIBase pUI, int i) => ((NoticeUI)pUI).ShowNotice("https://info.example/other/asct.html")), 0);
        }
    }

    /// <summary>
    /// iSel is used directly as an index into m_pBillingList.
    /// </summary>
    public void UICallback_BuyPopupUI(UIBase pUI, int iSel) {
        BuyPopupUI buyPopupUI = pUI as BuyPopupUI;
        if (buyPopupUI == null) {
            return;
        }
        buyPopupUI.Setting(EPackageProductType.EPackageProductType_None, this.m_pBillingList[iSel]);
    }

    /// <summary>
    /// For price item 2005 it checks three things before paying: the price is nonzero (a zero price
    /// returns silently), CashPoint covers it, and the daily limit is not reached. Other price
    /// items go straight to Pay.
    /// </summary>
    public void ItemBuy(BillingInfo pBillingInfo) {
        if (pBillingInfo == null) {
            return;
        }
        if (pBillingInfo.m_PriceItemID == 2005) {
            PriceData priceDatum = new PriceData();
            priceDatum.m_Amount = pBillingInfo.m_PriceValue;
            priceDatum.m_Type = pBillingInfo.m_PriceItemID;
            if (priceDatum.m_Amount == 0) {
                return;
            }
            int mAmount = priceDatum.m_Amount;
            if (GameMoney.Instance().CashPoint < mAmount) {
                UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, 2005, 0, string.Empty);
                return;
            }
            // Example: a max of 3 with 3 bought today is blocked, and a max of 0 means no limit.
            if (pBillingInfo.m_pLimitData.m_iDayBuyCount >= pBillingInfo.m_pLimitData.m_iMaxBuyCount && pBillingInfo.m_pLimitData.m_iMaxBuyCount != 0) {
                UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_EventItemMax"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
                return;
            }
        }
        PayManager.Intance().Pay(pBillingInfo, new PayResultCallBack(this.PurchaseGemUI_PayResultCallBack));
    }

    /// <summary>
    /// After a payment it rebuilds the list, so bought limited products and newly active monthly
    /// cards drop out. It also refreshes the reward UI and shows a completion popup whose text
    /// depends on m_SendMail.
    /// </summary>
    public void PurchaseGemUI_PayResultCallBack(BillingInfo pBillingInfo) {
        if (pBillingInfo == null) {
            return;
        }
        this.Refresh();
        RewardUI uI = UIManager.Instance().GetUI("RewardUI") as RewardUI;
        if (uI != null) {
            uI.RefreshUI();
        }
        if (pBillingInfo.m_SendMail == 0) {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("PurchaseUI_BuyComplete"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
        }
        else {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("Totalshop_popup_Complete"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
        }
    }
}
