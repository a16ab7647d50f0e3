// Stand-in for the Unity engine: one key of an AnimationCurve.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}

		public float time { get; set; }

		public float value { get; set; }
	}
}
