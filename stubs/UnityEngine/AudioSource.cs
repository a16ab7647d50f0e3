// Stand-in for the Unity engine: plays a clip; it counts the clip's time, nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public float pitch { get; set; } = 1f;

		public bool loop { get; set; }

		public bool mute { get; set; }

		public bool playOnAwake { get; set; } = true;

		public float time { get; set; }

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			playing = clip != null;
			time = 0f;
		}

		public void Play(ulong delay)
		{
			Play();
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which plays the clip once alongside the current
		/// one.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot)
		{
		}

		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
		}

		public void Stop()
		{
			playing = false;
			time = 0f;
		}

		public void Pause()
		{
			playing = false;
		}

		internal override void FrameUpdate()
		{
			if (!playing || clip == null)
				return;
			time += Time.deltaTime * pitch;
			if (time >= clip.length)
			{
				if (loop && clip.length > 0f)
					time -= clip.length;
				else
					Stop();
			}
		}
	}
}
