// Engine stand-in: a sound clip (blank: no samples, length 0 unless given).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}
}
