// Stand-in for the Unity engine: plays named clips; time advances by frames, nothing is drawn.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		AnimationClip defaultClip;

		public AnimationClip clip
		{
			get { return defaultClip; }
			set
			{
				defaultClip = value;
				if (value != null && this[value.name] == null)
					AddClip(value, value.name);
			}
		}

		public WrapMode wrapMode { get; set; }

		public bool playAutomatically { get; set; } = true;

		public bool animatePhysics { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
				{
					if (s.name == name)
						return s;
				}
				return null;
			}
		}

		public int GetClipCount()
		{
			return states.Count;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = this[name];
			return s == null ? null : s.clip;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null)
				return;
			RemoveClip(newName);
			states.Add(new AnimationState(clip, newName));
		}

		public void RemoveClip(string clipName)
		{
			states.RemoveAll(s => s.name == clipName);
		}

		public bool isPlaying
		{
			get { return states.Exists(s => s.enabled); }
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play()
		{
			return defaultClip != null && Play(defaultClip.name);
		}

		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			if (target == null)
				return false;
			foreach (AnimationState s in states)
			{
				if (s != target)
					s.enabled = false;
			}
			target.enabled = true;
			target.time = 0f;
			return true;
		}

		/// <summary>
		/// The mode is ignored in this stub and every other state is stopped, while Unity's default
		/// mode stops only the states on the same layer.
		/// </summary>
		public bool Play(PlayMode mode)
		{
			return Play();
		}

		public bool Play(string animation, PlayMode mode)
		{
			return Play(animation);
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		/// <summary>
		/// fadeLength is ignored in this stub: the clip starts at once and the others stop, unlike
		/// Unity, which blends them over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			Play(animation);
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public void Rewind()
		{
			foreach (AnimationState s in states)
				s.time = 0f;
		}

		public void Rewind(string name)
		{
			AnimationState s = this[name];
			if (s != null)
				s.time = 0f;
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which applies the current state of the clips to
		/// the object.
		/// </summary>
		public void Sample()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(states).GetEnumerator();
		}

		// Moves the playing clips on by one frame; clips that play once stop at their end.
		internal override void FrameUpdate()
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled)
					continue;
				s.time += Time.deltaTime * s.speed;
				WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				if (s.time >= s.length && (mode == WrapMode.Once || mode == WrapMode.Default))
				{
					s.enabled = false;
					s.time = 0f;
				}
			}
		}
	}
}
