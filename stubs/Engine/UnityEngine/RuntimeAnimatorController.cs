// Engine stand-in: an Animator's controller: the clips it holds.
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}
}
