/*
 * Moves this UI object's local position, frame by frame and per axis, toward its starting position
 * or toward a fixed offset from it. Awake records the origin and the target, which is the origin
 * plus m_vTarget. SetMoveUI starts a move, Update steps it until every moving axis arrives, and
 * SetMoveUIForcePos snaps back to the origin and stops.
 */
using UnityEngine;

public class UIMover : MonoBehaviour
{
    protected eNowMoveUIType m_eMoveType = eNowMoveUIType.None;

	/// <summary>
	/// The target is computed once in Awake; SetOriginPos changes only the origin.
	/// </summary>
	protected float[] m_fTargetPos = new float[3];
	protected float[] m_fOriginPos = new float[3];
	protected float[] m_fMoveSpeeds = new float[3];

	public Vector3 m_vTarget = Vector3.zero;
	public Vector3 m_vMoveSpeedPerTick = Vector3.zero;

	void Awake()
    {
		m_fOriginPos[0] = transform.localPosition.x;
		m_fOriginPos[1] = transform.localPosition.y;
		m_fOriginPos[2] = transform.localPosition.z;

        m_fTargetPos[0] = m_fOriginPos[0] + m_vTarget.x;
        m_fTargetPos[1] = m_fOriginPos[1] + m_vTarget.y;
        m_fTargetPos[2] = m_fOriginPos[2] + m_vTarget.z;

        // Made positive because direction comes from comparing goal and position. They are
        // multiplied by Time.deltaTime, so they are units per second, and an axis with speed 0
        // never moves.
        m_fMoveSpeeds[0] = Mathf.Abs(m_vMoveSpeedPerTick.x);
        m_fMoveSpeeds[1] = Mathf.Abs(m_vMoveSpeedPerTick.y);
        m_fMoveSpeeds[2] = Mathf.Abs(m_vMoveSpeedPerTick.z);
	}

    void Update () 
    {
        if (m_eMoveType == eNowMoveUIType.None)
            return;

        float[] fTempTargetPos = new float[3];
        float[] fNowPositions = new float[3];

        fNowPositions[0] = transform.localPosition.x;
        fNowPositions[1] = transform.localPosition.y;
        fNowPositions[2] = transform.localPosition.z;

        int i = 0;

        // Back heads for the origin; any other type heads for the target.
        if (m_eMoveType == eNowMoveUIType.Back)
        {
            for (i = 0; i < 3; ++i)
            {
                fTempTargetPos[i] = m_fOriginPos[i];
            }
        }
        else
        {
            for (i = 0; i < 3; ++i)
            {
                fTempTargetPos[i] = m_fTargetPos[i];
            }
        }

		// Cleared here and restored by any axis still short of its goal. Example: y from 0 to 100
		// at 200/s with 0.1 s frames lands on 100 on the fifth frame and keeps the move. On the
		// sixth frame the reverse step clamps to 100 and the move ends.
		eNowMoveUIType eType = m_eMoveType;
		m_eMoveType = eNowMoveUIType.None;

        for (i = 0; i < 3; ++i )
        {
            if (m_fMoveSpeeds[i] == 0.0f)
                continue;

            //정방향
            if (fTempTargetPos[i] > fNowPositions[i])
            {
                fNowPositions[i] += Time.deltaTime * m_fMoveSpeeds[i];
                if (fNowPositions[i] > fTempTargetPos[i])
                {
                    fNowPositions[i] = fTempTargetPos[i];
                }  
                else
                {
					m_eMoveType = eType;
                }
            }
            //역방향
            else
            {
                fNowPositions[i] += Time.deltaTime * -m_fMoveSpeeds[i];
                if (fNowPositions[i] < fTempTargetPos[i])
                {
                    fNowPositions[i] = fTempTargetPos[i];
                }
                else
                {
					m_eMoveType = eType;
                }
            }
        }

        transform.localPosition = new Vector3(fNowPositions[0], fNowPositions[1], fNowPositions[2]);
    }

	public void SetOriginPos(Vector3 pVec)
	{
		m_fOriginPos[0] = pVec.x;
		m_fOriginPos[1] = pVec.y;
		m_fOriginPos[2] = pVec.z;	
	}

    public void SetMoveUIForcePos()
    {
        transform.localPosition = new Vector3(m_fOriginPos[0], m_fOriginPos[1], m_fOriginPos[2]);
        m_eMoveType = eNowMoveUIType.None;
    }

	public void SetMoveUI(eNowMoveUIType eMoveType)
	{
        // None is ignored, so only SetMoveUIForcePos or arrival stops a move.
        if (eMoveType == eNowMoveUIType.None)
            return;

		m_eMoveType = eMoveType;
   }
}
