/*
 * A pop-up that shows up to five candidate items of a synthesis stone and lets the player pick
 * one. SetInfo stores the stone, and Refresh fills the buttons RewardButton1 to RewardButton5 with
 * its items at indices 0 to 4, hiding any button whose ID is zero or below. Pressing an
 * AcceptButton maps the name of its parent button back to that index. It then passes the stone and
 * index to MagicSynthesisUI.SetInfo and closes both this UI and MagicSynthesisHeroUI.
 */
using UnityEngine;

//--------------------------------------------
// 마력 제작 선택 UI
//--------------------------------------------
class MagicSynthesisSelectUI : UIBase
{
    /// <summary>
    /// Refresh does nothing while this is null, so SetInfo must be called before anything is shown.
    /// </summary>
    private SynthesisStone m_Info = null;                   // 제작할 정보

    //--------------------------------------------
    #region UI 기본 Function ▼
    //--------------------------------------------
    //--------------------------------------------
    // 표시정보 갱신
    //--------------------------------------------
    private void Refresh()
    {
        if (m_Info == null)
            return;

        // The search includes inactive children, so a button hidden for an earlier stone can be
        // found and shown again.
        Transform[] Objects = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < Objects.Length; ++i)
        {
            switch (Objects[i].name)
            {
                case "RewardButton1":
                    SetItem(Objects[i].gameObject, m_Info.GetItem(0));
                    break;
                case "RewardButton2":
                    SetItem(Objects[i].gameObject, m_Info.GetItem(1));
                    break;
                case "RewardButton3":
                    SetItem(Objects[i].gameObject, m_Info.GetItem(2));
                    break;
                case "RewardButton4":
                    SetItem(Objects[i].gameObject, m_Info.GetItem(3));
                    break;
                case "RewardButton5":
                    SetItem(Objects[i].gameObject, m_Info.GetItem(4));
                    break;
            }
        }
    }

    //--------------------------------------------
    // Item 표시
    //--------------------------------------------
    private void SetItem(GameObject Obj, int ID)
    {
        // An ID of zero or below marks an empty slot, and that button is hidden.
        if (ID <= 0)
        {
            SetActive(Obj, false);
            return;
        }

        SetActive(Obj, true);

        // 오브젝트 정보 갱신

        Transform[] Objects = Obj.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < Objects.Length; ++i)
        {
            switch (Objects[i].name)
            {
                case "ItemIcon":

                    int Count = 0;
                    // The owned count defaults to 0 when no material entry exists for the ID.
                    JCItemMaterial material_data = JCNetworkManager.Instance.GetItemMaterialInfo(ID);
                    if (material_data != null)
                    {
                        Count = material_data.m_Count;
                    }

                    SetIconUI(ID, Objects[i].gameObject, 0, 0, 0, Count);
                    // The tooltip is attached to the icon's parent object rather than to the icon
                    // itself.
                    SetIconTip(ID, Objects[i].parent.gameObject, 0, 0.5f);
                    break;
            }
        }

        UILabel[] labels = Obj.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < labels.Length; ++i)
        {
            switch (labels[i].name)
            {
                case "CountLabel":
                    // Despite its name, this label shows the item name taken from the character
                    // data for the same ID.
                    CharacterData pData = DataManager.Instance().GetCharacterData(ID);
                    labels[i].text = pData.pItemName;
                    break;
            }
        }
    }

    //--------------------------------------------
    // 정보 설정
    //--------------------------------------------
    public void SetInfo(SynthesisStone Info)
    {
        m_Info = Info;
        Refresh();
    }

    //--------------------------------------------
    // 버튼 효과 처리
    //--------------------------------------------
    public override void OnClick(GameObject gs)
    {
        if (gs == null)
            return;

        switch (gs.name)
        {
            case "CloseButton":
                // UI 닫기
                CloseUI();
                break;
            
            case "AcceptButton":

                int select = -1;
                // Reverses the mapping used in Refresh; for example, an AcceptButton under
                // RewardButton3 gives index 2.
                switch (gs.transform.parent.name)
                {
                    case "RewardButton1":
                        select = 0;
                        break;
                    case "RewardButton2":
                        select = 1;
                        break;
                    case "RewardButton3":
                        select = 2;
                        break;
                    case "RewardButton4":
                        select = 3;
                        break;
                    case "RewardButton5":
                        select = 4;
                        break;
                }
                // An AcceptButton outside the five reward buttons leaves select at -1 and is
                // ignored.
                if (select != -1)
                {
                    MagicSynthesisUI UI = UIManager.Instance().GetUI("MagicSynthesisUI") as MagicSynthesisUI;
                    // The choice is handed to MagicSynthesisUI first, and only then are this
                    // pop-up and the hero selection UI closed.
                    UI.SetInfo(m_Info, select);
                    
                    CloseUI();

                    MagicSynthesisHeroUI UI2 = UIManager.Instance().GetUI("MagicSynthesisHeroUI") as MagicSynthesisHeroUI;
                    UI2.CloseUI();
                }
                break;
        }
    }
    
    protected override string GetClassName()
    {
        return "MagicSynthesisSelectUI";
    }
    //--------------------------------------------
    #endregion UI 기본 Function ▲
    //--------------------------------------------
}
