// Stand-in for the Unity engine: a Java class on Android, for its static fields and methods. Only the
// classes that have a stand-in are there (see AndroidJavaObject); any other fails.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(AndroidJavaBridge.FindClass(className), null)
		{
		}
	}
}
