// Stand-in for the Unity engine: phone functions; there is no phone here.
namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate()
		{
		}
	}
}
