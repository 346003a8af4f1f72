// Engine stand-in: the engine's random numbers (System.Random underneath).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_pRandom = new System.Random();

		public static int seed
		{
			set { s_pRandom = new System.Random(value); }
		}

		// min inclusive, max exclusive
		public static int Range(int min, int max) { return max <= min ? min : s_pRandom.Next(min, max); }

		// both ends inclusive
		public static float Range(float min, float max) { return min + (float)s_pRandom.NextDouble() * (max - min); }

		public static float value { get { return (float)s_pRandom.NextDouble(); } }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do { v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); } while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}
}
