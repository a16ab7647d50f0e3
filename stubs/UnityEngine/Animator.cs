// Stand-in for the Unity engine: a state-machine animator; its state time runs with the frames at its speed.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		float stateTime;

		public float speed { get; set; } = 1f;

		// The length of the current state in seconds; a blank animator has a state of one second.
		public float stateLength { get; set; } = 1f;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(stateLength > 0f ? stateTime / stateLength : 1f, stateLength);
		}

		public void Play(string stateName)
		{
			stateTime = 0f;
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			stateTime = normalizedTime * stateLength;
		}

		public void SetTrigger(string name)
		{
		}

		public void SetBool(string name, bool value)
		{
		}

		public void SetFloat(string name, float value)
		{
		}

		public void SetInteger(string name, int value)
		{
		}

		internal override void FrameUpdate()
		{
			stateTime += Time.deltaTime * speed;
		}
	}
}
