/*
 * Shows arena ranking entries in a draggable list of panels, where each panel is one row of
 * m_iIconCnt buttons. ResetUICount derives the row count from the entry count, rounding up, and
 * allocates one RankingArenaInfo per row with an array slot for each column. SetInfo copies one
 * player's rank, world, server, grade, guild, nickname, score and local-player flag into column 0
 * of a row. Update runs on each refresh: it builds at most one missing panel per call, shows
 * panels inside the on-screen band, writes labels and sprites from the stored info, and hides
 * panels that leave the band. ResetUICount must run before SetInfo, because SetInfo indexes the
 * list it rebuilds.
 */
using System.Collections.Generic;

public class ListPanelArenaRanking : DragPanel
{
   
	
    
	/// <summary>
    /// Row개수 = m_iNumber(등록된 개수) / (m_iIconCnt)2 + 나머지가 생기면 하나더 추가.
	/// </summary>
	protected int m_iRow;

	/// <summary>
	/// 몇개의 Icon이 Setting 되는지 표시 (Slot하나에 m_iIconCnt개 보여지므로 나누기를 해줘야함)
	/// </summary>
	protected int m_iNumber;

    /// <summary>
    /// 선택된 슬롯
    /// </summary>
    protected int m_iSelectSlot;


    /// <summary>
    /// Holds one entry per row and is rebuilt by ResetUICount; SetInfo and Update index it by row,
    /// so it needs at least m_iRow entries before either runs.
    /// </summary>
    protected List<RankingArenaInfo> m_pItemInfo = new List<RankingArenaInfo>();


    /// <summary>
    /// Rew, iIconCnt(Col)개수에 맞춰 리셋을 시킨다.
    /// </summary>
    /// <param name="iNumber"></param>
    /// <param name="bCreateUIForce"></param>
    public void ResetUICount(int iNumber, bool bCreateUIForce = true)
	{
		// Update compares each slot index against this count and hides the buttons past the last
		// entry.
		m_iNumber = iNumber;

        //임시로 넣어준다. 스크롤 갯수 체크 안하기 위해서
        m_iSlotCount = iNumber;

        // With zero columns the division below would throw, so the method returns early; m_iNumber
        // and m_iSlotCount are already updated, but m_iRow, the base panels and m_pItemInfo keep
        // their previous state.
        if (m_iIconCnt == 0)
        {
            return;
        }

        // Rows round up; for example, 7 entries with 2 columns give 7 / 2 = 3, and the remainder
        // of 1 adds a fourth row that holds one entry.
        m_iRow = m_iNumber / m_iIconCnt;

		// +1은 나머지가 1개 이상이 실제로 관리 panel은 (m_iIconCnt)Cnt개씩 관리
		if(m_iNumber % m_iIconCnt > 0)
		{
			m_iRow++;
		}

		// The base class receives the row count, not the entry count, because each panel holds a
		// whole row.
		base.ResetUICount(m_iRow, bCreateUIForce);

        // Clearing and reallocating discards earlier data, so SetInfo must be called again after
        // each reset.
        m_pItemInfo.Clear();

        for(int i = 0; i < m_iRow; i++)
        {
            RankingArenaInfo pInfo = new RankingArenaInfo();
            m_pItemInfo.Add(pInfo);

            // Every array is sized to the column count so that Update can index them with j from 0
            // to m_iIconCnt - 1.
            pInfo.iType = new int[m_iIconCnt];
            pInfo.iRank = new int[m_iIconCnt];
            pInfo.iWorld = new int[m_iIconCnt];
            pInfo.serverName = new string[m_iIconCnt];
            pInfo.iServerIcon = new int[m_iIconCnt];
            pInfo.iGrade = new int[m_iIconCnt];
            pInfo.guild = new string[m_iIconCnt];
            pInfo.nickName = new string[m_iIconCnt];
            pInfo.iPoint = new int[m_iIconCnt];
            pInfo.bMe = new bool[m_iIconCnt];
        }
	}

    public void SetInfo(int iType, int iRow, CWorldArenaPlayerData pData, ConnectServerInfo pServerInfo, bool bMe)
    {
        // A null player leaves the row at its freshly allocated defaults; iRow must be below the
        // row count from the last ResetUICount, or the list indexer throws.
        if (pData == null)
            return;

        // SetInfo writes only column 0 of the row; the other columns keep their defaults.
        m_pItemInfo[iRow].iType[0] = iType;
        m_pItemInfo[iRow].iRank[0] = pData.m_Rank;
        m_pItemInfo[iRow].iWorld[0] = pData.m_WorldCode;

        // Without server info the name is left empty and the icon index is set to 0, and Update
        // treats index 0 as a signal to hide the server emblem.
        if (pServerInfo != null)
        {
            m_pItemInfo[iRow].serverName[0] = pServerInfo.strName;
            m_pItemInfo[iRow].iServerIcon[0] = pServerInfo.iIconIdx;
        }
        else
        {
            m_pItemInfo[iRow].serverName[0] = string.Empty;
            m_pItemInfo[iRow].iServerIcon[0] = 0;
        }

        m_pItemInfo[iRow].iGrade[0] = pData.m_Grade;
        m_pItemInfo[iRow].guild[0] = pData.m_GuildName;
        m_pItemInfo[iRow].nickName[0] = pData.m_NickName;
        m_pItemInfo[iRow].iPoint[0] = pData.m_Score;
        m_pItemInfo[iRow].bMe[0] = bMe;
    }



	
	/// <summary>
	/// 1Row에 몇개의 UI가 보이는지 
	/// </summary>
	/// <returns></returns>
	public int GetCol()
	{	
		return m_iIconCnt;
	}

	/// <summary>
	/// RowCnt
	/// </summary>
	/// <returns></returns>
	public int GetRow()
	{	
		return m_iRow;
	}

	
	public void Update(bool bAll = false)
    {
        // fPos receives each panel's position relative to the view for the visibility test; tex is
        // never assigned in this method.
        float fPos = 0f;

        UITextureInfo tex = null;

        // While a tutorial is visible, the owner's drag amount is reset to zero on every call,
        // which holds the list in place.
        if (TutorialManager.IsVisible() == true)
        {
            m_pOwnerDraggable.SetDragAmount(0f, 0f, false);
        }

        for (int i = 0; i < m_Panels.Count; ++i)
        {
            //bAll 이 true인 경우는 DataSetting중인 경우 
            if (null == m_Panels[i].pPanelRootObj)
            {
                // A panel without a root object has not been built yet; it is built only when it
                // is the first panel or the previous panel's hide object is active, and the
                // short-circuit keeps i - 1 from being read when i is 0.
                if ((0 == i) || (m_Panels[i - 1].pHideObj.gameObject.activeSelf))
                {
                    //Slot이 변동된 경우에 모든 Slot개수를 체크하여 다시 SettingPanelInfo해야함.
                    SettingPanelInfo(m_Panels[i], i + 1);
                    Reposition(false);
                }

                // The loop stops at the first unbuilt panel whether or not it was built, so later
                // panels wait for later calls.
                break;
            }

            fPos = GetUIPosY(m_Panels[i].pPanelRootObj.gameObject, 2);				// 상대 좌표

            if (null == m_Panels[i].pHideObj)
            {
                continue;
            }

            // A panel counts as visible when its relative Y lies strictly between -170 and 720;
            // for example, -100 passes because -100 + 170 > 0, while -200 fails. When bAll is true
            // every built panel is refreshed regardless of position, because && binds tighter than
            // ||.
            if (bAll || 0.0f < fPos + 170f && fPos < 720f)
            {
                if (!m_Panels[i].pHideObj.gameObject.activeSelf)
                {
                    m_Panels[i].pHideObj.gameObject.SetActive(true);
                    m_Panels[i].bBeforeActive = true;
                }

                //iIconCnt는 가로 개수
                for (int j = 0; j < m_iIconCnt; ++j)
                {
                    //Slot 구하기
                    int iItemSlot = i * m_iIconCnt + j;
                    // The slot index is row * columns + column; with 7 entries and 2 columns, row
                    // 3 column 1 gives slot 7, which is past the end, so its button is hidden.
                    if (iItemSlot >= m_iNumber)
                    {
                        m_Panels[i].pButtons[j].gameObject.SetActive(false);
                        continue;
                    }
                    else
                    {
                        // Components are gathered from the whole panel root rather than from
                        // button j, so each column pass writes to every matching child in the row.
                        UnityEngine.Transform[] pArray = m_Panels[i].pPanelRootObj.GetComponentsInChildren<UnityEngine.Transform>(true);;
                        UILabel[] arrLabel = m_Panels[i].pPanelRootObj.gameObject.GetComponentsInChildren<UILabel>(true);
                        UISprite[] arrSprite = m_Panels[i].pPanelRootObj.gameObject.GetComponentsInChildren<UISprite>(true);
                        UITexture[] arrTexture = m_Panels[i].pPanelRootObj.gameObject.GetComponentsInChildren<UITexture>(true);
                        UIButton[] arrBtn = m_Panels[i].pPanelRootObj.gameObject.GetComponentsInChildren<UIButton>(true);

                        m_Panels[i].pButtons[j].gameObject.SetActive(true);

                        for (int k = 0; k < arrLabel.Length; k++)
                        {
                            // Labels are matched by object name. The rank and point texts are
                            // built from format strings in the game text table and stay unchanged
                            // when that text is null or empty.
                            if (arrLabel[k].name == "ListRankingLabel")
                            {
                                string sText = DataManager.Instance().GetGameText("Warofhonor_votegrade");

                                if (sText != null && sText != string.Empty)
                                {
                                    arrLabel[k].text = string.Format(sText, m_pItemInfo[i].iRank[j]);
                                }
                            }
                            else if (arrLabel[k].name == "ListServerLabel")
                            {
                                arrLabel[k].text = m_pItemInfo[i].serverName[j];
                            }
                            else if (arrLabel[k].name == "ListGuildLabel")
                            {
                                arrLabel[k].text = m_pItemInfo[i].guild[j];
                            }
                            else if (arrLabel[k].name == "ListUserNameLabel")
                            {
                                arrLabel[k].text = m_pItemInfo[i].nickName[j];
                            }
                            else if(arrLabel[k].name == "ListPointLabel")
                            {
                                string sText = DataManager.Instance().GetGameText("Warofhonor_score");

                                if (sText != null && sText != string.Empty)
                                {
                                    arrLabel[k].text = string.Format(sText, m_pItemInfo[i].iPoint[j]);
                                }
                            }
                        }

                        for (int k = 0; k < arrSprite.Length; k++)
                        {
                            if (arrSprite[k].name == "ListBack")
                            {
                                continue;
                            }
                            else if (arrSprite[k].name == "ServerEmblem")
                            {
                                // Icon index 0 hides the emblem; any other index becomes a
                                // two-digit suffix, so index 3 gives ServerEmblem03.
                                if (m_pItemInfo[i].iServerIcon[j] == 0)
                                    arrSprite[k].gameObject.SetActive(false);
                                else
                                {
                                    arrSprite[k].gameObject.SetActive(true);
                                    arrSprite[k].spriteName = string.Format("ServerEmblem{0:00}", m_pItemInfo[i].iServerIcon[j]);
                                }
                            }
                            else if (arrSprite[k].name == "MyListBack")
                            {
                                // MyListBack is shown only for the entry that SetInfo flagged as
                                // the local player.
                                if (m_pItemInfo[i].bMe[j] == true)
                                {
                                    arrSprite[k].gameObject.SetActive(true);
                                }
                                else
                                {
                                    arrSprite[k].gameObject.SetActive(false);
                                }
                            }
                            else if (arrSprite[k].name == "IconSprite")
                            {
                                int iIconSlot = m_pItemInfo[i].iGrade[j];

                                // Grades outside 1 to 9 are clamped to 9, so both grade 0 and
                                // grade 12 show GradeIcon9.
                                if (iIconSlot <= 0 || iIconSlot >= 10)
                                {
                                    iIconSlot = 9;
                                }

                                arrSprite[k].spriteName = string.Format("GradeIcon{0}", iIconSlot);

                                // Resizes the sprite to match the newly chosen image.
                                arrSprite[k].MakePixelPerfect();
                            }
                        }
                    }
                }
            }
            else if (!bAll && m_Panels[i].pHideObj.gameObject.activeSelf)
            {
                // A panel that leaves the band is hidden once, only while it is active and bAll is
                // false. Its icon textures are hidden and its load flags cleared, so the icon
                // state starts fresh when the panel returns.
                m_Panels[i].pHideObj.gameObject.SetActive(false);
                for (int j = 0; j < m_iIconCnt; ++j)
                {
                    // Icon texture slots can be null, so each one is checked before it is hidden.
                    if (null != m_Panels[i].pIconTexture[j])
                    {
                        m_Panels[i].pIconTexture[j].gameObject.SetActive(false);
                    }

                    m_Panels[i].bIconLoad[j] = false;
                }
            }
        }
    }
	
}
