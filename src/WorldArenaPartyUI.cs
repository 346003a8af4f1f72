/*
 * Lays out one side of a world arena party: it fills six hero icons from a player's arena slots
 * and shows only the left or right panel at the given position.
 */
using UnityEngine;

internal class WorldArenaPartyUI : ArenaPartyUI
{
	public void SetPanelPosition( bool bLeft, CWorldArenaPlayerData pData, Vector3 vPos )
	{
		m_bLeft							= bLeft;
		int									i = 0;
		int									j = 0;
		int									k = 6;
		// Inactive children are included, so a hidden panel can still be found and activated.
		Transform[]							pTrans = m_pParent.transform.GetComponentsInChildren<Transform>( true );
		
		for( j = 0 ; j < pTrans.Length ; j++ )
		{
			for( i = 0 ; i < k ; i++ )
			{
				// HeroIcon1..HeroIcon6 map to slots 0..5.
				if(pTrans[j].name == "HeroIcon" + (i+1)) 												SetInfo( pTrans[j].gameObject, pData.m_ArenaSlot[i] );
			}
			
			if( "LeftPanel" == pTrans[j].name ) {														if(  bLeft ) {	pTrans[j].gameObject.SetActive(true);	pTrans[j].gameObject.transform.localPosition = vPos; } else { pTrans[j].gameObject.SetActive( false ); } }
			else if( "RightPanel" == pTrans[j].name ) {													if( !bLeft ) {	pTrans[j].gameObject.SetActive(true);	pTrans[j].gameObject.transform.localPosition = vPos; } else { pTrans[j].gameObject.SetActive( false ); } }
		}
	}
}
