/*
 * Builds a guild-maze reward popup from the lobby info held by JCNetworkManager and from
 * DataManager tables. Create walks up to four "Item" containers, gives every row under each one a
 * running index, and hands each row to SetButtonInfo. SetButtonInfo looks up the ranking row for
 * that index and scales the two type-1 lobby rewards by that row's ratios. Create then fills the
 * title with the maze level and shows the type-3 reward icon.
 */
using UnityEngine;
using System;

class GuildMazeRewardPopupUI : UIBase 
{
	GuildMazeRewardPopupDragGrid m_DragGrid = new GuildMazeRewardPopupDragGrid();

	private int m_MonstLv = 1;
	public GuildMazeRewardPopupUI() : base() 
	{ 

	} 

	public override void Create()
	{
		base.Create();

		// This counter runs across all containers, so rows keep counting across them: with 3 rows
		// in Item1, Item2's first row gets index 3.
		int iElementIndex = 0;

		Transform[] tfa = m_pParent.GetComponentsInChildren<Transform>( true );
		// The search stops at the first missing "Item" container, so if only Item1 and Item2
		// exist, no later container is read.
		for( int i=0; i<4; ++i )
		{
			Transform Container = null;

			for( int j=0; j<tfa.Length; ++j )
			{
				if( tfa[ j ].name == "Item" + (i+1) )
				{
					Container = tfa[ j ];
					break;
				}
			}

			if( Container == null )
			{
				break;
			}

			Transform[] tfa2 = Container.GetComponentsInChildren<Transform>( true );
			// There is no break here, so the last descendant named "Element" wins; if none is
			// found, the rows are the direct children of the "Item" container itself.
			for( int j=0; j<tfa2.Length; ++j )
			{
				if( tfa2[ j ].name == "Element" )
				{
					Container = tfa2[ j ];
				}
			}


			for( int n=0; n<Container.GetChildCount(); ++n )
			{
				SetButtonInfo( Container.GetChild( n ).gameObject, iElementIndex );
				++iElementIndex;
			}
		}

		UILabel[] labelArray = m_pParent.GetComponentsInChildren<UILabel>( true );

		for( int i=0; i<labelArray.Length; ++i )
		{
			if( labelArray[i].name == "TitleLabel" )
			{
				labelArray[ i ].text = string.Format( DataManager.Instance().GetGameText( "Maze_RankFloor" ), GetMonstLv() );
			}
		}

		for( int i=0; i<tfa.Length; ++i )
		{
			if( tfa[ i ].name == "ItemIcon1" )
			{
				SetIconUI( JCNetworkManager.Instance.m_GuildMazeLobbyInfo.GetRewardItemID( 3, 0 ), tfa[ i ].gameObject,
					0, 0, 0,
					JCNetworkManager.Instance.m_GuildMazeLobbyInfo.GetRewardItemCount( 3, 0 )
					);

				SetIconTip( JCNetworkManager.Instance.m_GuildMazeLobbyInfo.GetRewardItemID( 3, 0 ), tfa[ i ].gameObject,
					JCNetworkManager.Instance.m_GuildMazeLobbyInfo.GetRewardItemCount( 3, 0 ),
					0.5f );
			}
		}
	}

	public void SetButtonInfo( GameObject Object, int Index )
	{
		GuildMazeReward normalReward = null;
		GuildMazeReward rewardExtra = null;

		int iCount = 0;

		// Only the first two table entries with reward type 1 are looked at; the row is left
		// unfilled unless both exist.
		for( int j=0; j<DataManager.Instance().GetGuildMazeRewardItemListSize(); ++j )
		{
			GuildMazeReward reward = DataManager.Instance().GetGuildMazeRewardItem( j );

			if( reward.GetRewardType() == 1 )
			{
				if( iCount == 0 )
				{
					normalReward = reward;
				}
				else if( iCount == 1 )
				{
					rewardExtra = reward;
					break;
				}
				++iCount;
			}
		}

		if( null == normalReward || null == rewardExtra )
		{
			return;
		}

		// Ranking rows are keyed from 1, so row index 0 reads row 1.
		GuildMazeModify modi = DataManager.Instance().GetGuildMazeModiItem( Index + 1 );

		if( null == modi )
		{
			return;
		}

		UILabel[] labelArray = Object.GetComponentsInChildren<UILabel>( true );

		for( int i=0; i<labelArray.Length; ++i )
		{
			if( labelArray[i].name == "RewardRankLabel" )
			{
				string MinRanking;
				
				// A range of 5 to 5 shows "5"; 4 to 10 shows "4~10".
				if (modi.GetMinRanking() == modi.GetMaxRanking())
				{
					MinRanking = "" + modi.GetMinRanking();
				}
				else
				{
					MinRanking = modi.GetMinRanking() + "~" + modi.GetMaxRanking() ;

				}
				labelArray[i].text = string.Format(DataManager.Instance().GetGameText( "Maze_Rank1" ), MinRanking );
			}
			else if( labelArray[i].name == "Reward1Label" )
			{
				ItemBase add = DataManager.Instance().GetItemData( GetRewardItemID( 1, 0 ) );
				// The ratio is in units of 1/10000 and the result is truncated: a count of 500 at
				// ratio 15000 gives 500 * 1.5 = 750.
				labelArray[i].text = add.pItemName + " [00eaff]" + (int)(GetRewardItemCount( 1, 0 ) * (float)( (float)modi.GetRatio1() / 10000.0f ));
			}
			else if( labelArray[i].name == "Reward2Label" )
			{			
				ItemBase add = DataManager.Instance().GetItemData( GetRewardItemID( 1, 1 ) );
				// The second reward uses the same math with Ratio2 and lobby reward index 1.
				labelArray[i].text = add.pItemName + " [00eaff]" + (int)(GetRewardItemCount( 1, 1 ) * ( (float)modi.GetRatio2() / 10000.0f ));
			}
		}
	}

	private int GetRewardItemID( int Type, int Index )
	{
		return JCNetworkManager.Instance.m_GuildMazeLobbyInfo.GetRewardItemID( Type, Index );
	}

	private int GetRewardItemCount( int Type, int Index )
	{
		return JCNetworkManager.Instance.m_GuildMazeLobbyInfo.GetRewardItemCount( Type, Index );
	}

	public override void OnClick( GameObject gs )
	{
		switch( gs.name )
		{
			case "CloseButton":
				CloseUI();
				break;
		}
	}

	protected override string GetClassName()
	{
		return "GuildMazeRewardPopupUI";
	}

	protected int GetMonstLv()
	{
		return JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MazeLevel;
	}
}
