/*
 * Builds a guild season reward list inside a drag panel, with two rewards per row. Create finds
 * the "GuildRankingPanel" child and sizes the panel from DataManager's reward list. It then walks
 * each row's buttons and fills their sprite and labels by child name, using GetInfoLabelString for
 * each reward line. Closing also removes the popup from UIManager.
 */
using UnityEngine;

public class GuildRewardPopupUI : UIBase 
{
	protected DragPanel              m_pDragPanel;										// 드래그 패널

	#region [---Function---]
	public GuildRewardPopupUI ( ) { }
	
	public override void Create ()
	{
		base.Create();
		
		Transform[] pChilds = m_pParent.GetComponentsInChildren<Transform>(true);
		for( int i = 0; i < pChilds.Length; ++i )
		{
			if( pChilds[i].name == "GuildRankingPanel" )
			{
				m_pDragPanel = new DragPanel();
				m_pDragPanel.Create( pChilds[i].gameObject );
				break;
			}
		}		
			
		// If the panel object is missing, or the reward list below is null or empty, no rows are
		// made.
		if( m_pDragPanel == null )	{ return;	}

		System.Collections.Generic.List<GuildRewardInfoData> pRewardList = DataManager.Instance().GetGuildRewardInfoList();
		if( pRewardList == null || pRewardList.Count <= 0 ) { return; }
		
		m_pDragPanel.SettingButtonCnt( 2 );
		m_pDragPanel.SettingButtonInfo( 0, "ItemButton1" );
		m_pDragPanel.SettingButtonInfo( 1, "ItemButton2" );
		
		int iSize = pRewardList.Count;
		int iMaxSize = iSize;
		
		// The row count is the reward count halved and rounded up: 5 rewards give 2, then 3 rows,
		// which means 6 buttons for 5 entries.
		iSize /= 2;
		if( iMaxSize % 2 > 0 ) { ++iSize; }
		
		m_pDragPanel.ResetUICount( iSize, true );
		m_pDragPanel.Refresh( true );	

		
		Transform[] pChildList = null;
		UISprite pSpriteTemp;
		UILabel pLabelTemp;
		
		int iVal = 0;
		for( int i = 0; i < iSize; ++i )
		{
			PanelItemInfo pPanelItem = m_pDragPanel.GetPanel(i);
			
			for( int z = 0; z < pPanelItem.pButtons.Length; ++z )
			{
				// iVal counts rewards across all rows. Once it reaches the total, the current
				// button is hidden and its row loop ends, so with 5 rewards only the second button
				// of row 3 is hidden.
				if( iVal >= iMaxSize )
				{
						pPanelItem.pButtons[z].gameObject.SetActive( false );
						break;
				}
				
				pChildList = pPanelItem.pButtons[z].GetComponentsInChildren<Transform>(true);

				for( int k = 0; k < pChildList.Length; ++k )
				{	
					if( ( pSpriteTemp = pChildList[k].GetComponent<UISprite>() ) != null )
					{
						switch( pSpriteTemp.name )
						{
							case "RankingSimbolSprite":
								pSpriteTemp.spriteName = string.Format( "GradeIcon{0}", pRewardList[iVal].iSimbolID );
								pSpriteTemp.MakePixelPerfect();
								break;
						}
					}
					else if( ( pLabelTemp = pChildList[k].GetComponent<UILabel>() ) != null )
					{
						switch( pLabelTemp.name )
						{
							case "RewardRankLabel":
								// The rank text key is the reward's iID appended to a fixed
								// prefix.
								pLabelTemp.text = DataManager.Instance().GetGameText( "guild_seasonrank" + pRewardList[iVal].iID );
								break;
								
							case "Reward1Label":					
								GetInfoLabelString( pLabelTemp, pRewardList[iVal].pInfo[0] );									
								break;
								
							case "Reward2Label":
								GetInfoLabelString( pLabelTemp, pRewardList[iVal].pInfo[1] );									
								break;								
						}
					}
				}			
				iVal++;	
			}
		}
	}
	
	public override bool CloseUI ()
	{
		UIManager.Instance().RemoveUI( "GuildRewardPopupUI" );
		return base.CloseUI ();
	}	
	
	public override void Release ()
	{
		base.Release();
	}

	public override void OnClick( GameObject gs )
	{
		if( gs.name == "CloseButton" )
		{
			CloseUI();
		}
		
		base.OnClick( gs );
	}
	
	public override bool Update ()
	{
		return base.Update ();
	}
	#endregion
	
	#region [---Other---]
	/// <summary>
	/// Fills the label from the "guild_seasonrewarditem" format text, with the item name as {0} and
	/// the count as {1}. If the reward entry or the format text is missing, the label keeps its old
	/// text.
	/// </summary>
	private void GetInfoLabelString( UILabel pLabel, RewardInfo pInfo )
	{
		if( pInfo == null )	{	return;	}
		
		string str = DataManager.Instance().GetGameText( "guild_seasonrewarditem" );
		if( string.IsNullOrEmpty( str ) ) { return; }	
			
		string strItemName = DataManager.Instance().GetItemData( pInfo.m_TID ).pItemName;
		pLabel.text = string.Format( str, strItemName, pInfo.m_Count );
	}
	#endregion

}
