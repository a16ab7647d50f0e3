// Stand-in for the Unity engine: one clip of an Animation component and where it is in its playing.
namespace UnityEngine
{
	public class AnimationState
	{
		internal AnimationState(AnimationClip clip, string name)
		{
			this.clip = clip;
			this.name = name;
			wrapMode = clip == null ? WrapMode.Default : clip.wrapMode;
		}

		public AnimationClip clip { get; private set; }

		public string name { get; set; }

		public bool enabled { get; set; }

		public float time { get; set; }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		public float speed { get; set; } = 1f;

		public float weight { get; set; } = 1f;

		public int layer { get; set; }

		public WrapMode wrapMode { get; set; }

		public float length
		{
			get { return clip == null ? 0f : clip.length; }
		}
	}
}
