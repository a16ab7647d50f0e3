// Stand-in for the Unity engine: its Java-side player class (com.unity3d.player.UnityPlayer) as the Java
// bridge reaches it. It holds the running activity, which runs the code handed to runOnUiThread; here
// the device's UI thread is the thread that hands the code over, so it runs at once.
namespace UnityEngine
{
	[AndroidJavaStandIn("com.unity3d.player.UnityPlayer")]
	internal sealed class UnityPlayer
	{
		static readonly Activity activity = new Activity();

		public static Activity currentActivity
		{
			get { return activity; }
		}

		internal sealed class Activity
		{
			public void runOnUiThread(AndroidJavaRunnable action)
			{
				if (action != null)
					action();
			}
		}
	}
}
