// Stand-in for the Unity engine: whether playing a clip stops the others.
namespace UnityEngine
{
	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}
}
