/*
 * Fills a character detail popup from client-side item data and an optional server-side unit, and
 * closes it on any click. SetMainItem finds the popup's child labels, textures and sprites by
 * object name and writes the name, description, level, nine stat values, a movement figure, the
 * card icon, the rarity stars and the frame sprite. Stat numbers come from whichever of the
 * CharacterInfoUI or VisitPartyInfoUI screens is registered, and the visit screen wins when both
 * are. Label references stay cached between calls in the two ten-slot arrays.
 */
using UnityEngine;

public class CharacterPopupUI : UIBase {
    protected JCItemCharacter m_pServerUnit;
    protected CharacterData m_pClientData;

    /// <summary>
    /// Slots 0 to 8 hold the stat name labels "SLabel1" to "SLabel9". Slot 9 holds "SLabel10",
    /// which is relabelled as movement.
    /// </summary>
    protected UILabel[] m_pStatNameLabel = new UILabel[10];
    protected UILabel[] m_pOriginStatLabel = new UILabel[10];


    public CharacterPopupUI() {

    }

    public void Create(UIPanel pPanel) {
    }

    /// <summary>
    /// A click on any object removes the popup through the UI manager, whatever was hit.
    /// </summary>
    public override void OnClick(GameObject gs) {
        UIManager.Instance().RemoveUI("CharacterPopupUI");
    }

    public override bool Update() {
        return true;
    }

    /// <summary>
    /// A null client data returns before anything is stored. A null server unit is allowed and
    /// falls back to level 1, hidden rarity stars and the frame "HeroIcon1".
    /// </summary>
    public void SetMainItem(JCItemCharacter pServerUnit, CharacterData pClientData) {
        if (pClientData == null) {
            return;
        }

        int i = 0;
        m_pServerUnit = pServerUnit;
        m_pClientData = pClientData;

        UILabel[] lbl = m_pParent.GetComponentsInChildren<UILabel>(true);
        int j = 0;
        for (i = 0; i < lbl.Length; i++) {
            if (lbl[i].name == "HeroStoryLabel") {
                lbl[i].text = m_pClientData.pItemDescription;
            }
            else if (lbl[i].name == "TitleLabel") {
                lbl[i].text = m_pClientData.pItemName;
            }
            else if (lbl[i].name == "LevelLabel") {
                if (pServerUnit == null) {
                    lbl[i].text = DataManager.Instance().GetGameText("Word_LV") + "1";
                }
                else {
                    lbl[i].text = DataManager.Instance().GetGameText("Word_LV") + pServerUnit.m_Level;
                }
            }
            else {
                // Matches "StatLabelN" and "SLabelN" for N from 1 to 10 and stores each in slot
                // N-1. For example, "SLabel3" goes to slot 2 and gets stat string 3. Only the
                // first nine name labels get stat text here.
                for (j = 0; j < 10; j++) {
                    if (lbl[i].name == "StatLabel" + (j + 1)) {
                        m_pOriginStatLabel[j] = lbl[i];
                    }

                    if (lbl[i].name == "SLabel" + (j + 1)) {
                        m_pStatNameLabel[j] = lbl[i];
                        if (j < 9) {
                            lbl[i].text = DataManager.Instance().GetStatString(j + 1);
                        }
                    }
                }
            }
        }

        int[] iNowStat = null;
        int[] iOptionalStat = null;
        var ChratorInfo = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
        if (ChratorInfo != null) {
            iNowStat = ChratorInfo.m_iNowStat;
            iOptionalStat = ChratorInfo.m_iOptionalStat;
        }

        // Checked after the character info screen, so when both screens are registered the visit
        // screen's arrays overwrite the others.
        var VisitPartyInfoUI = UIManager.Instance().GetUI("VisitPartyInfoUI") as VisitPartyInfoUI;
        if(VisitPartyInfoUI != null) {
            iNowStat = VisitPartyInfoUI.m_iNowStat;
            iOptionalStat = VisitPartyInfoUI.m_iOptionalStat;
        }

        for (i = 0; i < 9; i++) {
            if (m_pOriginStatLabel[i] != null) {
                // A zero bonus shows the plain value. Otherwise the bonus follows an NGUI colour
                // tag, so a value of 120 with a bonus of 15 gives "120[1ffffc] +15".
                if(iOptionalStat[i] == 0) {
                    m_pOriginStatLabel[i].text = iNowStat[i].ToString();
                }
                else {
                    m_pOriginStatLabel[i].text = string.Format(iNowStat[i].ToString() + "[1ffffc] +{0}", iOptionalStat[i]);
                }
            }
        }

        // The tenth slot shows 200 minus the data's move time, so an iMoveTime of 50 displays
        // "150".
        if (m_pOriginStatLabel[9] != null) {
            m_pStatNameLabel[9].text = DataManager.Instance().GetGameText("Movement");
            m_pOriginStatLabel[9].text = (200 - m_pClientData.iMoveTime).ToString(); ;
        }

        int billboardIDLayer = 1;
        UITextureInfo tex = null;
        UITexture[] tex2d = m_pParent.GetComponentsInChildren<UITexture>(true);
        for (i = 0; i < tex2d.Length; i++) {
            if (tex2d[i].name == "ItemCard") {
                tex = UIManager.Instance().GetUITex(GetIconPath(pClientData.iIconID));
                tex2d[i].SetCustomTexture(tex);
            }
        }

        UISprite[] sp = m_pParent.GetComponentsInChildren<UISprite>(true);
        for (i = 0; i < sp.Length; i++) {
            if (sp[i].name == "RareImg") {
                if (m_pServerUnit != null) {
                    // DataManager gives the star count from the unit's template id and rare value.
                    // The sprite becomes "StarSmall" plus that number and is resized to its native
                    // pixel size.
                    int nRare = DataManager.Instance().GetCharRare(m_pServerUnit.m_TID, (int)(m_pServerUnit.m_Rare));
                    sp[i].spriteName = "StarSmall" + nRare;
                    sp[i].MakePixelPerfect();
                    sp[i].gameObject.SetActive(true);
                }
                else {
                    sp[i].gameObject.SetActive(false);
                }
            }
            else if (sp[i].name == "BoxSprite") {
                if (m_pServerUnit != null) {
                    sp[i].spriteName = "HeroIcon" + pServerUnit.m_Grade;
                }
                else {
                    sp[i].spriteName = "HeroIcon1";
                }
            }
        }

    }
}
