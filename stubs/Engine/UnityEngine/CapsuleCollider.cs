// Engine stand-in: a capsule collision shape (held state).
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float height = 2f;
		public float radius = 0.5f;
	}
}
