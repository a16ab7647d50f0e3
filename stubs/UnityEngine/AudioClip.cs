// Stand-in for the Unity engine: a sound with a length; nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }

		public int samples { get; set; }

		public int frequency { get; set; } = 44100;

		public int channels { get; set; } = 1;
	}
}
