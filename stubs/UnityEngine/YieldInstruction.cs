// Stand-in for the Unity engine: the base of the values a coroutine yields to wait on.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
