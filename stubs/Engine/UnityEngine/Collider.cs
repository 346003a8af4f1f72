// Engine stand-in: a collision shape's base (held state; no physics).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}
}
