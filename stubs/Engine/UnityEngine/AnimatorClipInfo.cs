// Engine stand-in: a clip an Animator plays, with its weight.
namespace UnityEngine
{
	public struct AnimatorClipInfo
	{
		public AnimationClip clip;
		public float weight;
	}
}
