// Stand-in for the Unity engine: the screen's size and orientation settings.
namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Settable here, starting at 1280 by 720; Unity's width and height are read-only.
		/// </summary>
		public static int width { get; set; } = 1280;

		public static int height { get; set; } = 720;

		public static float dpi { get; set; } = 160f;

		public static bool fullScreen { get; set; }

		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

		public static bool autorotateToLandscapeLeft { get; set; } = true;

		public static bool autorotateToLandscapeRight { get; set; } = true;

		public static bool autorotateToPortrait { get; set; }

		public static bool autorotateToPortraitUpsideDown { get; set; }

		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		public static void SetResolution(int newWidth, int newHeight, bool full)
		{
			width = newWidth;
			height = newHeight;
			fullScreen = full;
		}
	}
}
