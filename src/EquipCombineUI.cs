/*
 * Sets up an equipment combine screen with a main item slot, a sacrifice slot and a scrolling grid
 * of candidate equipment. SetMainItem resolves the chosen item, shows its coloured name and icon,
 * clears the sacrifice slot and calls RefreshSacrificeDragPanel. That method rebuilds two parallel
 * lists of owned material equipment and lays them out six per row. OnClick maps a grid button back
 * to those lists to pick the sacrifice, and Update passes each frame on to the drag panel.
 */
using UnityEngine;
using System.Collections.Generic;


public class EquipCombineUI : UIBase
{
	protected int m_iItem;
	protected int m_iSacrificeItem;

    protected UIButton			m_pMainItem;
	protected UIButton			m_pSacrificeItem;
	protected DragPanel			m_pSacrificeDragPanel = null;

	/// <summary>
	/// Kept in step with m_pEquipSacrificeList: the same index holds an owned item and its table
	/// data, which OnClick relies on.
	/// </summary>
	protected List<JCItemEquip>	m_pSacrificeList  = new List< JCItemEquip >();
	protected List<ItemEquipData>	m_pEquipSacrificeList  = new List< ItemEquipData >();
    //-------------------------------------------------------------------------------
    public void Create( UIPanel pPanel )
    {
    }
    //-------------------------------------------------------------------------------
    public override void OnClick( GameObject gs ) 
    {
        if (gs.name == "EnhanceButton")
        {
        }
        else if (gs.name == "AbsorbButton")
        {
        }
        else if (gs.name == "CloseButton")
        {
            UIManager.Instance().RemoveUI("EquipCombineUI");
        }
        else
        {
            // Clicking the filled sacrifice slot clears it back to empty.
            if (gs == m_pSacrificeItem.gameObject)
            {
		        RefreshButton(m_pSacrificeItem, null);
		        m_iSacrificeItem = 0;
            }
            int iRow, iIndex;
            if (m_pSacrificeDragPanel.GetButtonByGO(gs, out iRow, out iIndex))
            {
                // Grid position becomes a list index with six buttons per row; for example row 2,
                // button 3 gives 15.
                iIndex = iRow * 6 + iIndex;
		        m_iSacrificeItem = m_pSacrificeList[iIndex].m_UID;
		        RefreshButton(m_pSacrificeItem, m_pEquipSacrificeList[iIndex]);
            }
        }
    }
//-------------------------------------------------------------------------------
	public void		SetMainItem( int iItem )
	{
        // The item is stored before the lookups; RefreshSacrificeDragPanel leaves it out of the
        // grid by comparing UIDs.
        int iLoop = 0;
		m_iItem = iItem;
		
		JCItemEquip	pItem = JCNetworkManager.Instance.GetEquipItemInfo( iItem );
		if( pItem == null )
		{
			return;
		}

		ItemEquipData	pItemData = DataManager.Instance().GetItemEquipData( pItem.m_TID );
		if( pItemData == null )
		{
			return;
		}

        UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>();
        for (iLoop = 0; iLoop < pLabels.Length; iLoop++)
        {
            if (pLabels[iLoop].name == "SlotItemLabel")
			{
				pLabels[iLoop].text = pItemData.GetItemColorName();
			}
        }

        UIButton[] pButtons = m_pParent.GetComponentsInChildren<UIButton>(true);
        for (iLoop = 0; iLoop < pButtons.Length; iLoop++)
		{
            if (pButtons[iLoop].name == "SlotIcon1")
			{
				m_pMainItem = pButtons[iLoop];
				RefreshButton(m_pMainItem, pItemData);
			}
            if (pButtons[iLoop].name == "SlotIcon2")
			{
				m_pSacrificeItem = pButtons[iLoop];
				// The sacrifice slot starts empty each time a main item is chosen.
				RefreshButton(m_pSacrificeItem, null);
				m_pSacrificeItem.gameObject.SetActive(true);
			}
		}

		RefreshSacrificeDragPanel();
	}
    //-------------------------------------------------------------------------------
    public void RefreshSacrificeDragPanel()
    {
        // The drag panel is built once, with six buttons and icons per row and the equip icon path
        // prefix; later calls only refresh its contents.
        if (m_pSacrificeDragPanel == null)
        {
            m_pSacrificeDragPanel = new DragPanel();
            m_pSacrificeDragPanel.Create(m_pParent);
            m_pSacrificeDragPanel.SettingIconCnt(6, "ItemCard");
            m_pSacrificeDragPanel.SettingButtonCnt(6);
            m_pSacrificeDragPanel.SettingButtonInfo(0, "ItemButton1");
            m_pSacrificeDragPanel.SettingButtonInfo(1, "ItemButton2");
            m_pSacrificeDragPanel.SettingButtonInfo(2, "ItemButton3");
            m_pSacrificeDragPanel.SettingButtonInfo(3, "ItemButton4");
            m_pSacrificeDragPanel.SettingButtonInfo(4, "ItemButton5");
            m_pSacrificeDragPanel.SettingButtonInfo(5, "ItemButton6");

            m_pSacrificeDragPanel.SetIconName("equip/icon_");
        }

		Dictionary< int, JCItemEquip>	pDic = JCNetworkManager.Instance.GetEquipItemMaterialDic();

		m_pSacrificeList.Clear();
		m_pEquipSacrificeList.Clear();

        // Skips the main item and any item without table data, adding to both lists together so
        // their indices stay aligned.
        foreach (JCItemEquip pItem in pDic.Values)
        {
			if( pItem.m_UID == m_iItem )
			{
				continue;
			}
			
			ItemEquipData	pItemData = DataManager.Instance().GetItemEquipData( pItem.m_TID );
			if( pItemData != null )
			{
				m_pSacrificeList.Add( pItem );
				m_pEquipSacrificeList.Add( pItemData );
			}
        }

        // Rows round up: 13 candidates give 3 rows, and in the last row one button shows while the
        // other five are hidden.
        int iSacrificeCount = m_pSacrificeList.Count;
        int iElementRow = iSacrificeCount / 6;
        if (iSacrificeCount % 6 > 0)
            iElementRow++;

        m_pSacrificeDragPanel.ResetUICount(iElementRow, true);

        PanelItemInfo pPanel;
        int i;
        int j;
        int iIndex;
        for (i = 0; i < iElementRow; ++i)
        {
            pPanel = m_pSacrificeDragPanel.GetPanel(i);
            if (pPanel == null)
                continue;

            for (j = 0; j < 6; j++)
            {
                iIndex = (i * 6 + j);

                ItemEquipData pEquipData = null;
                if (iIndex < iSacrificeCount)
                {
                    pEquipData = m_pEquipSacrificeList[iIndex];
                }

                if (pEquipData != null)
                {
                    UILabel[] pBTNAry4 = pPanel.pButtons[j].gameObject.GetComponentsInChildren<UILabel>(true);
                    if (pBTNAry4 != null)
                    {
                        for (int iLoop = 0; iLoop < pBTNAry4.Length; iLoop++)
                        {
                            if (pBTNAry4[iLoop].name == "NameLabel")
                            {
                                pBTNAry4[iLoop].text = pEquipData.GetItemColorName();
                            }
                        }
                    }
                    m_pSacrificeDragPanel.SetIconIndex(i, pEquipData.iIconID, j);
                }
                else
                {
                    pPanel.pButtons[j].gameObject.SetActive(false);
                }
            }
        }
        m_pSacrificeDragPanel.Refresh(false);
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
        if (m_pSacrificeDragPanel != null)
        {
            m_pSacrificeDragPanel.Update();
        }

        return true;
    }
	//------------------------------------------------------------------------
	public void	RefreshButton(	UIButton pButton, ItemEquipData pEquipData )
	{
		if( pButton == null )
		{
			return;
		}

        UITexture[] pObjects = pButton.GetComponentsInChildren<UITexture>(true);
        UITextureInfo pTexInfo = null;
        for (int iLoop = 0; iLoop < pObjects.Length; iLoop++)
        {
            if (pObjects[iLoop].name == "ItemCard")
            {
                if (pEquipData == null)
                {
                    pObjects[iLoop].gameObject.SetActive(false);
                }
                else if (pEquipData != null)
                {
                    // Icon IDs are zero-padded to four digits, so 42 loads equip/icon_0042; null
                    // data hides the card, and a missing texture leaves it untouched.
                    pTexInfo = UIManager.Instance().GetUITex("equip/icon_" + string.Format("{0:0000}", pEquipData.iIconID));
                    if (pTexInfo != null)
                    {
                        pObjects[iLoop].SetCustomTexture(pTexInfo);
                        pObjects[iLoop].gameObject.SetActive(true);
                    }
                }
            }
        }  
    }    
}
