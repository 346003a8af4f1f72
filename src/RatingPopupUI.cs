/*
 * Popup for rating a character from one to five stars and sending that rating to the server.
 * Create collects each star's StarGauge sprite by the name of its parent button. A star click
 * shows that many gauges and records the count, and OK sends the count for the id given to SetTid,
 * then closes.
 */
using UnityEngine;


public class RatingPopupUI : UIBase
{
	private int m_Tid;
	private UISprite[] m_StarSprite = new UISprite[5];	// 별점
	/// <summary>
	/// Starts at 5, so pressing OK without clicking a star sends five stars.
	/// </summary>
	private int m_CurStar = 5;
	
	public RatingPopupUI() {}
		
	public override void Create()
	{
		base.Create();
		
		// UISprite들 레퍼런스 받기
		UISprite[] m_pSprite = m_pParent.GetComponentsInChildren<UISprite>(true);
		for (int i = 0; i < m_pSprite.Length; i++)
		{
			switch (m_pSprite[i].name)
			{
			case "StarGauge":
				if (m_pSprite[i].transform.parent != null)
				{
					switch (m_pSprite[i].transform.parent.name)
					{							
					case "StarButton1":
						m_StarSprite[0] = m_pSprite[i];
						break;	
					case "StarButton2":
						m_StarSprite[1] = m_pSprite[i];
						break;	
					case "StarButton3":
						m_StarSprite[2] = m_pSprite[i];
						break;	
					case "StarButton4":
						m_StarSprite[3] = m_pSprite[i];
						break;	
					case "StarButton5":
						m_StarSprite[4] = m_pSprite[i];
						break;	
					}
				}
				break;
			}
		}
	}
	
	
	public override void OnClick(GameObject gs)
	{
		switch (gs.name)
		{
		case "StarButton1":
			SetStar(1);
			break;
		case "StarButton2":
			SetStar(2);
			break;
		case "StarButton3":
			SetStar(3);
			break;
		case "StarButton4":
			SetStar(4);
			break;
		case "StarButton5":
			SetStar(5);
			break;
		case "PopupCancelButton":
		case "PopupCloseButton":
			CloseUI();
			break;
		case "PopupOKButton":
			// No callback is passed, and the popup closes right after sending.
			JCNetworkManager.Instance.SendSetCharacterRatingReq(m_Tid, m_CurStar, null);
			CloseUI();
			break;
		}
	}
	
	private void SetStar(int StarNum)
	{
		// Stars 1 to StarNum are shown and the rest hidden, e.g. StarNum 3 shows indexes 0 to 2;
		// all five sprites must have been found in Create.
		for(int i=0; i<5; i++)
		{
			if( i < StarNum )
			{
				m_StarSprite[i].gameObject.SetActive(true);
			}
			else
			{
				m_StarSprite[i].gameObject.SetActive(false);
			}
		}
		m_CurStar = StarNum;
	}
	
	public void SetTid(int id)
	{
		m_Tid = id;
	}
	
	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("RatingPopupUI");
		return true;
	}
}
