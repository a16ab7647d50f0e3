// Stand-in for the Unity engine: a load that finishes later (level loads finish at the end of the frame).
using System;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		bool done;

		public bool isDone
		{
			get { return done; }
		}

		public float progress
		{
			get { return done ? 1f : (allowSceneActivation ? 0f : 0.9f); }
		}

		public int priority { get; set; }

		public bool allowSceneActivation { get; set; } = true;

		public event Action<AsyncOperation> completed;

		internal void Complete()
		{
			if (done)
				return;
			done = true;
			Action<AsyncOperation> handler = completed;
			if (handler != null)
				handler(this);
		}

		internal static AsyncOperation Done()
		{
			AsyncOperation op = new AsyncOperation();
			op.done = true;
			return op;
		}
	}
}
