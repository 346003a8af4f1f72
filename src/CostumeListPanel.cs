/*
 * Shows a scrolling grid of costume cards with m_iRowCount cards per line, backed by the ordered
 * list m_MyUnitSort. Create sets up the DragPanel and calls Refresh. Refresh works out how many
 * lines the list needs, resizes the panel and marks every line so its labels are filled again.
 * Update is called each frame: it builds at most one missing line per call, fills and loads icons
 * for lines inside a vertical range, and hides lines outside it. List entry k sits on line k /
 * m_iRowCount at button k % m_iRowCount, and SetItemLine, Update and OnClick all use this mapping.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one card's data. bNew and bSale drive the badge sprites and the first two sort keys. A
/// null pServerData gives the card its unowned look (gray icon, CardDeactive sprite, hidden level
/// label) and places it after owned cards in SortUnit.
/// </summary>
public class CostumeUnitInfo
{
    public int iTID;
    public int iCharacterTID;
    public bool bSale;
    public bool bNew;
    public JCItemCharacter pServerData;
    public CharacterData pClientData ;
}

public class CostumeListPanel
{
    /// <summary>
    /// Owns the lines (panels) of the grid; each PanelItemInfo carries its row of buttons, icon
    /// textures and the load and setup flags used by Update.
    /// </summary>
    protected DragPanel m_pMyHeroPanel = new DragPanel();
    /// <summary>
    /// Number of lines the list needs, recomputed by Refresh as the ceiling of list count over
    /// m_iRowCount.
    /// </summary>
    protected int m_iLineCount = 0;
    protected int m_iSlotCount = 0;
    /// <summary>
    /// Set by Refresh and consumed once by the next Update, which then repositions the panel and
    /// re-lays every built line.
    /// </summary>
    protected bool m_bReposition = false;
    /// <summary>
    /// Sorted card list; its index is the grid position, so reordering it moves cards between
    /// buttons.
    /// </summary>
    protected List<CostumeUnitInfo> m_MyUnitSort = new List<CostumeUnitInfo>();
    /// <summary>
    /// Cards per line; Refresh divides by it, so it must be greater than zero.
    /// </summary>
    protected int m_iRowCount = 4;
    /// <summary>
    /// Set only by the UIBase overload of Create; SetUIInfo calls it to draw the experience gauge
    /// of owned cards.
    /// </summary>
    protected UIBase m_pUI = null;

    public CostumeListPanel()
    {

    }

    /// <summary>
    /// Keeps the owning UI for the exp gauge, then forwards to the GameObject overload using the
    /// UI's parent object.
    /// </summary>
    public void Create(UIBase pUI, int iRowCount = 4)
    {
        m_pUI = pUI;
        Create(pUI.GetParentUI(), iRowCount);
    }

    /// <summary>
    /// Gives the panel one icon slot and one button per row position, then runs a full Refresh that
    /// resets the panel and sorts.
    /// </summary>
    public void Create(GameObject pParent, int iRowCount = 4)
    {
        m_iRowCount = iRowCount;
        m_pMyHeroPanel.Create(pParent);
        m_pMyHeroPanel.SettingIconCnt(m_iRowCount, "ItemCard");
        m_pMyHeroPanel.SettingButtonCnt(m_iRowCount);
        for (int i = 0; i < m_iRowCount; ++i)
        {
            // Button names use a 1-based suffix, so a row count of 4 binds ItemButton1 through
            // ItemButton4.
            m_pMyHeroPanel.SettingButtonInfo(i, "ItemButton" + (i+1));
        }

        Refresh(true, 0, true);
    }

    public int GetNowSortUnitCount()
    {
        return m_MyUnitSort.Count;
    }

    /// <summary>
    /// Returns null for an out-of-range index instead of throwing.
    /// </summary>
    public CostumeUnitInfo GetUnitSortInfo(int iCount)
    {
        if (iCount < 0 || iCount >= m_MyUnitSort.Count)
        {
            return null;
        }

        return m_MyUnitSort[iCount];
    }

    /// <summary>
    /// Always returns true; the work is spread across frames, with one new line built per call and
    /// icons retried until their textures report loaded.
    /// </summary>
    public bool Update()
    {
        int i, j, iGrade = 0;
        float fTexX;
        int iCount = m_pMyHeroPanel.GetPanelCount();
        string pTexFileName;
        UITextureInfo pTex = null;
        PanelItemInfo pInfo = null;
        bool isSetted = false;
        bool bInitlaize = false;
        for (j = 0; j < iCount; ++j)
        {
            // Once a line has been built in this pass, the pass stops at the following line, so
            // lines are created one per frame.
            if (bInitlaize)
            {
                break;
            }
            pInfo = m_pMyHeroPanel.GetPanel(j);
            if (pInfo == null)
            {
                continue;
            }

            // An unbuilt line is created only when it is the first line or the line above it is
            // showing; otherwise the pass ends here and later lines wait for later frames.
            if (pInfo.pPanelRootObj == null)
            {
                if(j == 0
                   || m_pMyHeroPanel.GetPanel(j-1).pHideObj.gameObject.activeSelf)
                {
                    m_pMyHeroPanel.SettingPanelInfo(pInfo, j + 1);
                    SetItemLine(pInfo, j);
                    isSetted = true;
                    bInitlaize = true;
                }
                else
                {
                    break;
                }
            }

            // Despite its name, fTexX holds the vertical position returned by GetUIPosY, and the
            // range test below uses it.
            fTexX = m_pMyHeroPanel.GetUIPosY(pInfo.pPanelRootObj.gameObject, 2);
            if(pInfo.pHideObj == null)
                continue;

            float fMaxHeight = 720f;
            if (UIManager.Instance().IsiPad())
                fMaxHeight = 960f;

            // A line counts as in range when fTexX + 170 > 0 and fTexX < fMaxHeight. For example,
            // -100 passes (70 > 0), -200 fails (-30), and 800 fails at 720 but passes at the iPad
            // bound of 960.
            if (0f < (fTexX + 170f) && fTexX < fMaxHeight)
            {
                if (pInfo.pHideObj.gameObject.activeSelf==false)
                {
                    pInfo.pHideObj.gameObject.SetActive(true);
                }
                for (i = 0; i < m_iRowCount; ++i)
                {
                    int iIndex = j * m_iRowCount + i;
                    CostumeUnitInfo pUnitInfo = null;
                    if (m_MyUnitSort.Count > iIndex)
                    {
                        pUnitInfo = m_MyUnitSort[iIndex];
                    }

                    // The last line can be partly filled; buttons past the end of the list are
                    // hidden.
                    if (pUnitInfo == null)
                    {
                        // 캐릭터가 없으면
                        pInfo.pButtons[i].gameObject.SetActive(false);
                        continue;
                    }
                    else if (pInfo.bSettingUI == false)
                    {
                        pInfo.pButtons[i].gameObject.SetActive(true);
                        SetUIInfo(pUnitInfo, pInfo.pButtons[i].gameObject);
                    }
                    // bIconLoad stays false until a texture is ready, so the load is tried again
                    // each frame; slots whose icon id is not positive are skipped.
                    if (pInfo.bIconLoad[i] == false && pInfo.iIconID[i] > 0)
                    {
                        iGrade = 1;
                        pTexFileName = pUnitInfo.pClientData.GetIconFileName(false, false, iGrade);

                        pTex = UIManager.Instance().GetUITex(pTexFileName);
                        // If the texture is missing or still loading, the icon is hidden for now
                        // and the next frame tries again.
                        if (pTex != null && pTex.IsLoad())
                        {
                            pInfo.bIconLoad[i] = true;
                            pInfo.pIconTexture[i].SetCustomTexture(pTex);
                            // Unowned cards get the grayscale shader and owned ones the colored
                            // shader; if Shader.Find returns null, the shader is left unchanged.
                            if(pUnitInfo.pServerData == null)
                            {
                                Shader shader = Shader.Find("Unlit/Transparent GrayScale");
                                if(shader!=null)
                                    pInfo.pIconTexture[i].shader = shader;
                            }
                            else
                            {
                                Shader shader = Shader.Find("Unlit/Transparent Colored");
                                if(shader!=null)
                                    pInfo.pIconTexture[i].shader = shader;
                            }
                        }
                        else
                        {
                            pInfo.pIconTexture[i].gameObject.SetActive(false);
                        }

                        if (pInfo.pIconTexture[i].gameObject.activeSelf == false
                            && pInfo.bIconLoad[i])
                        {
                            pInfo.pIconTexture[i].Update();
                        }
                    }
                }
                pInfo.bSettingUI = true;
            }
            else if (pInfo.pHideObj.gameObject.activeSelf)
            {
                pInfo.pHideObj.gameObject.SetActive(false);
                for (i = 0; i < m_iRowCount; ++i)
                {
                    if (pInfo.pIconTexture[i] != null)
                    {
                        pInfo.pIconTexture[i].gameObject.SetActive(false);
                    }
                    pInfo.bIconLoad[i] = false;

                    if (m_pMyHeroPanel.GetSubTexCount() > 0)
                    {
                        for (int k = 0; k < m_pMyHeroPanel.GetSubTexCount(); ++k)
                        {
                            if (pInfo.pSubIconTexture[i, k] != null)
                            {
                                pInfo.pSubIconTexture[i, k].gameObject.SetActive(false);
                            }
                            pInfo.bSubIconLoad[i, k] = false;
                        }
                    }
                }
            }
        } // for

        // A newly built line changes the layout, so a light Reposition(false) is done.
        if (isSetted)
        {
            m_pMyHeroPanel.Reposition(false);
        }

        // A pending full reposition from Refresh runs here only once, then every already-built
        // line is laid out again against the current list.
        if (m_bReposition)
        {
            m_pMyHeroPanel.Reposition(true);
            m_pMyHeroPanel.UpdateAll(true);
            m_bReposition = false;
            for (j = 0; j < iCount; ++j)
            {
                PanelItemInfo pTempInfo = m_pMyHeroPanel.GetPanel(j);
                if (pTempInfo.pPanelRootObj != null)
                {
                    SetItemLine(pTempInfo, j);
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Prepares line iLineCount for its slice of the list. It shows a button for each existing
    /// entry, passes the entry's icon id to the panel, and resets sub icons. It hides every main
    /// icon so Update loads it again. Labels and sprites are filled later by Update through
    /// bSettingUI.
    /// </summary>
    public void SetItemLine(PanelItemInfo pInfo, int iLineCount)
    {
        if (pInfo == null)
        {
            return;
        }

        if (pInfo == null || pInfo.pPanelRootObj == null)
        {
            return;
        }
        pInfo.pHideObj.gameObject.SetActive(true);

        int i;
        int iCount = m_MyUnitSort.Count;
        int iStartSortIndex = m_iRowCount * iLineCount;
        for (i = 0; i < m_iRowCount; ++i)
        {
            if (iStartSortIndex < iCount)
            {
                pInfo.pButtons[i].gameObject.SetActive(true);
                // The icon id is passed only when client data exists.
                if (m_MyUnitSort[iStartSortIndex].pClientData != null)
                    m_pMyHeroPanel.SetIconIndex(iLineCount,m_MyUnitSort[iStartSortIndex].pClientData.iIconID, i);

                if (m_pMyHeroPanel.GetSubTexCount() > 0)
                {
                    for (int j = 0; j < m_pMyHeroPanel.GetSubTexCount(); ++j)
                    {
                        if (pInfo.pSubIconTexture[i,j] != null)
                        {
                            pInfo.pSubIconTexture[i,j].gameObject.SetActive(false);
                        }
                        pInfo.bSubIconLoad[i,j] = false;
                    }
                }
            }
            else
            {
                pInfo.pButtons[i].gameObject.SetActive(false);
            }
            ++iStartSortIndex;
            // The main icon is hidden for every button, filled or empty, so Update decides when it
            // appears.
            pInfo.pIconTexture[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills one card button by scanning its child labels and sprites by name. A non-null server
    /// data record selects the owned look: level, rarity stars, grade box and exp gauge.
    /// </summary>
    public void SetUIInfo(CostumeUnitInfo info, GameObject gs)
    {
        JCItemCharacter character = info.pServerData;
        CharacterData pClientData = info.pClientData;

        if (gs == null)
        {
            return;
        }

        // Passing true includes inactive children, so badges that are currently hidden can be
        // switched on.
        UILabel[] pLabels = gs.GetComponentsInChildren<UILabel>(true);
        UISprite[] pSprites = gs.GetComponentsInChildren<UISprite>(true);

        int i;
        for (i = 0; i < pLabels.Length; ++i)
        {
            if (pLabels[i].name == "NameLabel")
            {
                pLabels[i].text = pClientData.pItemName;
            }
            else if (pLabels[i].name == "LevelLabel")
            {
                if (character != null)
                {
                    pLabels[i].gameObject.SetActive(true);
                    pLabels[i].text = DataManager.Instance().GetGameText("Word_LV") + character.m_Level;
                }
                else
                {
                    pLabels[i].gameObject.SetActive(false);
                }
            }
            else if (pLabels[i].name == "ClassNLabel")
            {
                pLabels[i].text = DataManager.Instance().GetJobString((int)pClientData.iJobType);
            }
            else if (pLabels[i].name == "ClassLabel")
            {
                // ClassLabel falls back to a single space when there is no client data.
                if (pClientData == null)
                {
                    pLabels[i].text = " ";
                }
                else
                {
                    pLabels[i].text = DataManager.Instance().GetJobString((int)pClientData.iJobType);
                }
            }
            pLabels[i].Update();
        }

        for (i = 0; i < pSprites.Length; ++i)
        {
            if (pSprites[i].name == "NewSprite")
            {
                pSprites[i].gameObject.SetActive(info.bNew);
            }
            else if (pSprites[i].name == "SaleSprite")
            {
                pSprites[i].gameObject.SetActive(info.bSale);
            }
            else if (pSprites[i].name == "CardSprite")
            {
                pSprites[i].spriteName = character != null ? "CardActive" : "CardDeactive";
                pSprites[i].color = new Color(1f,1f,1f,1f);
                pSprites[i].Update();
            }
            else if (pSprites[i].name == "NewImg")
            {
                // NewImg shows only for owned cards when any of the three DataManager checks
                // holds; the continue also skips the sprite Update at the end of the loop for that
                // sprite.
                if (character != null)
                {
                    if((DataManager.Instance().IsBeforeHaveUnit(character.m_TID) == false || DataManager.Instance().IsHaveUpgradeItem(character)
                            || DataManager.Instance().IsUpRareUnit(character)))
                    {
                        pSprites[i].gameObject.SetActive(true);
                        continue;
                    }
                }
                pSprites[i].gameObject.SetActive(false);
            }
            else if (pSprites[i].name == "Background")
            {
                pSprites[i].spriteName = "ui_hero_button1";
            }
            else if (pSprites[i].name == "RareImg")
            {
                if (pClientData == null)
                {
                    pSprites[i].gameObject.SetActive(false);
                }
                else if(character != null)
                {
                    // The star sprite name is StarSmall followed by the value from GetCharRare;
                    // for example, 3 gives StarSmall3.
                    int iRare = DataManager.Instance().GetCharRare(character.m_TID, character.m_Rare);
                    pSprites[i].spriteName = "StarSmall" + iRare;
                    pSprites[i].MakePixelPerfect();
                    pSprites[i].gameObject.SetActive(true);
                }
                else
                {
                    pSprites[i].gameObject.SetActive(false);
                }
            }
            else if (pSprites[i].name == "ClassSprite")
            {
                pSprites[i].gameObject.SetActive(true);
                // Job types 1 to 5 each map to a class sprite; any other value hides the sprite,
                // and only a shown sprite is resized pixel-perfect.
                if (pClientData.iJobType == 1)
                {
                    pSprites[i].spriteName = "CardClassWarrior";
                }
                else if (pClientData.iJobType == 2)
                {
                    pSprites[i].spriteName = "CardClassCrusader";
                }
                else if (pClientData.iJobType == 3)
                {
                    pSprites[i].spriteName = "CardClassAssassin";
                }
                else if (pClientData.iJobType == 4)
                {
                    pSprites[i].spriteName = "CardClassSorcerer";
                }
                else if (pClientData.iJobType == 5)
                {
                    pSprites[i].spriteName = "CardClassPriest";
                }
                else
                {
                    pSprites[i].gameObject.SetActive(false);
                }

                if (pSprites[i].gameObject.activeSelf)
                {
                    pSprites[i].bMakePixelPerfect = true;
                    pSprites[i].MakePixelPerfect();
                }
            }
            else if (pSprites[i].name == "BoxSprite")
            {
                // An owned card with grade 4 gets HeroIcon4; unowned cards get HeroIcon1.
                pSprites[i].spriteName = "HeroIcon1";
                if (character != null)
                {
                    pSprites[i].spriteName = "HeroIcon" + character.m_Grade;
                }
                else
                {
                    pSprites[i].spriteName = "HeroIcon1";
                }
            }
            else if (pSprites[i].name == "ExpGauge")
            {
                // The same level and EXP pair is passed for both argument pairs; unowned cards
                // leave the gauge untouched.
                if (character != null)
                    m_pUI.SetCharExpProgress(pSprites[i], character.m_Level, character.m_EXP, character.m_Level, character.m_EXP);
            }
            pSprites[i].Update();
        }
    }

    /// <summary>
    /// Order matters: the panel reset and the optional sort come first, the line count is computed
    /// from the resulting list, then every panel's bSettingUI is cleared so Update refills it.
    /// </summary>
    public void Refresh(bool bReposition, int iCheckSubJob, bool bSort = true)
    {
        if (bReposition)
        {
            m_pMyHeroPanel.Refresh(true);
        }

        if (bSort)
        {
            SortItems(iCheckSubJob);
        }

        int iCount = m_MyUnitSort.Count;
        // This is ceiling division: 10 cards at 4 per row give 2 with remainder 2, so 3 lines; 8
        // cards give 2 lines; 0 cards give 0 lines.
        m_iLineCount = iCount / m_iRowCount;
        if ((iCount % m_iRowCount) != 0)
        {
            ++m_iLineCount;
        }
        m_pMyHeroPanel.ResetUICount(m_iLineCount,false);

        m_bReposition = bReposition;
        int i = 0;
        int iPanelCount = m_pMyHeroPanel.GetPanelCount();
        for (i = 0; i < iPanelCount; ++i)
        {
            // UI 세팅을 다시 하도록 바꿈 
            PanelItemInfo info = m_pMyHeroPanel.GetPanel(i);
            if (info != null)
            {
                info.bSettingUI = false;
            }

            // Only lines already built are laid out here; unbuilt lines get SetItemLine from
            // Update when they are created.
            if (m_pMyHeroPanel.GetPanel(i).pPanelRootObj != null)
            {
                SetItemLine(m_pMyHeroPanel.GetPanel(i), i);
            }
        }
    }

    /// <summary>
    /// Comparison for List.Sort, where a negative result puts pDest first. Every key compares pSour
    /// against pDest, so larger values go first: new, then on sale, then owned, then in a stage
    /// slot, then higher level, then higher power. Cards with the same iCharacterTID compare equal.
    /// For example, with A new and B not new, SortUnit(A, B) is false.CompareTo(true), which is -1,
    /// so A comes first.
    /// </summary>
    public int SortUnit(CostumeUnitInfo pDest, CostumeUnitInfo pSour)
    {
        int iCompare = 0;
        if (pDest.iCharacterTID == pSour.iCharacterTID)
        {
            return 0;
        }
        else
        {
            iCompare = pSour.bNew.CompareTo(pDest.bNew);
            if (iCompare == 0)
            {
                iCompare = pSour.bSale.CompareTo(pDest.bSale);
            }
            if (iCompare == 0)
            {
                iCompare = (pSour.pServerData != null).CompareTo(pDest.pServerData != null);
                if (iCompare == 0)
                {
                    if (pDest.pServerData != null && pSour.pServerData != null)
                    {
                        bool bSData = false;
                        bool bDData = false;

                        // A card counts as in the stage slot when GetSlotUnitNumber for the stage
                        // slot type is above zero.
                        if (pSour.pServerData.GetSlotUnitNumber(EPlaySlotType.EPlaySlotType_Stage) > 0)
                        {
                            bSData = true;
                        }

                        if (pDest.pServerData.GetSlotUnitNumber(EPlaySlotType.EPlaySlotType_Stage) > 0)
                        {
                            bDData = true;
                        }

                        iCompare = bSData.CompareTo(bDData);
                    }

                    if (iCompare == 0)
                    {
                        if (pDest.pServerData != null && pSour.pServerData != null)
                        {
                            iCompare = pSour.pServerData.m_Level.CompareTo(pDest.pServerData.m_Level);

                            // Power is rebuilt for both cards on every comparison that reaches
                            // this tie. Each side's value combines base stats from SetOriginStat,
                            // option stats from its equipped items, and its skill level count, and
                            // GetPowerValue turns them into one number.
                            if (iCompare == 0)
                            {
                                int iPower = 0;
                                int iLevel = 1;
                                int iGrade = 1;
                                int iRare = 1;


                                int[] iStat = new int[9];

                                int[] iAddValue = new int[9];

                                ItemEquipData pEquipData = null;

                                iLevel = pSour.pServerData.m_Level;
                                iRare = pSour.pServerData.m_Rare;
                                iGrade = pSour.pServerData.m_Grade;

                                int iSkillLevelCount = 0;
                                iSkillLevelCount = DataManager.Instance().GetSkillLevelCount(pSour.pServerData.m_SkillLevel, iGrade, pSour.pClientData);

                                //기본 스텟
                                DataManager.Instance().SetOriginStat(iStat, pSour.pClientData,
                                                                     pSour.pServerData.m_Requirement, (int)pSour.pServerData.m_Grade,
                                                                     (int)pSour.pServerData.m_Rare, (int)pSour.pServerData.m_Level);

                                // Only the first four equipment entries are read, and entries
                                // without ItemEquipData add nothing.
                                for (int i = 0; i < 4; ++i)
                                {
                                    pEquipData = DataManager.Instance().GetItemEquipData(pSour.pServerData.m_Equipment[i].m_TID);
                                    if (pEquipData == null)
                                    {
                                        continue;
                                    }

                                    //아이템 옵션
                                    DataManager.Instance().AddItemOptionStat(iAddValue, pSour.pServerData.m_Equipment[i],
                                                                             pSour.pServerData.m_Equipment[i].m_Level, pSour.pServerData.m_Grade);
                                }

                                int iPowerSour = DataManager.Instance().GetPowerValue(iStat, iAddValue, iLevel, iRare, iGrade, iSkillLevelCount);


                                iLevel = pDest.pServerData.m_Level;
                                iRare = pDest.pServerData.m_Rare;
                                iGrade = pDest.pServerData.m_Grade;

                                int iSkillLevelCountDest = 0;
                                iSkillLevelCountDest = DataManager.Instance().GetSkillLevelCount(pDest.pServerData.m_SkillLevel, iGrade, pDest.pClientData);

                                // The same iStat array is reused for pDest; iAddValue starts empty again.
                                iAddValue = new int[9];
                                DataManager.Instance().SetOriginStat(iStat, pDest.pClientData,
                                                                     pDest.pServerData.m_Requirement, (int)pDest.pServerData.m_Grade,
                                                                     (int)pDest.pServerData.m_Rare, (int)pDest.pServerData.m_Level);

                                for (int i = 0; i < 4; ++i)
                                {
                                    pEquipData = DataManager.Instance().GetItemEquipData(pDest.pServerData.m_Equipment[i].m_TID);
                                    if (pEquipData == null)
                                    {
                                        continue;
                                    }
                                    DataManager.Instance().AddItemOptionStat(iAddValue, pDest.pServerData.m_Equipment[i],
                                                                             pDest.pServerData.m_Equipment[i].m_Level, (int)pDest.pServerData.m_Grade);
                                }

                                int iPowerDest = DataManager.Instance().GetPowerValue(iStat, iAddValue, iLevel,iRare, iGrade, iSkillLevelCountDest);
                                // The card with higher power sorts first.
                                iCompare = iPowerSour.CompareTo(iPowerDest);
                            }
                        }
                    }
                }
            }
        }
        return iCompare;
    }

    public void SortItems(int iSubJob)
    {
        m_MyUnitSort.Clear();
        m_MyUnitSort.Sort(SortUnit);
    }

    /// <summary>
    /// Linear search that returns the first match in sorted order, or null when no entry has that
    /// id.
    /// </summary>
    public CostumeUnitInfo FindCostumeInfo(int iCharacterTID)
    {
        for (int i = 0; i < m_MyUnitSort.Count; i++)
        {
            if(m_MyUnitSort[i].iCharacterTID == iCharacterTID)
            {
                return m_MyUnitSort[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Maps a clicked button back to its entry through line * m_iRowCount + button; a panel index
    /// of -1 means the object is not one of the panel's buttons, and the method returns null.
    /// </summary>
    public CostumeUnitInfo OnClick(GameObject gs)
    {
        int iPanelIndex = 0;
        int iButtonIndex = 0;
        m_pMyHeroPanel.GetButtonByGO(gs, out iPanelIndex, out iButtonIndex);
        if (iPanelIndex != -1)
        {
            return m_MyUnitSort[iPanelIndex * m_iRowCount + iButtonIndex];
        }
        return null;
    }
}
