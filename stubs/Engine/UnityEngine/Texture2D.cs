// Engine stand-in: a 2D texture (blank: size only).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
	}
}
