// Stand-in for the Unity engine: a particle effect; it keeps its settings and play state, nothing is drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool playing;

		public float startSize { get; set; } = 1f;

		public float startSpeed { get; set; } = 5f;

		public float startLifetime { get; set; } = 5f;

		public Color startColor { get; set; } = Color.white;

		public float duration { get; set; } = 5f;

		public bool loop { get; set; } = true;

		public bool playOnAwake { get; set; } = true;

		public float playbackSpeed { get; set; } = 1f;

		public float time { get; set; }

		public bool isPlaying
		{
			get { return playing; }
		}

		public bool isStopped
		{
			get { return !playing; }
		}

		/// <summary>
		/// Plays only this effect, unlike Unity, whose Play() with no argument also plays the child
		/// effects.
		/// </summary>
		public void Play()
		{
			playing = true;
		}

		public void Play(bool withChildren)
		{
			playing = true;
			if (withChildren)
			{
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
					p.playing = true;
			}
		}

		public void Stop()
		{
			playing = false;
		}

		public void Stop(bool withChildren)
		{
			playing = false;
			if (withChildren)
			{
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
					p.playing = false;
			}
		}

		/// <summary>
		/// Pausing leaves the effect counted as stopped here, so isStopped turns true, unlike
		/// Unity, where a paused effect is neither playing nor stopped.
		/// </summary>
		public void Pause()
		{
			playing = false;
		}

		public void Clear()
		{
			time = 0f;
		}

		public bool IsAlive()
		{
			return playing;
		}

		// Moves the effect on by the given time, for callers that run it off the game clock.
		public void Simulate(float t, bool withChildren, bool restart)
		{
			if (restart)
				time = 0f;
			time += t;
			if (withChildren)
			{
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
				{
					if (p != this)
						p.Simulate(t, false, restart);
				}
			}
		}

		public void Simulate(float t)
		{
			Simulate(t, true, true);
		}

		internal override void FrameUpdate()
		{
			if (!playing)
				return;
			time += Time.deltaTime * playbackSpeed;
			if (!loop && time >= duration)
				playing = false;
		}
	}
}
