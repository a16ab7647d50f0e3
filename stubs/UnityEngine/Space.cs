// Stand-in for the Unity engine: the Space enumeration.
namespace UnityEngine
{
	public enum Space
	{
		World, Self
	}
}
