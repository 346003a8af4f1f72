/*
 * Animates a UI object in or out over m_fPlayTime seconds of real time: slides from or to an edge,
 * scales, or follows a precomputed bouncing drop. Start runs Show, which records start and end
 * values for m_iType and snaps the object to the start. Update then eases toward the end with a
 * sine curve each frame until done. Hide reverses the effect. The static m_iCount is shared by
 * every instance: each Start or Hide adds one, and each finished transition removes one, so
 * IsAllCompleted reports when no fade is pending.
 */
using UnityEngine;

public class UIFade : MonoBehaviour {

	// 용어 정의
	// 화면상에서 UI가 펼쳐지면 IN, 닫히면 OUT
	public const int NONE		= 0;	// 효과 없음

	// 위치 이동 

	// 시작 좌표에서 현재(목표) 좌표로 들어오는 모션
	public const int LEFTIN		= 1;	// 왼쪽: 오른쪽으로 들어옴
	/// <summary>
	/// The type constants are the values of m_iType; Show and Hide switch on them.
	/// </summary>
	public const int TOPIN		= 2;	// 위	: 아래쪽으로 들어옴
	public const int RIGHTIN	= 3;	// 오른쪽: 왼쪽으로 들어옴
	public const int BOTTOMIN	= 4;	// 아래	: 위쪽으로 들어옴

	// 현재 좌표에서 바깥 방향으로 나가는 모션
	public const int LEFTOUT	= 5;	// 왼쪽으로 나감
	public const int TOPOUT		= 6;	// 위쪽으로 나감
	public const int RIGHTOUT	= 7;	// 오른쪽으로 나감
	public const int BOTTOMOUT	= 8;	// 아래쪽으로 나감

	// 비율 
	public const int ZOOMIN		= 9;	// 확대된 상태에서 원래 크기로 나타남
	public const int ZOOMOUT	= 10;	// 원래 크기에서 배율만큼 변함

	// 위에서 아래로 떨어지며 튕김
	public const int DROP		= 11;	// 떨어짐	: 반동 후 원래 위치에 멈춤
	// 상수 
	private const float MASTER_SPEED = 0.8f;

	/// <summary>
	/// MOVE_STEP, SCALE_STEP and the m_fSpeed* values do not decide duration; Update times every
	/// motion by m_fPlayTime alone.
	/// </summary>
	private const float MOVE_STEP 	= 40.0f;
	private const float SCALE_STEP 	= 60.0f;

	private const float DROP_GRAVITY	= 0.25f;
	private const float DROP_REBOUND	= 0.25f;
	
	public float m_fz = 1.6f;

	public float m_fPlayTime = 1.0f;
	// 필드 
	private bool  m_bCompleted; 
	/// <summary>
	/// Static, so it counts pending transitions across all UIFade instances together.
	/// </summary>
	static public int m_iCount = 0; 
	public int	m_iType;

	/// 시작 위치 기준값 설정
	public float m_fw;
	public float m_fh;
	public float m_fTimer;

	private float m_fPosX;
	private float m_fPosY;

	private float m_fStartX;
	private float m_fStartY;
	private float m_fEndX;
	private float m_fEndY;
	private float m_fPosZoomX;
	private float m_fPosZoomY;
	private float m_fPosZoomZ;
	
	private float m_fStartZoomX;
	private float m_fStartZoomY;
	private float m_fStartZoomZ;
	private float m_fEndZoomX;
	private float m_fEndZoomY;
	private float m_fEndZoomZ;
	private float m_fSpeedZoomX;
	private float m_fSpeedZoomY;
	private float m_fSpeedZoomZ;

	private float m_fSpeedRatio;

	private float m_fGravity = 0.25f;
	private int   m_iDropNumber;
	/// <summary>
	/// Precomputed y positions for DROP, one per simulation step, capped at 512; Update picks an
	/// entry by elapsed time.
	/// </summary>
	private float[]	m_fDropY = new float[512];

	
	// 메소드 
	void Start( ) 
	{	
		// Counts this instance's show transition before it starts, so IsAllCompleted is false
		// until Update or the NONE case lowers it.
		++m_iCount;
		gameObject.SetActive(false);
		Show();
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// UIFade이벤트 : 나타나기 효과 
	/// </summary>
	private void Show( )
	{
		// Real time since startup is used, so fades keep running when Time.timeScale is 0.
		m_fTimer = Time.realtimeSinceStartup;
		
		m_bCompleted = false;
		
		// Only Start calls Show, so the scaling is applied once: the default 1.0 s becomes 0.8 s.
		// Hide does not rescale.
		m_fPlayTime = m_fPlayTime * MASTER_SPEED ;
		
		switch( m_iType )
		{
		case NONE:
			// NONE never reaches Update's completion branches, so the pending count is lowered
			// here directly.
			if( m_iCount > 0 ) --m_iCount;
			m_bCompleted = true;	//<!바로 효과 끝내도록 true설정
			break;
		case LEFTIN:
		case RIGHTIN:
			MoveIn( m_iType , m_fw );
			break;
		case TOPIN:
		case BOTTOMIN:
			MoveIn( m_iType , m_fh );
			break;
		case LEFTOUT:
		case RIGHTOUT:
			MoveOut( m_iType, m_fw);
			break;
		case TOPOUT:
		case BOTTOMOUT:
			MoveOut( m_iType, m_fh);
			break;
		case ZOOMIN:
			ScaleIn( m_fz);
			break;
		case ZOOMOUT:
			ScaleOut( m_fz);
			break;
		case DROP:
			Drop( m_fh);
			break;
		}
	}
	
	/// <summary>
	/// UIFade이벤트 : 사라지기 효과 
	/// </summary>
	public void Hide( )
	{
        // Each Hide adds one pending transition; NONE lowers it straight back below.
        ++m_iCount;
        m_fTimer = UnityEngine.Time.realtimeSinceStartup;
        
		m_bCompleted = false;
		
		// Each In type maps to the matching Out toward the same edge it came from, and DROP leaves
		// downward. Because MoveOut overwrites m_iType, a later Hide on the same object sees the
		// Out type and no longer matches any case.
		switch( m_iType )
		{
		case NONE:
			if( m_iCount > 0 ) --m_iCount;
			m_bCompleted = true;
			break;
		case LEFTIN:
			MoveOut( LEFTOUT , m_fw );
			break;
		case RIGHTIN:
			MoveOut( RIGHTOUT , m_fw );
			break;
		case TOPIN:
			MoveOut( TOPOUT , m_fh );
			break;
		case BOTTOMIN:
			MoveOut( BOTTOMOUT , m_fh );
			break;
		// The zoom paths do not change m_iType. ZOOMIN grows back to fz times the current scale;
		// ZOOMOUT uses 1/fz, e.g. 1.6 × 0.625 = 1.0, returning to the original size.
		case ZOOMIN:
			ScaleOut( m_fz);
			break;
		case ZOOMOUT:
			ScaleOut( 1.0f / m_fz );
			break;
		case DROP:
			MoveOut( BOTTOMOUT , m_fh );
			break;
		}
	}
	
	/// <summary>
	/// UIFade이벤트 처리 완료되었는지 여부 
	/// </summary> 
	public bool IsCompleted( )
	{
		// True once this instance's current transition has finished or was NONE.
		return m_bCompleted;
	}
	
	/// <summary>
	/// UIFade 설정
	/// </summary>
	public void SetCompleted( )
	{
		// Makes Update stop without lowering m_iCount.
		m_bCompleted = true;
	}

	/// <summary>
	/// 모든 UIFade 완료되었는지 체크 
	/// </summary>
	static public bool IsAllCompleted( )
	{
		if( m_iCount == 0 )
			return true;
		
		return false;
	}

	/// <summary>
	/// 들어오는 모션(밀어 넣기)
	/// fOffset : 기준 픽셀값 (툴팁버튼 이동거리 등)
	/// </summary>
	public void MoveIn( int iType, float fOffset, float fSpeed = 1.0f)
	{
		// The current position becomes the target, and the object jumps to the start at once. The
		// two-argument Vector3 sets z to 0.
		m_iType				= iType;
		m_fSpeedRatio 		= fSpeed;
		
		m_fEndX				= gameObject.transform.localPosition.x;
		m_fEndY				= gameObject.transform.localPosition.y;

		switch (m_iType) 
		{
		case LEFTIN: //왼쪽 :오른쪽으로 들어옴
			// Example: x = 0 and fw = 400 start the object at -400, and it slides right to 0.
			m_fStartX	= gameObject.transform.localPosition.x - fOffset;
			m_fStartY	= gameObject.transform.localPosition.y;
			m_fPosX		= m_fStartX;
			m_fPosY		= m_fStartY;
			gameObject.transform.localPosition = new Vector3( m_fPosX , m_fPosY );
			break;
		case TOPIN:	//위: 아래쪽으로 들어옴
			m_fStartX	= gameObject.transform.localPosition.x;
			m_fStartY	= gameObject.transform.localPosition.y + fOffset;
			m_fPosX		= m_fStartX;
			m_fPosY		= m_fStartY;
			gameObject.transform.localPosition = new Vector3( m_fPosX , m_fPosY );
			break;
		case RIGHTIN: //오른쪽 :왼쪽으로 들어옴
			m_fStartX	= gameObject.transform.localPosition.x + fOffset;
			m_fStartY	= gameObject.transform.localPosition.y;
			m_fPosX		= m_fStartX;
			m_fPosY		= m_fStartY;
			gameObject.transform.localPosition = new Vector3( m_fPosX , m_fPosY );
			break;
		case BOTTOMIN: //아래 :위쪽으로 들어옴
			m_fStartX	= gameObject.transform.localPosition.x;
			m_fStartY	= gameObject.transform.localPosition.y - fOffset;
			m_fPosX		= m_fStartX;
			m_fPosY		= m_fStartY;
			gameObject.transform.localPosition = new Vector3( m_fPosX , m_fPosY );
			break;
		}
	}

	/// <summary>
	/// 밀려 나오는 모션(밀어 빼기)
	/// fOffset : 기준 픽셀값 (툴팁버튼 이동거리 등)
	/// </summary>
	public void MoveOut( int iType, float fOffset, float fSpeed = 1.0f)
	{
		m_iType				= iType;
		m_fSpeedRatio 		= fSpeed;
		
		// The current position is the start; the end lies fOffset away toward the named edge.
		m_fStartX 			= gameObject.transform.localPosition.x;
		m_fStartY 			= gameObject.transform.localPosition.y;

		switch (m_iType) 
		{
		case LEFTOUT: // 왼쪽으로 이동
			m_fEndX = gameObject.transform.localPosition.x - fOffset;
			m_fEndY = gameObject.transform.localPosition.y;
			m_fPosX = m_fStartX;
			m_fPosY = m_fStartY;
			gameObject.transform.localPosition = new Vector3( m_fPosX , m_fPosY );
			break;
		case TOPOUT: // 위쪽으로 이동
			m_fEndX = gameObject.transform.localPosition.x;
			m_fEndY = gameObject.transform.localPosition.y + fOffset;
			m_fPosX = m_fStartX;
			m_fPosY = m_fStartY;
			gameObject.transform.localPosition = new Vector3( m_fPosX , m_fPosY );
			break;
		case RIGHTOUT: // 오른쪽으로 이동
			m_fEndX = gameObject.transform.localPosition.x + fOffset;
			m_fEndY = gameObject.transform.localPosition.y;
			m_fPosX = m_fStartX;
			m_fPosY = m_fStartY;
			gameObject.transform.localPosition = new Vector3( m_fPosX , m_fPosY );
			break;
		case BOTTOMOUT: // 아래쪽으로 이동
			m_fEndX = gameObject.transform.localPosition.x;
			m_fEndY = gameObject.transform.localPosition.y - fOffset;
			m_fPosX = m_fStartX;
			m_fPosY = m_fStartY;
			gameObject.transform.localPosition = new Vector3( m_fPosX , m_fPosY );
			break;
		}
	}
	
	/// <summary>
	/// 배율 적용 크기에서 원래 크기로 변하는 모션
	/// fZoom : 기준이 되는 비율 값
	/// </summary>
	public void ScaleIn( float fZoom, float fSpeed = 1.0f )
	{
		// The current scale is the target, and the start is that scale times fZoom. m_iType is
		// left unchanged, and Update's zoom branches read only the start and end values set here.
		m_fSpeedRatio 		= fSpeed;
		
		m_fStartX = gameObject.transform.localPosition.x;
		m_fStartY = gameObject.transform.localPosition.y;

		m_fEndZoomX 		= gameObject.transform.localScale.x;
		m_fEndZoomY 		= gameObject.transform.localScale.y;
		m_fEndZoomZ 		= gameObject.transform.localScale.z;

		m_fStartZoomX 		= gameObject.transform.localScale.x * fZoom;
		m_fStartZoomY 		= gameObject.transform.localScale.y * fZoom;
		m_fStartZoomZ 		= gameObject.transform.localScale.z * fZoom;
		
		m_fSpeedZoomX 		= (m_fEndZoomX - m_fPosZoomX) / (SCALE_STEP * m_fSpeedRatio);
		m_fSpeedZoomY 		= (m_fEndZoomY - m_fPosZoomY) / (SCALE_STEP * m_fSpeedRatio);
		m_fSpeedZoomZ 		= (m_fEndZoomZ - m_fPosZoomZ) / (SCALE_STEP * m_fSpeedRatio);
		gameObject.transform.localScale = new Vector3( m_fPosZoomX , m_fPosZoomY, m_fPosZoomZ );
	}
	
	/// <summary>
	/// 원래 크기에서 배율 적용 크기로 변하는 모션
	/// fZoom : 기준이 되는 비율 값
	/// </summary>
	public void ScaleOut( float fZoom, float fSpeed = 1.0f )
	{
		// The start is the current scale, and the end is that scale times fZoom, e.g. 1.0 × 1.6 =
		// 1.6.
		m_fSpeedRatio 		= fSpeed;
		
		m_fStartX = gameObject.transform.localPosition.x;
		m_fStartY = gameObject.transform.localPosition.y;

		m_fStartZoomX 		= gameObject.transform.localScale.x;
		m_fStartZoomY 		= gameObject.transform.localScale.y;
		m_fStartZoomZ 		= gameObject.transform.localScale.z;

		m_fEndZoomX 		= gameObject.transform.localScale.x * fZoom;
		m_fEndZoomY 		= gameObject.transform.localScale.y * fZoom;
		m_fEndZoomZ 		= gameObject.transform.localScale.z * fZoom;
		
		m_fSpeedZoomX 		= (m_fEndZoomX - m_fPosZoomX) / (SCALE_STEP * m_fSpeedRatio);
		m_fSpeedZoomY 		= (m_fEndZoomY - m_fPosZoomY) / (SCALE_STEP * m_fSpeedRatio);
		m_fSpeedZoomZ 		= (m_fEndZoomZ - m_fPosZoomZ) / (SCALE_STEP * m_fSpeedRatio);
		gameObject.transform.localScale = new Vector3( m_fPosZoomX , m_fPosZoomY, m_fPosZoomZ );
	}
	
	/// <summary>
	/// 떨어지는 모션(축소,확대 x)
	/// fOffset : 떨어지기 시작하는 높이
	/// </summary>
	public void Drop( float fOffset, float fSpeed = 1.0f)
	{
		m_iType				= DROP;
		m_fSpeedRatio 		= fSpeed;
		
		m_fEndY				= gameObject.transform.localPosition.y;
		m_fPosY				= gameObject.transform.localPosition.y + fOffset;
		
		// Simulates a fall in steps: each step the speed grows by DROP_GRAVITY / fSpeed and y
		// drops by the speed. From the top, the first steps fall 0.25, 0.5 and 0.75.
		m_fGravity			= 0;
		m_iDropNumber		= 0;
		while( true )
		{
			m_fGravity		+= DROP_GRAVITY / m_fSpeedRatio;
			m_fPosY 		-= m_fGravity;
			if( m_fPosY < m_fEndY )
			{
				// On passing the target at a speed above 1, the speed is reversed and cut to a
				// quarter, e.g. 5 becomes -1.25. The next step adds 0.25, so y rises by 1.0.
				if( m_fGravity > 1 ) // 스프링 모션 연출중~
				{
					m_fGravity	= -m_fGravity * DROP_REBOUND;
				}
				else // 끝~
				{
					// Slow enough to settle: the final sample is the exact target.
					m_fDropY[m_iDropNumber++] 	= m_fEndY;
					break;
				}
			}
			// Clamps the sample after a bounce, so no recorded y lies below the target.
			if( m_fPosY < m_fEndY ) 
			{
				m_fPosY 	= m_fEndY;
			}
			
			m_fDropY[m_iDropNumber++] = m_fPosY;
			// When the buffer fills, the last entry is forced to the target, so the drop always
			// ends in place.
			if( m_iDropNumber == m_fDropY.Length ) 
			{
				m_fDropY[m_iDropNumber-1] = m_fEndY;
				break;
			}
		}
		
		gameObject.transform.localPosition = new Vector3( gameObject.transform.localPosition.x, m_fPosY);
	}
	
	/// <summary>
	/// MonoBehaviour.Update. Update is called once per frame
	/// </summary>
	void Update() 
	{
		if( m_bCompleted ) return;
		// The speed ratio is set only by the Move, Scale and Drop setups, so before any setup it
		// is 0 and nothing runs.
		if( m_fSpeedRatio == 0f ) return;
		switch( m_iType )
		{
		case LEFTIN:
		case LEFTOUT:
			
			float t = Time.realtimeSinceStartup - m_fTimer;
			if( t > m_fPlayTime )
			{
				t = m_fPlayTime;
				// Guarded by !m_bCompleted, so each transition lowers the shared count only once.
				if( !m_bCompleted && m_iCount>0 ) --m_iCount;
				m_bCompleted = true;
				
			}
			// Sine ease-out: progress is sin(t / T × 90°). Halfway through, sin 45° ≈ 0.707, so
			// 70.7% of the distance is covered.
			m_fPosX = m_fStartX +	(m_fEndX - m_fStartX) * Mathf.Sin(Mathf.Deg2Rad*(t/m_fPlayTime*90));
			gameObject.transform.localPosition = new Vector3( m_fPosX , m_fPosY);
			
			break;
		
		case TOPIN:
		case TOPOUT:
			
			t = Time.realtimeSinceStartup - m_fTimer;
			if( t > m_fPlayTime )
			{
				t = m_fPlayTime;
				
				if( !m_bCompleted && m_iCount>0 ) --m_iCount;
				m_bCompleted = true;
			}
			
			m_fPosY = m_fStartY + (m_fEndY - m_fStartY) * Mathf.Sin(Mathf.Deg2Rad*(t/m_fPlayTime*90));
			
			gameObject.transform.localPosition = new Vector3( m_fPosX , m_fPosY);
			
			break;
		
		case RIGHTIN:
		case RIGHTOUT:

			t = Time.realtimeSinceStartup - m_fTimer;
			
			if( t > m_fPlayTime )
			{
				t = m_fPlayTime;
				
				if( !m_bCompleted && m_iCount>0 ) --m_iCount;
				m_bCompleted = true;
			}
			
			m_fPosX = m_fStartX +	(m_fEndX - m_fStartX) * Mathf.Sin(Mathf.Deg2Rad*(t/m_fPlayTime*90));

			gameObject.transform.localPosition = new Vector3( m_fPosX , m_fPosY);

			break;
			
		case BOTTOMIN:
		case BOTTOMOUT:

			t = Time.realtimeSinceStartup - m_fTimer;
			if( t > m_fPlayTime )
			{
				t = m_fPlayTime;
				
				if( !m_bCompleted && m_iCount>0 ) --m_iCount;
				m_bCompleted = true;
			}
			
			m_fPosY = m_fStartY + (m_fEndY - m_fStartY) * Mathf.Sin(Mathf.Deg2Rad*(t/m_fPlayTime*90));
			
			gameObject.transform.localPosition = new Vector3( m_fPosX , m_fPosY);

			break;
			
		case ZOOMIN:

			t = Time.realtimeSinceStartup - m_fTimer;
			
			if( t > m_fPlayTime )
			{
				t = m_fPlayTime;
				
				if( !m_bCompleted && m_iCount>0 ) --m_iCount;
				m_bCompleted = true;
			}				

			m_fPosZoomX			= m_fStartZoomX + (m_fEndZoomX - m_fStartZoomX) * Mathf.Sin ( Mathf.Deg2Rad * (t / m_fPlayTime * 90) );
			m_fPosZoomY			= m_fStartZoomY + (m_fEndZoomY - m_fStartZoomY) * Mathf.Sin ( Mathf.Deg2Rad * (t / m_fPlayTime * 90) );
			m_fPosZoomZ			= m_fStartZoomZ + (m_fEndZoomZ - m_fStartZoomZ) * Mathf.Sin ( Mathf.Deg2Rad * (t / m_fPlayTime * 90) );

			Bounds b				= NGUIMath.CalculateRelativeWidgetBounds( transform );
			float w				 = b.size.x * m_fPosZoomX;
			float h				 = b.size.y * m_fPosZoomY;
			
			// The position is held at the recorded start while the scale changes.
			float x				= m_fStartX;
			float y				= m_fStartY;					
				
			gameObject.transform.localPosition	= new Vector3( x, y );
			gameObject.transform.localScale		= new Vector3( m_fPosZoomX, m_fPosZoomY, m_fPosZoomZ );	
			break;
			
		case ZOOMOUT:

			t = Time.realtimeSinceStartup - m_fTimer;
			
			if( t > m_fPlayTime )
			{
				t = m_fPlayTime;
				
				if( !m_bCompleted && m_iCount>0 ) --m_iCount;
				m_bCompleted = true;
			}
			m_fPosZoomX 		= m_fStartZoomX + (m_fEndZoomX - m_fStartZoomX) * Mathf.Sin ( Mathf.Deg2Rad * (t / m_fPlayTime * 90) );
			m_fPosZoomY 		= m_fStartZoomY + (m_fEndZoomY - m_fStartZoomY) * Mathf.Sin ( Mathf.Deg2Rad * (t / m_fPlayTime * 90) );
			m_fPosZoomZ 		= m_fStartZoomZ + (m_fEndZoomZ - m_fStartZoomZ) * Mathf.Sin ( Mathf.Deg2Rad * (t / m_fPlayTime * 90) );
			
			b				= NGUIMath.CalculateRelativeWidgetBounds( transform );
			w				 = b.size.x * m_fPosZoomX;
			h				 = b.size.y * m_fPosZoomY;

			x				= m_fStartX;
			y				= m_fStartY;
				
			gameObject.transform.localPosition 	= new Vector3( x, y );
			gameObject.transform.localScale 	= new Vector3( m_fPosZoomX, m_fPosZoomY, m_fPosZoomZ );	
			break;
			
		case DROP:
			t = Time.realtimeSinceStartup - m_fTimer;
			
			if( t > m_fPlayTime )
			{
				t = m_fPlayTime;
				
				if( !m_bCompleted && m_iCount>0 ) --m_iCount;
				m_bCompleted = true;
			}	
			
			// Maps elapsed time to a sample, e.g. with 80 samples and 0.8 s, t = 0.4 gives index
			// 40. At t = T the index would equal the count, so it is clamped to the last sample,
			// which is the target.
			int j = (int)(t * m_iDropNumber / m_fPlayTime);
			if( j >= m_iDropNumber ) 
			{
				j = m_iDropNumber - 1;
			}
			
			gameObject.transform.localPosition = new Vector3( gameObject.transform.localPosition.x, m_fDropY[j]);
			
			break;
		}
	}
	
}
