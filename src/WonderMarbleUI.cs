/*
 * Sets up and runs the dice board screen. It hides the lobby effect, finds the event camera and
 * collects sixteen box objects from the scene, giving each one a collider for mouse picking. It
 * then builds a sixteen-board ring on those boxes with a coloured name label per board and adds
 * four players. Each frame it logs the name of a clicked object and steps the game. The use button
 * rolls for the current player, and the close button releases the pieces and returns to the lobby.
 */
using UnityEngine;

public class WonderMarbleUI : UIBase {

	public GameObject m_pLobbyEffect;
	public WonderMable m_pMarble;
	public UILabel m_pDiceLabel;
	public Camera m_pEventCamera;

	public override void Create() 
	{
		m_pLobbyEffect = GameObject.Find("eff_lobby");
		if( m_pLobbyEffect != null)
		{
			m_pLobbyEffect.SetActive(false);
		}
		
		Camera[] pCamera =  m_pParent.GetComponentsInChildren<Camera>(true);
		int iCount = 0;
		// If several cameras are named Main_Camera, the last one found is used.
		for( iCount=0; iCount< pCamera.Length;iCount++)
		{
			if( pCamera[iCount].name == "Main_Camera")
			{
				m_pEventCamera = pCamera[iCount];
			}
		}

		m_pMarble = new WonderMable ();

		
		Transform[] pChild = m_pParent.GetComponentsInChildren<Transform>(true);
		
		GameObject[] pBoxObj = new GameObject[16];
		
		int iBoxCount = 0;
		for( iCount=0; iCount< pChild.Length;iCount++)
		{
			
			int iBoxOrder = -1;
			
			// BOX_Start is renamed to BOX_0 so the loop below also matches it as slot 0.
			if( pChild[iCount].name == "BOX_Start")
			{
				iBoxOrder = 0;
				pChild[iCount].name = "BOX_0";
			}
			
			for( iBoxCount=0; iBoxCount<= 15; iBoxCount++)
			{
				
				if( pChild[iCount].name == "BOX_"+ iBoxCount.ToString())
				{
					iBoxOrder = iBoxCount;
					
				}
			}
			
			
			// Only the sixteen named boxes get a collider, so GetHitUnit can hit them. A box
			// missing from the scene leaves its slot null, and AddBoard below then drops that
			// board.
			if( iBoxOrder != -1)
			{
				CapsuleCollider pCapsuleCollider = pChild[iCount].gameObject.AddComponent<CapsuleCollider>() as CapsuleCollider;
				pCapsuleCollider.center =  Vector3.zero;
				pCapsuleCollider.radius = 0.8f;
				pCapsuleCollider.height = 1.0f;
				
				pBoxObj[iBoxOrder] = pChild[iCount].gameObject;
			}
			
		}
		
		
		
		
		m_pDiceLabel = null;
		
		UILabel[] pLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
		
		for( iCount=0; iCount< pLabel.Length;iCount++)
		{
			
			if( pLabel[iCount].name == "DiceLabel")
			{
				m_pDiceLabel = pLabel[iCount];
			}
		}

		// Board IDs 1 to 16 sit on boxes 0 to 15, and each board points at the next ID; board 16
		// points back to 1 to close the ring. The boards must exist before AddPlayer runs, because
		// it places players on the Start board.
		m_pMarble.AddBoard(1, 2, "시작점", 0, WonderMable.eBoardType.Start, WonderMable.eColorLine.None, pBoxObj[0]);
		m_pMarble.AddBoard(2, 3, "페루", 100, WonderMable.eBoardType.Land, WonderMable.eColorLine.Green,  pBoxObj[1]);
		m_pMarble.AddBoard(3, 4, "말디부", 50, WonderMable.eBoardType.VacationSpot, WonderMable.eColorLine.None,  pBoxObj[2]);
		m_pMarble.AddBoard(4, 5, "브라질", 150, WonderMable.eBoardType.Land, WonderMable.eColorLine.Green,  pBoxObj[3]);
		m_pMarble.AddBoard(5, 6, "감옥", 0, WonderMable.eBoardType.Jail, WonderMable.eColorLine.None,  pBoxObj[4]);
		m_pMarble.AddBoard(6, 7, "베를린", 200, WonderMable.eBoardType.Land, WonderMable.eColorLine.Yellow,  pBoxObj[5]);
		m_pMarble.AddBoard(7, 8, "하와이", 150, WonderMable.eBoardType.VacationSpot, WonderMable.eColorLine.None,  pBoxObj[6]);
		m_pMarble.AddBoard(8, 9, "밀란", 250, WonderMable.eBoardType.Land, WonderMable.eColorLine.Yellow,  pBoxObj[7]);
		m_pMarble.AddBoard(9, 10, "아테네", 180, WonderMable.eBoardType.Land, WonderMable.eColorLine.Yellow,   pBoxObj[8]);
		m_pMarble.AddBoard(10, 11, "보너스", 0, WonderMable.eBoardType.Bonus, WonderMable.eColorLine.None,   pBoxObj[9]);
		m_pMarble.AddBoard(11, 12, "파리", 170, WonderMable.eBoardType.Land, WonderMable.eColorLine.Blue,   pBoxObj[10]);
		m_pMarble.AddBoard(12, 13, "런던", 230, WonderMable.eBoardType.Land, WonderMable.eColorLine.Blue,   pBoxObj[11]);
		m_pMarble.AddBoard(13, 14, "발리", 200, WonderMable.eBoardType.VacationSpot, WonderMable.eColorLine.None,   pBoxObj[12]);
		m_pMarble.AddBoard(14, 15, "도쿄", 250, WonderMable.eBoardType.Land, WonderMable.eColorLine.Red,   pBoxObj[13]);
		m_pMarble.AddBoard(15, 16, "국세청", 0, WonderMable.eBoardType.TaxService, WonderMable.eColorLine.None,   pBoxObj[14]);
		m_pMarble.AddBoard(16, 1, "서울", 300, WonderMable.eBoardType.Land, WonderMable.eColorLine.Red,   pBoxObj[15]);
		
		for( iBoxCount=1; iBoxCount<= 16; iBoxCount++)
		{
			WonderMable.Board pBoard = m_pMarble.GetBoard(iBoxCount);
			
			if( pBoard != null  && m_pDiceLabel != null)
			{
				// Each board gets a copy of the dice label, with the same parent and scale,
				// showing its name, type and price and tinted by its colour line.
				UILabel pLabel2 = GameObject.Instantiate(m_pDiceLabel.gameObject).GetComponent<UILabel>();
				
				pLabel2.text = pBoard.m_strName+" " + pBoard.m_eType + " " + pBoard.m_iPaidMoney;
				
				if( pBoard.m_eColorLine == WonderMable.eColorLine.None)
				{
					pLabel2.color = new Color(0, 0, 0);
				}
				if( pBoard.m_eColorLine == WonderMable.eColorLine.Blue)
				{
					pLabel2.color = new Color(0, 0, 1);
				}
				if( pBoard.m_eColorLine == WonderMable.eColorLine.Green)
				{
					pLabel2.color = new Color(0, 1, 0);
				}
				if( pBoard.m_eColorLine == WonderMable.eColorLine.Red)
				{
					pLabel2.color = new Color(1, 0, 0);
				}
				if( pBoard.m_eColorLine == WonderMable.eColorLine.Yellow)
				{
					pLabel2.color = new Color(1, 1, 0);
				}
				
				pLabel2.transform.parent = m_pDiceLabel.transform.parent;
				pLabel2.transform.localScale = m_pDiceLabel.transform.localScale;
				
				
				// The label is placed at the point D2DPoint returns for the board's world
				// position.
				Vector3 vScreenPos = D2DPoint(m_pEventCamera, pBoard.m_pBoardObj.transform.position);
				
				pLabel2.transform.localPosition = vScreenPos;
				
				
			}
		}
		
		
		
		// All four players start on board 1, the Start board, and SetNextPlayer then gives the
		// first turn to index 0.
		m_pMarble.AddPlayer(1, 1, 0);
		m_pMarble.AddPlayer(2, 2, 0);
		m_pMarble.AddPlayer(3, 4, 0);
		m_pMarble.AddPlayer(4, 3, 0);
		
		m_pMarble.SetNextPlayer();
		

		
		base.Create();
	}

	public override bool Update() 
	{
		if( Input.GetKeyDown(KeyCode.Mouse0))
		{

			GameObject pObj = GetHitUnit(m_pEventCamera);
			
			if( pObj != null)
			{
				DataManager.Log(pObj.name);
			}
			
		}
		
		m_pMarble.Update();
		return true;
	}

	override public void OnClick(GameObject gs)
	{
		if( gs.name == "CloseButton")
		{

			m_pMarble.Release();
			CloseUI();


		}
		else if( gs.name == "UseButton")
		{

			m_pMarble.PlayDice(m_pDiceLabel);
		}

	}
	
	public GameObject GetHitUnit(Camera pCamera)
	{
		if (pCamera == null)
		{
			return null;
		}
		
		RaycastHit hit;
		Ray ray = pCamera.ScreenPointToRay(Input.mousePosition);
		
		// Only objects with colliders can be hit, such as the boxes given capsules in Create.
		if (Physics.Raycast(ray.origin, ray.direction * 10f, out hit))
		{
			return hit.collider.gameObject;
		}
		
		return null;
	}

	/// <summary>
	/// Undoes Create's lobby changes: the lobby effect is shown again, this UI is removed and
	/// LobbyUI is reactivated.
	/// </summary>
	public override bool CloseUI()
	{
		if( m_pLobbyEffect != null)
		{
			m_pLobbyEffect.SetActive(true);
		}

		UIManager.Instance().RemoveUI("WonderMarbleUI");

		// 로비는 다시 디스플
		LobbyUI pLobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		
		if (pLobby != null)
		{
			pLobby.SetActive(true);
		}


		return true;
	}


}
