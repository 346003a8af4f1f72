/*
 * Shows the material items of a synthesis stone in a drag grid laid out two per row, and tracks
 * how many of each the player has committed. SetInfo fills two parallel lists from the stone, one
 * of item IDs and one of used counts, stopping at the first zero ID. SetColumnInfo then draws each
 * cell with the owned count minus the used count. Clicking a cell goes through UseItem, which
 * checks stock, raises the used count and forwards the choice to MagicSynthesisUI.ClickMaterial.
 * NotUseItem and InitUseItem lower or clear those counts, and Init empties the grid and shows the
 * empty label.
 */
using UnityEngine;
using System.Collections.Generic;

//--------------------------------------------
// 마력제작의 아이템 리스트 표시 Class
//--------------------------------------------
class MagicSynthesisMaterialDragGrid : DragGridUI
{
    /// <summary>
    /// Set by SetInfo; while it is null, SetColumnInfo draws nothing.
    /// </summary>
    private SynthesisStone m_Info;                          // 마력 조합 돌
    private UILabel m_EmptyLabel;                           // 비어있는 상태 표시 Text
    
    /// <summary>
    /// The stone slot chosen in SetInfo; UseItem refuses the cell at this position, so that
    /// material cannot be added.
    /// </summary>
    private int m_BaseIndex = 0;                            // 기본 Index
    private int m_SelectIndex = -1;                         // 선택된 Index

    /// <summary>
    /// Parallel to m_UseNumList: entry i of each describes the same cell, and SetInfo and Init
    /// always rebuild both together.
    /// </summary>
    private List<int> m_IDList = new List<int>();           // ID List
    private List<int> m_UseNumList = new List<int>();       // 사용 Num List

    //--------------------------------------------
    // GameObject 초기화
    // pParent          : Parent Object
    // Row              : 가로 단위 update 갯수
    //--------------------------------------------
    public override void Create(GameObject pParent, int Row = 1)
    {
        // 부모클래스 호출
        base.Create(pParent, 2);

        // The grid has no cells until SetInfo supplies the material list.
        SetCount(0);

        // 하위 Object Load
        UILabel[] labels = pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < labels.Length; ++i)
        {
            // Only the child label named "InfoLabel (1)" is kept, as the empty-state text.
            switch (labels[i].name)
            {
                case "InfoLabel (1)":
                    m_EmptyLabel = labels[i];
                    break;
            }
        }
    }

    //--------------------------------------------
    // Column 표시 DataList 표시
    // Object       : 게임오브젝트
    // index        : 보여줄 컬럼의 인덱스 입니다.
    //--------------------------------------------
    protected override void SetColumnInfo(GameObject Object, int Index)
    {
        if (m_Info == null)
            return;

        // The owned count falls back to 0 when the network manager has no material entry for this
        // ID.
        int Count = 0;
        JCItemMaterial material_data = JCNetworkManager.Instance.GetItemMaterialInfo(m_IDList[Index]);
        if (material_data != null)
        {
            Count = material_data.m_Count;
        }

        // Shows the remaining stock, owned minus committed; for example, 5 owned with 2 used shows
        // 3.
        SetIconUI(m_IDList[Index], Object, 0, 0, 0, Count - m_UseNumList[Index], 1);
        SetIconTip(m_IDList[Index], Object, 0, 0.5f);

        UISprite[] sprites = Object.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < sprites.Length; ++i)
        {
            switch (sprites[i].name)
            {
                case "DisableSprite":
                    // The overlay follows the owned count, not the remaining one, so a cell whose
                    // whole stock is committed still looks enabled.
                    if (Count > 0)
                    {
                        SetActive(sprites[i], false);
                    }
                    else
                    {
                        SetActive(sprites[i], true);
                    }
                    break;
            }
        }
    }

    //--------------------------------------------
    // 고정 리스트 설장
    //--------------------------------------------
    public void SetInfo(SynthesisStone Info, int Index)
    {
        m_BaseIndex     = Index;
        m_Info          = Info;
        m_SelectIndex   = Index;

        m_IDList.Clear();
        m_UseNumList.Clear();

        for (int i = 0; i < m_Info.GetItemSize(); ++ i)
        { 
			// Listing ends at the first zero ID, so IDs in later slots are not shown.
			if(m_Info.GetItem(i) == 0) break;
            m_IDList.Add(m_Info.GetItem(i));
            m_UseNumList.Add(0);
        }

        // The cell count is set before Refresh so the redraw covers exactly the listed items.
        SetCount(m_IDList.Count);
        SetActive(m_EmptyLabel, false);
		Refresh();
    }

    //--------------------------------------------
    // 초기화
    //--------------------------------------------
    public void Init()
    {
        m_IDList.Clear();
        m_UseNumList.Clear();

        SetCount(m_IDList.Count);
        SetActive(m_EmptyLabel, true);
        Refresh();
    }

    //--------------------------------------------
    // Object 클릭 이벤트 처리
    //--------------------------------------------
    public override void ClickColumn(GameObject gs, int index)
    {
        UseItem(index);
    }

    //--------------------------------------------
    #region 추가 Function ▼
    //--------------------------------------------
    //--------------------------------------------
    // Item 사용
    //--------------------------------------------
    void UseItem(int index)
    {
        UseItem(m_IDList[index], 1);                        // Material Item 사용
    }

    //--------------------------------------------
    // Item 사용
    //--------------------------------------------
    public void UseItem(int ID, int Num)
    {
        // 사용할 Index 계산
        int Index = 0;
		// If the ID is not in the list, Index stays 0 and the first cell is used.
		for(int i = 0; i < m_IDList.Count; ++i)
        {
            if (m_IDList[i] == ID)
            {
                Index = i;
                break;
            }
		}

        // Using the stone's base slot is refused here, before any stock check.
        if(m_BaseIndex == Index) return;

        int Count       = 0;
        JCItemMaterial material_data = JCNetworkManager.Instance.GetItemMaterialInfo(ID);
        if (material_data != null)
        {
            Count = material_data.m_Count;
        }

        // Rejects the request if it would commit more than is owned; with 3 owned and 3 used,
        // adding 1 gives -1 and nothing changes.
        if (Count - (m_UseNumList[Index] + Num) < 0)                // 보유수량 부족시
        {
			return;
        }

        MagicSynthesisUI UI = UIManager.Instance().GetUI("MagicSynthesisUI") as MagicSynthesisUI;
        // The count is raised before MagicSynthesisUI is notified and before Refresh, so the
        // redraw already shows the reduced remaining stock.
        m_UseNumList[Index] = m_UseNumList[Index] + Num;
        UI.ClickMaterial(m_IDList[Index], Num);

        Refresh();
    }

    //--------------------------------------------
    // Item 사용 정지
    //--------------------------------------------
    public void NotUseItem(int ID)
    {
        if(ID == 0) return;
   
        for (int i = 0; i < m_IDList.Count; ++i)
        {
            // Stops at the first zero stone slot, the same bound SetInfo used when building the
            // list.
            if(m_Info.GetItem(i) == 0) break;

            if (ID == m_IDList[i])
            {
                // Lowers only the first matching entry, by one.
                m_UseNumList[i] = m_UseNumList[i] - 1;
                break;
            }
        }

        Refresh();
    }

    //--------------------------------------------
    // 사용안함 Item 초기화
    //--------------------------------------------
    public void InitUseItem()
    {
        // Clears the counts but does not call Refresh, so the shown numbers change only on the
        // next redraw.
        for (int i = 0; i < m_UseNumList.Count; ++i)
        {
            m_UseNumList[i] = 0;
        }
    }

    //--------------------------------------------
    #endregion 추가 Function ▲
    //--------------------------------------------
}
