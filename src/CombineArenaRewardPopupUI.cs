/*
 * Fills a popup with last season's world arena reward, taken from a server reply. It shows the
 * grade icon, grade title, rank and score text, and up to ten reward items, then plays a win
 * sound. The OK button closes it.
 */
using UnityEngine;


class CombineArenaRewardPopupUI : UIBase
{
    public CombineArenaRewardPopupUI()
    {
    }

    public void SettingReward(JPPacketWorldArenaLastRewardInfoAck Ack)
    {

        Transform[] SelObjList = m_pParent.GetComponentsInChildren<Transform>(true);

        UISprite pSprite    = null;
        UILabel pLabel      = null;
        UIButton pBtn       = null;
       
        // Each child is checked for a UISprite first, then a UILabel, then a UIButton. An object
        // carrying several of these is only handled by the first match.
        for (int i = 0; i < SelObjList.Length; i++)
        {
            if ((pSprite = SelObjList[i].GetComponent<UISprite>()) != null)
            {
                switch (pSprite.name)
                {
                    case "MyRankIcon":

                        pSprite.spriteName = string.Format("GradeIcon{0}", Ack.m_Grade);
                        pSprite.MakePixelPerfect();
					                                                        

                        break;
                }
            }
            else if ((pLabel = SelObjList[i].GetComponent<UILabel>()) != null)
            {
                string Title = string.Empty;

                switch (pLabel.name)
                {
                    case "RankLabel":

                        // The text key is built from the grade, so grade 3 looks up
                        // "ArenaGradeRewardChart3".
                        Title = string.Format("ArenaGradeRewardChart{0}", Ack.m_Grade);
                        if (string.IsNullOrEmpty(Title)) { pLabel.text = "NonText"; }
                        else { pLabel.text = DataManager.Instance().GetGameText(Title); }

                        break;

                    case "RegulationLabel":

                        Title = DataManager.Instance().GetGameText("Warofhonor_grade");

                        if (string.IsNullOrEmpty(Title)) { pLabel.text = "NonText"; }
                        else { pLabel.text = string.Format(Title, Ack.m_Rank, Ack.m_Score); }
                        break;
                }

            }
            else if ((pBtn = SelObjList[i].GetComponent<UIButton>()) != null)
            {
                // Buttons ItemIcon1 to ItemIcon10 map to Ack.m_Data[0] to [9]. An entry with a
                // zero item or a zero count hides its button.
                for (int iItemNumber = 0; iItemNumber < 10; iItemNumber++)
                {

                    if (pBtn.name == "ItemIcon" + (iItemNumber + 1))
                    {
                        if (Ack.m_Data != null && Ack.m_Data[iItemNumber].m_ItemTID != 0 && Ack.m_Data[iItemNumber].m_ItemCount != 0)//보상지급
                        {
                            SetItemUI(pBtn.gameObject, Ack.m_Data[iItemNumber].m_ItemTID, Ack.m_Data[iItemNumber].m_ItemCount, true);
                        }
                        else
                        {
                            pBtn.gameObject.SetActive(false);//보상없음
                        }
                        break;
                    }
                }
            }
        }
        SoundManager.Instance().PlayEffect("WIN_02");
	}

    public override bool CloseUI()
    {
        // Removes itself from the UI manager under the name ToString returns, then runs the base
        // close.
        UIManager.Instance().RemoveUI(ToString());
        return base.CloseUI();
    }

    public override void OnClick(GameObject gs)
    {
        base.OnClick(gs);

        switch (gs.name)
        {
            case "PopupOKButton":
                CloseUI();
                break;

        }


    }







}
