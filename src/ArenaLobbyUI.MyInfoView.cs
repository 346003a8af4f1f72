/*
 * Fills the player's own arena summary once, in Create. It looks at the player's weekly game
 * total: with 10 or more games the "3Line" row is shown, otherwise the "4Line" row. It binds the
 * rank, win/lose and win-rate labels inside whichever row will be visible, and toggles the two
 * rows to match. It then draws the grade frame, icon and name, and the rank/score, win/lose and
 * win-rate texts. A player with no data or rank 0 gets placeholder values instead.
 */
using UnityEngine;

public class CombineArenaLobbyUI_MyInfoView
{
    UISprite m_pTearFrame;
    UISprite m_pTearSimbol;
    UILabel m_pTearNameLabel;
    UILabel m_pMyRankingLabel;
    UILabel m_pWinLoseLabel;
    UILabel m_pWinRate;
    UILabel m_pFreeSeasonLabel;


    public void Create(GameObject pParent)
    {
        Transform[] childArray = pParent.GetComponentsInChildren<Transform>(true);

        // 오브젝트 참조
        UISprite sprite;
        UILabel lb;

        // May be null; the loop below then binds the under-10-games row and the unranked fallback
        // further down fills the labels.
        CWorldArenaPlayerData pMyRankInfo = JCNetworkManager.Instance.m_pWorldArenaInfo.m_MyData;

        for (int i = 0; i < childArray.Length; ++i)
        {

            // Checks for a sprite first, then a label, then the object name, so a "3Line" or
            // "4Line" object that carries a UISprite or UILabel would not be toggled below.
            if ((sprite = childArray[i].GetComponent<UISprite>()) != null)
            {
                switch(sprite.name)
                {
                    case "MyRankIcon":
                        m_pTearSimbol = sprite;
                        break;

                    case "BackSprite":
                        {
                            // Only the "BackSprite" directly under "MyInfo" is the grade frame.
                            if (sprite.transform.parent != null && sprite.transform.parent.name == "MyInfo")
                            {
                                m_pTearFrame = sprite;
                            }
                        }
                        break;
                }
            }
            else if ((lb = childArray[i].GetComponent<UILabel>()) != null)
            {
                switch (lb.name)
                {
                    // This label shows the grade name.
                    case "Rank1ServerLabel":
                        m_pTearNameLabel = lb;
                        break;

                    // Both rows hold a label with this name; the parent-name filter binds the one
                    // in the row that will be visible.
                    case "MyRankLabel":
                        {
                            // 10판을 모두 진행했을 경우에는 순위를 보여 준다.
                            if (pMyRankInfo != null && pMyRankInfo.m_WeeklyTotal >= 10)
                            {
                                // 10판을 모두 진행했을때
                                if (lb.transform.parent != null && lb.transform.parent.name == "3Line")
                                {
                                    m_pMyRankingLabel = lb;
                                }
                            }
                            else
                            {
                                if (lb.transform.parent != null && lb.transform.parent.name == "4Line")
                                {
                                    m_pMyRankingLabel = lb;
                                }
                            }
                        }
                        break;
                    case "MyWinLoseLabel":
                        {
                            // 10판을 모두 진행했을 경우에는 승률을 보여 준다.
                            if (pMyRankInfo != null && pMyRankInfo.m_WeeklyTotal >= 10)
                            {
                                if (lb.transform.parent != null && lb.transform.parent.name == "3Line")
                                {
                                    m_pWinLoseLabel = lb;
                                }
                            }
                            else
                            {
                                if (lb.transform.parent != null && lb.transform.parent.name == "4Line")
                                {
                                    m_pWinLoseLabel = lb;
                                }
                            }
                        }
                        break;
                    case "MyWinningRateLabel":
                        {
                            if (pMyRankInfo != null && pMyRankInfo.m_WeeklyTotal >= 10)
                            {
                                if (lb.transform.parent != null && lb.transform.parent.name == "3Line")
                                {
                                    m_pWinRate = lb;
                                }
                            }
                            else
                            {
                                if (lb.transform.parent != null && lb.transform.parent.name == "4Line")
                                {
                                    m_pWinRate = lb;
                                }
                            }
                        }
                        break;

                    case "DispositionLabel":
                        m_pFreeSeasonLabel = lb;
                        break;
                }
            }
            else
            {
                switch(childArray[i].name)
                {
                    // The two rows are switched in opposite directions, so exactly one of them is
                    // active for a given weekly total.
                    case "4Line":
                        {
                            // 10판을 모두 진행했을 경우에는 순위를 보여 준다.
                            if (pMyRankInfo != null && pMyRankInfo.m_WeeklyTotal >= 10)
                            {
                                childArray[i].gameObject.SetActive(false);
                            }
                            else
                            {
                                childArray[i].gameObject.SetActive(true);
                            }
                        }
                        break;
                    case "3Line":
                        {
                            // 10판을 모두 진행했을 경우에는 순위를 보여 준다.
                            if (pMyRankInfo != null && pMyRankInfo.m_WeeklyTotal >= 10)
                            {
                                childArray[i].gameObject.SetActive(true);
                            }
                            else
                            {
                                childArray[i].gameObject.SetActive(false);
                            }
                        }
                        break;
                }
            }
         }

        string strText = string.Empty;

        // A rank of 0 gets the grade-9 frame, a hidden grade icon, an empty grade name and zeroed
        // texts.
        if (pMyRankInfo == null || pMyRankInfo.m_Rank == 0)
        {
            this.m_pTearFrame.spriteName = "Rank9Frame";
            this.m_pTearSimbol.gameObject.SetActive(false);

            m_pTearNameLabel.text = string.Empty;

            strText = DataManager.Instance().GetGameText("Warofhonor_grade");
            if (string.IsNullOrEmpty(strText))
                m_pMyRankingLabel.text = ("NonText");
            else
                m_pMyRankingLabel.text = string.Format(strText, "-", "-");

            strText = DataManager.Instance().GetGameText("Warofhonor_winlose");
            if (string.IsNullOrEmpty(strText))
                m_pWinLoseLabel.text = ("NonText");
            else
                m_pWinLoseLabel.text = string.Format(strText, 0, 0, 0);

            strText = DataManager.Instance().GetGameText("Warofhonor_winningrate");
            if (string.IsNullOrEmpty(strText))
                m_pWinRate.text = ("NonText");
            else
                m_pWinRate.text = string.Format(strText, 0);
            return;
        }

        // Grades outside 1 to 9 are drawn as grade 9: grade 0 or 12 gives "Rank9Frame", and grade
        // 4 gives "Rank4Frame" and "GradeIcon4".
        int iTearID = pMyRankInfo.m_Grade;
        if (iTearID <= 0 || iTearID >= 10)
            iTearID = 9;

        this.m_pTearFrame.spriteName = string.Format("Rank{0}Frame", iTearID);
        this.m_pTearSimbol.spriteName = string.Format("GradeIcon{0}", iTearID);
        // Resizes the sprite to the new icon's native size.
        this.m_pTearSimbol.MakePixelPerfect();

        // The grade name label receives the game text for the key "ArenaGrade" followed by the
        // grade number.
        strText = string.Format("ArenaGrade{0}", iTearID);
        if (string.IsNullOrEmpty(strText))
            m_pTearNameLabel.text = ("NonText");
        else
            m_pTearNameLabel.text = DataManager.Instance().GetGameText(strText);

        strText = DataManager.Instance().GetGameText("Warofhonor_grade");
        if (string.IsNullOrEmpty(strText))
            m_pMyRankingLabel.text = ("NonText");
        else
            m_pMyRankingLabel.text = string.Format(strText, pMyRankInfo.m_Rank, pMyRankInfo.m_Score);

        strText = DataManager.Instance().GetGameText("Warofhonor_winlose");
        if (string.IsNullOrEmpty(strText))
            m_pWinLoseLabel.text = ("NonText");
        else
            m_pWinLoseLabel.text = string.Format(strText, pMyRankInfo.m_WeeklyWin, pMyRankInfo.m_WeeklyTotal - pMyRankInfo.m_WeeklyWin, pMyRankInfo.m_SuccessiveWin);

        float fWinningRate = 0f;

        if (pMyRankInfo.m_WeeklyTotal == 0)
        {
            fWinningRate = 0f;
        }
        else
        {
            // Truncated to two decimals: 7 of 12 gives 5833.33, which becomes 5833 and then 58.33;
            // a weekly total of 0 is caught above to avoid dividing by zero.
            fWinningRate = ((int)(((float)pMyRankInfo.m_WeeklyWin / (float)pMyRankInfo.m_WeeklyTotal) * 10000)) / 100f;
        }
        strText = DataManager.Instance().GetGameText("Warofhonor_winningrate");
        if (string.IsNullOrEmpty(strText))
            m_pWinRate.text = ("NonText");
        else
            m_pWinRate.text = string.Format(strText, fWinningRate);
    }
}
