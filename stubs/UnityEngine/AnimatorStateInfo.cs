// Stand-in for the Unity engine: where an Animator is in its current state.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(float normalizedTime, float length)
		{
			this.normalizedTime = normalizedTime;
			this.length = length;
		}

		public float normalizedTime { get; private set; }

		public float length { get; private set; }
	}
}
