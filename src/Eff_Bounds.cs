//
// 게임오브젝트 무브!
//
using UnityEngine;

[AddComponentMenu("Effect/Eff_Bounds")]

public class Eff_Bounds : Eff_Base
{
	private enum eANGLE
	{
		X = 0, Y = 1, Z = 2
	};
	
	private Transform trans;
	/// <summary>
	/// Centre of the swing, captured in Awake; each axis moves between this value minus and plus
	/// vMovePos.
	/// </summary>
	private Vector3 vOriginalPos;
	/// <summary>
	/// Per-axis direction flags, flipped by MoveBounds through ref; they start false, so every axis
	/// first heads to its minus end.
	/// </summary>
	private bool bAddX, bAddY, bAddZ;
	[SerializeField]
	private bool bBounds;
	public Vector3 vMovePos = Vector3.zero;
	public Vector3 vMoveSpeed = Vector3.one * 5.0f;
	
	private void Awake()
	{
		trans = transform;
		vOriginalPos = trans.localPosition;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	float MoveBounds(float fSour, float fDest, float fSpeed, ref bool bAdd)
	{
		if (bAdd)
		{
			if (bBounds)
			{
				// Eased mode: each frame closes deltaTime * speed / 2 of the remaining gap (speed
				// 5 at 60 fps closes about 4%), and snaps once within 0.1 so the end is reached
				// and the direction flips.
				fSour = Mathf.Lerp(fSour, fDest, (Time.deltaTime * fSpeed) / 2.0f);
				
				if (fDest <= fSour + 0.1)
				{
					fSour = fDest;
					bAdd = false;
				}
			}
			else
			{
				// Linear mode moves fSpeed units per second and is clamped at the end point before
				// reversing.
				fSour += Time.deltaTime * fSpeed;
				
				if (fDest <= fSour)
				{
					fSour = fDest;
					bAdd = false;
				}
			}
		}
		else
		{
			if (bBounds)
			{
				fSour = Mathf.Lerp(fSour, fDest, (Time.deltaTime * fSpeed) / 2.0f);
				
				if (fDest >= fSour - 0.1)
				{
					fSour = fDest;
					bAdd = true;
				}
			}
			else
			{
				fSour -= Time.deltaTime * fSpeed;
				
				if (fDest >= fSour)
				{
					fSour = fDest;
					bAdd = true;
				}
			}
		}
		
		return fSour;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float fX = trans.localPosition.x;
		float fY = trans.localPosition.y;
		float fZ = trans.localPosition.z;
		
		// A zero amplitude leaves that axis where it is.
		if (vMovePos.x != 0)
		{
			if (bAddX)
			{
				fX = MoveBounds(fX, vOriginalPos.x + vMovePos.x, vMoveSpeed.x, ref bAddX);
			}
			else
			{
				fX = MoveBounds(fX, vOriginalPos.x - vMovePos.x, vMoveSpeed.x, ref bAddX);
			}
		}
		
		if (vMovePos.y != 0)
		{
			if (bAddY)
			{
				fY = MoveBounds(fY, vOriginalPos.y + vMovePos.y, vMoveSpeed.y, ref bAddY);
			}
			else
			{
				fY = MoveBounds(fY, vOriginalPos.y - vMovePos.y, vMoveSpeed.y, ref bAddY);
			}
		}
		
		if (vMovePos.z != 0)
		{
			if (bAddZ)
			{
				fZ = MoveBounds(fZ, vOriginalPos.z + vMovePos.z, vMoveSpeed.z, ref bAddZ);
			}
			else
			{
				fZ = MoveBounds(fZ, vOriginalPos.z - vMovePos.z, vMoveSpeed.z, ref bAddZ);
			}
		}
		
		trans.localPosition = new Vector3(fX, fY, fZ);
	}
}
