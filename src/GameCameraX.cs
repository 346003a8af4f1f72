/*
 * Plays a brief zoom onto one unit. StartCameraMove saves the main camera's position, field of
 * view, clear settings and time scale, hides the map and effect camera, and arms the sequence.
 * Update, called each frame, then eases in, holds, eases back and restores everything. Init must
 * supply the main camera first, since StartCameraMove uses it without a check. Callers poll
 * GetDraw and read GetFinish once to see the end.
 */
using UnityEngine;

public class GameCameraX {
	Camera m_pMainCamera;
	Camera m_pEffCamera;
	GameScene m_pGameScene = null;
	
	public CameraClearFlags m_pOriginClearFlags;
	public Color m_CameraBackgroundColor;
	
	/// <summary>
	/// Phase: 0 ease in, 1 hold, 2 ease out, 3 return to idle; m_fTime is seconds within the
	/// current phase.
	/// </summary>
	int m_nState;
	float m_fTime;
	bool m_bFinish;
	
	Vector3 m_vecStartCameraPt;
	Vector3 m_vecEndCameraPt;
	GameUnit m_pTagetUnit = null;
	/// <summary>
	/// Start-to-target offset with y halved; phase 0 adds it and phase 2 subtracts it.
	/// </summary>
	Vector3 m_vecGap;
	bool m_bDraw;
	float m_fStartFOV;
	float m_fEndFOV;
	float m_fStartTimeScale;
	
	public GameCameraX() {
	}
	
	public void Init(Camera pMainCamera, Camera pEffCamera) {
		if(pMainCamera == null)
			return;
		
		m_pMainCamera = pMainCamera;
		m_pEffCamera = pEffCamera;
		
		m_nState = 0;
		m_bFinish = false;
		m_bDraw = false;
	}
	
	public void StartCameraMove(GameUnit pTagetUnit) {
		if(pTagetUnit == null)
			return;
		
		m_pGameScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
		
		if(m_pGameScene == null)
			return;
		
		// The z distance from the camera to where its view line meets local y = 0, so height 10
		// looking down at 45 degrees gives 10; subtracting it below puts the view's ground point
		// 0.8 beyond the unit in z, before the height change.
		float fHeight = Mathf.Abs(m_pMainCamera.transform.localPosition.y / m_pMainCamera.transform.forward.y * m_pMainCamera.transform.forward.z);
		
		m_fStartFOV = m_pMainCamera.fieldOfView;
		m_vecStartCameraPt = m_pMainCamera.transform.localPosition;
		m_pTagetUnit = pTagetUnit;
		
		m_vecEndCameraPt = new Vector3(	m_pTagetUnit.GetDraw().GetPosition().x,
										m_pMainCamera.transform.localPosition.y + m_pTagetUnit.GetDraw().FindAttachBone(BoneType.MiddleBone).position.y,
										m_pTagetUnit.GetDraw().GetPosition().z + 0.8f - fHeight);
		
		m_vecGap = m_vecEndCameraPt - m_pMainCamera.transform.localPosition;
		// Only half the middle bone's height is climbed.
		m_vecGap.y /= 2;
		
		m_pOriginClearFlags =  m_pMainCamera.clearFlags;
		m_pMainCamera.clearFlags = CameraClearFlags.SolidColor;
		m_CameraBackgroundColor = m_pMainCamera.backgroundColor;
		m_pMainCamera.backgroundColor = Color.black;
		
		if(m_pGameScene.m_pMapObj != null) {
			m_pGameScene.m_pMapObj.SetActive(false);
		}
		
		if(m_pEffCamera != null) {
			m_pEffCamera.gameObject.SetActive(false);
		}
		
		m_fStartTimeScale = Time.timeScale;
		m_nState = 0;
		m_fTime = 0.0f;
		m_bFinish = false;
		m_bDraw = true;
	}
	
	/// <summary>
	/// True only during ease-in and hold.
	/// </summary>
	public bool GetDraw() {
		if(m_bDraw == false)
			return false;
		
		if(m_pGameScene == null)
			return false;
		
		if(m_nState >= 2)
			return false;
		
		return true;
	}
	
	/// <summary>
	/// Read-and-clear: true once per finished sequence.
	/// </summary>
	public bool GetFinish() {
		bool bFinish = m_bFinish;
		m_bFinish = false;
		return bFinish;
	}
	
	public void Update() {
		if(m_pMainCamera == null)
			return;
		
		if(m_bDraw == false)
			return;
		
		if(m_pGameScene == null)
			return;
		
		// Seconds per phase; the zero entry lets phase 3 run on the frame after phase 2 ends.
		float[] fChangeTime = { 0.3f, 1.5f, 0.3f, 0.0f };
		
		float fHeightFOV = 8.5f;
		float fHeightTimeScale = 0.1f;
		
		// Unscaled time keeps phases in real seconds while timeScale is lowered.
		m_fTime += Time.unscaledDeltaTime;
		
		// Clamping lets the sine factor reach exactly 1 on a phase's last frame.
		if(m_fTime >= fChangeTime[m_nState]) {
			m_fTime = fChangeTime[m_nState];
		}
		
		switch(m_nState) {
		case 0:
			// sin(pi/2 * t/T) eases from 0 to 1; at t 0.15 of 0.3 it is about 0.707, so a start
			// FOV of 60 becomes about 60 + (8.5 - 60) * 0.707 = 23.6.
			m_pMainCamera.transform.localPosition = new Vector3(	m_vecStartCameraPt.x + (m_vecGap.x) * Mathf.Sin(Mathf.PI / 2.0f * m_fTime / fChangeTime[m_nState]),
																m_vecStartCameraPt.y + (m_vecGap.y) * Mathf.Sin(Mathf.PI / 2.0f * m_fTime / fChangeTime[m_nState]),
																m_vecStartCameraPt.z + (m_vecGap.z) * Mathf.Sin(Mathf.PI / 2.0f * m_fTime / fChangeTime[m_nState]));
			m_pMainCamera.fieldOfView = m_fStartFOV + (fHeightFOV - m_fStartFOV) * Mathf.Sin(Mathf.PI / 2.0f * m_fTime / fChangeTime[m_nState]);
			
			Time.timeScale = m_fStartTimeScale + (fHeightTimeScale - m_fStartTimeScale) * Mathf.Sin(Mathf.PI / 2.0f * m_fTime / fChangeTime[m_nState]);
			
			// The reached values become the base for the hold and the ease-out.
			if(m_fTime >= fChangeTime[m_nState]) {
				m_vecEndCameraPt = m_pMainCamera.transform.localPosition;
				m_fEndFOV = m_pMainCamera.fieldOfView;
				
				fHeightTimeScale = Time.timeScale;
				
				m_fTime = 0.0f;
				m_nState ++;
			}
			
			break;
		case 1:
			m_pMainCamera.transform.localPosition = m_vecEndCameraPt;
			m_pMainCamera.fieldOfView = m_fEndFOV;
			
			Time.timeScale = fHeightTimeScale;
			
			if(m_fTime >= fChangeTime[m_nState]) {
				m_fTime = 0.0f;
				m_nState ++;
			}
			break;
		case 2:
			// Subtracting the gap from the reached point brings the camera back to its start.
			m_pMainCamera.transform.localPosition = new Vector3(	m_vecEndCameraPt.x - (m_vecGap.x) * Mathf.Sin(Mathf.PI / 2.0f * m_fTime / fChangeTime[m_nState]),
																m_vecEndCameraPt.y - (m_vecGap.y) * Mathf.Sin(Mathf.PI / 2.0f * m_fTime / fChangeTime[m_nState]),
																m_vecEndCameraPt.z - (m_vecGap.z) * Mathf.Sin(Mathf.PI / 2.0f * m_fTime / fChangeTime[m_nState]));
			m_pMainCamera.fieldOfView = m_fEndFOV - (fHeightFOV - m_fStartFOV) * Mathf.Sin(Mathf.PI / 2.0f * m_fTime / fChangeTime[m_nState]);
			
			Time.timeScale = fHeightTimeScale + (1.0f - fHeightTimeScale) * Mathf.Sin(Mathf.PI / 2.0f * m_fTime / fChangeTime[m_nState]);
			
			// Restores the saved camera settings, map and effect camera, and snaps position, FOV
			// and time scale back.
			if(m_fTime >= fChangeTime[m_nState]) {
				m_pMainCamera.clearFlags = m_pOriginClearFlags;
				m_pMainCamera.backgroundColor = m_CameraBackgroundColor;
				
				if(m_pEffCamera != null) {
					m_pEffCamera.gameObject.SetActive(true);
				}
				
				if(m_pGameScene.m_pMapObj != null) {
					m_pGameScene.m_pMapObj.SetActive(true);
				}
				
				m_pMainCamera.transform.localPosition = m_vecStartCameraPt;
				m_pMainCamera.fieldOfView = m_fStartFOV;
				
				Time.timeScale = 1.0f;
				
				m_fTime = 0.0f;
				m_nState ++;
				m_bFinish = true;
			}
			break;
		case 3:
			// Stops Update until the next StartCameraMove.
			m_bDraw = false;
			m_fTime = 0.0f;
			m_nState = 0;
			break;
		}
	}
	
	
}
