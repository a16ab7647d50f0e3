// Stand-in for the Unity engine: frame time, advanced by EngineLoop.Tick.
namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;

		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static float unscaledTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }

		/// <summary>
		/// Equals deltaTime; Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime
		{
			get { return deltaTime; }
		}

		public static float realtimeSinceStartup { get; internal set; }

		public static float timeSinceLevelLoad
		{
			get { return time - levelLoadTime; }
		}

		internal static float levelLoadTime;

		public static int frameCount { get; internal set; }

		public static float fixedDeltaTime { get; set; } = 0.02f;

		/// <summary>
		/// Equals time; Unity's advances in fixedDeltaTime steps.
		/// </summary>
		public static float fixedTime
		{
			get { return time; }
		}

		public static float maximumDeltaTime { get; set; } = 0.3333333f;

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}
	}
}
