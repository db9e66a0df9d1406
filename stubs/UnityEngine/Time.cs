// Stand-in for UnityEngine's Time (the engine is not rebuilt here): every frame lasts 1/60 s of unscaled time.
namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameLength = 1f / 60f;
		internal static double s_Time, s_Unscaled, s_FixedTime, s_LevelLoad;
		internal static int s_FrameCount;
		internal static bool s_InFixed;

		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float unscaledDeltaTime { get { return FrameLength; } }
		public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : FrameLength * timeScale; } }
		public static float time { get { return (float)s_Time; } }
		public static float unscaledTime { get { return (float)s_Unscaled; } }
		public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
		public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoad); } }
		public static int frameCount { get { return s_FrameCount; } }

		internal static void Advance()
		{
			s_Time += FrameLength * timeScale;
			s_Unscaled += FrameLength;
		}
		internal static void Reset()
		{
			s_Time = s_Unscaled = s_FixedTime = s_LevelLoad = 0;
			s_FrameCount = 0;
			s_InFixed = false;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
