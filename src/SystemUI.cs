/*
 * ChTool drives a character viewer. It orbits the main camera around m_vCenterPos from mouse drag
 * and scroll wheel, and builds a CharacterUI only once both the "Loop" and "TOOL" scene objects
 * exist. It draws a FileBrowser during OnGUI, and the browser's callback passes the chosen path to
 * the CharacterUI. Camera shake jitters the camera around a stored origin. CameraBlack loads a
 * skill camera object that the camera follows each frame until its animation stops, after which
 * the orbit is reset. EffectListInfo is a separate plain holder.
 */
using UnityEngine;
using System;
using Assets.SimpleAndroidNotifications;


public class ChTool : MonoBehaviour
{
	/// <summary>
	/// Stays null until Update finds both scene objects, and is then created only once.
	/// </summary>
	protected CharacterUI     m_pChTool;
	/// <summary>
	/// Non-null while a browser is open; FileSelectedCallback clears it again.
	/// </summary>
	public FileBrowser        m_fileBrowser;
	public GUIStyle           pStyle;
	protected Vector3         m_BeginPos;
	protected bool            m_bBeginClick;
	
	/// <summary>
	/// Orbit state read by SetCamera: distance is clamped to 3..40 and pitch (m_fRotX) to -10..70
	/// degrees.
	/// </summary>
	protected float           m_fDistance;
	protected float           m_fRotX;
	protected float           m_fRotY;
	protected Camera          m_pMainCamera;
	
	protected Color           m_OriginColor;
	
	public Vector3			  m_vCenterPos;
	
	/// <summary>
	/// Remaining shake time; it counts down by deltaTime * m_fDecreaseFactor, and zero means no
	/// shake.
	/// </summary>
	protected float			  m_fCameraShake = 0.0f;
	protected float			  m_fCameraShakeAmount = 0.1f;
	protected float			  m_fDecreaseFactor = 1.0f;
	/// <summary>
	/// Resting camera position that the shake jitters around.
	/// </summary>
	protected Vector3		  m_vOriginPos;
	/// <summary>
	/// Spawned skill camera object and the helper child whose pose the camera copies.
	/// </summary>
	protected GameObject	  m_pSummonScreenObj;
	protected GameObject	  m_pSummonScreenObjChild;
	
	// Use this for initialization
	void Start ( ) 
	{
		GameModelDraw.SetAniNames();
		AniEventManager.SetEventNames();
		
		GameObject obj          = GameObject.Find("Main Camera");
		if( obj != null )
		{
			m_pMainCamera       = obj.GetComponent(typeof(Camera)) as Camera;
			if(m_pMainCamera!= null)
			{
				m_vCenterPos = new Vector3(0.0f,2.5f,0.0f);
			}
			m_pMainCamera.clearFlags = CameraClearFlags.SolidColor;
			// Saved so that CameraOrigin can restore it after CameraBlack turns the background
			// black.
			m_OriginColor = m_pMainCamera.backgroundColor;
		}
		
		m_fRotX		            = 0.0f;
		m_fRotY		            = 270.0f;
		m_fDistance	            = 10.0f;
		// With pitch 0, yaw 270 and distance 10, the offset is (1,0,0)*10, so the camera starts at
		// (10,2.5,0) looking at the centre.
		SetCamera();
	}

	public void OpenFileBrowser(string selType,string strAddFolder)
	{
		// Only one browser may be open at a time.
		if(m_fileBrowser != null )
			return;
		
		m_fileBrowser   = new FileBrowser( 
			                                  new Rect( 100 , 100 , 600, 500 ),
			                                  strAddFolder,
		                                      "Choose File",
		                                      new FileBrowser.FinishedCallback(FileSelectedCallback) );
		m_fileBrowser.SelectionPattern = selType;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_pChTool != null)
		{
			m_pChTool.Update();
		}
		else
		{
			// Until both objects exist, Update returns here, so no camera input is handled in
			// those frames.
			GameObject pLoop        = GameObject.Find("Loop");
			GameObject pTool        = GameObject.Find("TOOL");
			if(pLoop == null )
				return;
			if(pTool == null )
				return;
			
			UIManager pManager      = UIManager.Instance();
			m_pChTool               = new CharacterUI();
			m_pChTool.SetParentUI( pTool );
			m_pChTool.SetParentTool( this );
			pManager.SetParent( pLoop );
			pManager.AddUIChTool( "CHTOOL" , m_pChTool );
			m_pChTool.Create();
		}
		
		if(Input.GetMouseButton(0) )
		{
			if( m_bBeginClick == true )
			{
				// Each pixel of drag turns the view by 0.5 degrees; for example, 20 px to the
				// right adds 10 to the yaw.
				m_fRotY += (Input.mousePosition.x - m_BeginPos.x) * 0.5f;
				m_fRotX -= (Input.mousePosition.y - m_BeginPos.y) * 0.5f;
				
				if(m_fRotX < -10.0f )   m_fRotX = -10.0f;
				else if(m_fRotX > 70.0f) m_fRotX = 70.0f;
				
				// The start point moves every frame, so each frame's delta covers only new mouse
				// movement.
				m_BeginPos = Input.mousePosition;
			}
			else if( !UIManager.Instance().IsNotOverUI() )
				return;
			
			// Reached on a fresh press only when the pointer isn't over UI, so a drag can't start
			// on top of the UI.
			if( Input.GetKeyDown(KeyCode.Mouse0) ) 
			{
				m_bBeginClick = true;
				m_BeginPos = Input.mousePosition;
			}
		}
		else m_bBeginClick = false;

		float fScrollWheel      = Input.GetAxis("Mouse ScrollWheel");
		if( fScrollWheel != 0.0f )
		{
			// One wheel step of 0.1 moves the camera 1.5 units closer.
			m_fDistance -= fScrollWheel * 15.0f;
			if( m_fDistance < 3.0f ) m_fDistance = 3.0f;
			if( m_fDistance > 40.0f ) m_fDistance = 40.0f;
		}

		if(fScrollWheel!=0.0f || m_bBeginClick )
		{
			// While a shake runs, the newly computed orbit position becomes the origin that later
			// jitter centres on.
			if( m_fCameraShake > 0.0f )
				m_pMainCamera.transform.localPosition = m_vOriginPos;
			
			SetCamera();
			
			if( m_fCameraShake > 0.0f )
				m_vOriginPos = m_pMainCamera.transform.localPosition;
		}
		
		UpdateCameraShake(m_vOriginPos);
		
		Animation pAni = null;
		if( m_pSummonScreenObj != null )
			pAni = m_pSummonScreenObj.GetComponent<Animation>();
		
		// Skill camera mode stays active for as long as the spawned object has an Animation.
		if( pAni != null )
		{
			if( m_pSummonScreenObjChild == null )
				return;

			m_pMainCamera.fieldOfView = 21.0f;
			// The helper is unparented for a moment, so its localPosition and eulerAngles read as
			// world values; the camera copies these.
			m_pSummonScreenObjChild.transform.parent = null;

			m_pMainCamera.transform.localPosition    = m_pSummonScreenObjChild.transform.localPosition;
			m_pMainCamera.transform.localEulerAngles = new Vector3(m_pSummonScreenObjChild.transform.eulerAngles.x - 3.6f,m_pSummonScreenObjChild.transform.eulerAngles.y,m_pSummonScreenObjChild.transform.eulerAngles.z);

			m_pSummonScreenObjChild.transform.parent = m_pSummonScreenObj.transform;
			
			UpdateCameraShake(m_pMainCamera.transform.localPosition);

			// The camera keeps following until the animation stops. The object is then destroyed
			// and the orbit resets to pitch 25, yaw 0 and distance 18.51326, which puts the camera
			// at about (0,10.32,-16.78).
			if(pAni.isPlaying == true )
				return;
			
			Destroy( m_pSummonScreenObj );
			m_pSummonScreenObj = null;
			m_pSummonScreenObjChild = null;

			m_fRotX		            = 25.0f;
			m_fRotY		            = 0.0f;
			m_fDistance	            = 18.51326f;
			
			SetCamera();
		}
	}
	
	void OnGUI( ) 
	{
		if( m_fileBrowser != null )
			m_fileBrowser.OnGUI( pStyle );
	}
	
	void FileSelectedCallback( string path )
	{
		// Cleared before OpenFile so that another browser can be opened later.
		m_fileBrowser = null;
		m_pChTool.OpenFile(path);
	}
	
	public void SetCamera()
	{
		if(m_pMainCamera == null )
			return;
		
		// Rotates the backward vector by pitch and yaw to get the unit direction from the centre
		// to the camera.
		Vector3 position          = Quaternion.Euler( m_fRotX, m_fRotY, 0f ) * -Vector3.forward;
		m_pMainCamera.transform.position = m_vCenterPos + position * m_fDistance;
		m_pMainCamera.transform.LookAt( m_vCenterPos );
	}
	
	protected void UpdateCameraShake( Vector3 vPos )
	{
		if(m_fCameraShake==0.0f)
			return;
		
		if( UnityEngine.Time.deltaTime                 == 0.0f ) return;			// 시간멈추기(Default타임 스케일이 0.0f인 상황)
		// The shake also pauses whenever timeScale is not exactly 1.
		if( Time.timeScale                     != 1.0f ) return;
		
		if( m_fCameraShake > 0 )
		{
			m_pMainCamera.transform.localPosition = vPos + UnityEngine.Random.insideUnitSphere * m_fCameraShakeAmount;
			// For example, fTime 0.5 with factor 1 jitters the camera for about half a second
			// within a radius of fAmount.
			m_fCameraShake -= UnityEngine.Time.deltaTime * m_fDecreaseFactor;
		}
		else
		{
			// Once the timer drops below zero, the camera snaps back to vPos and the shake ends.
			m_fCameraShake = 0f;
			m_pMainCamera.transform.localPosition = vPos;
		}
	}
	
	public void PlayCameraShake( float fTime , float fAmount )
	{
		m_vOriginPos = m_pMainCamera.transform.position;
		
		// A running shake is replaced only by a stronger one: with 0.1 active, a request of 0.05
		// is ignored, while 0.2 replaces it and restarts the timer.
		if( m_fCameraShake > 0.0f && fAmount <= m_fCameraShakeAmount )
			return;
		
		m_fCameraShake          = fTime;
		m_fCameraShakeAmount    = fAmount;
	}
	
	
	public void CameraBlack ( string strCamera , bool RightCamera )
	{
		// The background turns black before loading, and it stays black even if the load returns
		// early.
		m_pMainCamera.backgroundColor =Color.black;
		
		ModelLoadData pData = ModelManager.Instance().GetSkillCameraLoad( strCamera , RightCamera );
		if( pData == null )
			return;
		
		GameObject pCameraOrigin = pData.GetLinkObj();
		
		if( pCameraOrigin == null )
			return;
		
		// Any previous skill camera is destroyed before the new one is made.
		if(m_pSummonScreenObj != null )
		{
			Destroy( m_pSummonScreenObj );
			m_pSummonScreenObj      = null;
		}
		
		m_pSummonScreenObj          = Instantiate( pCameraOrigin ) as GameObject;
		m_pSummonScreenObj.name     = "SkillCamera";
		
		m_pSummonScreenObjChild     = new GameObject();
		m_pSummonScreenObjChild.transform.parent            = m_pSummonScreenObj.transform;
		m_pSummonScreenObjChild.transform.localPosition     = new Vector3(0.0f,0.0f,0.0f);
		// Turned 180 degrees, so the camera faces opposite to the loaded object's forward.
		m_pSummonScreenObjChild.transform.localEulerAngles  = new Vector3(0.0f,180.0f,0.0f);
		m_pSummonScreenObjChild.transform.localScale        = Vector3.one;
	}
	
	public void CameraOrigin( )
	{
		// Restores the colour captured in Start.
		m_pMainCamera.backgroundColor = m_OriginColor;;
	}
}

public class EffectListInfo
{
	public string strID;
	public string strFile;
	public GameObject pParent;
	public UIInput pInputID;
	public UIInput pInputFile;
}
