// Stand-in for the Unity engine: code handed to the Android side to run.
namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();
}
