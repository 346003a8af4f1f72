// Engine stand-in: the keys the code reads (engine numbering).
namespace UnityEngine
{
	public enum KeyCode
	{
		Backspace = 8,
		Escape = 27,
		Y = 121,
		Z = 122,
		F1 = 282,
		LeftShift = 304,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325,
	}
}
