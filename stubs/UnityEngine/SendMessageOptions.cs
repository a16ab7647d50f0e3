// Stand-in for the Unity engine: the SendMessageOptions enumeration.
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver, DontRequireReceiver
	}
}
