// Part of the stand-in for Unity's engine API (UnityEngine.Time): the clock, advanced by EngineHost one fixed step a frame.
namespace UnityEngine
{
	public static class Time
	{
		static float s_timeScale = 1f;
		static double s_time;
		static double s_unscaledTime;

		/// <summary>Game time at the start of this frame (scaled by timeScale).</summary>
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		/// <summary>Unscaled time of the host's clock: the same fixed steps as the frames, so runs are repeatable.</summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value < 0f ? 0f : value; }
		}

		/// <summary>True once _clock has come to _due; a ten-thousandth of a second is let pass for float rounding of the steps.</summary>
		internal static bool Reached(float _clock, float _due)
		{
			return _clock + 0.0001f >= _due;
		}

		internal static void Reset()
		{
			s_time = 0d;
			s_unscaledTime = 0d;
			time = 0f;
			deltaTime = 0f;
			unscaledTime = 0f;
			unscaledDeltaTime = 0f;
			realtimeSinceStartup = 0f;
			frameCount = 0;
			s_timeScale = 1f;
		}

		internal static void Advance(float _step)
		{
			frameCount++;
			unscaledDeltaTime = _step;
			s_unscaledTime += _step;
			unscaledTime = (float)s_unscaledTime;
			realtimeSinceStartup = (float)s_unscaledTime;
			deltaTime = _step * s_timeScale;
			s_time += deltaTime;
			time = (float)s_time;
		}
	}
}
