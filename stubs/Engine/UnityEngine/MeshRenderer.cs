// Engine stand-in: a MeshRenderer (a Renderer; held state).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
