// Stand-in for the Unity engine's Time and Random: time advances a fixed step per frame (EngineLoop.FrameStep times timeScale), and Random is seedable and repeatable.
using System;

namespace UnityEngine
{
	public class Time
	{
		private static float ms_timeScale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return ms_timeScale; }
			set { ms_timeScale = Math.Max(0f, value); }
		}

		internal static void BeginFrame(float step)
		{
			++frameCount;
			unscaledDeltaTime = step;
			deltaTime = step * ms_timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			ms_timeScale = 1f;
			time = deltaTime = unscaledDeltaTime = 0f;
			frameCount = 0;
		}
	}

	public class Random
	{
		private static System.Random ms_random = new System.Random(0);

		public static void InitState(int seed)
		{
			ms_random = new System.Random(seed);
		}

		/// <summary>Between min and max, both included.</summary>
		public static float Range(float min, float max)
		{
			return min + (float)ms_random.NextDouble() * (max - min);
		}

		/// <summary>From min (included) to max (excluded); min when max is not above it.</summary>
		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			return ms_random.Next(min, max);
		}
	}
}
