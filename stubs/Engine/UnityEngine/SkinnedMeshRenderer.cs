// Engine stand-in: a SkinnedMeshRenderer (a Renderer; held state).
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
