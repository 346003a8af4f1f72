// Engine stand-in: frame time, advanced by the host each frame.
namespace UnityEngine
{
	public static class Time
	{
		static float s_fTimeScale = 1f;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }

		public static float timeScale
		{
			get { return s_fTimeScale; }
			set { s_fTimeScale = value; }
		}
	}
}
