// Stand-in for the Unity engine: a coroutine waits for the next physics step (here: the next frame).
namespace UnityEngine
{
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}
}
