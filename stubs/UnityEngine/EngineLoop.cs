// Stand-in for the Unity engine: the entry through which a host drives frames.
namespace UnityEngine
{
	public static class EngineLoop
	{
	}
}
