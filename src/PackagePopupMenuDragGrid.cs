/*
 * Single-row menu for the package popup. SetInfo filters DataManager's limited single items
 * through CheckShowState, sorts them by display ID and sizes the grid; SetColumnInfo then fills
 * each row's name, new marker and selection highlight. Selecting a row stores its index, redraws
 * the rows and tells the open PackagePopupUI to refresh. PackagePopupUI.ShowUI also uses the
 * static CheckShowState checks to decide whether the popup appears at all.
 */
using UnityEngine;
using System.Collections.Generic;

public class PackagePopupMenuDragGrid : DragGridUI
{
	List<LimitItemInfo>	m_InfoList = new List<LimitItemInfo>();
	/// <summary>
	/// -1 means no row is selected, and GetLimitItemInfo returns null for it.
	/// </summary>
	int	m_SelectIndex = -1;
	
	public override void Create( GameObject pParent, int Row = 1 )
	{
		// The Row argument is ignored; the grid always has one row.
		base.Create( pParent, 1 );
	}
	
	public void SetInfo()
	{
		m_SelectIndex = -1;
		m_InfoList.Clear();
		for( int i = 0; i < DataManager.Instance().m_LimitSIngleItemInfo.Count; ++i )
		{
			LimitItemInfo Item = DataManager.Instance().m_LimitSIngleItemInfo[i];
			if( CheckShowState( Item ) == true )
			{
				m_InfoList.Add( Item );
			}
		}
		// Sorts in ascending order of m_DisplayID.
		m_InfoList.Sort( (LimitItemInfo x, LimitItemInfo y) =>
		{
			return x.m_pBillingInfo.m_DisplayID.CompareTo( y.m_pBillingInfo.m_DisplayID );
		});
		SetCount( m_InfoList.Count );
	}
	
	protected override void SetColumnInfo( GameObject Object, int Index )
	{
		UILabel[] Label = Object.GetComponentsInChildren<UILabel>( true );
		for( int i = 0; i < Label.Length; ++i )
		{
			switch( Label[i].name )
			{
				case "MenuLabel":
					Label[i].text = m_InfoList[Index].m_pBillingInfo.m_Name;
				break;
			}
		}

		UISprite[] Sprite = Object.GetComponentsInChildren<UISprite>( true );
		for( int i = 0; i < Sprite.Length; ++i )
		{
			switch( Sprite[i].name )
			{
				case "NewSprite":
				if( DataManager.Instance().IsPackagePopupNew( m_InfoList[Index].m_pBillingInfo.m_TID ) == true )
				{
					SetActive( Sprite[i], true );
				}
				else
				{
					SetActive( Sprite[i], false );
				}
				break;
			}
		}

		Transform[] trans = Object.GetComponentsInChildren<Transform>( true );
		for( int i = 0; i < trans.Length; ++i )
		{
			switch( trans[i].name )
			{
				case "ActiveSprite":
				// Only the row matching m_SelectIndex shows its highlight.
				if( Index == m_SelectIndex )
				{
					SetActive( trans[i], true );
				}
				else
				{
					SetActive( trans[i], false );
				}
				break;
			}
		}
	}
	
	public override void ClickColumn( GameObject gs, int index )
	{
		SelectState( index );
	}
	
	public void SelectState( int Index )
	{
		m_SelectIndex = Index;
		Refresh();

		PackagePopupUI UI = (PackagePopupUI)UIManager.Instance().GetUI( "PackagePopupUI" );
		if( UI == null )
		{
			return;
		}
		
		UI.SetSelectMenu();
	}
	
	public int GetSelectIndex()
	{
		return m_SelectIndex;
	}
	
	public LimitItemInfo GetLimitItemInfo( int Index )
	{
		// Any index outside 0 to Count-1, including -1, returns null.
		if( m_InfoList.Count <= Index || 0 > Index )
		{
			return null;
		}
		
		return m_InfoList[Index];
	}
	
	public int GetLimitItemInfoCount()
	{
		return m_InfoList.Count;
	}
	
	/// <summary>
	/// Checks the first item with a matching TID; an unknown TID returns false.
	/// </summary>
	public static bool CheckShowState( int TID )
	{
		for( int i = 0; i < DataManager.Instance().m_LimitSIngleItemInfo.Count; ++i )
		{
			if( DataManager.Instance().m_LimitSIngleItemInfo[i].m_pBillingInfo.m_TID == TID )
			{
				return CheckShowState( DataManager.Instance().m_LimitSIngleItemInfo[i] );
			}
		}
		
		return false;
	}

	/// <summary>
	/// An item is shown only if its action type is Popup or CharacterPopUp, it is not bought, and
	/// it has a background texture ID. After that, it is shown if any sub-entry's linked item
	/// passes this same check. Otherwise both the level and prerequisite checks in PackagePopupUI
	/// must pass.
	/// </summary>
	public static bool CheckShowState( LimitItemInfo Item )
	{
		if( Item.m_pBillingInfo.m_eActionType != EUserActionType.EUserActionType_Popup && Item.m_pBillingInfo.m_eActionType != EUserActionType.EUserActionType_CharacterPopUp )
		{
			return false;
		}
		
		if( Item.m_bBuy == true )
		{
			return false;
		}
		
		if( string.IsNullOrEmpty( Item.m_pBillingInfo.m_pBackTextureID ) == true )
		{
			return false;
		}
		
		if( Item.m_SubList.Count > 0 )
		{
			for( int i = 0; i < Item.m_SubList.Count; ++i )
			{
				if( PackagePopupMenuDragGrid.CheckShowState( Item.m_SubList[i].m_pLimitData ) == true )
				{
					return true;
				}
			}
		}
		
		if( PackagePopupUI.CheckLimitedLevel( Item ) == true && PackagePopupUI.CheckLimitedItem( Item ) == true )
		{
			return true;
		}
		
		return false;
	}
	
	public void Reposition()
	{
		// With more than six rows, it scrolls to the selected row's relative position; for
		// example, index 3 of 10 rows gives 3/9 ≈ 0.33. With six or fewer rows it scrolls to the
		// start.
		if( ObjectList.Count > 6 )
		{
			Reposition( true, false, 0.0f, (float)m_SelectIndex / (float)( ObjectList.Count - 1 ) );
		}
		else
		{
			Reposition( true, false, 0.0f, 0.0f );
		}
	}
}
