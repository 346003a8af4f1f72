// Engine stand-in: the space a move or turn is given in.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1,
	}
}
