/*
 * Builds the arena grade distribution panel. Open finds the slot objects named Grade1 to Grade9
 * under the panel and totals the player counts of every grade entry held by the network manager.
 * It then walks grades 1 to 9 in order, handing each slot its grade data and a running count.
 * SettingSlot turns these into a per-grade and a cumulative percentage against m_fTotalCount, so
 * Open must set that total before any slot is drawn.
 */
using UnityEngine;
public class CombineArenaPopupUI_GradeList
{
    /// <summary>
    /// Sum of the counts across all grade entries. It is the denominator for both percentages and
    /// is reset on every Open.
    /// </summary>
    float m_fTotalCount = 0;
	public CombineArenaPopupUI_GradeList()
    {

    }

    public void Open(GameObject pPanel)
    {
        if (pPanel == null)
            return;

        float fAddCount = 0;
        m_fTotalCount = 0;

        Transform[] trList = pPanel.GetComponentsInChildren<Transform>(true);

        // Indexed by grade number, so slot 0 stays null, as does any grade with no matching child.
        // SettingSlot skips null slots.
        Transform[] listSelObj = new Transform[10];

        for (int i = 0; i < trList.Length; i++)
        {
            for (int ii = 1; ii < 10; ii++)
            {
                if (trList[i].name == "Grade" + ii)
                {
                    listSelObj[ii] = trList[i];
                }
            }
        }

        for (int i = 0; i < JCNetworkManager.Instance.m_pWorldArenaInfo.m_GradeInfoListCount; i++)
        {
            m_fTotalCount += JCNetworkManager.Instance.m_pWorldArenaInfo.m_pGradeInfoData[i].m_Count;
        }

        bool bGradeUse = false;

        WORLD_ARENA_GRADE_DATA data = new WORLD_ARENA_GRADE_DATA();    

        for (int i = 1; i < 10; i++)
        {
            bGradeUse = false;

            for (int ii = 0; ii < JCNetworkManager.Instance.m_pWorldArenaInfo.m_GradeInfoListCount; ii++)
            {
                if (i == JCNetworkManager.Instance.m_pWorldArenaInfo.m_pGradeInfoData[ii].m_Grade)
                {
                    // Running total over grades 1..i, so grade i's accrue label shows the share of
                    // players at or below that grade. If two entries share a grade, both counts
                    // are added and data keeps the last one.
                    fAddCount += JCNetworkManager.Instance.m_pWorldArenaInfo.m_pGradeInfoData[ii].m_Count;            

                    data.Set(JCNetworkManager.Instance.m_pWorldArenaInfo.m_pGradeInfoData[ii]);

                    bGradeUse = true;
                }
            }

            // With no entry for this grade the slot is still drawn, with a count of 0, reusing the
            // same data object.
            if (bGradeUse == false)
            {
                data.m_Grade = (ushort)i;
                data.m_Count = 0;
            }


            SettingSlot(listSelObj[i], data, fAddCount);        
        }
    
    }    

    public void SettingSlot(Transform pSelObj, WORLD_ARENA_GRADE_DATA pData, float fAddCount)
    {
        if (pSelObj == null)
            return;

        if (pData.m_Grade == 0)
            return;

        string Title = string.Empty;
        float fPercent = 0;

        UILabel[] pTitleList = pSelObj.GetComponentsInChildren<UILabel>(true);        
        
		for (int i = 0; i < pTitleList.Length; i++)
        {
            switch (pTitleList[i].name)
            {
                case "ListRatioLabel":

					Title = DataManager.Instance().GetGameText("Warofhonor_rate");

					if (string.IsNullOrEmpty(Title))
						break;

					// A zero total would divide by zero, so the percentage falls back to 0.
					if (m_fTotalCount == 0)
						
						fPercent = 0;
					else
						fPercent = (int)((float)((float)pData.m_Count / m_fTotalCount) * 10000) / 100f;

					pTitleList[i].text = string.Format(Title, fPercent);


                    break;                

                case "ListAccrueLabel":

					Title = DataManager.Instance().GetGameText("Warofhonor_rateaccrue");

					if (string.IsNullOrEmpty(Title))
						break;

					if (m_fTotalCount == 0)
						
						fPercent = 0;
					else
						fPercent = (int)((float)((float)fAddCount / m_fTotalCount) * 10000) / 100f;

					pTitleList[i].text = string.Format(Title, fPercent);


                    break;
            }        
        }
    }
}
