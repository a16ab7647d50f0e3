// Stand-in for the Unity engine: a curve through keys; Evaluate joins the keys with straight lines.
using System;

namespace UnityEngine
{
	[Serializable]
	public class AnimationCurve
	{
		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys ?? new Keyframe[0];
		}

		public Keyframe[] keys { get; set; }

		public int length
		{
			get { return keys.Length; }
		}

		public float Evaluate(float time)
		{
			if (keys.Length == 0)
				return 0f;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					float span = b.time - a.time;
					return span <= 0f ? b.value : a.value + (b.value - a.value) * (time - a.time) / span;
				}
			}
			return keys[keys.Length - 1].value;
		}

		public int AddKey(float time, float value)
		{
			Keyframe[] next = new Keyframe[keys.Length + 1];
			int at = 0;
			while (at < keys.Length && keys[at].time < time)
				at++;
			Array.Copy(keys, 0, next, 0, at);
			next[at] = new Keyframe(time, value);
			Array.Copy(keys, at, next, at + 1, keys.Length - at);
			keys = next;
			return at;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		/// <summary>
		/// Gives a straight line in this stub, unlike Unity, whose curve eases in and out with flat
		/// ends.
		/// </summary>
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return Linear(timeStart, valueStart, timeEnd, valueEnd);
		}
	}
}
