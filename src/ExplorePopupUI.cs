/*
 * Shows the explore popup, picks the first ship slot whose state is 1, and opens ExploreStartUI
 * when one of three start buttons is clicked. Create records the panel and the ship index, and
 * Setting stores a panel index and swaps background sprites. The ExploreStartUI callback passes
 * the panel index, the selection and the ship index on, then hides this popup and ExploreUI.
 * Closing waits five Update calls before the popup removes itself.
 */
using UnityEngine;
using System.IO;

public class ExplorePopupUI : UIBase
{
	private UIPanel m_pExplorePanel;
	/// <summary>
	/// Frames left before removal. While it is above zero, clicks are ignored and CloseUI does not
	/// restart the countdown.
	/// </summary>
	private int m_nRemoveCount = 0;
	private int m_nExplorePanel = 1;
	/// <summary>
	/// Stays -1 when no slot has state 1, and -1 is then what SetExploreIdx receives.
	/// </summary>
	private int m_nShipIdx = -1;

	public ExplorePopupUI()
	{
	}

	public override void Create()
	{
		base.Create();
		
		if(m_pParent==null)
			return;
		UIPanel[] Panels = m_pParent.GetComponentsInChildren<UIPanel>();
		
		int i = 0;
		
		for(i=0;i<Panels.Length;i++)
		{
			if (Panels[i].name == "ExplorePanel")
			{
				m_pExplorePanel = Panels[i];
				break;
			}
		}
		ExploreMyData pExploreMyData = JCNetworkManager.Instance.m_pExploreMyData;
		if(pExploreMyData==null)
			return;

		// Only the first five slots are checked. Null slots are skipped, and the first slot with
		// state 1 wins.
		for(i=0; i<5; i++)
		{
			if(pExploreMyData.m_ExploreShipDesc[i] == null)
				continue;

			if(pExploreMyData.m_ExploreShipDesc[i].m_ShipState == 1)
			{
				m_nShipIdx = i;
				break;
			}
		}
	}

	private bool Create_BtnShipSprite(MyShipData pShipData, UISprite pSpr, bool bSelectShip)
	{
		if(pSpr == null)
			return false;
		
		// The returned flag can be threaded through calls so only the first state-1 ship shows
		// "ShipActive". For example, two active ships in turn give "ShipActive" and then "Ship".
		if(pShipData == null || pShipData.m_ShipState == 0)
			pSpr.spriteName = "ShipLock";
		else if(pShipData.m_ShipState == 1 && !bSelectShip)
		{
			pSpr.spriteName = "ShipActive";
			bSelectShip = true;
		}
		else
			pSpr.spriteName = "Ship";

		return bSelectShip;
	}

	public void Setting(int nPanelIdx)
	{
		m_nExplorePanel = nPanelIdx;

		int i = 0;
		UISprite[] pSprites = m_pParent.GetComponentsInChildren<UISprite>();
		for(i=0;i<pSprites.Length;i++)
		{
			if (pSprites[i].name == "Background1")
			{
				// This holds only for nPanelIdx 1; any other index leaves the backgrounds
				// unchanged.
				if(nPanelIdx+1 == 2)
					pSprites[i].spriteName = "ExplorePotion1";
			}
			else if (pSprites[i].name == "Background2")
			{
				if(nPanelIdx+1 == 2)
					pSprites[i].spriteName = "ExplorePotion2";
			}
			else if (pSprites[i].name == "Background3")
			{
				if(nPanelIdx+1 == 2)
					pSprites[i].spriteName = "ExplorePotion3";
			}
		}
	}

	public override bool Update()
	{
		// Counts down once per Update. At zero the popup removes itself and returns false without
		// calling base.Update.
		if(m_nRemoveCount > 0)
		{
			m_nRemoveCount--;

			if(m_nRemoveCount <= 0)
			{
				UIManager.Instance().RemoveUI("ExplorePopupUI");
				return false;
			}
		}

		return base.Update();
	}

	public override void OnClick(GameObject gs)
	{
		if(m_nRemoveCount > 0)
			return;
		
		int nChangeScene = -1;
				
		if(gs.name == "CloseButton")
		{
			m_nRemoveCount = 5;
		}
		else if(gs.name == "StartButton1")
		{
			nChangeScene = 1;
		}
		else if(gs.name == "StartButton2")
		{
			nChangeScene = 2;
		}
		else if(gs.name == "StartButton3")
		{
			nChangeScene = 3;
		}
		
		
		// Close leaves this at -1, so only the start buttons open ExploreStartUI, with 1 to 3 as
		// the selection.
		if(nChangeScene >= 0)
			UIManager.Instance().AddUI("ExploreStartUI", new UICallback(Callback_ExploreStartUI), nChangeScene);
	
		base.OnClick(gs);
	}

	public void Callback_ExploreStartUI(UIBase pUi, int nSel)
	{
		if(pUi==null)
			return;

		ExploreStartUI pExploreStartUI = (ExploreStartUI)pUi;
		pExploreStartUI.SetExploreIdx(m_nExplorePanel, nSel, m_nShipIdx);

		SetActive(false);
		
		ExploreUI pExploreUI = (ExploreUI)UIManager.Instance().GetUI("ExploreUI");
		if(pExploreUI != null)
		{
			pExploreUI.SetActive(false);
		}
	}

	public override bool CloseUI()
	{
		if(m_nRemoveCount > 0)
			return true;
		
		// The countdown starts only once, and a repeated close returns true at once.
		m_nRemoveCount = 5;

		return base.CloseUI();
	}
}
