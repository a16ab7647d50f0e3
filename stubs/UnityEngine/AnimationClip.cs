// Stand-in for the Unity engine: a recorded animation with a length.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }

		public float frameRate { get; set; } = 30f;

		public WrapMode wrapMode { get; set; }

		public bool legacy { get; set; } = true;
	}
}
