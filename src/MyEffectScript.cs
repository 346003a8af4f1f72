/*
 * Unity components that drive short visual effects: hiding an object after a delay, fading or
 * randomizing a material's "_TintColor", translating an object, flying it to a target, hiding it
 * in raid stages, and firing events or sounds on a timer. Most derive from Eff_Base and advance
 * their own countdowns each frame by GetDeltaTime(), so their timing follows whatever that method
 * returns. Eff_MoveTarget needs a call order: a SetTarget overload, then SetArriveTime, then Fire;
 * Update stays idle until Fire sets m_bFire and SetArriveTime gives m_fRemainTime a nonzero value.
 * On arrival, Eff_MoveTarget reports its event id, play count and delay to
 * EffectManager.ArriveSkill, which Eff_PlayEvent also calls when its timer runs out.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Effect/Eff_HideTime")]
public class Eff_HideTime : Eff_Base
{
    /// <summary>
    /// Lifetime that Update counts down in place and never restores; once it is 0 or below, the
    /// object is deactivated, and if it is re-enabled it hides again on its next Update.
    /// </summary>
    [SerializeField] private float m_fHideTime = 1f;

    bool bUpdate = true;

    // Use this for initialization
    void Start()
    {                
        
    }    

	// Update is called once per frame
    void Update()
    {
        if (!bUpdate)
        {
            return;
        }
        // Example: with 1 and a per-frame step of 0.25, the fourth Update brings the value to 0
        // and hides the object.
        this.m_fHideTime -= GetDeltaTime();
        if (this.m_fHideTime <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
[AddComponentMenu("Effect/Eff_MaterialAlphaFader")]
public class Eff_MaterialAlphaFader : Eff_Base
{
    /// <summary>
    /// Wait before fading starts, in GetDeltaTime units; 0 starts fading on the first frame.
    /// </summary>
    [SerializeField] private float m_fAfterTime = 0;
    [SerializeField] private bool m_bLoop = false;
    [SerializeField] private bool m_bRevert = false;
    /// <summary>
    /// Alpha change per GetDeltaTime unit; with the default begin alpha of 0.5 and speed 1, alpha
    /// reaches 0 after 0.5 units.
    /// </summary>
    [SerializeField] private float m_fFadeSpeed = 1f;
    /// <summary>
    /// Current alpha, changed every frame; Start keeps its serialized value in m_fSaveBeforeAlpha
    /// as the loop's reset point.
    /// </summary>
    [SerializeField] private float m_fBeginTintAlpha = 0.5f;
    
    protected float m_fSaveAfterTime = 0;
   
    protected float m_fSaveFadeTime = 0;

    float m_fRemainTime;
    float m_fSaveBeforeAlpha;
	// Use this for initialization
	void Start ()
    {
        // All saved copies come from the serialized values before any frame has modified them.
        m_fRemainTime = m_fAfterTime;
        
        m_fSaveBeforeAlpha = m_fBeginTintAlpha;
        m_fSaveFadeTime = m_fFadeSpeed;

        m_fSaveAfterTime = m_fAfterTime;
    }

    // Update is called once per frame
    void Update()
    {
        // The delay runs once; clearing m_fAfterTime when the countdown ends keeps this branch
        // from running again.
        if (m_fAfterTime > 0)
        {
            m_fRemainTime -= GetDeltaTime();
            if (m_fRemainTime > 0)
            {
                return;
            }
            m_fAfterTime = 0;
        }
        if (!m_bRevert)
        {
            
            // Fades down; without looping, alpha stops at 0 and stays there on later frames.
            m_fBeginTintAlpha -= GetDeltaTime() * m_fFadeSpeed;            

            if (m_fBeginTintAlpha <= 0 && !m_bLoop)
            {
                m_fBeginTintAlpha = 0;
            }
        }
        else
        {
            m_fBeginTintAlpha += GetDeltaTime() * m_fFadeSpeed;
            
            if (m_fBeginTintAlpha >= m_fSaveBeforeAlpha && !m_bLoop)
            {
                m_fBeginTintAlpha = 0;
            }
        }

        // The renderer is fetched every frame; without one, alpha still advances but is not
        // applied and the loop reset below is skipped.
        Renderer Rend = GetComponent<Renderer>();
        if (Rend == null || Rend.material == null)
        {
            return;
        }
        
        // RGB is forced to white, so only the alpha carries the effect.
        Rend.material.SetColor("_TintColor", new Color(1,1,1,m_fBeginTintAlpha));

        // The loop reset comes after the color is written, so the last frame of a cycle can show
        // an alpha below 0; for example 0.02 minus a step of 0.05 writes -0.03, then alpha jumps
        // back to the saved value.
        if (!m_bRevert)
        {
            if (m_fBeginTintAlpha <= 0 && m_bLoop)
            {
                m_fBeginTintAlpha = m_fSaveBeforeAlpha;
            }
        }
        else
        {
            if (m_fBeginTintAlpha >= m_fSaveBeforeAlpha && m_bLoop)
            {
                m_fBeginTintAlpha = 0;
            }
        }
    }

    /// <summary>
    /// The argument divides the saved speed, so larger values slow the fade: saved 1 with fSpeed 2
    /// gives 0.5, and fSpeed 200 gives 0.005, raised to the 0.01 floor.
    /// </summary>
    public void SetSpeed(float fSpeed)
    {
        m_fFadeSpeed = m_fSaveFadeTime / fSpeed;

        if (m_fFadeSpeed < 0.01f)
        {
            m_fFadeSpeed = 0.01f;
        }

        // Update reads m_fAfterTime and m_fRemainTime, not this field, so a delay already counting
        // down is unchanged.
        if (m_fSaveAfterTime != 0)
        {
            m_fSaveAfterTime = m_fSaveFadeTime / fSpeed;
        }
    }
}



[AddComponentMenu("Effect/Eff_MaterialColorRandomizer")]
public class Eff_MaterialColorRandomizer : MonoBehaviour
{    
    [SerializeField] private List<Color> m_pChangeColor = new List<Color>();

    // Use this for initialization
    void Start()
    {
        // A null or empty list leaves the material as it was.
        if (m_pChangeColor == null || m_pChangeColor.Count <= 0)
        {
            return;
        }
        // The int overload of Random.Range excludes the upper bound, so the index is always from 0
        // to Count - 1.
        int iColorIndex = Random.Range(0, m_pChangeColor.Count);

        // Renderer.material gives this renderer its own material instance, so the picked color
        // does not spread to other objects that share the asset.
        Renderer Rend = GetComponent<Renderer>();
        if (Rend == null || Rend.material == null)
        {
            return;
        }
        // Only applied once, in Start, so each instance keeps a single random pick.
        Rend.material.SetColor("_TintColor", m_pChangeColor[iColorIndex]);        
    }         
}


[AddComponentMenu("Effect/Eff_MaterialDiffuseFader")]
public class Eff_MaterialDiffuseFader : Eff_Base
{
    [SerializeField] private float m_fAfterTime = 0;
    [SerializeField] private bool m_bLoop = false;
    [SerializeField] private bool m_bRevert = false;
    /// <summary>
    /// Length of a full fade in GetDeltaTime units; alpha moves linearly over this span.
    /// </summary>
    [SerializeField] private float m_fFadeTime = 1f;
    /// <summary>
    /// Target alpha for the fade; Start saves it in m_fSaveBeforeAlpha, then reuses this field as
    /// the current alpha.
    /// </summary>
    [SerializeField] private float m_fBeginTintAlpha = 1f;
    /// <summary>
    /// First stage: until it runs out, Update only counts it down; the starting color is captured
    /// when it expires.
    /// </summary>
    [SerializeField] private float m_fDelayTime = 0f;

	/// <summary>
	/// Holds the after-time wait first, then the time left in the current fade cycle.
	/// </summary>
	float m_fRemainTime;
	/// <summary>
	/// Tint color captured when fading begins; its alpha is the fixed start point of every
	/// interpolation.
	/// </summary>
	Color m_OriginColor;
	float m_fSaveBeforeAlpha;

    protected float m_fSaveAfterTime = 0;

    protected float m_fSaveFadeTime = 0;

	// Use this for initialization
	void Start ()
    {
        // With a positive after time the timer first holds that wait; otherwise it starts on the
        // fade directly.
        if (m_fAfterTime > 0)
        {
            m_fRemainTime = m_fAfterTime;
        }
        else
        {
            m_fRemainTime = m_fFadeTime;
        }
        if (m_fFadeTime < 0)
        {
            m_fFadeTime = 0.1f;
        }
        if (m_fAfterTime < 0)
        {
            m_fAfterTime = 0;
        }

        m_fSaveBeforeAlpha = m_fBeginTintAlpha;

        m_fSaveAfterTime = m_fAfterTime;
        m_fSaveFadeTime = m_fFadeTime;

        // A normal fade starts at the configured alpha and goes toward 0; a reverted one starts at
        // 0 and rises to the configured alpha.
        if (!m_bRevert)
        {
            m_fBeginTintAlpha = m_fSaveBeforeAlpha;
        }
        else
        {
            m_fBeginTintAlpha = 0;
        }

		Renderer Rend = GetComponent<Renderer>();
		if(Rend == null || Rend.material == null)
		{
			return;
		}
		// Without a delay, the starting alpha is written now, keeping RGB, and read back so
		// m_OriginColor matches what the material stores; with a delay, Update does this when the
		// delay expires.
		if ( m_fDelayTime == 0 )
		{
			m_OriginColor = Rend.material.GetColor("_TintColor");

            Rend.material.SetColor("_TintColor", new Color(m_OriginColor.r, m_OriginColor.g, m_OriginColor.b, m_fBeginTintAlpha));

            m_OriginColor = Rend.material.GetColor("_TintColor");
		}
    }

    // Update is called once per frame
    void Update()
    {
        // Without a renderer nothing advances, not even the delay.
        Renderer Rend = GetComponent<Renderer>();
		if(Rend == null || Rend.material == null)
		{
			return;
		}

		// The frame on which the delay ends captures the color and returns, so the after-time wait
		// or the fade begins on the next frame.
		if ( m_fDelayTime > 0.0f )
		{
			m_fDelayTime -= GetDeltaTime();
			if ( m_fDelayTime <= 0.0f )
			{
				m_fDelayTime = 0;

				m_OriginColor = Rend.material.GetColor("_TintColor");

				Rend.material.SetColor("_TintColor", new Color(m_OriginColor.r, m_OriginColor.g, m_OriginColor.b, m_fBeginTintAlpha));
				
				m_OriginColor = Rend.material.GetColor("_TintColor");
			}

			return ;
		}

        // During the after-time wait the timer holds that wait; once it ends it is reloaded with
        // the fade time and m_fAfterTime is cleared so the wait happens once.
        m_fRemainTime -= GetDeltaTime();
        if (m_fAfterTime > 0)
        {
            if (m_fRemainTime > 0)
            {
                return;
            }
            m_fAfterTime = 0;
            m_fRemainTime = m_fFadeTime;
        }
        
        // Stops changing the material once the fade is finished: at 0 for a normal fade, at the
        // saved alpha for a reverted one.
        if (!m_bRevert)
        {
            if (m_OriginColor.a <= 0 || m_fBeginTintAlpha == 0)
            {
                return;
            }
        }
        else
        {
            if (m_OriginColor.a >= m_fSaveBeforeAlpha || m_fBeginTintAlpha == m_fSaveBeforeAlpha)
            {
                return;
            }   
        }
        // Elapsed fade time; example: fade time 2 and remaining 1.5 give 0.5, a quarter of the
        // fade.
        float m_pNowTime = m_fFadeTime - m_fRemainTime;
        if (!m_bRevert)
        {            
            // Linear from the captured alpha to 0: captured 1 at a quarter gives 0.75. The timer
            // is not clamped, so alpha can go below 0; without looping it is held at 0, which ends
            // fading through the check above.
            m_fBeginTintAlpha = m_OriginColor.a - (m_OriginColor.a * (m_pNowTime / m_fFadeTime));

            if (m_fBeginTintAlpha <= 0 && !m_bLoop)
            {
                m_fBeginTintAlpha = 0;
            }
        }
        else
        {
            // Linear from the captured alpha up to the saved one: captured 0, saved 1, at a
            // quarter gives 0.25.
            m_fBeginTintAlpha = m_OriginColor.a + ((m_fSaveBeforeAlpha - m_OriginColor.a) * (m_pNowTime / m_fFadeTime));

            if (m_fBeginTintAlpha >= m_fSaveBeforeAlpha && !m_bLoop)
            {
                m_fBeginTintAlpha = m_fSaveBeforeAlpha;
            }
        }

        // RGB always comes from the captured color, so only transparency changes.
        Rend.material.SetColor("_TintColor", new Color(m_OriginColor.r, m_OriginColor.g, m_OriginColor.b, m_fBeginTintAlpha));

        // When looping, both alpha and the timer reset after the frame is drawn, so the next frame
        // starts a new cycle from elapsed 0.
        if (!m_bRevert)
        {
            if (m_fBeginTintAlpha <= 0 && m_bLoop)
            {
                m_fBeginTintAlpha = m_fSaveBeforeAlpha;
                m_fRemainTime = m_fFadeTime;
            }
        }
        else
        {
            if (m_fBeginTintAlpha >= m_fSaveBeforeAlpha && m_bLoop)
            {
                m_fBeginTintAlpha = 0;
                m_fRemainTime = m_fFadeTime;
            }
        }
    }

    /// <summary>
    /// Same scaling as the alpha fader: fade time 1 with fSpeed 2 becomes 0.5, with a floor of
    /// 0.01.
    /// </summary>
    public void SetSpeed(float fSpeed)
    {
        m_fFadeTime = m_fSaveFadeTime / fSpeed;

        if (m_fFadeTime < 0.01f)
        {
            m_fFadeTime = 0.01f;
        }

        if (m_fSaveAfterTime != 0)
        {
            m_fSaveAfterTime = m_fSaveFadeTime / fSpeed;
        }
    }
}



[AddComponentMenu("Effect/Eff_Move")]
public class Eff_Move : Eff_Base
{
    [SerializeField] private float m_TransSpeedX;
    [SerializeField] private float m_TransSpeedZ;
    [SerializeField] private float m_TransSpeedY = 1f;
    [SerializeField] private bool m_bLocal = true;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Translate defaults to Space.Self, so in local mode the speeds follow the object's own
        // axes; otherwise they are world axes.
        if (m_bLocal)
        {
            // Speed is distance per GetDeltaTime unit; the default Y speed of 1 moves one unit per
            // unit of time.
            transform.Translate(new Vector3(m_TransSpeedX, m_TransSpeedY, m_TransSpeedZ) * GetDeltaTime());
        }
        if (!m_bLocal)
        {
            transform.Translate(new Vector3(m_TransSpeedX, m_TransSpeedY, m_TransSpeedZ) * GetDeltaTime(), Space.World);
        }
    }
}
[AddComponentMenu("Effect/Eff_MoveTarget")]
public class Eff_MoveTarget : Eff_Base
{
    [SerializeField] private GameObject m_pTarget;   
    /// <summary>
    /// Flight duration; SetArriveTime replaces it with a value kept between 0.1 and 2.
    /// </summary>
    [SerializeField] private float m_fTargetArriveTime = 0.5f;
    [SerializeField] public string m_strArriveEffect = string.Empty;
    /// <summary>
    /// Scales the arc height: height is distance * m_fG / 100, capped at 5.
    /// </summary>
    [SerializeField] private float m_fG = 15f;
    [SerializeField] public eMoveTargetType m_eMoveType = eMoveTargetType.eMove_Directly;
    [SerializeField]private float m_fWaveSize = 1.0f;
    /// <summary>
    /// Passed to ArriveSkill; Fire turns values of 0 or below into 1.
    /// </summary>
    [SerializeField]private int m_iPlayMaxCount = 1;
    [SerializeField]private float m_fPlayAfterTime = 0.1f;


    // 오더측의 위치
    public Vector3 m_OrderPos;
    /// <summary>
    /// Before SetBezierPos it is an offset relative to the flight direction; afterwards it is the
    /// world control point.
    /// </summary>
    public Vector3 m_BezierPos;
    // 도달위치
    public Vector3 m_TargetPos;
	// 원래 있었던 위치
    protected Vector3 m_OriginPos;
	// 속도
    protected Vector3 m_vVelocity;

    /// <summary>
    /// Time left in flight; Update does nothing while it is exactly 0, and only SetArriveTime gives
    /// it a positive value.
    /// </summary>
    protected float m_fRemainTime;

    /// <summary>
    /// Peak extra height of the parabola, reached halfway through the flight.
    /// </summary>
    protected float m_pParaboiaH;

    public int m_iEventID = 0;

    public bool m_bFire = false;
    // is Target of orignal height
    public bool m_bOriginalTagetPt = false;

    /// <summary>
    /// When true and the target object still exists, Update re-reads its position every frame so
    /// the effect follows a moving target.
    /// </summary>
    protected bool m_bTargetObject = true;
    // is bezier moving
    public bool m_bBezierPos = false;
    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// Fire re-targets when m_pTarget is set, using the stored order position and the +1 height
    /// offset (bY false); SetArriveTime must still have been called for Update to move the object.
    /// </summary>
    public void Fire()
    {
        if( m_pTarget != null )
        {
            SetTarget(m_OrderPos, m_pTarget, false);
        }
        if (m_iPlayMaxCount <= 0)
        {
            m_iPlayMaxCount = 1;
        }
        // Rotation is zeroed here, which replaces the yaw set by SetTarget; Update orients the
        // object with LookAt while moving.
        transform.eulerAngles = new Vector3(0, 0, 0);

        // The flag keeps an offset that SetBezierPos has already converted from being converted a
        // second time.
        if (!m_bBezierPos)
        {
            if (m_eMoveType == eMoveTargetType.eMove_Bezier)
            {
                SetBezierPos(m_BezierPos);
            }
        }

        m_bFire = true;
    }
    /// <summary>
    /// Needs m_OrderPos and m_TargetPos set first, because the offset is turned by the heading from
    /// one to the other.
    /// </summary>
    public void SetBezierPos(Vector3 BezierPos)
    {
        m_bBezierPos = true;

		m_BezierPos = BezierPos;        
		// Heading in degrees from 0 up to 360, converted to radians for the rotation below.
		float radian = RotateTowardsPosition(m_OrderPos,m_TargetPos) * Mathf.Deg2Rad;
        // Turns the offset's x/z by the heading; example: heading 90 and offset (2,1,0) give fRetx
        // 0 and fRetz 2, so the control point becomes order position + (0,1,2), with y added
        // unrotated.
        float fRetx = Mathf.Cos(radian) * m_BezierPos.x - Mathf.Sin(radian) * m_BezierPos.z;
        float fRetz = Mathf.Sin(radian) * m_BezierPos.x + Mathf.Cos(radian) * m_BezierPos.z;

        m_eMoveType = eMoveTargetType.eMove_Bezier;
        m_BezierPos = new Vector3(m_OrderPos.x + fRetx, m_OrderPos.y + m_BezierPos.y, m_OrderPos.z + fRetz);
    }
	// 타켓을 세트
    public void SetTarget(Vector3 vOrderPos, GameObject pTargetObj, bool bY)
    {
        // pTargetObj must be non-null because its transform is read below; the flight starts from
        // this object's current position.
        m_bOriginalTagetPt = bY;
        m_pTarget = pTargetObj;
        m_bTargetObject = true;
        // The origin must be stored first, because SetTargetPos compares the target against
        // m_OriginPos.z.
        SetOriginPos(vOrderPos, transform.position);
        SetTargetPos(pTargetObj.transform.position);
        
		Vector3 localTargetPosition = transform.InverseTransformPoint( m_TargetPos );
		
		// Atan2(x, z) gives the angle from local forward toward +x, in degrees after conversion.
		float tan = Mathf.Atan2(localTargetPosition.x, localTargetPosition.z) * Mathf.Rad2Deg;
		
		gameObject.transform.eulerAngles = new Vector3(0, tan, 0);

        // Uses the current m_fTargetArriveTime; SetArriveTime recomputes these values with the
        // final duration.
        GetVelocitiy(m_TargetPos);
    }
	// 속도를 얻는다.
    public void GetVelocitiy(Vector3 vTargetPos)
    {
        // Reads m_TargetPos and m_OriginPos, not its parameter. Example: x distance 10 over 0.5
        // gives 20, and the vertical value is 15 * 0.46 * 0.5 = 3.45.
        float fVel_X = 0.0f;
        float fVel_Y = 0.0f;
        float fVel_Z = 0.0f;

        fVel_X = (m_TargetPos.x - m_OriginPos.x) / m_fTargetArriveTime;
        fVel_Y = m_fG * (m_fTargetArriveTime - 0.04f) * 0.5f;
        fVel_Z = (m_TargetPos.z - m_OriginPos.z) / m_fTargetArriveTime;

        m_vVelocity = new Vector3(fVel_X, fVel_Y, fVel_Z);

        // Example: distance 20 with m_fG 15 gives 20 / 6.67 = 3; any distance over about 33.3
        // reaches the 5 cap.
        m_pParaboiaH = Vector3.Distance(m_OriginPos, m_TargetPos) / (100.0f / m_fG);
		
        if (m_pParaboiaH > (10 * 0.5f))
        {
            m_pParaboiaH = (10 * 0.5f);
        }
    }
	// 도달할 시간을 세트한다.
    public void SetArriveTime(float fMoveSpeed)
    {
        // Must follow SetTarget, because the duration comes from the origin-target distance;
        // fMoveSpeed is time per unit of distance.
        float fResult = 0;
        float fDist = Vector3.Distance(m_OriginPos, m_TargetPos);

        // Distances under 1 use a fixed 0.01 factor instead of the speed; the result is then
        // clamped to 0.1..2 seconds, and m_fRemainTime starts at the clamped value.
        if (fDist < 1.0f)
        {
            fResult = fDist * 0.01f;
        }
        else
        {
            // Example: distance 10 with 0.05 gives 0.5; distance 50 gives 2.5, clamped to 2.
            fResult = fDist * fMoveSpeed;
        }

        m_fTargetArriveTime = fResult;

        if (m_fTargetArriveTime > 2f)
        {
            m_fTargetArriveTime = 2f;
        }
        if (m_fTargetArriveTime < 0.1f)
        {
            m_fTargetArriveTime = 0.1f;
        }
        // Remaining time is taken after the clamp, so progress starts at the origin.
        m_fRemainTime = m_fTargetArriveTime;

        // Recomputes velocity and arc height for the new duration.
        GetVelocitiy(m_TargetPos);
    }
    // 목표위치를 세트
    public void SetTarget(Vector3 vOrderPos, Vector3 vTargetPos)
    {
        // Fixed-point target: with m_bTargetObject false, Update keeps this position even if
        // objects move.
        SetOriginPos(vOrderPos, transform.position);
        SetTargetPos(vTargetPos);
        m_bTargetObject = false;

		Vector3 localTargetPosition = transform.InverseTransformPoint( m_TargetPos );

		float tan = Mathf.Atan2(localTargetPosition.x, localTargetPosition.z) * Mathf.Rad2Deg;

		gameObject.transform.eulerAngles = new Vector3(0, tan, 0);

        GetVelocitiy(m_TargetPos);
    }
	// 목표위치를 세트한다.
    public void SetTargetPos(Vector3 vPos)
    {
        // Positions with z above 100 are treated as a band shifted by 1000; a target in the other
        // band is moved into the origin's band. Example: origin z 5 and target z 1010 give 10;
        // origin z 1005 and target z 10 give 1010.
        if (vPos.z > 100f)
        {
            if (m_OriginPos.z > 100f)
            {
                m_TargetPos = vPos;
            }
            else
            {
                m_TargetPos = new Vector3(vPos.x, vPos.y, vPos.z - 1000f);
            }
        }
        else
		{
			if (m_OriginPos.z > 100f)
            {
				m_TargetPos = new Vector3(vPos.x, vPos.y, vPos.z + 1000f);
            }
            else
            {
			    m_TargetPos = vPos;
            }
        }
    }
	// 시작위치를 세트
    public void SetOriginPos(Vector3 vOrderPos, Vector3 vPos)
    {
        // The flight starts at vPos; vOrderPos is stored separately as the base for the Bezier
        // control point.
        m_OriginPos = vPos;
        m_OrderPos = new Vector3(vOrderPos.x, vOrderPos.y ,vOrderPos.z);
    }    

    // Update is called once per frame
    void Update()
    {
        // Nothing moves before Fire.
        if (!m_bFire)
        {
            return;
        }
        // Arrival sets the timer to exactly 0, so this check stops the arrival handling from
        // running again while the delayed Destroy is pending.
        if (m_fRemainTime == 0)
        {
            return;
        }
        Vector3 vRotate = new Vector3(1, 0, 0);
        Vector3 TargetPos = m_TargetPos;
        
        // Unity's bool check on m_pTarget is false for a destroyed object, which leaves the last
        // computed m_TargetPos in use.
        if (m_bTargetObject && m_pTarget)
        {
            // The tracked point is one unit above the target unless the original height was asked
            // for.
            float fHeightAppend = 1.0f;
            if( m_bOriginalTagetPt == true )
            {
                fHeightAppend = 0;
            }
            // Same z-band remapping as SetTargetPos, applied to the live position.
            if (m_pTarget.transform.position.z > 100f)
            {
                if (m_OriginPos.z > 100f)
                {                    
                    TargetPos = new Vector3(m_pTarget.transform.position.x, m_pTarget.transform.position.y + fHeightAppend,  m_pTarget.transform.position.z);
				}
				else
				{
				    TargetPos= new Vector3(m_pTarget.transform.position.x, m_pTarget.transform.position.y + fHeightAppend , m_pTarget.transform.position.z - 1000f);
                }
            }
            else
			{
				if (m_OriginPos.z > 100f)
				{
			            TargetPos = new Vector3(m_pTarget.transform.position.x, m_pTarget.transform.position.y + fHeightAppend, m_pTarget.transform.position.z + 1000f);
                }
				else
				{
                    TargetPos = new Vector3(m_pTarget.transform.position.x, m_pTarget.transform.position.y + fHeightAppend, m_pTarget.transform.position.z);
                }
            }
        }

        // Clamped so elapsed time never passes the duration.
        m_fRemainTime -= GetDeltaTime();

        if (m_fRemainTime < 0)
        {
            m_fRemainTime = 0;
        }

        // Elapsed flight time; example: duration 0.5 and remaining 0.2 give 0.3, which is 60%
        // progress.
        float fGetPoint = m_fTargetArriveTime - m_fRemainTime;
        
        // Every move type snaps exactly onto the target on arrival.
        if (fGetPoint >= m_fTargetArriveTime)
        {
            if (m_eMoveType == eMoveTargetType.eMove_Directly)
            {
                transform.position = TargetPos;
            }            
			else if (m_eMoveType == eMoveTargetType.eMove_Parabola)
			{
				float fPosX;
				float fPosY;
				float fPosZ;
				
				fPosX = TargetPos.x;
				fPosY = TargetPos.y;
				fPosZ = TargetPos.z;
				transform.position = new Vector3(fPosX, fPosY, fPosZ);
            }
            else if (m_eMoveType == eMoveTargetType.eMove_Bezier)
            {
                transform.position = TargetPos;
            }

            m_fRemainTime = 0;
            
            // The object lives 0.1 longer; the zeroed timer keeps Update idle during that time.
            Destroy(gameObject, 0.1f);
            
            if (m_strArriveEffect != string.Empty)
            {
                if (m_eMoveType == eMoveTargetType.eMove_Directly)
                {
                    // A direct flight puts the arrival effect at height 0.05 below the target's
                    // x/z; other types use the snapped position.
                    TargetPos = new Vector3(TargetPos.x, 0.05f, TargetPos.z);
                }
                else 
                {
                    TargetPos = transform.position;
                }
                EffectManager.Instance().PlayEffect(m_strArriveEffect, TargetPos, 0, 1);
            }            

            // Reported on every arrival, including those with no arrival effect.
            EffectManager.Instance().ArriveSkill(m_iEventID, m_iPlayMaxCount, m_fPlayAfterTime);
        }
        else
        {
            if (m_eMoveType == eMoveTargetType.eMove_Directly)
            {
                // Straight linear interpolation from origin to target by the progress ratio.
                transform.position = new Vector3(m_OriginPos.x + (TargetPos.x - m_OriginPos.x) * (fGetPoint / m_fTargetArriveTime),
                                                    m_OriginPos.y + (TargetPos.y - m_OriginPos.y) * (fGetPoint / m_fTargetArriveTime),
                                                    m_OriginPos.z + (TargetPos.z - m_OriginPos.z) * (fGetPoint / m_fTargetArriveTime));
                transform.LookAt  (TargetPos);
            }
            else if (m_eMoveType == eMoveTargetType.eMove_Parabola)
            {
                // A linear path plus a sine bump: with height 3, progress 0.5 adds 3, and at 0 or
                // 1 it adds nothing.
                float fHeight = m_OriginPos.y + (TargetPos.y - m_OriginPos.y) * fGetPoint / m_fTargetArriveTime + m_pParaboiaH * Mathf.Sin(fGetPoint * Mathf.PI / m_fTargetArriveTime);
                
                float fPosX = m_OriginPos.x + (TargetPos.x - m_OriginPos.x) * fGetPoint / m_fTargetArriveTime;
                float fPosY = fHeight;
                float fPosZ = m_OriginPos.z + (TargetPos.z - m_OriginPos.z) * fGetPoint / m_fTargetArriveTime;
                
                transform.position = new Vector3(fPosX, fPosY, fPosZ);
                // Looks at a point 0.05 time units ahead on the same arc, so the object faces
                // along its path.
                float fLookAt = fGetPoint + 0.05f;
                
                fPosX = m_OriginPos.x + (TargetPos.x - m_OriginPos.x) * fLookAt / m_fTargetArriveTime;
                fHeight = m_OriginPos.y + (TargetPos.y - m_OriginPos.y) * fLookAt / m_fTargetArriveTime + m_pParaboiaH * Mathf.Sin(fLookAt * Mathf.PI / m_fTargetArriveTime);                
                fPosZ = m_OriginPos.z + (TargetPos.z - m_OriginPos.z) * fLookAt / m_fTargetArriveTime;
                
                transform.LookAt(new Vector3(fPosX, fHeight, fPosZ));
            }
            else if (m_eMoveType == eMoveTargetType.eMove_Bezier)
            {
                // Quadratic Bezier parameter, clamped to 0..1; at t 0.5 the point is 0.25 origin +
                // 0.5 control + 0.25 target.
                float t = (fGetPoint) / (m_fTargetArriveTime);

                if (t <= 0)
                {
                    t = 0;
                }
                if (t >= 1)
                {
                    t = 1;
                }

                Vector3 P1 = m_OriginPos;
                Vector3 P2 = m_BezierPos;
                Vector3 P3 = TargetPos;

                float resX = (1 - t) * (1 - t) * P1.x + 2 * t * (1 - t) * P2.x + t * t * P3.x;
                float resY = (1 - t) * (1 - t) * P1.y + 2 * t * (1 - t) * P2.y + t * t * P3.y;
                float resZ = (1 - t) * (1 - t) * P1.z + 2 * t * (1 - t) * P2.z + t * t * P3.z;

                transform.position = new Vector3(resX, resY, resZ); 
                transform.LookAt(TargetPos);                
            }
        }
    }

    /// <summary>
    /// Yaw of the direction in degrees from +z, going toward +x: a target along +x gives 90 and one
    /// along -x gives 270.
    /// </summary>
    public float RotateTowardsPosition(Vector3 vPos,Vector3 vTargetPos)
	{
		Vector3 targetDir = vTargetPos - vPos;
		
		float angle = Vector3.Angle (Vector3.forward, targetDir);

		// For forward and up, the cross-product test reduces to the sign of targetDir.x, so a
		// negative x mirrors the 0..180 angle into 180..360.
		if (AngleDir(Vector3.forward, targetDir, Vector3.up) == -1)
		{
            angle = 360 - angle;
            // Keeps a near-zero angle near 0 instead of just under 360.
            if (angle > 359.9999f)
            {
                angle -= 360f;
            }
            return angle;
		}
		else
		{
            return angle;
		}


	}

    /// <summary>
    /// Returns 1 or -1 for the side of fwd that targetDir lies on around up, and 0 when the triple
    /// product is exactly 0.
    /// </summary>
    public int AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up) {

        Vector3 perp = Vector3.Cross(fwd, targetDir);

        float dir = Vector3.Dot(perp, up);

        if (dir > 0.0) {
            return 1;
        } else if (dir < 0.0) {
            return -1;
        } else {
            return 0;
        }

    }

    Vector3 rotateXYZ(Vector3 in_vec, Vector3 dir)
    {
        Vector3 HNormal = dir.normalized;
        Vector3 RefVec = new Vector3(in_vec.x, in_vec.y, in_vec.z);
        // The implicit conversion sets w to 0, so only the rotation part of the matrix affects the
        // vector.
        Vector4 vResult = RefVec;

        // Three angles in radians taken from the normalized direction, one per axis pair.
        float angleX = Mathf.Atan2(HNormal.z, HNormal.y);
        float angleY = Mathf.Atan2(HNormal.x, HNormal.z);
        float angleZ = Mathf.Atan2(HNormal.y, HNormal.x);

        RefVec = rotateXYZ(vResult, angleX, angleY, angleZ);

    // 라디안을 오일러 각도로 다시 되돌린다.
        angleX = (float)(angleX * 180 / 3.141592);
        angleY = (float)(angleY * 180 / 3.141592);
        angleZ = (float)(angleZ * 180 / 3.141592);

        return RefVec;
    }

    Vector3 rotateXYZ(Vector3 in_vec, float angleX, float angleY, float angleZ) {
        Vector3 out_vec = new Vector3(in_vec.x, in_vec.y, in_vec.z);

        Vector4 vResult = out_vec;

        // Multiplied onto a column vector, so the Z rotation is applied first, then Y, then X.
        Matrix4x4 m4 = rotateX(angleX) * rotateY(angleY) * rotateZ(angleZ);

        out_vec = (Vector4)(m4 * vResult);

        return out_vec;
    
    }

    /// <summary>
    /// Standard rotation about the x axis by angle radians.
    /// </summary>
    Matrix4x4 rotateX(float angle) {
        Matrix4x4 out_matrix = Matrix4x4.identity;

        float cosinus = Mathf.Cos(angle);
        float sinus = Mathf.Sin(angle);

        out_matrix.m11 = cosinus;
        out_matrix.m12 = -sinus;
        out_matrix.m21 = sinus;
        out_matrix.m22 = cosinus;

        return out_matrix;
    }
    Matrix4x4 rotateY(float angle) {
        Matrix4x4 out_matrix = Matrix4x4.identity;

        float cosinus = Mathf.Cos(angle);
        float sinus = Mathf.Sin(angle);

        out_matrix.m00 = -sinus;
        out_matrix.m02 = cosinus;
        out_matrix.m20 = cosinus;
        out_matrix.m22 = sinus;

        return out_matrix;
    }
    /// <summary>
    /// Standard rotation about the z axis by angle radians.
    /// </summary>
    Matrix4x4 rotateZ(float angle) {
        Matrix4x4 out_matrix = Matrix4x4.identity;

        float cosinus = Mathf.Cos(angle);
        float sinus = Mathf.Sin(angle);

        out_matrix.m00 = cosinus;
        out_matrix.m01 = -sinus;
        out_matrix.m10 = sinus;
        out_matrix.m11 = cosinus;

        return out_matrix;
    }
}


[AddComponentMenu("Effect/Eff_NoneUseRaidEffect")]
public class Eff_NoneUseRaidEffect : MonoBehaviour
{            
    protected bool bRaid = false;

    // Use this for initialization
    void Start()
    {        
        // Only in the game scene: raid stages and the conquest raid type hide the effect by moving
        // it far below instead of deactivating it.
        if (SceneManager.Instance().IsNowScene(SceneType.EScene_Game))
        {
            GameScene pGameScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;

            if (DataManager.Instance().IsRaidType(pGameScene.GetNowStageType()) || pGameScene.GetNowStageType() == EPlaySlotType.EPlaySlotType_ConquestRaid)
            {
                bRaid = true;
            }

            if (bRaid)
            {
                gameObject.transform.localPosition = new Vector3(0, -10000f, 0);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame so a later position change cannot bring the effect back into view.
        if (bRaid)
        {
            gameObject.transform.localPosition = new Vector3(0, -10000f, 0);
        }
    }	

    public void SetActive()
    {
        
    }
}

[AddComponentMenu("Effect/Eff_PlayEvent")]
public class Eff_PlayEvent : Eff_Base
{
    [SerializeField] private float m_fPlayTime;
    [SerializeField] private float m_fPlayAfterTime = 0.1f;
    [SerializeField] private int m_iPlayMaxCount = 1;
    [SerializeField] private bool m_bPlayCameraFirst = true;
    [SerializeField] private bool m_bPlayCamera = false;
    [SerializeField] private float m_fCameraTime = 1.0f;
    [SerializeField] private float m_fCameraAmount = 0.5f;

    protected int m_iPlayCount = 0;
	/// <summary>
	/// Starts at m_fPlayTime; Update counts it down until the first event.
	/// </summary>
	protected float m_fRemainTime;
	protected GameObject[] m_pTargets;
	public int m_iEventID = 0;

	// Use this for initialization
	void Start()
    {
        // A play time of 0 fires the event at once in Start and turns off the Update countdown.
        m_fRemainTime = m_fPlayTime;
        if (m_fPlayTime == 0)
        {
            PlayEvent();
        }

        if (m_iPlayMaxCount <= 0)
        {
            m_iPlayMaxCount = 1;
        }
    }	

	/// <summary>
	/// Ensures the event still fires once when the object is destroyed before the timer ran out.
	/// </summary>
	void OnDestroy()
	{
		if ( m_iPlayCount == 0 )
		{
            PlayEvent();
		}
	}

    // Update is called once per frame
    void Update()
    {
        if (m_iPlayMaxCount == 1 && m_iPlayCount > 0)
        {
            return;
        }
        if (m_fPlayTime == 0)
        {
            return;
        }
        // Update fires only while the count is 0, so it raises at most one event per instance.
        if (m_iPlayCount == 0)
		{
            m_fRemainTime -= GetDeltaTime();
            if (m_fRemainTime <= 0)
            {
                PlayEvent();
            }
        }
    }

    private void PlayEvent()
    {
        // The count is raised first, so the camera check below sees 1 on the first call.
        m_iPlayCount++;
        EffectManager.Instance().ArriveSkill(m_iEventID, m_iPlayMaxCount, m_fPlayAfterTime);
        m_fRemainTime = m_fPlayTime;
        if (m_bPlayCamera)
        {
            if (m_bPlayCameraFirst == false || (m_bPlayCameraFirst == true && m_iPlayCount == 1))
            {
                GameScene pGameScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;

                if (pGameScene != null)
                {
                    // The amount is scaled down, so the default 0.5 shakes by 0.01.
                    pGameScene.PlayCameraShake(m_fCameraTime, m_fCameraAmount * 0.02f);
                }
            }
        }
    }

    public void SetAddTargetCount(int iCount)
	{
		// Replaces any earlier array; SetTarget indexes must be below this count.
		m_pTargets = new GameObject[iCount];
	}
	public void SetTarget(GameObject pTargetObj, int iCount)
	{
		m_pTargets[iCount] = pTargetObj;
	}
}
[AddComponentMenu("Effect/Eff_PlaySound")]
public class Eff_PlaySound : Eff_Base
{
    [SerializeField] private float m_fPlayTime;
    [SerializeField] public string m_SoundID = string.Empty;
    [SerializeField] private bool m_bPlayOnce = true;

    protected bool m_bPlay;

    protected float m_fRemainTime;
    // Use this for initialization
    void Start()
    {
        // Time before the first play, and the interval between repeats when m_bPlayOnce is false.
        m_fRemainTime = m_fPlayTime;
    }

    // Update is called once per frame
    void Update()
    {
        // In repeat mode PlaySound reloads the timer, so with play time 2 the sound plays at 2, 4,
        // 6 and so on.
        if (m_bPlayOnce && m_bPlay)
        {
            return;
        }
        m_fRemainTime -= GetDeltaTime();

        if (m_fRemainTime <= 0)
        {
            PlaySound();
        }
    }

    private void PlaySound()
    {
        // Marked as played before the ID check, so an empty ID still ends once mode; in repeat
        // mode the timer stays at 0 or below and this method runs every frame.
        m_bPlay = true;
        if (string.IsNullOrEmpty(m_SoundID))
        {
            return;
        }
        m_fRemainTime = m_fPlayTime;
        SoundManager SM = SoundManager.Instance();
        if (SM != null)
        {
            SM.PlayEffect(m_SoundID, false);
        }
    }
}
