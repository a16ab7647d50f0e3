// Stand-in for the Unity engine: a running coroutine, which another coroutine can yield to wait for its end.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool finished;

		// What the routine waits on now.
		internal float waitUntil = -1f;
		internal bool waitFrameEnd;
		internal object waitObject;
		internal int resumeFrame;

		internal Coroutine()
		{
		}
	}
}
