// Stand-in for the Unity engine: a coroutine waits until the end of the current frame.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
