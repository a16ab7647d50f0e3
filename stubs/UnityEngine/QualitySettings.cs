// Stand-in for the Unity engine: rendering quality settings.
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;

		public static int antiAliasing { get; set; }
	}
}
