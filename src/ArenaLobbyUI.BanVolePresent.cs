/*
 * Builds the world-arena ban-vote panel: Create finds the "VoteButton" button and the "Hero1" to
 * "Hero3" objects whose parent is named "Vote", wraps each found object in a WorldArenaBan display
 * slot, then calls Refresh. Refresh reads the shared world-arena info from JCNetworkManager. It
 * enables the vote button only when the player's own rank is positive, and picks up to three
 * distinct characters with the highest ban counts among entries whose state is 0. It also sums the
 * counts of those state-0 entries. Each slot then receives its picked entry and that total, and
 * shows the character icon, its rank and a percentage, or a placeholder when nothing was picked
 * for it.
 */
using UnityEngine;

public class CombineArenaLobbyUI_BanVolePresentView 
{
    UIButton m_pBanButton;

    /// <summary>
    /// One display slot per top-three position; index i shows rank i + 1.
    /// </summary>
    WorldArenaBan[]                       m_pBanTopInfo = new WorldArenaBan[3];

    public void Create(UIBase pUIBase, GameObject pParent)
    {
        // Index j holds the object named "Hero" + (j + 1), so "Hero1" feeds slot 0 and the rank-1
        // display.
        GameObject[] pTopIconObject = new GameObject[3];
        // Passing true includes inactive children, so icons hidden by an earlier Refresh are still
        // found; the array also contains pParent itself.
        Transform[] childArray = pParent.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < childArray.Length; ++i)
        {
            if (childArray[i].name == "VoteButton")
            {
                m_pBanButton = childArray[i].GetComponent<UIButton>();
            }


            for (int j = 0; j < m_pBanTopInfo.Length; ++j)
            {
                // The "Vote" parent check keeps other objects that happen to be named "HeroN" from
                // being bound; if several match, the last one in traversal order wins.
                if (childArray[i].parent != null && childArray[i].parent.name == "Vote" && childArray[i].name == "Hero" + (j + 1).ToString())
                {
                    pTopIconObject[j] = childArray[i].gameObject;
                }
            }
        }

        for (int i = 0; i < m_pBanTopInfo.Length; ++i)
        {
            // A slot whose icon object was not found is left without a WorldArenaBan instance.
            if (pTopIconObject[i] == null)
                continue;
            m_pBanTopInfo[i] = new WorldArenaBan();
            // The rank passed is one-based, and WorldArenaBan shows its highlight only for rank 1.
            m_pBanTopInfo[i].Create(pUIBase, pTopIconObject[i], i + 1);
        }

        // Fills the slots right away, so the panel shows data as soon as it is built.
        Refresh();
    }

    /// <summary>
    /// Finds the top three in three passes over the ban list. Pass i keeps the highest count among
    /// state-0 entries not picked in earlier passes, and on a tie it keeps the first one met.
    /// Example: counts A=5, B=9, C=9, D=2, all with state 0. Pass 0 picks B, because C is not
    /// strictly greater. Pass 1 picks C, pass 2 picks A, and the total is 25.
    /// </summary>
    public void Refresh()
    {
        // 밴애서 TOP 3
        WORLD_ARENA_BAN_DATA[] pBanTopData = new WORLD_ARENA_BAN_DATA[3];

        // Summed only during pass 0, so each state-0 entry is counted once.
        int iTotalCharBanCount = 0;

        // A rank of zero or less disables voting.
        if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_MyData.m_Rank <= 0)
        {
            m_pBanButton.EnableButton(false);
        }
        else
        {
            m_pBanButton.EnableButton(true);
        }

        for (int i = 0; i < 3; ++i)
        {
            // An entry whose character TID is 0 counts as unset; if fewer than three distinct
            // state-0 entries exist, the remaining positions stay unset and their slots show the
            // placeholder.
            pBanTopData[i] = new WORLD_ARENA_BAN_DATA();
            if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_BanCharacterInfo != null && JCNetworkManager.Instance.m_pWorldArenaInfo.m_BanCharacterInfo.Length > 0)
            {
                for (int j = 0; j < JCNetworkManager.Instance.m_pWorldArenaInfo.m_BanCharacterInfo.Length;++j)
                {
                    // Entries with a nonzero state are left out of both the ranking and the total.
                    if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_BanCharacterInfo[j].m_State != 0)
                        continue;

                    if (i == 0)
                    {
                        iTotalCharBanCount += JCNetworkManager.Instance.m_pWorldArenaInfo.m_BanCharacterInfo[j].m_Count;
                    }

                    bool bDulpCharacter = false;
                    // Compares against the picks of earlier passes only, so one character cannot
                    // fill two positions.
                    for (int k = 0; k < i; ++k)
                    {
                        if (pBanTopData[k].m_CharacterTID == JCNetworkManager.Instance.m_pWorldArenaInfo.m_BanCharacterInfo[j].m_CharacterTID)
                        {
                            bDulpCharacter = true;
                        }
                    }

                    if (bDulpCharacter == true)
                        continue;

                    // An unset position takes the first eligible entry even if its count is 0;
                    // after that, only a strictly larger count replaces it.
                    if (pBanTopData[i].m_CharacterTID == 0 || pBanTopData[i].m_Count < JCNetworkManager.Instance.m_pWorldArenaInfo.m_BanCharacterInfo[j].m_Count)
                    {
                        pBanTopData[i].Set(JCNetworkManager.Instance.m_pWorldArenaInfo.m_BanCharacterInfo[j]);
                    }
                }
            }
        }

        for (int i = 0; i < 3; ++i)
        {
            // Every slot gets the same total, so its percentage is its share of all state-0 bans.
            m_pBanTopInfo[i].Refresh(pBanTopData[i], iTotalCharBanCount);
        }
    }

    /// <summary>
    /// One top-three display: it holds its fixed rank and the widgets found under its icon object,
    /// and redraws them from the data given to Refresh.
    /// </summary>
    public class WorldArenaBan
    {
        // 순위
        int                     m_iRank = 0;
        // 밴 데이터
        WORLD_ARENA_BAN_DATA    m_pBanData;
        // UI
        UIBase                  m_pUIBase;
        // 밴 이이콘 오브젝트 
        GameObject              m_pIconObject;
        // 밴 이이콘 텍스쳐
        UITexture               m_pItemCard;
        // 밴 랭크 라벨
        UILabel                 m_pRankLabel;
        // 밴 퍼센트 라벨
        UILabel                 m_pPerLabel;

        // 밴 1위 강조 표시 
        UISprite                m_pHighlightSprite;

        /// <summary>
        /// Stores the rank and parent, then binds the "ItemCard" texture, the "PercentLabel" and
        /// "NumLabel" labels, and the "HighlightSprite" sprite found under pParent, inactive ones
        /// included.
        /// </summary>
        public void Create(UIBase pUIBase, GameObject pParent, int iRank)
        {
            m_iRank = iRank;
            m_pUIBase = pUIBase;
            m_pIconObject = pParent;

            // 오브젝트 참조
            UITexture texture;
            UILabel lb;

            Transform[] childArray = pParent.GetComponentsInChildren<Transform>(true);

            for (int i = 0; i < childArray.Length; ++i)
            {
                // A child that has a UITexture is not checked for a UILabel, because of the
                // else-if.
                if ((texture = childArray[i].GetComponent<UITexture>()) != null)
                {
                    if (texture.name == "ItemCard")
                    {
                        m_pItemCard = texture;
                    }
                }
                else if ((lb = childArray[i].GetComponent<UILabel>()) != null)
                {
                    switch (lb.name)
                    {
                        case "PercentLabel":
                            m_pPerLabel = lb;
                            break;

                        case "NumLabel":
                            m_pRankLabel = lb;
                            break;
                    }
                }
            }

            // The highlight sprite is searched separately from the texture and label scan.
            UISprite[] sprite = pParent.GetComponentsInChildren<UISprite>(true);

            for (int i = 0; i < sprite.Length; ++i)
            {
                if (sprite[i].name == "HighlightSprite")
                {
                    m_pHighlightSprite = sprite[i];
                }
            }
        }

        /// <summary>
        /// Copies the entry, computes its percentage and redraws the slot. The percentage is
        /// truncated to two decimals, not rounded: 1 of 3 gives 3333.33, which becomes 3333 and
        /// then 33.33.
        /// </summary>
        public void Refresh(WORLD_ARENA_BAN_DATA pBanData, int iTotalCnt)
        {
            float fPercent = 0f;
            // The stored copy's character TID decides below whether the slot is drawn as empty.
            m_pBanData.Set(pBanData);
            // A zero total would divide by zero, so the percentage stays 0.
            if (iTotalCnt == 0)
            {
                fPercent = 0f;
            }
            else
            {
                fPercent = ((int)(((float)pBanData.m_Count / (float)iTotalCnt) * 10000)) / 100f;
            }

            string strText = string.Empty;

            // An empty slot hides the icon, rank label and highlight, and the percent label shows
            // "-" through the same text format.
            if (m_pBanData.m_CharacterTID == 0)
            {
                m_pItemCard.gameObject.SetActive(false);
                m_pRankLabel.gameObject.SetActive(false);
                m_pHighlightSprite.gameObject.SetActive(false);

                strText = DataManager.Instance().GetGameText("Warofhonor_voteper");
                // A missing "Warofhonor_voteper" text shows the literal "NonText".
                if (string.IsNullOrEmpty(strText))
                    m_pPerLabel.text = ("NonText");
                else
                    m_pPerLabel.text = string.Format(strText, "-");
                
            }
            else
            {
                m_pItemCard.gameObject.SetActive(true);
                // Only the rank-1 slot turns its highlight on here.
                if (m_iRank == 1)
                {
                    // 1위에만 하일라이트를 표시 시켜 준다.
                    m_pHighlightSprite.gameObject.SetActive(true);
                }
                CharacterData ChrData = DataManager.Instance().GetCharacterData(m_pBanData.m_CharacterTID);

                UITextureInfo IconInfo = null;

                // If the character data is not found, the card keeps whatever texture it had
                // before.
                if (ChrData != null)
                {
                    // The icon ID is zero-padded to four digits: iIconID 37 gives
                    // "unit/icon_0037".
                    IconInfo = UIManager.Instance().GetUITex("unit/icon_" + string.Format("{0:" + "0000" + "}", ChrData.iIconID));

                    // m_pItemCard is itself named "ItemCard" and is included in this search, so a
                    // missing icon texture deactivates the card that was activated just above.
                    UITexture[] texList = m_pItemCard.GetComponentsInChildren<UITexture>(true);

                    if (texList != null)
                    {
                        for (int i = 0; i < texList.Length; ++i)
                        {
                            if (texList[i].name == "ItemCard")
                            {
                                if (IconInfo != null)
                                {
                                    texList[i].gameObject.SetActive(true);
                                    texList[i].SetCustomTexture(IconInfo);
                                }
                                else
                                {
                                    texList[i].gameObject.SetActive(false);
                                }
                            }
                        }
                    }
                }

                m_pRankLabel.gameObject.SetActive(true);
                // The rank label is filled with this slot's fixed rank, not with anything from the
                // ban data.
                strText = DataManager.Instance().GetGameText("Warofhonor_votegrade");
                if (string.IsNullOrEmpty(strText))
                    m_pRankLabel.text = ("NonText");
                else
                    m_pRankLabel.text = string.Format(strText, m_iRank);
                strText = DataManager.Instance().GetGameText("Warofhonor_voteper");
                // The percent argument is the truncated float computed above.
                if (string.IsNullOrEmpty(strText))
                    m_pPerLabel.text = ("NonText");
                else
                    m_pPerLabel.text = string.Format(strText, fPercent);
            }
        }

    }
}
