// Stand-in for the Unity engine's Time and Random: time advances a fixed step per frame (EngineLoop.FrameStep times timeScale), and Random is seedable and repeatable.
using System;

namespace UnityEngine
{
	public class Time
	{
		private static float ms_timeScale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 0.333333343f;

		public static float smoothDeltaTime
		{
			get { return deltaTime; }
		}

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
			timeSinceLevelLoad += deltaTime;
			unscaledTime += step;
			realtimeSinceStartup += step;
		}

		internal static void Reset()
		{
			ms_timeScale = 1f;
			time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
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

		public static int seed
		{
			set { InitState(value); }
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

		public static float value
		{
			get { return (float)ms_random.NextDouble(); }
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float a = value * Mathf.PI * 2f;
				float r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float a = value * Mathf.PI * 2f;
				float r = Mathf.Sqrt(1f - z * z);
				return new Vector3(Mathf.Cos(a) * r, Mathf.Sin(a) * r, z);
			}
		}

		public static Vector3 insideUnitSphere
		{
			get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); }
		}

		public static Quaternion rotation
		{
			get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); }
		}
	}
}
