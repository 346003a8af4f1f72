// Engine stand-in: a Java class on the Android bridge (see AndroidJavaObject: no Java here).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
