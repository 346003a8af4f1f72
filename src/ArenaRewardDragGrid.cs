/*
 * Fills a one-column scrolling grid with the arena (PVP) reward tiers from DataManager. Each row
 * shows a tier's rank range, its grade name and medal, and up to three reward icons taken from the
 * tier's reward item. A marker sprite is shown on the row whose index matches m_RankIndex. SetRank
 * finds the tier that holds a given rank and scrolls the grid to it.
 */
using UnityEngine;

class ArenaRewardDragGrid : DragGridUI
{
    /// <summary>
    /// Row index of the player's tier. Starting at 0 means the first row is marked until SetRank
    /// runs; -1 means no row is marked.
    /// </summary>
    private int m_RankIndex = 0;


    public override void Create(GameObject pParent, int Row = 1)
    {
        // The Row argument is ignored; the grid always uses one row.
        base.Create(pParent, 1);

        SetInfo();

        Reposition(true, false, 0, 0);
    }

    public void SetInfo()
    {
        SetCount(DataManager.Instance().GetRankingPVPListSize());

        Refresh();
    }

    protected override void SetColumnInfo(GameObject Object, int Index)
    {
        RankingPVP pItem = DataManager.Instance().GetRankingPVPItem(Index);

        if (pItem == null)
            return;

        UILabel[] pLabel = Object.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pLabel.Length; i++)
        {
            switch (pLabel[i].name)
            {
                case "RankingLabel":
                    // A tier covering a single rank uses the one-argument text; a range such as
                    // 11–20 uses the two-argument text with min and max.
                    if (pItem.GetMinRanking() == pItem.GetMaxRanking())
                    {
                        pLabel[i].text = string.Format(DataManager.Instance().GetGameText("ArenaRankingList1"), pItem.GetMinRanking());
                    }
                    else
                        pLabel[i].text = string.Format(DataManager.Instance().GetGameText("ArenaRankingList"), pItem.GetMinRanking(), pItem.GetMaxRanking());
                    break;
                case "UserLabel":
                    // Grade text keys and medal sprite names are both built by appending the
                    // tier's rating number.
                    pLabel[i].text = DataManager.Instance().GetGameText("ArenaGrade" + pItem.GetRating());
                    break;
            }
        }

        UISprite[] pSprite = Object.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < pSprite.Length; i++)
        {
            switch (pSprite[i].name)
            {
            case "MedalSprite":
                pSprite[i].spriteName = "GradeIcon" + pItem.GetRating();
                pSprite[i].bMakePixelPerfect = true;
                pSprite[i].MakePixelPerfect();
                break;
            case "MyPositionSprite":
                if (m_RankIndex == Index)
                    SetActive(pSprite[i], true);
                else
                    SetActive(pSprite[i], false);
                break;
            }
        }

        ItemEtcData pEt = DataManager.Instance().GetItemEtcData(pItem.GetReward());
            // Without reward data the row returns early, so its icons keep whatever the reused row
            // object showed before.
            if(pEt == null)
                return;

        Transform[] pTransform = Object.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < pTransform.Length; i++)
        {
            switch (pTransform[i].name)
            {
                // Icon names run opposite to the data: icon 3 shows reward slot 0 and icon 1 shows
                // slot 2.
                case "RandomRewardIcon3":
                    {
                        SetIconUI(pEt.iItems[0], pTransform[i].gameObject, 0, 0, 0, pEt.iNums[0]);
                        SetIconTip(pEt.iItems[0], pTransform[i].gameObject, pEt.iNums[0], 0.5f);
                    }
                    break;
                case "RandomRewardIcon2":
                    {
                        SetIconUI(pEt.iItems[1], pTransform[i].gameObject, 0, 0, 0, pEt.iNums[1]);
                        SetIconTip(pEt.iItems[1], pTransform[i].gameObject, pEt.iNums[1], 0.5f);
                    }
                    break;
                case "RandomRewardIcon1":
                    {
                        SetIconUI(pEt.iItems[2], pTransform[i].gameObject, 0, 0, 0, pEt.iNums[2]);
                        SetIconTip(pEt.iItems[2], pTransform[i].gameObject, pEt.iNums[2], 0.5f);
                    }
                    break;
            }
        }
    }

    public void SetRank(int Rank)
    {
        // Stays -1 if no tier contains the rank, and the grid is then not scrolled.
        m_RankIndex = -1;

        for (int i = 0; i < DataManager.Instance().GetRankingPVPListSize(); ++i)
        {
            RankingPVP pItem = DataManager.Instance().GetRankingPVPItem(i);
            // Bounds are inclusive and the first matching tier wins. For example, rank 15 matches
            // a tier with min 11 and max 20.
            if (pItem.GetMaxRanking() >= Rank && pItem.GetMinRanking() <= Rank)
            {
                m_RankIndex = i;

                // Normalised scroll position from 0 to 1 across the list. With 5 tiers and a match
                // at index 2, fValue = 2 / 4 = 0.5.
                float fValue = (float)i / (float)(DataManager.Instance().GetRankingPVPListSize() - 1);

                Reposition(true, true, 1, fValue);
                break;
            }
        }
    }
}
