/*
 * Shows the result popup after a character's grade is promoted or its rarity evolves. SetCharInfo
 * is given the upgraded unit. It computes the unit's stats at the new rank and one rank lower, and
 * writes the gains, level, description, card art and before/after grade and star sprites into the
 * panel's child widgets. It also spawns the completion effects. Create places a background effect,
 * Update keeps the costume effect aligned with the panel every frame, and every button goes
 * through CloseUI, which removes this UI from the manager and destroys its effects.
 */
using UnityEngine;
using System;
using System.IO;

public class CharacterEnhanceUI : UIBase
{
    /// <summary>
    /// Only tested for null here: when set, Update repositions the costume effect and the confirm
    /// button marks the info screen's skin as new.
    /// </summary>
    UIPanel m_pPanelNewCostume = null;

    /// <summary>
    /// Indexed by stat ID minus one. After SetCharInfo it holds the unit's stats at its current,
    /// raised rank.
    /// </summary>
    int[] m_UpStat = new int[(int)ECharStat.MAX];
    /// <summary>
    /// Same layout as m_UpStat, holding the stats one rank lower; each displayed gain is m_UpStat
    /// minus this array at the same index.
    /// </summary>
    int[] m_OriginStat = new int[(int)ECharStat.MAX];

    JCItemCharacter m_pServer = null;

    /// <summary>
    /// Created in Create and destroyed in CloseUI.
    /// </summary>
    UI2DEffect m_pBackEffect = null;
    /// <summary>
    /// Looping completion effect created by SetCharInfo; CloseUI destroys it.
    /// </summary>
    UI2DEffect m_pEffect = null;
    /// <summary>
    /// Repositioned every frame by Update; CloseUI destroys it and sets it to null.
    /// </summary>
    UI2DEffect m_pEffectCostume = null;

    /// <summary>
    /// Cleared by Update once more than 0.3 seconds of Time.time have passed since m_fTimerNew.
    /// </summary>
    bool m_bNewCostumeMode = false;
    float m_fTimerNew = 0;

    /**
     * Method : Create
     * Create UI
     */
    public override void Create()
    {
        base.Create();

        // Kept in a field so CloseUI can destroy it; the offset (0, -210) is the same point
        // SetCharInfo uses for both completion effects.
        m_pBackEffect = UIManager.Instance().Create2DEffect("FxBack", true);
        // The position is the panel's local position plus the converted offsets, with z fixed at
        // 1.
        UIManager.Instance().SetUI2DEffectPos(m_pBackEffect, new Vector3(m_pParent.transform.localPosition.x+UIManager.Get2DEffectPosX(0),
                                                                          m_pParent.transform.localPosition.y+UIManager.Get2DEffectPosY(-210), 1.0f));
    }

    /**
     * Method : Update
     * Frame Update
     */
    public override bool Update()
    {
        if (m_bNewCostumeMode == true)
        {
            // Example: with m_fTimerNew at 10.0, the flag clears on the first frame where
            // Time.time exceeds 10.3.
            if (Time.time - m_fTimerNew > 0.3f)
            {
                m_bNewCostumeMode = false;
            }
        }

        // Checks the wrapper and its inner effect, then re-anchors the costume effect at offset
        // (444, 0) from the panel so it follows the panel if the panel moves.
        if (m_pPanelNewCostume != null && m_pEffectCostume != null && m_pEffectCostume.m_pEffect != null)
        {
            UIManager.Instance().SetUI2DEffectPos(m_pEffectCostume, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(444),
                                                                          m_pParent.transform.localPosition.y+UIManager.Get2DEffectPosY(0), 1.0f));
        }

        return true;
    }

    /**
     * Method : OnClick
     * Callback function for clicking the button.
     * - gs : Pointer of the target object.
     */
    public override void OnClick(GameObject gs)
    {
        // Buttons are told apart by GameObject name, and each branch closes this popup before
        // acting on the character info screen.
        if (gs.name == "ConfirmButton")
        {
            // Close UI
            CloseUI();

            CharacterInfoUI pInfoUI = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;

            // The skin is flagged as new only when the costume panel is present.
            if (m_pPanelNewCostume != null)
                pInfoUI.SetSkinNew(true);
        }
        else if (gs.name == "EquipButton")
        {
            // Close UI
            CloseUI();

            CharacterInfoUI pInfoUI = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
        }
        else if (gs.name == "GoButton")
        {
            // Close UI
            CloseUI();

            // Opens the skin menu and flags the skin as new, but only if the info screen is found.
            CharacterInfoUI pInfoUI = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
            if (pInfoUI != null)
            {
                pInfoUI.GoSkinMenu();
                pInfoUI.SetSkinNew(true);
            }
        }
    }

    /**
     * Method : CloseUI
     * Close current UI
     */
    public override bool CloseUI()
    {
        // Set to null after destruction so Update's null check stops repositioning it.
        if (m_pEffectCostume != null)
        {
            UIManager.Instance().Destroy2DEffect(m_pEffectCostume);
            m_pEffectCostume = null;
        }

        // Unregisters the popup by name, then destroys the background and looping completion
        // effects.
        UIManager.Instance().RemoveUI("CharacterEnhanceUI");

        // Delete effect
        UIManager.Instance().Destroy2DEffect(m_pBackEffect);
        UIManager.Instance().Destroy2DEffect(m_pEffect);

        return true;
    }

    /**
     * Method : SetCharInfo
     * Set the enhanced character's information
     */
    public void SetCharInfo(JCItemCharacter pServerUnit, bool bUpRare)
    {
        // The unit is stored before the data lookup. If no character data matches m_TID, the
        // method returns here and no labels, sprites or effects are touched.
        m_pServer = pServerUnit;

        // Get Char info
        CharacterData pData = DataManager.Instance().GetCharacterData(m_pServer.m_TID);
        if (pData == null)
            return;

        // Evolution and promotion each play their own popup sound.
        if(bUpRare == true)
            SoundManager.Instance().PlayEffect("POPUP_RAREUP", false);
        else
            SoundManager.Instance().PlayEffect("POPUP_GRADEUP", false);
        // Local copies, so decrementing them for the lower rank leaves the unit unchanged.
        int CurGrade = pServerUnit.m_Grade;
        int CurRare = pServerUnit.m_Rare;

        // The unit's current stats after the promotion or evolution. Both arrays are filled with
        // the same level, so only the raised rank changes between them.
        DataManager.Instance().SetOriginStat(m_UpStat, pData, pServerUnit.m_Requirement, CurGrade, CurRare, pServerUnit.m_Level, 0, 0, 0);

        // Example: a promotion to grade 8 fills m_UpStat at grade 8 and m_OriginStat at grade 7
        // with the rarity unchanged. An evolution lowers only the rarity.
        if (bUpRare == true)
            CurRare--;
        else
            CurGrade--;

        // Stats one step below the current grade or rarity, so each stat gain is the new value
        // minus this one. The grade below was left with all six of its sources applied.
        DataManager.Instance().SetOriginStat(m_OriginStat, pData, bUpRare ? pServerUnit.m_Requirement : new byte[] { 1, 1, 1, 1, 1, 1 }, CurGrade, CurRare, pServerUnit.m_Level, 0, 0, 0);

        // Display order for the eight stat rows. Entry j feeds the labels with suffix j+1, so
        // SLabel1 and StatLabel1 show HP and SLabel8 and StatLabel8 show Block.
        int[] iStatID = new int[8];

        // Set stat ID
        iStatID[0] = (int)ECharStat.HP;
        iStatID[1] = (int)ECharStat.PATK;
        iStatID[2] = (int)ECharStat.PDEF;
        iStatID[3] = (int)ECharStat.MATK;
        iStatID[4] = (int)ECharStat.MDEF;
        iStatID[5] = (int)ECharStat.HIT;
        iStatID[6] = (int)ECharStat.CRI;
        iStatID[7] = (int)ECharStat.Block;



        // Set Text
        UILabel [] pLabels = m_pParent.GetComponentsInChildren<UILabel>(true);
        // The true argument makes GetComponentsInChildren include inactive labels, so hidden rows
        // are filled too.
        for (int i = 0; i < pLabels.Length; i++)
        {
            if (pLabels[i].name == "LevelLabel")
            {
                // The game text for Word_LV followed directly by the level number.
                pLabels[i].text = DataManager.Instance().GetGameText("Word_LV") + pServerUnit.m_Level;
            }
            else if (pLabels[i].name == "DescriptionLabel")
            {
                if (bUpRare == true)
                {
                    string strTemp = DataManager.Instance().GetGameText("UpRare");

                    if (strTemp != null)
                    {
                        // The star count from GetCharRare fills the UpRare format string and also
                        // names the StarSmall sprites further down.
                        int iRare = DataManager.Instance().GetCharRare(pServerUnit.m_TID, (int)pServerUnit.m_Rare);
                        pLabels[i].text = string.Format(strTemp, iRare); // Rare
                    }
                }
                else
                {
                    // Check the grade and convert string
                    string strCurGrade = "E";
                    // Maps the new grade to its letter. A value of 1, or anything outside 2 to 21,
                    // stays "E"; for example, grade 9 gives "B+".
                    if (pServerUnit.m_Grade == 2)
                        strCurGrade = "D";
                    else if (pServerUnit.m_Grade == 3)
                        strCurGrade = "D+";
                    else if (pServerUnit.m_Grade == 4)
                        strCurGrade = "D++";
                    else if (pServerUnit.m_Grade == 5)
                        strCurGrade = "C";
                    else if (pServerUnit.m_Grade == 6)
                        strCurGrade = "C+";
                    else if (pServerUnit.m_Grade == 7)
                        strCurGrade = "C++";
                    else if (pServerUnit.m_Grade == 8)
                        strCurGrade = "B";
                    else if (pServerUnit.m_Grade == 9)
                        strCurGrade = "B+";
                    else if (pServerUnit.m_Grade == 10)
                        strCurGrade = "B++";
                    else if (pServerUnit.m_Grade == 11)
                        strCurGrade = "A";
                    else if (pServerUnit.m_Grade == 12)
                        strCurGrade = "A+";
                    else if (pServerUnit.m_Grade == 13)
                        strCurGrade = "A++";
                    else if (pServerUnit.m_Grade == 14)
                        strCurGrade = "S";
                    else if (pServerUnit.m_Grade == 15)
                        strCurGrade = "S+";
                    else if (pServerUnit.m_Grade == 16)
                        strCurGrade = "S++";
                    else if (pServerUnit.m_Grade == 17)
                        strCurGrade = "R";
                    else if (pServerUnit.m_Grade == 18)
                        strCurGrade = "R+";
                    else if (pServerUnit.m_Grade == 19)
                        strCurGrade = "R++";
                    else if (pServerUnit.m_Grade == 20)
                        strCurGrade = "R+++";
                    else if (pServerUnit.m_Grade == 21)
                        strCurGrade = "R++++";

                    // Set description
                    string strTemp = DataManager.Instance().GetGameText("UpGrade");

                    // If the UpGrade text is missing, the label keeps whatever text it had.
                    if (strTemp != null)
                    {
                        pLabels[i].text = string.Format(strTemp, strCurGrade); // Grade
                    }
                }
            }
            else
            {
                for (int j = 0; j < 8; j++)
                {
                    // j is zero-based while the label suffixes start at 1, so j = 0 matches
                    // SLabel1 and StatLabel1.
                    if (pLabels[i].name == "SLabel" + (j+1))
                    {
                        pLabels[i].text = DataManager.Instance().GetStatString(iStatID[j]);
                    }
                    else if (pLabels[i].name == "StatLabel" + (j + 1))
                    {
                        // Stat IDs are read as starting at 1, hence the minus one. Example: HP of
                        // 1250 now and 1180 one rank lower shows "+70".
                        pLabels[i].text = "+" + (m_UpStat[iStatID[j] -1] - m_OriginStat[iStatID[j] - 1]).ToString();
                    }
                }
            }
        }

        // Set card texture
        UITextureInfo pTex = null;
        UITexture[] pTextures = m_pParent.GetComponentsInChildren<UITexture>(true);
        for (int i = 0; i < pTextures.Length; i++)
        {
            // Both cards get the same icon texture, taken from the character data's iIconID.
            if (pTextures[i].name == "ItemCard1" || pTextures[i].name == "ItemCard2")
            {
                pTex = UIManager.Instance().GetUITex(GetIconPath(pData.iIconID));
                pTextures[i].SetCustomTexture(pTex);
            }
        }

        // Set Rare
        UISprite[] pSprites = m_pParent.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < pSprites.Length; i++)
        {
            // Sprites ending in 2 show the state after the upgrade and those ending in 1 the state
            // before it.
            if (pSprites[i].name == "RareImg2")
            {
                if (pServerUnit != null)
                {
                    int iRare = DataManager.Instance().GetCharRare(pServerUnit.m_TID, (int)pServerUnit.m_Rare);

                    pSprites[i].gameObject.SetActive(true);
                    pSprites[i].spriteName = "StarSmall" + iRare;
                    pSprites[i].MakePixelPerfect();
                }
                else
                {
                    pSprites[i].gameObject.SetActive(false);
                }
            }
            else if (pSprites[i].name == "BoxSprite2")
            {
                if (pServerUnit != null)
                {
                    // The frame sprite name is HeroIcon followed by the grade number, e.g.
                    // HeroIcon8 for grade 8.
                    pSprites[i].spriteName = "HeroIcon" + pServerUnit.m_Grade;
                }
                else
                {
                    pSprites[i].spriteName = "HeroIcon1";
                }
            }

            if (pSprites[i].name == "RareImg1")
            {
                if (pServerUnit != null)
                {
                    int iRare = DataManager.Instance().GetCharRare(pServerUnit.m_TID, (int)pServerUnit.m_Rare);
                    // After an evolution the "before" star count is one lower; after a promotion
                    // both sides show the same stars.
                    if (bUpRare == true)
                        iRare--;
                    pSprites[i].spriteName = "StarSmall" + iRare;
                    pSprites[i].MakePixelPerfect();
                    pSprites[i].gameObject.SetActive(true);
                }
                else
                {
                    pSprites[i].gameObject.SetActive(false);
                }
            }
            else if (pSprites[i].name == "BoxSprite1")
            {
                if (pServerUnit != null)
                {
                    // A promotion shows the previous grade's frame on the "before" card, while an
                    // evolution shows the same frame on both cards.
                    if (bUpRare == false)
                        pSprites[i].spriteName = "HeroIcon" + (pServerUnit.m_Grade - 1);
                    else
                        pSprites[i].spriteName = "HeroIcon" + pServerUnit.m_Grade;
                }
                else
                {
                    pSprites[i].spriteName = "HeroIcon1";
                }
            }
        }

        // Create effect
        UI2DEffect pEffect = null;
        // A one-shot effect held only in a local, so this class never destroys it. Its false
        // argument differs from the true used for the effects kept in fields.
        if (bUpRare == false)
        {
            pEffect = UIManager.Instance().Create2DEffect("FxPromoteComplete1", false);
        }
        else
        {
            pEffect = UIManager.Instance().Create2DEffect("FxEvolveComplete1", false);
        }
        if (pEffect != null)
        {
            UIManager.Instance().SetUI2DEffectPos(pEffect, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(0),
                                                                                m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-210), 1.0f));
        }

        // Create effect
        if (bUpRare == false)
        {
            // Stored in m_pEffect so CloseUI destroys it. It is placed at the same point as the
            // one-shot effect and the background effect.
            m_pEffect = UIManager.Instance().Create2DEffect("FxPromoteComplete2", true);
        }
        else
        {
            m_pEffect = UIManager.Instance().Create2DEffect("FxEvolveComplete2", true);
        }
        if (m_pEffect != null)
        {
            UIManager.Instance().SetUI2DEffectPos(m_pEffect, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(0),
                                                                                m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-210), 1.0f));
        }
    }

    /**
     * Method : SetUIInfo
     */
    public void SetUIInfo(JCItemCharacter pServerUnit, CharacterData pData, bool bUpRare)
    {
    }

    /**
     * Method : SetStatInfo
     */
    public void SetStatInfo()
    {
    }
}
