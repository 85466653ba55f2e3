// Stand-in for UnityEngine.Time: frame and game time as Engine.Step advances them (scaled by timeScale), real time,
// the fixed step.
using System;

namespace UnityEngine
{
	/// <summary>Time as the frame loop sees it.</summary>
	public static class Time
	{
		internal static double s_time;
		internal static double s_fixedTime;
		internal static bool s_inFixedStep;
		private static double s_realtime;
		private static float s_deltaTime;
		private static float s_timeScale = 1f;
		private static float s_fixedDeltaTime = 0.02f;

		/// <summary>Scaled seconds since the last frame (the fixed step inside FixedUpdate).</summary>
		public static float deltaTime { get { return s_inFixedStep ? s_fixedDeltaTime : s_deltaTime; } }

		/// <summary>Scaled game time at the start of this frame (the fixed time inside FixedUpdate).</summary>
		public static float time { get { return (float)(s_inFixedStep ? s_fixedTime : s_time); } }

		/// <summary>Speed of game time; 0 pauses it (WaitForSeconds and the fixed step stop too).</summary>
		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value < 0f ? 0f : value; }
		}

		/// <summary>Unscaled seconds since the start.</summary>
		public static float realtimeSinceStartup { get { return (float)s_realtime; } }

		public static float fixedDeltaTime
		{
			get { return s_fixedDeltaTime; }
			set { s_fixedDeltaTime = value; }
		}

		public static int frameCount { get; private set; }

		internal static void BeginFrame(float a_deltaTime)
		{
			frameCount++;
			s_deltaTime = a_deltaTime * s_timeScale;
			s_time += s_deltaTime;
			s_realtime += a_deltaTime;
		}

		internal static void ResetState()
		{
			s_time = 0;
			s_fixedTime = 0;
			s_inFixedStep = false;
			s_realtime = 0;
			s_deltaTime = 0f;
			s_timeScale = 1f;
			s_fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}
}
