// Part of the UnityEngine stand-in: Random, a seeded xorshift generator with a fixed default seed (deterministic runs).
using System;

namespace UnityEngine
{
	public static class Random
	{
		public const int DefaultSeed = 12345;
		static uint s0, s1, s2, s3;
		static Random() { InitState(DefaultSeed); }

		public static void InitState(int seed)
		{
			// Spread the seed over the four state words (never all zero).
			uint v = (uint)seed;
			s0 = v; s1 = s0 * 1812433253u + 1; s2 = s1 * 1812433253u + 1; s3 = s2 * 1812433253u + 1;
			if ((s0 | s1 | s2 | s3) == 0) s3 = 1;
		}

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// A number in [0, 1], both ends included.
		public static float value { get { return (float)(Next() / (double)uint.MaxValue); } }

		// Float range: max is included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// Int range: max is excluded; min == max gives min; min > max gives a number in (max, min].
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return (int)(min + (long)(Next() % (ulong)((long)max - min)));
			return (int)(min - (long)(Next() % (ulong)((long)min - max)));
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (p.sqrMagnitude <= 1f) return p;
				}
			}
		}
	}
}
