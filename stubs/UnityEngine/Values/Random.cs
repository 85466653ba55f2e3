// Stand-in for UnityEngine.Random: Unity's global random generator (int Range excludes max).
namespace UnityEngine
{
	public static class Random
	{
		private static int s_seed = System.Environment.TickCount;
		private static System.Random s_random = new System.Random(s_seed);

		/// <summary>Setting the seed restarts the sequence, so the same seed gives the same numbers.</summary>
		public static int seed
		{
			get { return s_seed; }
			set { s_seed = value; s_random = new System.Random(value); }
		}

		/// <summary>A whole number in [min, max): max is never returned; min is returned when max &lt;= min.</summary>
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return s_random.Next(min, max);
		}
	}
}
