// Stand-in for Unity's engine API: Random, seeded so that runs repeat.
namespace UnityEngine
{
	public static partial class Random
	{
		static readonly System.Random s_rng = new System.Random(12345);

		// In [0, 1], both ends included as in Unity.
		public static float value { get { return s_rng.Next(0x1000001) / 16777216f; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static int Range(int min, int max)
		{
			if (min == max) return min;
			return min < max ? s_rng.Next(min, max) : s_rng.Next(max + 1, min + 1);
		}
	}
}
