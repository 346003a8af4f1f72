// Engine stand-in: an animation clip (blank: no curves; its length in seconds).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}
}
