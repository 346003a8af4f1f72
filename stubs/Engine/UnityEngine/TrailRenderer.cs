// Engine stand-in: a trail renderer (a Renderer; no trail is kept).
namespace UnityEngine
{
	public class TrailRenderer : Renderer
	{
		public void Clear() { }
	}
}
