// Engine stand-in: a ray (origin and unit direction).
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_vOrigin;
		Vector3 m_vDirection;

		public Ray(Vector3 origin, Vector3 direction) { m_vOrigin = origin; m_vDirection = direction.normalized; }

		/// <summary>
		/// Read-only here, while Unity's Ray also has setters.
		/// </summary>
		public Vector3 origin { get { return m_vOrigin; } }
		public Vector3 direction { get { return m_vDirection; } }

		public Vector3 GetPoint(float distance) { return m_vOrigin + m_vDirection * distance; }
	}
}
