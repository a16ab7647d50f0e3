// Stand-in for the Unity engine: a Java class on Android. There is no Android here: making one fails.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
