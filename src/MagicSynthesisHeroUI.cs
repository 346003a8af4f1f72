/*
 * Shows a list of heroes for magic synthesis that can be filtered by job. MagicSynthesisHeroUI
 * builds the grid under the "CharacterSelectPanel" child, passes sort toggles to SetSort and other
 * clicks to the grid, and ticks the grid each frame. The grid takes its synthesis stones from
 * DataManager and draws each row from the character data of the stone's first item. When a row is
 * clicked, the grid keeps that stone and opens "MagicSynthesisSelectUI", whose callback receives
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class MagicSynthesisHeroDragGrid : DragGridUI
{
    List<SynthesisStone> m_SynthesisStone;
    /// <summary>
    /// Job filter now in use. -1 means no filter. It starts at 0, so a first SetSort(0) returns
    /// early and filters nothing.
    /// </summary>
    int m_iRefreshJob = 0;

    public override void Create(GameObject pParent, int Row = 1)
    {
        m_SynthesisStone = DataManager.Instance().GeSynthesisStoneList();

        // The Row argument is not passed on; the base grid is always created with 8.
        base.Create(pParent, 8);

        SetCount(m_SynthesisStone.Count);
    }

    public void SetSort(int Job)
    {
        if (m_iRefreshJob == Job)
            return;

        m_iRefreshJob = Job;

        List<SynthesisStone> pTemp = DataManager.Instance().GeSynthesisStoneList();
        // The visible list is emptied here and refilled below with only the stones that match the
        // job.
        m_SynthesisStone.Clear();

        if (m_iRefreshJob != -1)
        {
            for (int i = 0; i < pTemp.Count; ++i)
            {
                // A stone's job comes from the character data of its first item. For example,
                // SetSort of the Warrior job keeps only stones whose item 0 is a Warrior
                // character.
                CharacterData Data = DataManager.Instance().GetCharacterData(pTemp[i].GetItem(0));

                if (Data.iJobType == m_iRefreshJob)
                {
                    m_SynthesisStone.Add(pTemp[i]);
                }
            }
        }
        else
        {
            // With -1, the list from DataManager is used as it is, without filtering.
            m_SynthesisStone = pTemp;
        }

        // The count is set before Reposition and Refresh so that the redrawn rows match the new
        // list length.
        SetCount(m_SynthesisStone.Count);
        Reposition(true, false, 0, 0);
        Refresh();
    }

    protected override void SetColumnInfo(GameObject Object, int Index)
    {
        // Index is a grid position into m_SynthesisStone, so it stays below the count given to
        // SetCount.
        SetHeroIcon(Object, m_SynthesisStone[Index].GetItem(0), 0, 0, 0);

        CharacterData Data = DataManager.Instance().GetCharacterData(m_SynthesisStone[Index].GetItem(0));
        UILabel[] Labels = Object.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < Labels.Length; ++i)
        {
            switch (Labels[i].name)
            {
                case "NameLabel":
                    Labels[i].text = Data.pItemName;
                    break;
            }
        }
    }

    /// <summary>
    /// Holds the stone clicked in ClickColumn until the select UI's callback passes it on.
    /// </summary>
    SynthesisStone m_SelectInfo;

    public override void ClickColumn(GameObject gs, int index)
    {
        m_SelectInfo = m_SynthesisStone[index];

        UIManager.Instance().AddUI("MagicSynthesisSelectUI", UICallback_MagicSynthesisSelectUII);
    }

    public void UICallback_MagicSynthesisSelectUII(UIBase pUI, int iSel)
    {
        MagicSynthesisSelectUI ui = pUI as MagicSynthesisSelectUI;
        // Hands the new select UI the stone remembered at click time.
        ui.SetInfo(m_SelectInfo);
    }
}

class MagicSynthesisHeroUI : UIBase
{        
    private MagicSynthesisHeroDragGrid m_HeroDragGrid = new MagicSynthesisHeroDragGrid();

    public override void Create()
    {
        Transform[] results = m_pParent.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < results.Length; ++i)
        {
            switch (results[i].name)
            {
                case "CharacterSelectPanel":
                    // The grid exists only if this child is found. Refresh then fills its rows.
                    m_HeroDragGrid.Create(results[i].gameObject);
                    m_HeroDragGrid.Refresh();
                    break;
                
            }
        }
    }

    public override void OnActivate(GameObject gs)
    {
        switch (gs.name)
        {
            case "SortSorcerer":
                {
                    m_HeroDragGrid.SetSort((int)Common.Define.Define.Job.EJob_Sorcerer);
                    break;
                }
            case "SortCrusader":
                {
                    m_HeroDragGrid.SetSort((int)Common.Define.Define.Job.EJob_Crusader);
                    break;
                }
            case "SortWarrior":
                {
                    m_HeroDragGrid.SetSort((int)Common.Define.Define.Job.EJob_Warrior);
                    break;
                }
            case "SortAssassin":
                {
                    m_HeroDragGrid.SetSort((int)Common.Define.Define.Job.EJob_Assassin);
                    break;
                }
            case "SortPriest":
                {
                    m_HeroDragGrid.SetSort((int)Common.Define.Define.Job.EJob_Priest);
                    break;
                }
            case "SortAll":
                {
                    // -1 removes the job filter and shows every stone.
                    m_HeroDragGrid.SetSort(-1);
                    break;
                }
        }
    }

    public override void OnClick(GameObject gs)
    {
        if (gs == null)
        {
            return;
        }

        switch (gs.name)
        {
            case "CloseButton":
                {
                    CloseUI();
                    break;
                }

            default:
                {
                    // Clicks other than the close button go to the grid.
                    m_HeroDragGrid.OnClick(gs);
                    break;
                }
        }
    }

    protected override string GetClassName()
    {
        return "MagicSynthesisHeroUI";
    }

    public override bool Update()
    {
        m_HeroDragGrid.Update();
        return true;
    }

}
