using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The control points of a curved projectile, one projectile per point.
/// </summary>
public class ProjectileBezierCurveElement
{
	public List<Vector3> m_CurveList = new List<Vector3>();
}
