// Engine stand-in: what a ray hit (nothing is ever hit here).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}
}
