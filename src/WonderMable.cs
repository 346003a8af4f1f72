/*
 * Runs a dice board game on a ring of boards linked by m_iNextBoard. Players hop one board per
 * step, as many steps as their two dice sum. WonderMable owns the boards, the players and the
 * index of the player whose turn it is, and each Player keeps a reference back to it for board
 * lookups. Boards must be added before players, since a new player starts on the first Start
 * board. SetNextPlayer must run once before Update or PlayDice because m_iNowPlayer starts at -1.
 * Every frame, Update advances each player and passes the turn on when one reports that its turn
 * is over.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class WonderMable {
	public enum eBoardType
	{
		Start,
		Land,
		Jail,
		Bonus,
		TaxService,
		VacationSpot,
	}

	public enum eColorLine
	{
		None,
		Red,
		Green,
		Blue,
		Yellow,
	}

	public enum eBuildingLevel
	{
		Zero,
		One,
		Two,
		Three,
		Maximum,
	}

	public enum ePlayerState
	{
		Wait,
		WaitDice,
		MyTurn,
	}

	public enum eLuckyBox
	{
		GetMoney,
		PaidLocationMoney,
	}

	public int m_iBasicMoney;
	public int m_iPlayerCount;
	public List<Board> m_Board = new List<Board>();
	public List<Player> m_pPlayer = new List<Player>();
	
	/// <summary>
	/// This stays -1 until the first SetNextPlayer, and indexing m_pPlayer with it before then
	/// throws.
	/// </summary>
	public int m_iNowPlayer = -1;
	public WonderMable()
	{

		
	}

	public void SetGameRule(int iBasicMoney)
	{
		m_iBasicMoney = iBasicMoney;
	}

	public void AddPlayer(int iID, int iUnitID, int iCostumeID)
	{
		//스타트보드부터 시작
		int iLandID = GetStartLandID();

		Player pPlayer = new Player ();
		pPlayer.SetPlayer(iID, iUnitID, iCostumeID, m_iBasicMoney, iLandID, this);
		m_pPlayer.Add(pPlayer);
	}

	/// <summary>
	/// The board is built first so IsAddbleBoard can check it. A board with no scene object is
	/// dropped, and GetBoard then returns null for its ID.
	/// </summary>
	public void AddBoard(int iID, int iNextBoard, string strName, int iPaidMoney, eBoardType eBoardType, eColorLine eColorLine, GameObject pObj)
	{
		Board pBoard = new Board ();
		pBoard.m_iID = iID;
		pBoard.m_iNextBoard = iNextBoard;
		pBoard.m_strName = strName;
		pBoard.m_iPaidMoney = iPaidMoney;
		pBoard.m_eType = eBoardType;
		pBoard.m_eColorLine = eColorLine;
		pBoard.m_pBoardObj = pObj;

		if( IsAddbleBoard(pBoard) == false)
		{
			return;
		}

		m_Board.Add (pBoard);
	}

	public bool IsAddbleBoard(Board pBoard)
	{
		if( pBoard.m_pBoardObj == null)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Returns the ID of the first Start board in insertion order, or 0 when there is none.
	/// </summary>
	public int GetStartLandID()
	{
		int iCount = 0;

		for( iCount=0; iCount< m_Board.Count;iCount++)
		{
			if( m_Board[iCount].m_eType == eBoardType.Start)
			{
				return m_Board[iCount].m_iID;
			}	
		}

		return 0;
	}

	public Board GetBoard(int iID)
	{
		int iCount = 0;
		
		for( iCount=0; iCount< m_Board.Count;iCount++)
		{
			if( m_Board[iCount].m_iID == iID)
			{
				return m_Board[iCount];
			}	
		}

		return null;
	}


	public void PlayDice(UILabel pLabel)
	{
		int iDice1 = 0;
		int iDice2 = 0;


		m_pPlayer[m_iNowPlayer].PlayDice(out iDice1, out iDice2);

		if( pLabel != null)
		{
			pLabel.text = iDice1.ToString()+" "+iDice2.ToString();
		}

	}

	/// <summary>
	/// A false from Player.Update means that player stopped without a double, so the turn passes.
	/// After that, the current player is drawn opaque, any other player on the same spot is faded,
	/// and everyone else is drawn opaque.
	/// </summary>
	public void Update()
	{
		int iCount = 0;

		for( iCount=0; iCount< m_pPlayer.Count;iCount++)
		{
			if( m_pPlayer[iCount].Update() == false)
			{
				SetNextPlayer();
			}
		}


		int iNowPlayerSpot = m_pPlayer[m_iNowPlayer].NowSpot;
		
		for( iCount=0; iCount< m_pPlayer.Count;iCount++)
		{
			
			//내 턴인사람
			if( m_iNowPlayer == iCount)
			{
				m_pPlayer[iCount].SetDiffuseShader();
			}
			else if( iNowPlayerSpot == m_pPlayer[iCount].NowSpot)
			{
				m_pPlayer[iCount].SetAlphaShader();
			}
			else
			{
				m_pPlayer[iCount].SetDiffuseShader();
			}
		}
	}

	/// <summary>
	/// Steps forward from the current index, wrapping at the end, until it finds a waiting player
	/// who is not bankrupt, and sets that player to WaitDice. Example with four players and index
	/// 2: it tests 3, then 4 wraps to 0, then 1, and reaching 2 again stops the loop.
	/// </summary>
	public void SetNextPlayer()
	{
		int iPrevPlayer = m_iNowPlayer;
		
		while(true)
		{
			m_iNowPlayer++;

			//플레이어가 1명인경우
			if( iPrevPlayer == m_iNowPlayer)
			{
				break;
			}

			if( m_iNowPlayer >= m_pPlayer.Count)
			{
				m_iNowPlayer = 0;
			}


			if( m_pPlayer[m_iNowPlayer].eState == ePlayerState.Wait && m_pPlayer[m_iNowPlayer].IsBankruptcy == false)
			{
				m_pPlayer[m_iNowPlayer].eState = ePlayerState.WaitDice;
				break;
			}
			
		}
	}

	public void Release()
	{
		int iCount = 0;
		
		for( iCount=0; iCount< m_pPlayer.Count;iCount++)
		{
			m_pPlayer[iCount].Release();
		}
	}

	/// <summary>
	/// Holds one piece's money, position and walk animation. Its state goes from Wait, to WaitDice
	/// when given the turn, to MyTurn after rolling, then back to Wait, or to WaitDice again after
	/// a double.
	/// </summary>
	public class Player
	{
		
		private int m_iPlayerID;
		private int m_iUnitID;
		private int m_iCostumeID;
		private int m_iMoney;
		private int m_iBoardID;
		private int m_iFinishCount;
		private int m_iJailPlayCount;
		private int m_iLand;
		private bool m_bankruptcy;
		private int m_iMoveCount;
		private int[] m_iPlayDice = new int[2];
		protected GameUnit m_pUnit;
		protected WonderMable m_pMarble;
		private bool m_bMove;
		private Vector3 m_vNextPos;
		private float m_fMoveDist;
		private float m_fMoveRot;
		private int m_iMovingBoardID;

		private bool m_bAlphaUnit = false;

		private ePlayerState m_eState;
		
		public Player()
		{

			
		}


		public ePlayerState eState
		{
			get { return m_eState; }
			set {m_eState = value;}
		}

		public bool IsBankruptcy
		{
			get { return m_bankruptcy; }
			set {m_bankruptcy = true;}
		}


		/// <summary>
		/// While steps remain, this is the board being walked to; otherwise it is the board the
		/// player stands on.
		/// </summary>
		public int NowSpot
		{
			get
			{
				if( m_iMoveCount > 0)
				{
					return m_iMovingBoardID;
				}

				return m_iLand;
			}
		}
		public void SetPlayer(int iPlayerID, int iUnitID, int iCostumeID, int iHaveMoney, int iLand, WonderMable pMarble)
		{
			m_iPlayerID = iPlayerID;
			m_iUnitID = iUnitID;
			m_iCostumeID = iCostumeID;
			m_iMoney = iHaveMoney;
			m_iLand = iLand;
			m_pMarble = pMarble;
			
			SetUnitData();
		}

		/// <summary>
		/// Rebuilds the piece's model from the stage-slot character for m_iUnitID. When the
		/// character, data or model is missing on first setup, m_pUnit stays null, and the other
		/// methods then skip drawing and move board to board without animation.
		/// </summary>
		public void SetUnitData()
		{
			JCItemCharacter pCharacter = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Stage, m_iUnitID);
			if( pCharacter == null)
			{
				return;
			}
			
			CharacterData pData = DataManager.Instance().GetCharacterData(pCharacter.m_TID);
			if( pData == null)
			{
				return;
			}
			
			if( m_pUnit != null)
			{
				m_pUnit.Release();
				m_pUnit = null;
			}
			
			
			ModelInfo pModel = ModelManager.Instance().GetModel(pData.pResoureceFileName);
			
			if( pModel == null)
			{
				return;
			}
			
			m_pUnit = new GameUnit();
			m_pUnit.Create();
			
			
			int iDisplayID = pData.iDisplayID;
			// Display IDs below 1 are raised to 1.
			if (iDisplayID < 1)
			{
				iDisplayID = 1;
			}
			
			pModel.PrepareLoadAniData(false);
			pModel.PrepareLoadData(iDisplayID);
			pModel.PrepareDataDefAni(iDisplayID);
			
			// The basic model is generated directly here only when assets are not loaded from
			// bundles.
			if (DataManager.bLoadAssetBundle == false)
			{
				ModelLoadData pLoad = ModelManager.Instance().GetModelData(pModel.GetBasicModel(), pModel.GetFolder(), eLoadType.eLoadBiped, false, pModel, 0);
				pModel.GenerateBasicModel(pLoad.GetLinkObj(), EGenModelMode.EGenModel_Image);
			}
			
			
			
			m_pUnit.CreateModelDrawData(pData.iID, 1.0f);

			//현재칸에 배치
			Vector3 vPos = Vector3.zero;
			
			if( m_pMarble != null)
			{	
				Board pBoard = m_pMarble.GetBoard(m_iLand);
				
				if( pBoard != null)
				{
					m_pUnit.SetPosition(pBoard.m_pBoardObj.transform.position.x, pBoard.m_pBoardObj.transform.position.y, pBoard.m_pBoardObj.transform.position.z);

					// Turns the new piece to face the next board along the ring.
					Board pNextBoard = m_pMarble.GetBoard(pBoard.m_iNextBoard);

					if( pNextBoard != null)
					{
						Vector3 vNextPos = pNextBoard.m_pBoardObj.transform.position;
						float fDist = m_pUnit.RotateTowardsPosition(vNextPos);


						m_pUnit.SetTargetRotation((int)fDist);
					}


				}
						
			}
			
			m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Idle1, false, false, 0.2f);
			// The unit starts hidden; Update activates it once its draw has an owner model.
			m_pUnit.GetDraw().SetActive(false);

		}

		/// <summary>
		/// Only a player in WaitDice can roll; any other player gets 0 and 0 and nothing changes.
		/// Range(1, 7) excludes 7, so each die is 1 to 6. A roll of 3 and 5 gives 8 steps, and
		/// PlayNextBoard starts the first of them from the current board.
		/// </summary>
		public void PlayDice(out int iDice1, out int iDice2)
		{
			//내 차례인 플레이어만 주사위를 던질수 있음
			if (m_eState != ePlayerState.WaitDice)
			{
				iDice1 = 0;
				iDice2 = 0;
				return;
			}

			// Reseeds Unity's shared generator from the elapsed milliseconds before each roll.
			UnityEngine.Random.seed =  (int)(Time.realtimeSinceStartup * 1000);
			
			iDice1 = UnityEngine.Random.Range(1, 7);
			iDice2 = UnityEngine.Random.Range(1, 7);
			

			m_iPlayDice[0] = iDice1;
			m_iPlayDice[1] = iDice2;

			m_eState = ePlayerState.MyTurn;

			//주사위를 굴려야 말이 움직임
			Board pBoard = m_pMarble.GetBoard(m_iLand);
		
			m_iMoveCount = iDice1+iDice2;
			m_iMovingBoardID = m_iLand;
			
			PlayNextBoard(pBoard);

		}
		
		public bool IsDouble()
		{
			if( m_iPlayDice[0] == m_iPlayDice[1])
			{
				//더블이라면 주사위 한번 더 굴림
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns false only when UpdateMyTurn ends a turn without a double. When the piece is not
		/// moving, this also activates the unit once its model exists and keeps the looping idle
		/// animation playing.
		/// </summary>
		public bool Update() 
		{
			bool bEndTurn = true;
			// 상태별로

			switch (m_eState)
			{
			case ePlayerState.Wait:
				break;

			case ePlayerState.WaitDice:
				break;

			case ePlayerState.MyTurn:
				bEndTurn = UpdateMyTurn();
				break;

			}


			if (m_pUnit == null)
			{
				return bEndTurn;
			}


			if (m_bMove == false)
			{
				if (m_pUnit.GetActive() == false
				   && m_pUnit.GetDraw().GetOwnwerModel() != null
				    )
				{
					m_pUnit.SetActiveCount();

					if (m_pUnit.GetDraw().IsPlayAnimation() == false)
					{
						m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Idle1, true, false, 0.2f);
					}
				}


				if (m_pUnit.GetDraw().IsPlayAnimation() == false
				    || m_pUnit.GetDraw().GetAnimType() != eAniType.eAni_Idle1)
				{
					m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Idle1, true, false, 0.3f);
				}
				
				
			}

			m_pUnit.Update();

			return bEndTurn;
		}

		/// <summary>
		/// Truncates to whole degrees and wraps the value: 450 gives 90, -90 gives 270, and -360
		/// gives 360. Values from 0 to 360 are kept as they are.
		/// </summary>
		public float AbsRot(float fRot)
		{
			int iRot = (int)fRot;
			
			if( iRot> 360)
			{
				iRot = Mathf.Abs(iRot)%360;

			}
			else if( iRot < 0)
			{
				iRot = 360 - Mathf.Abs(iRot)%360;
			}

			return iRot;
		}

		/// <summary>
		/// With no steps left, the reached board is committed as m_iLand. A non-double returns to
		/// Wait and reports false, while a double goes back to WaitDice for another roll. Without a
		/// unit, each call advances one whole board at once.
		/// </summary>
		public bool UpdateMyTurn()
		{
			if (m_iMoveCount <= 0)
			{
				if (m_pUnit != null)
				{
					m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Idle1, false, false, 0.3f);
				}

				m_iLand = m_iMovingBoardID;
				m_bMove = false;
				
				if( IsDouble() == false)
				{
					m_eState = ePlayerState.Wait;
					return false;
				}
				

				m_eState = ePlayerState.WaitDice;

				return true;
			}


			if (m_pUnit == null)
			{
				m_iMoveCount--;
				if( m_iMoveCount>0)
				{
					PlayNextBoard(m_pMarble.GetBoard(m_iMovingBoardID));
				}
				return true;
			}

			// 움직인다..

			float fAddValue = Time.deltaTime * 4.5f;

			// Speed is 4.5 units a second, capped at 0.5 per frame. At 60 frames a second a frame
			// moves 0.075, so boards 3 units apart take 40 frames.
			if (fAddValue >= 0.5f)
			{
				fAddValue = 0.5f;
			}

			if (fAddValue >= 0f)
			{
				Vector3 vPos = m_pUnit.GetPosition();
				float fRot = AbsRot(m_fMoveRot-90);
				

				float fX = vPos.x + Mathf.Cos(fRot * Mathf.Deg2Rad) * fAddValue;
				float fZ = vPos.z - (Mathf.Sin(fRot * Mathf.Deg2Rad) * fAddValue);

				m_pUnit.SetPosition(fX, vPos.y, fZ);



				m_fMoveDist -= fAddValue;

				if (m_fMoveDist <= 0f)
				{
					m_bMove = false;
				}

				
				// When a hop ends, the next hop starts from m_iMovingBoardID, which PlayNextBoard
				// already set to the reached board. After the last hop the piece snaps to that
				// board's exact position, which removes any overshoot left by a negative
				// m_fMoveDist.
				if( m_bMove == false)
				{
					m_iMoveCount--;
					if( m_iMoveCount>0)
					{
						PlayNextBoard(m_pMarble.GetBoard(m_iMovingBoardID));
					}
					else
					{
						m_pUnit.SetPosition(m_vNextPos.x, m_vNextPos.y, m_vNextPos.z);
					}
				}





				if (m_pUnit.GetDraw().IsPlayAnimation() == false
				    || m_pUnit.GetDraw().GetAnimType() != eAniType.eAni_Walk)
				{
					m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Walk, true, false, 0.2f);
				}
		
				

			}

			return true;
		}


		/// <summary>
		/// Starts one hop: it measures the XZ distance to the next board and turns the unit toward
		/// it. It also records the next board as m_iMovingBoardID before the walk completes, which
		/// NowSpot reports. With no next board, only m_bMove is set.
		/// </summary>
		public void PlayNextBoard(Board pBoard)
		{

			m_bMove = true;


			Board pNextBoard = m_pMarble.GetBoard(pBoard.m_iNextBoard);

			if( pNextBoard != null)
			{
				m_vNextPos = pNextBoard.m_pBoardObj.transform.position;
				m_fMoveDist = Vector2.Distance(new Vector2(pBoard.m_pBoardObj.transform.position.x, pBoard.m_pBoardObj.transform.position.z), new Vector2(pNextBoard.m_pBoardObj.transform.position.x, pNextBoard.m_pBoardObj.transform.position.z));
				
				if (m_pUnit != null)
				{
					m_fMoveRot = AbsRot(m_pUnit.RotateTowardsPosition(m_vNextPos));
				}
				
				
				m_iMovingBoardID = pNextBoard.m_iID;
				
				if (m_pUnit != null)
				{
					m_pUnit.SetTargetRotation((int)m_fMoveRot);
				}
			}
		}

		public void Release()
		{
			if( m_pUnit == null)
			{
				return;
			}

			m_pUnit.Release();
		}


		public void SetDiffuseShader()
		{
			if( m_pUnit == null)
			{
				return;
			}
			
			if (m_pUnit == null)
			{
				return;
			}
			
			if (m_bAlphaUnit == false)
			{
				return;
			}
			
			GameModelDraw pModelDraw = m_pUnit.GetDraw();
			
			if (pModelDraw == null)
			{
				return;
			}
			pModelDraw.ChangeOriginShader();
			
			m_bAlphaUnit = false;
			


		}
		
		/// <summary>
		/// m_bAlphaUnit makes this method and SetDiffuseShader act only on a change, so the shader
		/// is not swapped every frame. The faded piece is drawn at alpha 0.2.
		/// </summary>
		public void SetAlphaShader()
		{
			if( m_pUnit == null)
			{
				return;
			}
			
			GameModelDraw pModelDraw = m_pUnit.GetDraw();
			
			if (pModelDraw == null)
			{
				return;
			}

			if (m_bAlphaUnit == true)
			{
				return;
			}
			
			pModelDraw.ChangeAlphaBlendShader();
			pModelDraw.SetAlphaBlendAlpha(false, 0.2f);
			
			m_bAlphaUnit = true;
		}

	}

	/// <summary>
	/// One space of the ring. m_iNextBoard is the ID of the following board, and m_pBoardObj
	/// supplies the world position used for walking.
	/// </summary>
	public class Board
	{
		public int m_iID;
		public int m_iNextBoard;
		public int m_iOtherBoard;
		public string m_strName;
		public GameObject m_pBoardObj;
		public eBoardType m_eType;
		public eColorLine m_eColorLine;
		public int m_iOwner;
		public eBuildingLevel m_eBuildingLevel;
		public int m_iPaidMoney;
		public int m_iSaveMoney;
		public List<EffectElement> m_pBoardEffect = new List<EffectElement>();



	}
	
	
}
