/*
 * Drives a forge popup with two panels: "Popup", which confirms a fixed upgrade paid for in a
 * material, and "SelectPopup", which offers a choice between two material options. SetItemId or
 * OpenMaterialSelectPopup shows one panel, hides the other, loads the forge upgrade record for the
 * item id into pForge, and fills icons and labels from it and from owned material counts. OnClick
 * maps button names onto calls into ForgeUI, passing the chosen option's values, and then closes.
 * Closing is deferred: CloseUI starts a countdown that blocks clicks, and Update removes the UI
 * once it reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForgePopupUI : UIBase
{
	private int m_ItemID;
	/// <summary>
	/// Close countdown. While it is above zero, OnClick ignores every click and CloseUI does
	/// nothing, so a repeated click cannot trigger a second close.
	/// </summary>
	protected int	m_iCloseCount;
	private ForgeBase pForge = null;
	private UICheckbox[] m_pCheckboxGrades = new UICheckbox[8];
	private UICheckbox[] m_pCheckboxPart = new UICheckbox[5];

	private int m_PriceValue = 0;
	/// <summary>
	/// Set by SetItemId. It is true only when the owned count of the upgrade material reaches the
	/// required count, and it gates the OK button.
	/// </summary>
	bool m_FixingUpgradeEnable = false;
	
	public override void Create()
	{
		base.Create();
	}
	
	public override void OnClick( GameObject gs ) 
	{ 
		if( 0 < m_iCloseCount ) { return; }
		if( gs == null ) { return; }
		
		if ( gs.name == "PopupCloseButton" )
		{
			CloseUI();
		}
		else if ( gs.name == "PopupOKButton" )
		{
			// With enough material, ForgeUI receives Creat(true) and this popup closes. Otherwise
			// a material shortage popup is shown and this popup stays open.
			if ( m_FixingUpgradeEnable )
			{
				UIBase pUI = UIManager.Instance().GetUI( "ForgeUI" );
				((ForgeUI) pUI).Creat(true);
		        CloseUI();
			}
			else
			{
				UIManager.Instance().OpenPopup( null, null, DataManager.Instance().GetGameText("EErrorType_MaterialShortage_Info"), ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOK, 0, 0 );
			}
		}
		else if( gs.name == "PopupOKlButton" )
		{
			UIBase pUI = UIManager.Instance().GetUI( "ForgeUI" );
			((ForgeUI) pUI).Creat(false);
			CloseUI();
		}
		else if( gs.name == "SelectButton" && gs.transform.parent.name == "Select")
		{
			UIBase pUI = UIManager.Instance().GetUI( "ForgeUI" );
			((ForgeUI) pUI).SetMaterialSelectIndex( pForge.iPayGoldAmount1, pForge.iRequiredGuage1, pForge.iRequiredMaterial1, pForge.iRequiredMaterialCount1, 0);
			((ForgeUI) pUI).SetActive( true );
			CloseUI();
		}
		else if( gs.name == "SelectButton" && gs.transform.parent.name == "Select1")
		{
			UIBase pUI = UIManager.Instance().GetUI( "ForgeUI" );
			((ForgeUI) pUI).SetMaterialSelectIndex( pForge.iPayGoldAmount2, pForge.iRequiredGuage2, pForge.iRequiredMaterial2, pForge.iRequiredMaterialCount2, 1);
			((ForgeUI) pUI).SetActive( true );
			CloseUI();
		}
	}
	
	public override bool CloseUI()
	{
		if( 0 < m_iCloseCount ) { return true; }
		
		// With a value of 2, the first Update lowers it to 1 and the popup stays. The second
		// Update lowers it to 0 and removes the UI.
		m_iCloseCount = 2;
		return true;
	}
	
	public override bool Update()
	{
		if( 0 < m_iCloseCount )
		{
			m_iCloseCount--;
			if( 0 == m_iCloseCount )
			{
				UIManager.Instance().RemoveUI("ForgePopupUI");
				// 드랍 테이블 아이템 피스 텍스쳐 언로드
				UIManager.Instance().ClearPieceTexture();
				Resources.UnloadUnusedAssets();
				// Returns false only on the call that removes this UI, and true on every other
				// call.
				return false;
			}
		}
		return true;
	}

	public void OpenMaterialSelectPopup( int id )
	{
		if( m_pParent == null ) { return; }
		
		Transform pPopup = null;
		
		// Passing true includes inactive children, so the panel that is currently hidden is still
		// found.
		Transform[] aChildArray = m_pParent.GetComponentsInChildren<Transform>(true);
		for( int i = 0; i < aChildArray.Length; ++i )
		{
			if ( aChildArray[i].name == "Popup" )
			{
				SetActive( aChildArray[i].gameObject, false );
			}
			else if( aChildArray[i].name == "SelectPopup" )
			{
				pPopup = aChildArray[i];
				SetActive( aChildArray[i].gameObject, true );
			}
		}

		m_ItemID = id;
		// The record is kept in pForge because OnClick later reads the option values from it.
		pForge = DataManager.Instance().GetForgeUpgrade(m_ItemID);
		
		
		if( pForge != null )
		{
			// The search is limited to the SelectPopup panel, and each ItemIcon is matched to its
			// option by the name of its parent.
			aChildArray = pPopup.gameObject.GetComponentsInChildren<Transform>(true);
			for( int i = 0; i < aChildArray.Length; ++i )
			{
				if( aChildArray[i].name == "ItemIcon" && aChildArray[i].parent.name == "Select")
				{
					SetIconUI( pForge.iRequiredMaterial1, aChildArray[i].gameObject, 0, 0, 0, pForge.iRequiredMaterialCount1, 1, null, 1.0f, false);
					UILabel[] aTextArray = aChildArray[i].GetComponentsInChildren<UILabel>(true);
					for( int q = 0; q < aTextArray.Length; ++q )
					{
						if( aTextArray[q].name == "QuantityLabel" )
						{
							JCItemMaterial t = JCNetworkManager.Instance.GetItemMaterialInfo(pForge.iRequiredMaterial1);
							int iCount = 0;
							// Material info that cannot be found counts as zero owned.
							if ( t != null )
							{
								iCount = t.m_Count;
							}
							// The label shows owned/required. For example, owning 3 of 5 gives
							// "3/5" and DisableSprite stays active; owning 5 or more hides it.
							aTextArray[q].text = iCount+"/"+pForge.iRequiredMaterialCount1;
							UISprite[] pArray = aChildArray[i].GetComponentsInChildren<UISprite>(true);
							for( int j = 0; j < pArray.Length; ++j )
							{
								if( pArray[j].name == "DisableSprite" )
								{
									if ( iCount >= pForge.iRequiredMaterialCount1 )
									{
										SetActive( pArray[j], false);
									}
									else
									{
										SetActive( pArray[j], true);
									}
								}
							}
						}
					}
				}
				else if( aChildArray[i].name == "ItemIcon" && aChildArray[i].parent.name == "Select1")
				{
					// Same steps as the first option, but using the second material and its count.
					SetIconUI( pForge.iRequiredMaterial2, aChildArray[i].gameObject, 0, 0, 0, pForge.iRequiredMaterialCount2, 1, null, 1.0f, false);
					UILabel[] aTextArray = aChildArray[i].GetComponentsInChildren<UILabel>(true);
					for( int q = 0; q < aTextArray.Length; ++q )
					{
						if( aTextArray[q].name == "QuantityLabel" )
						{
							JCItemMaterial t = JCNetworkManager.Instance.GetItemMaterialInfo(pForge.iRequiredMaterial2);
							int iCount = 0;
							if ( t != null )
							{
								iCount = t.m_Count;
							}
							aTextArray[q].text = iCount+"/"+pForge.iRequiredMaterialCount2;
							UISprite[] pArray = aChildArray[i].GetComponentsInChildren<UISprite>(true);
							for( int j = 0; j < pArray.Length; ++j )
							{
								if( pArray[j].name == "DisableSprite" )
								{
									if ( iCount >= pForge.iRequiredMaterialCount2 )
									{
										SetActive( pArray[j], false);
									}
									else
									{
										SetActive( pArray[j], true);
									}
								}
							}
						}
					}
				}
			}
			
			// The name and description labels are also matched by parent name. A missing
			// ItemEtcData record leaves a label's text unchanged.
			UILabel[] aText = pPopup.gameObject.GetComponentsInChildren<UILabel>(true);
			for( int i = 0; i < aText.Length; ++i )
			{
				if( aText[i].name == "StoneInfoLabel" && aText[i].transform.parent.name == "Select" )
				{
					ItemEtcData pItemData = DataManager.Instance().GetItemEtcData( pForge.iRequiredMaterial1 );
					if( pItemData != null )
					{
						aText[i].text = pItemData.pItemDescription;
					}
				}
				else if( aText[i].name == "StoneInfoLabel" && aText[i].transform.parent.name == "Select1" )
				{
					ItemEtcData pItemData = DataManager.Instance().GetItemEtcData( pForge.iRequiredMaterial2 );
					if( pItemData != null )
					{
						aText[i].text = pItemData.pItemDescription;
					}
				}
				else if( aText[i].name == "StoneNameLabel" && aText[i].transform.parent.name == "Select" )
				{
					ItemEtcData pItemData = DataManager.Instance().GetItemEtcData( pForge.iRequiredMaterial1 );
					if( pItemData != null )
					{
						aText[i].text = pItemData.GetItemColorName();
					}
				}
				else if( aText[i].name == "StoneNameLabel" && aText[i].transform.parent.name == "Select1" )
				{
					ItemEtcData pItemData = DataManager.Instance().GetItemEtcData( pForge.iRequiredMaterial2 );
					if( pItemData != null )
					{
						aText[i].text = pItemData.GetItemColorName();
					}
				}
			}
		}
	}

	public void	SetItemId( int id )
	{
		if( m_pParent == null ) { return; }
		
		UISprite pSprite = null;
		UILabel puiLabel = null;
		Transform pPopup = null;
		
		Transform[] aChildArray = m_pParent.GetComponentsInChildren<Transform>(true);
		for( int i = 0; i < aChildArray.Length; ++i )
		{
			if ( aChildArray[i].name == "Popup" )
			{
				SetActive( aChildArray[i].gameObject, true );
			}
			else if( aChildArray[i].name == "SelectPopup" )
			{
				pPopup = aChildArray[i];
				SetActive( aChildArray[i].gameObject, false );
			}
		}
		
		// If several sprites share this name, the last one found is used. The PriceLabel search
		// below works the same way.
		UISprite[] sprites = m_pParent.GetComponentsInChildren<UISprite>(true);
		for( int i = 0; i < sprites.Length; ++i )
		{
			if ( sprites[i].name == "PaymentImg" )
			{
				pSprite = sprites[i];
			}
		}
		
		UILabel[] labels = m_pParent.GetComponentsInChildren<UILabel>(true);
		for( int i = 0; i < labels.Length; ++i )
		{
			if ( labels[i].name == "PriceLabel" )
			{
				puiLabel = labels[i];
			}
		}
		
		m_ItemID = id;
		pForge = DataManager.Instance().GetForgeUpgrade(m_ItemID);
		
		ItemEquipData pItemData = DataManager.Instance().GetItemEquipData(m_ItemID);
		// Without equip data the method returns after pForge is loaded, but before the price label
		// and m_FixingUpgradeEnable are updated.
		if( pItemData == null ) { return; }
		
		if ( pForge != null )
		{
			pSprite.spriteName = "PowderIcon";
			pSprite.MakePixelPerfect();
			// The powder icon shows with the required upgrade material count as its price.
			puiLabel.text = string.Empty+pForge.iUpgradeCount;
						
			Dictionary<int, JCItemMaterial> pMaterialDic = JCNetworkManager.Instance.GetItemMaterialDic();
			// The flag is reset first, so it reflects only the current counts. For example,
			// needing 10 and owning 12 sets it true, while a material missing from the dictionary
			// leaves it false.
			m_FixingUpgradeEnable = false;
			if ( pMaterialDic.ContainsKey(pForge.iUpgradeItem) &&  pMaterialDic[pForge.iUpgradeItem].m_Count >= pForge.iUpgradeCount )
			{
				m_FixingUpgradeEnable = true;
			}
		}
	}
}
