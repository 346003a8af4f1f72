// Engine stand-in: one clip's playing state in an Animation.
namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public bool enabled;
		public WrapMode wrapMode;

		public float length { get { return clip != null ? clip.length : 0f; } }
	}
}
