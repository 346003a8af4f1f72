/*
 * Builds the battle result screen. It lays out a centred row of hero icons for team 1, each with
 * HP and skill bars, and plays a win or lose sound. It also animates reward icons into a grid.
 * SetScrollList clones one template object per reward into a list of ScrollData, and repeated
 * calls to UpdateScrollY or UpdateScrollX then fade each icon in, one after another, while sliding
 * the grid. Once the last icon is fully shown, the list is cleared. Both steps derive each icon's
 * alpha from m_iItemAlphaCount, which this class only reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResultUI : UIBase
{
    protected int m_iScroll;

    // UIGrid
    protected UIGrid m_pGridScroll;

    // 結果
    protected EBattleResultType m_eResult;

    // 배틀 슬롯 타입
    protected EPlaySlotType m_ePlaySlotType;

    // 점수
    protected int m_iScore;

    protected float m_fItemAlphaTimer;

    /// <summary>
    /// Read as hundredths: entry i gets alpha m_iItemAlphaCount/100 - i, so the next entry starts
    /// fading in only once the previous one is fully shown. For example, a count of 150 gives
    /// alphas 1.5, 0.5 and -0.5 for the first three entries.
    /// </summary>
    protected int m_iItemAlphaCount;

    /// <summary>
    /// One reward shown on screen: the item key, its quantity, and the UI object cloned to display
    /// it.
    /// </summary>
    public class ScrollData
    {
        public int iReward;
        public int iCount;
        public GameObject pObject;
    }

    /// <summary>
    /// Filled by SetScrollList; UpdateScrollY and UpdateScrollX clear it when the last entry is
    /// fully faded in, after which they return at once.
    /// </summary>
    protected List<ScrollData> m_pScrollList = new List<ScrollData>();

    public override void Create()
    {
        base.Create();
    }

    /// <summary>
    /// Uses the child named "HeroIcon1" as a template and places one icon per team 1 unit that has
    /// a spawn ID. The row is centred on x = 640 with 125 between icons. The first unit reuses the
    /// template itself, and later units get clones under the same parent.
    /// </summary>
    public void SetConquestHeroInfo(GameObject pParent)
    {
        GameObject pHeroUI = null;
        float fStartX = 0f;
        float fGap = 125f;

        int iCount;
        if (pParent == null)
        {
            return;
        }

        {
            Transform[] alltr = pParent.GetComponentsInChildren<Transform>();

            for (iCount = 0; iCount < alltr.Length; ++iCount)
            {
                if (alltr[iCount].name == "HeroIcon1")
                {
                    pHeroUI = alltr[iCount].gameObject;
                    break;
                }
            }
        }

        if (pHeroUI == null)
        {
            return;
        }



        // The Game scene is cast and used without a null check, so this assumes the game scene is
        // loaded.
        GameScene pGame = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;

        int iUnitCount = 0;

        GameTeamInfo pTeam = pGame.m_pBattleMgr.GetTeam(1);

        if (pTeam == null)
        {
            return;
        }

        for (iCount = 0; iCount < pTeam.m_UnitInfos.Count; ++iCount)
        {
            GameUnitInfo pInfo = pTeam.m_UnitInfos[iCount];

            // A spawn ID of -1 excludes the unit here and in the placement loop below, so the
            // count and the placed icons match.
            if (pTeam.m_UnitInfos[iCount].m_iSpawnID == -1)
            {
                continue;
            }

            ++iUnitCount;
        }

        // Centring example: 4 units give 640 - (1 * 125 + 62.5) = 452.5, giving x = 452.5, 577.5,
        // 702.5 and 827.5. 3 units give 640 - 125 = 515, giving 515, 640 and 765.
        fStartX = 640f;

        if (iUnitCount % 2 == 0)
        {
            fStartX -= ((iUnitCount / 2) - 1) * fGap + fGap / 2f;
        }
        else
        {
            fStartX -= (iUnitCount / 2) * fGap;
        }

        // Reused as the count of icons placed so far, which decides whether the template is reused
        // or cloned.
        iUnitCount = 0;

        for (iCount = 0; iCount < pTeam.m_UnitInfos.Count; ++iCount)
        {
            GameUnitInfo pInfo = pTeam.m_UnitInfos[iCount];

            if (pTeam.m_UnitInfos[iCount].m_iSpawnID == -1)
            {
                continue;
            }

            GameObject pObject = null;

            // With no spawned units this loop places nothing and the template keeps its original
            // content and position.
            if (iUnitCount != 0)
            {
                pObject = GameObject.Instantiate(pHeroUI) as GameObject;
            }
            else
            {
                pObject = pHeroUI;
            }

            SetHeroUIInfo(pObject, pInfo);

            pObject.transform.parent = pHeroUI.transform.parent;
            pObject.transform.localPosition = new Vector3(fStartX, pHeroUI.transform.localPosition.y, 0);
            pObject.transform.localScale = pHeroUI.transform.localScale;

            fStartX += fGap;
            ++iUnitCount;
        }
    }

    /// <summary>
    /// Fills one hero icon from a unit. Unit state 5 forces both bar ratios to zero. Otherwise HP
    /// is GetHP / GetMaxHP, and skill fill is 1 minus the summoner skill cooldown percent. Both
    /// ratios are clamped to [0, 1] before any child widget is touched by name.
    /// </summary>
    public void SetHeroUIInfo(GameObject pUI, GameUnitInfo pUnit)
    {
        if (pUI == null)
        {
            return;
        }

        if (pUnit == null)
        {
            return;
        }

        CharacterData pData = DataManager.Instance().GetCharacterData(pUnit.m_iTID);

        if (pData == null)
        {
            return;
        }

        int iCount;
        int iType = 1;

        float fHPPercent = 0;
        float fSkillCoolPercent = 0;

        if (pUnit.m_iUnitState == 5)
        {
            fHPPercent = 0f;
            fSkillCoolPercent = 0f;
        }
        else
        {
            fHPPercent = (float)pUnit.GetHP() / (float)pUnit.GetMaxHP();
            fSkillCoolPercent = 1f - pUnit.GetSummonerSkillCoolTimePercent();
        }

        // Clamping keeps bar widths within 0 to 112 even if HP exceeds max HP or the cooldown
        // percent falls outside [0, 1].
        if (fHPPercent >= 1f)
        {
            fHPPercent = 1f;
        }
        if (fSkillCoolPercent >= 1f)
        {
            fSkillCoolPercent = 1f;
        }
        if (fHPPercent <= 0f)
        {
            fHPPercent = 0f;
        }
        if (fSkillCoolPercent <= 0f)
        {
            fSkillCoolPercent = 0f;
        }

        if (pUI == null)
        {
            return;
        }

        UITexture[] pTex = pUI.GetComponentsInChildren<UITexture>(true);
        UISprite[] pSprite = pUI.GetComponentsInChildren<UISprite>(true);
        UILabel[] pLabel = pUI.GetComponentsInChildren<UILabel>(true);
        Transform[] alltr = pUI.GetComponentsInChildren<Transform>(true);

        if (pTex == null)
        {
            return;
        }

        // The "Death" marker is shown exactly when the clamped HP ratio is 0, which includes every
        // unit in state 5.
        for (iCount = 0; iCount < alltr.Length; ++iCount)
        {
            if (alltr[iCount].name == "Death")
            {
                if (fHPPercent == 0f)
                {
                    alltr[iCount].gameObject.SetActive(true);
                }
                else
                {
                    alltr[iCount].gameObject.SetActive(false);
                }
            }
        }

        for (iCount = 0; iCount < pLabel.Length; ++iCount)
        {
            if (pLabel[iCount].name == "LevelLabel")
            {
                // Shows the localized "Word_LV" text followed directly by the level number.
                pLabel[iCount].text = DataManager.Instance().GetGameText("Word_LV") + pUnit.m_iLV;
            }
        }

        for (iCount = 0; iCount < pTex.Length; ++iCount)
        {
            if (pTex[iCount].name == "ItemCard")
            {
                // If no texture is found for the character's icon, this card keeps whatever
                // texture and colour it had.
                UITextureInfo pInfo = UIManager.Instance().GetUITex(GetIconPath(pData.iIconID));

                if (pInfo == null)
                {
                    continue;
                }

                pTex[iCount].m_OriginColor = new Color(1, 1, 1, 1);
                pTex[iCount].color = new Color(1, 1, 1, 1);
                pTex[iCount].SetCustomTexture(pInfo);
            }
        }

        for (iCount = 0; iCount < pSprite.Length; ++iCount)
        {
            // Bar length is 112 times the ratio with a fixed height of 12; for example, half HP
            // gives an x scale of 56. A zero ratio hides the bar instead of scaling it to nothing.
            if (pSprite[iCount].name == "HpBar")
            {
                if (fHPPercent <= 0f)
                {
                    pSprite[iCount].gameObject.SetActive(false);
                }
                else if (112f * fHPPercent == 0f)
                {
                    pSprite[iCount].gameObject.SetActive(false);
                }
                else
                {
                    pSprite[iCount].gameObject.SetActive(true);
                    pSprite[iCount].transform.localScale = new Vector3(112f * fHPPercent, 12f, 1f);
                }
            }
            else if (pSprite[iCount].name == "SkillBar")
            {
                SkillData pData2 = pUnit.GetSummonerSkill();

                // Bar sprite depends on the skill cost: a rage cost wins over a force cost,
                // otherwise it is a cooldown bar. Without a summoner skill the sprite name is left
                // unchanged.
                if (pData2 != null)
                {
                    if (pData2.iUseRagePoint > 0) pSprite[iCount].spriteName = "RageBar";
                    else if (pData2.iUseForcePoint > 0) pSprite[iCount].spriteName = "ForceBar";
                    else pSprite[iCount].spriteName = "CoolTimeBar";
                }

                if (fSkillCoolPercent <= 0f)
                {
                    pSprite[iCount].gameObject.SetActive(false);
                }
                else if (112f * fSkillCoolPercent == 0f)
                {
                    pSprite[iCount].gameObject.SetActive(false);
                }
                else
                {
                    pSprite[iCount].gameObject.SetActive(true);
                    pSprite[iCount].transform.localScale = new Vector3(112f * fSkillCoolPercent, 12f, 1f);
                }
            }
            else if (pSprite[iCount].name == "BoxSprite")
            {
                // Frame sprite follows the unit grade; for example, grade 3 selects "HeroIcon3".
                pSprite[iCount].spriteName = "HeroIcon" + pUnit.m_iGrade;
            }
            else if (pSprite[iCount].name == "RareImg")
            {
                // Star count comes from DataManager combining the template ID and the unit's rare
                // value; MakePixelPerfect then resizes the sprite to its image size.
                int iRealRare = DataManager.Instance().GetCharRare(pUnit.m_iTID, pUnit.m_iRare);
                pSprite[iCount].spriteName = "StarSmall" + iRealRare;
                pSprite[iCount].MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// Stores the result for GetResultType. Any result other than Win plays the lose sound.
    /// </summary>
    public virtual void SetWinResult(EBattleResultType eResult, int iScore)
    {
        m_eResult = eResult;

        if (eResult == EBattleResultType.EBattleResultType_Win)
        {
            SoundManager.Instance().PlayEffect("WIN_02", false);
        }
        else
        {
            SoundManager.Instance().PlayEffect("LOSE", false);
        }
    }

    public virtual void SetResultType(EPlaySlotType eSlotType)
    {
        m_ePlaySlotType = eSlotType;
    }

    /// <summary>
    /// Looks under m_pParent for panels and grids. GetComponentsInChildren with true also returns
    /// inactive objects, so activeSelf filters them out. Each active draggable panel scrolls back
    /// to relative position (0, 0), and each active grid re-lays out its children, such as reward
    /// clones added after the grid was built.
    /// </summary>
    public void RefreshReward()
    {
        GameObject pUI = null;
        int iCount;
        pUI = m_pParent;
        UIDraggablePanel[] pPanel = pUI.GetComponentsInChildren<UIDraggablePanel>(true);

        if (pPanel != null)
        {
            for (iCount = 0; iCount < pPanel.Length; ++iCount)
            {
                if (pPanel[iCount].gameObject.activeSelf == false)
                {
                    continue;
                }

                pPanel[iCount].relativePositionOnReset = new Vector2(0f, 0f);
                pPanel[iCount].ResetPosition();
            }
        }

        UIGrid[] pGrid = pUI.GetComponentsInChildren<UIGrid>(true);

        if (pGrid != null)
        {
            for (iCount = 0; iCount < pGrid.Length; ++iCount)
            {
                if (pGrid[iCount].gameObject.activeSelf == false)
                {
                    continue;
                }

                pGrid[iCount].repositionNow = true;
                pGrid[iCount].Reposition();
            }
        }
    }

    /// <summary>
    /// Returns true whether or not the screen is active; while active, it asks UIManager to show
    /// achievements every call.
    /// </summary>
    public override bool Update()
    {
        if (GetActive() == false)
        {
            return true;
        }

        UIManager.Instance().ShowAchievement();

        return true;
    }

    /// <summary>
    /// Reads at most 50 entries and stops at the first zero item key, so both arrays need 50
    /// elements unless a zero key comes earlier. Entry 0 uses pRoot itself; later entries are
    /// clones under pRoot's parent with their scale reset to one.
    /// </summary>
    protected void SetScrollList(int[] iItemKey, int[] iCount, List<ScrollData> pList, int iCheckItem, GameObject pRoot)
    {
        for (int iCnt = 0; iCnt < 50; ++iCnt)
        {
            if (iItemKey[iCnt] == 0)
            {
                break;
            }

            ScrollData pData = new ScrollData();
            pData.iReward = iItemKey[iCnt];

            pData.iCount = iCount[iCnt];

            if (iCnt == 0)
            {
                pData.pObject = pRoot;
            }
            else
            {
                pData.pObject = GameObject.Instantiate(pRoot) as GameObject;
                pData.pObject.transform.parent = pRoot.transform.parent;
                pData.pObject.transform.localScale = Vector3.one;
            }

            pList.Add(pData);

            {
                int ii = 0;
                UILabel[] allLabel = pData.pObject.GetComponentsInChildren<UILabel>(true);
                for (ii = 0; ii < allLabel.Length; ++ii)
                {
                    if (allLabel[ii].name == "QuantityLabel")
                    {
                        // Item key 2004 shows a bare number; every other item shows its count with
                        // an "x" prefix.
                        if (iItemKey[iCnt] == 2004)
                        {
                            allLabel[ii].text = "" + iCount[iCnt];
                        }
                        else
                        {
                            allLabel[ii].text = "x" + iCount[iCnt];
                        }
                        break;
                    }
                }

                Transform[] allTran = pData.pObject.GetComponentsInChildren<Transform>(true);
                for (ii = 0; ii < allTran.Length; ++ii)
                {
                    if (allTran[ii].name == "GetItem")
                    {
                        // The "GetItem" marker is shown only on entries whose item key equals
                        // iCheckItem.
                        if(iCheckItem == iItemKey[iCnt])
                        {
                            allTran[ii].gameObject.SetActive(true);
                        }
                        else
                        {
                            allTran[ii].gameObject.SetActive(false);
                        }
                        break;
                    }
                }
            }

            // Starting alpha uses the same formula as the update methods, so icons begin in the
            // state the first update will show.
            SetIconUI(iItemKey[iCnt], pData.pObject, 0, 0, 0, iCount[iCnt], 1, null, (-iCnt) * 1f + (m_iItemAlphaCount / 100f), false);
            SetIconTip(iItemKey[iCnt], pData.pObject, iCount[iCnt], 0.5f);
        }
    }

    /// <summary>
    /// Called repeatedly while m_iItemAlphaCount advances. Vector3.Lerp clamps its factor, so
    /// entries with negative alpha leave the grid in place and entries at alpha 1 or more snap it
    /// to the target. Once an entry at index iStart or later reaches alpha 0.5, the target scrolls
    /// up one row per extra entry. For example, with cellHeight 100, iStart 6, iWidthAdd 0 and
    /// index 7, the target y is -(100 * (6 - 8)) = 200.
    /// </summary>
    protected void UpdateScrollY(List<ScrollData> pList, UIGrid pGrid, int iStart = 6, int iWidthAdd = 0)
    {
        if (pList.Count <= 0)
        {
            return;
        }

        Vector3 vecPos = pGrid.transform.localPosition;
        bool bEnd = false;

        for (int iCount = 0; iCount < pList.Count; ++iCount)
        {
            ScrollData pData = pList[iCount];
            float fAlpha = (-iCount) * 1f + (m_iItemAlphaCount / 100f);
            SetIconUI(pData.iReward, pData.pObject, 0, 0, 0, pData.iCount, 1, null, fAlpha, false);
            SetIconTip(pData.iReward, pData.pObject, pData.iCount, 0.5f);

            // Only the last entry can end the animation, once it is fully faded in.
            if (iCount + 1 >= pList.Count)
            {
                if (fAlpha >= 1f)
                {
                    bEnd = true;
                }
            }

            if (iCount >= iStart)
            {
                if (fAlpha >= 0.5f)
                {
                    vecPos.y = -(pGrid.cellHeight * (iStart - (iCount + 1)) + iWidthAdd);
                }
            }

            pGrid.transform.localPosition = Vector3.Lerp(pGrid.transform.localPosition, vecPos, fAlpha);
        }

        if (bEnd == true)
        {
            // Final snap: 8 entries with iStart 6 and cellHeight 100 give y = 200, matching the
            // last step's target. With fewer than iStart entries, the grid keeps its last lerped
            // position.
            if (pList.Count >= iStart)
            {
                vecPos.y = pGrid.cellHeight * (pList.Count - iStart) - iWidthAdd;
                pGrid.transform.localPosition = vecPos;
            }

            pList.Clear();
        }
    }

    /// <summary>
    /// Mirrors UpdateScrollY along x and also returns when the grid is null. Extra entries move the
    /// grid left. For example, with cellWidth 100, iStart 6, iWidthAdd 0 and index 7, the target x
    /// is 100 * (6 - 8) = -200.
    /// </summary>
    protected void UpdateScrollX(List<ScrollData> pList, UIGrid pGrid, int iStart = 6, int iWidthAdd = 0)
    {
        if (pList.Count <= 0)
        {
            return;
        }

        if (pGrid == null)
        {
            return;
        }

        Vector3 vecPos = pGrid.transform.localPosition;
        bool bEnd = false;

        for (int iCount = 0; iCount < pList.Count; ++iCount)
        {
            ScrollData pData = pList[iCount];
            float fAlpha = (-iCount) * 1f + (m_iItemAlphaCount / 100f);
            SetIconUI(pData.iReward, pData.pObject, 0, 0, 0, pData.iCount, 1, null, fAlpha, false);
            SetIconTip(pData.iReward, pData.pObject, pData.iCount, 0.5f);

            if (iCount + 1 >= pList.Count)
            {
                if (fAlpha >= 1f)
                {
                    bEnd = true;
                }
            }

            if (iCount >= iStart)
            {
                if (fAlpha >= 0.5f)
                {
                    vecPos.x = pGrid.cellWidth * (iStart - (iCount + 1)) + iWidthAdd;
                }
            }

            pGrid.transform.localPosition = Vector3.Lerp(pGrid.transform.localPosition, vecPos, fAlpha);
        }

        if (bEnd == true)
        {
            // Final snap: 8 entries with iStart 6 and cellWidth 100 give x = -200, the same as the
            // last step's target.
            if (pList.Count >= iStart)
            {
                vecPos.x = -(pGrid.cellWidth * (pList.Count - iStart) - iWidthAdd);
                pGrid.transform.localPosition = vecPos;
            }

            pList.Clear();
        }
    }

    /// <summary>
    /// Returns the value stored by SetWinResult, or the enum's default before that method is
    /// called.
    /// </summary>
    public EBattleResultType GetResultType()
    {
        return m_eResult;
    }
}
