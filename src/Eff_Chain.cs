/*
 * Draws a beam from this object to a target as a chain of EffectManager elements laid end to end.
 * Update follows the start transform, refreshes the target position and grows m_fMoveDist over
 * m_fTargetArriveTime; CalcChainElement then adds or removes elements to fit that length. On
 * arrival EffectManager.ArriveSkill is called once and the object is destroyed after
 * m_fDestroyTime. SetArriveTime must be called first, since Update does nothing while
 * m_fRemainTime is zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Effect/Eff_Chain")]
public class Eff_Chain : Eff_Base 
{	
	public int m_iEventID = 0;
	
	protected Vector3 m_vOrderPosition = new Vector3();
	protected Transform m_pOrderTrans;
	protected GameObject m_pTarget;
	[SerializeField]
	public string m_strElementID = string.Empty;
	[SerializeField]
	private float m_fElementSize = 1.0f;
	/// <summary>
	/// Spacing between consecutive elements along local z; when it is smaller than m_fElementSize,
	/// neighbours overlap.
	/// </summary>
	[SerializeField]
	private float m_fElementOffset = 0.95f;
	[SerializeField]
	private float m_fDestroyTime = 1.0f;
	protected float m_fMoveDist = 0.0f;
	protected List<EffectElement> m_pChains = new List<EffectElement>();
	protected float m_fTargetArriveTime = 0.1f;
	
	[SerializeField]
	private int m_iPlayMaxCount = 1;
	[SerializeField]
	private float m_fPlayAfterTime = 0.1f;
	
	// 추가된 타이머.
	protected float m_fRemainTime = 0.0f;
	protected Vector3 m_TargetPos = new Vector3();
	protected Transform m_TargetTrans = null;

	// 타겟이 동일하면 false, 변경되었다면 true.
	protected bool m_bArrive;
	
	//------------------------------------------------------------
	// 생명주기.
	void Start()
	{
	}
	
	public void SetArriveTime(float fTime)
	{
		if (fTime <= 0.0f)
		{
			m_fTargetArriveTime = 0.1f;
		}
		else 
		{
			m_fTargetArriveTime = fTime;
		}
			
		// Restarts the countdown Update runs on; a non-positive time falls back to 0.1 s.
		m_fRemainTime = m_fTargetArriveTime;
	}
	
	
	
	public void SetTarget(GameObject pTarget)
	{
		m_pTarget = pTarget;
		
		if (m_pTarget != null)
		{
			// Uses the target's local position raised by 1, whereas SetTargetTransform uses world
			// position.
			SetTargetPos(new Vector3(m_pTarget.transform.localPosition.x,
					m_pTarget.transform.localPosition.y + 1.0f, m_pTarget.transform.localPosition.z));
		}
	}
	
	public void SetTargetTransform(Transform pTrans)
	{
		m_TargetTrans = pTrans;
		
		if (m_TargetTrans != null)
		{
			SetTargetPos(m_TargetTrans.position);
		}
	}
	
	// ~추가된 타이머.
	
	public void SetStartPosition(Vector3 vPos)
	{
		m_vOrderPosition = new Vector3(vPos.x, vPos.y, vPos.z);
		m_pOrderTrans = null;
	}
	
	public void SetStartPosition(Transform pTrans)
	{
		m_pOrderTrans = pTrans;
	}
	
	// 타겟은 오브젝트기에 Y 값 조절.
	public void SetTargetPos(Vector3 vPos)
	{
		// 만약 자기 스킬이 상대 스킬이라면, 파란색 스킬은 1000을 빼고, 붉은색 스킬은 1000을 더해서 그림이 똑바로 나오는 문제를 해결함.
		if (transform.position.z > 100)
		{
			// 적이라면..
			if (vPos.z > 100)
			{
				m_TargetPos = new Vector3(vPos.x, vPos.y, vPos.z);
			}
			else															// 아군이라면..
			{
				// This beam is in the band beyond z 100 but the target is not, so the target is
				// shifted 1000 into that band, e.g. z 5 becomes 1005; the branch below does the
				// reverse.
				m_TargetPos = new Vector3(vPos.x, vPos.y, vPos.z + 1000);
			}
		}
		else
		{
			if (vPos.z > 100)		// 적이라면..
			{
				m_TargetPos = new Vector3(vPos.x, vPos.y, vPos.z - 1000);
			}
			else															// 아군이라면..
			{
				m_TargetPos = new Vector3(vPos.x, vPos.y, vPos.z);
			}
		}
	}
	
	void Update ()
	{
		// Zero means SetArriveTime was never called or the countdown has run out; in the latter
		// case updates stop after the arrival frame.
		if (m_fRemainTime == 0.0f)
		{
			return;
		}

		if (m_pOrderTrans != null)
		{
			transform.position = m_pOrderTrans.position;
		}
		
		if (m_TargetTrans != null)
		{
			SetTargetPos(m_TargetTrans.position);
		}
		else if (m_pTarget != null)
		{
			SetTargetPos(new Vector3(m_pTarget.transform.localPosition.x,
					m_pTarget.transform.localPosition.y + 1.0f, m_pTarget.transform.localPosition.z));
		}
		
		float fDist = Vector3.Distance(gameObject.transform.position, m_TargetPos);
		
		m_fRemainTime -= GetDeltaTime();
		if (m_fRemainTime < 0.0f)
		{
			m_fRemainTime = 0.0f;
		}
		
		float fPrev = (m_fTargetArriveTime - m_fRemainTime);
		// fPrev is elapsed time and fTemp the matching share of the current distance: arrive time
		// 0.5, remaining 0.3 and distance 10 give fPrev 0.2 and fTemp 4.
		float fTemp = (fPrev / m_fTargetArriveTime) * fDist;
		
		// 예외처리.
		// 거리의 값이 이동하는 값보다 크다.
		// 오브젝트의 중심이 타겟과 정확히 일치하는건 불가능해 보임.
		if (fTemp < m_fMoveDist)
		{
			// When the target has come closer than the length already drawn, the arrive time drops
			// below fPrev, so the check below reports arrival this same frame.
			m_fTargetArriveTime = fPrev - 0.1f;
		}
		// ~
		
		if (fPrev >= m_fTargetArriveTime)
		{
			// m_bArrive limits ArriveSkill and the delayed Destroy to a single call.
			if (!m_bArrive)
			{
				EffectManager.Instance().ArriveSkill(m_iEventID, m_iPlayMaxCount, m_fPlayAfterTime);
				
				Destroy(gameObject, m_fDestroyTime);
			}
			
			m_bArrive = true;
		}
		else
		{
			m_fMoveDist = fTemp;
		}
		
		if (m_bArrive)
		{
			m_fMoveDist = Vector3.Distance(gameObject.transform.localPosition, m_TargetPos);
		}
		
		transform.LookAt(m_TargetPos);
		CalcChainElement();
	}
	
	void CalcChainElement()
	{
		int preCount = m_pChains.Count;
		// Distance 3.0, offset 0.95 and size 1.0 give 3 whole steps with 0.15 left; since 0.15
		// exceeds the 0.05 overlap, a fourth element is requested. A zero count is raised to one.
		int iCount = (int)(m_fMoveDist / m_fElementOffset);
		
		float fRemainDist = m_fMoveDist - (m_fElementOffset * iCount);
		
		if (iCount == 0 || fRemainDist > (m_fElementSize - m_fElementOffset))
		{
			iCount += 1;
		}
		
		
		int i = 0;
		if (iCount < m_pChains.Count)
		{
			i = m_pChains.Count;
			for (; i > iCount; --i)
			{
				EffectManager.Instance().DestroyEffect(m_pChains[i - 1]);
				m_pChains.RemoveAt(i - 1);
			}
		}
		else if (iCount > m_pChains.Count)
		{
			i = m_pChains.Count;
			for (; i < iCount; ++i)
			{
				EffectElement pNewElement = EffectManager.Instance().PlayEffect(m_strElementID, Vector3.zero, 0.0f, 1.0f);
				
				// If no element can be made, growth stops for this frame and is tried again on the
				// next.
				if (pNewElement == null || pNewElement.m_pEffectLink == null)
				{
					break;
				}

#region		// 이펙트 부모 오브젝트 지정
				// Element 0 hangs from this transform; each later one hangs from the previous
				// element's link, m_fElementOffset ahead along z, forming the chain.
				if (i != 0)
				{
					if (m_pChains[i - 1].m_pEffectLink != null)
					{
						EffectManager.Instance().SetEffectAttachTrans(pNewElement,
							m_pChains[i - 1].m_pEffectLink.transform, 
							new Vector3(0.0f, 0.0f, m_fElementOffset));
					}
				}
				else
				{
					EffectManager.Instance().SetEffectAttachTrans(pNewElement, transform);
				}
#endregion
				
				if (pNewElement.m_pEffectLink != null)
				{
					pNewElement.m_pEffectLink.transform.localRotation = Quaternion.identity;
				}
				
				m_pChains.Add(pNewElement);
			}
		}
		
		i = preCount - 1;	// 이전 레이저 개수보다 하나 더 적은 부분부터 레이저를 붙여줌.(새로 만들어진 레이저도 붙여야 하므로)
		for (; i < m_pChains.Count; ++i)
		{
			if (i < 0)
			{
				continue;
			}
			
			if (m_pChains[i] == null || m_pChains[i].m_pEffectLink == null)
			{
				continue;
			}

			// The link is moved to the world origin, then reattached through m_pRefTransForm when
			// its local position is more than 0.1 from its slot: the origin for the first element,
			// m_fElementOffset along z for later ones.
			m_pChains[i].m_pEffectLink.transform.position = Vector3.zero;
			
			if (m_pChains[i].m_pRefTransForm != null)
			{
				if (i == 0 && Vector3.Distance(Vector3.zero, m_pChains[i].m_pEffectLink.transform.localPosition) > 0.1f)
				{
					GameModelDraw.AttachTransform(m_pChains[i].m_pRefTransForm,
						m_pChains[i].m_pEffectLink.transform, Vector3.zero);
				}
				else if (i > 0 && Vector3.Distance(new Vector3(0, 0, m_fElementOffset), m_pChains[i].m_pEffectLink.transform.localPosition) > 0.1f)
				{
					GameModelDraw.AttachTransform(m_pChains[i].m_pRefTransForm,
						m_pChains[i].m_pEffectLink.transform, new Vector3(0.0f, 0.0f, m_fElementOffset));
				}
			}
		}
		
		if( m_pChains.Count > 0 )
		{
			// 이펙트의 처음부분semi-transparency 처리..?
			// Eff_ChainElement 가 붙어있는 파티클 이펙트(?)의 Scale 을 조절하는 것으로 처리함.Orz
			if (m_pChains[0].m_pEffectLink != null)
			{
				// The first element's Eff_ChainElement children get the full size with full draw,
				// the last element's get the leftover distance without it; with one element the
				// second call wins.
				Eff_ChainElement[] pEles = m_pChains[0].m_pEffectLink.gameObject.GetComponentsInChildren<Eff_ChainElement>(true);
				
				if (pEles != null)
				{
					i = 0;
					for (; i < pEles.Length; ++i)
					{
						pEles[i].SetLength(m_fElementSize, true);
					}
				}
			}
			
			// 이펙트의 마지막 부분.
			if (m_pChains[m_pChains.Count - 1].m_pEffectLink != null)
			{
				Eff_ChainElement[] pEles = m_pChains[m_pChains.Count - 1].m_pEffectLink.gameObject.GetComponentsInChildren<Eff_ChainElement>(true);
				
				if (pEles != null)
				{
					i = 0;
					for (; i < pEles.Length; ++i)
					{
						pEles[i].SetLength(fRemainDist, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Yaw from forward to the target in degrees, 0 to 360, with AngleDir choosing the side: a
	/// target 90° to the left gives 270.
	/// </summary>
	public float RotateTowardsPosition( Vector3 vTargetPos )
{
		Vector3 v = vTargetPos - transform.localPosition;
		float ang = Vector3.Angle(Vector3.forward,v);
		if( AngleDir(Vector3.forward,v,Vector3.up) == -1)
	    {
			ang = 360-ang;  
			if( ang > 359.9999F )
	        ang -= 360; 
			  return ang;          
	    }
		return ang;
	}
 
	/// <summary>
	/// Sign of the cross product along up: 1 when targetDir is right of fwd, -1 when left, 0 when
	/// parallel.
	/// </summary>
	public int AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up) {
	    Vector3 perp = Vector3.Cross(fwd, targetDir);
	    float dir = Vector3.Dot(perp, up);
	   
	    if (dir > 0.0)
	    {
	        return 1;
	    } 
	    else if (dir < 0.0) {  return -1;  }
	    else 
	    {   return 0;   }
	}
}
