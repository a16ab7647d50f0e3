// Stands in for HOTween's Tweener: one running tween of a target's properties.
using System;
using System.Reflection;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener
	{
		class Member
		{
			public PropertyInfo property;
			public FieldInfo fieldInfo;
			public object start;
			public object end;

			public Type type { get { return property != null ? property.PropertyType : fieldInfo.FieldType; } }

			public object Get(object target) { return property != null ? property.GetValue(target, null) : fieldInfo.GetValue(target); }

			public void Set(object target, object value)
			{
				if (property != null) property.SetValue(target, value, null);
				else fieldInfo.SetValue(target, value);
			}
		}

		readonly TweenParms parms;
		readonly Member[] members;
		float delayLeft;
		float elapsed;
		int loopsDone;
		bool started;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms ?? new TweenParms();
			delayLeft = this.parms.delay;
			members = new Member[this.parms.props.Count];
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (int i = 0; i < members.Length; ++i)
			{
				Member m = new Member();
				string name = this.parms.props[i].Key;
				m.property = target.GetType().GetProperty(name, flags);
				if (m.property == null) m.fieldInfo = target.GetType().GetField(name, flags);
				m.end = this.parms.props[i].Value;
				members[i] = (m.property != null || m.fieldInfo != null) ? m : null;
			}
		}

		public object target { get; private set; }
		public float duration { get; private set; }
		public bool isComplete { get; private set; }
		public bool destroyed { get; private set; }

		public void Kill()
		{
			destroyed = true;
		}

		bool TargetGone()
		{
			UnityEngine.Object unityObject = target as UnityEngine.Object;
			return target == null || (unityObject is UnityEngine.Object && unityObject == null);
		}

		/// <summary>Advances the tween; false once it has ended or was killed.</summary>
		internal bool Update(float delta)
		{
			if (destroyed || isComplete) return false;
			if (TargetGone())
			{
				destroyed = true;
				return false;
			}
			if (delayLeft > 0f)
			{
				delayLeft -= delta;
				if (delayLeft > 0f) return true;
				delta = -delayLeft;
				delayLeft = 0f;
			}
			if (!started)
			{
				started = true;
				foreach (Member m in members)
					if (m != null) m.start = m.Get(target);
			}

			elapsed += delta;
			if (duration > 0f && elapsed < duration)
			{
				Apply(Easing.Evaluate(parms.easeType, elapsed / duration));
				return true;
			}

			Apply(1f);
			++loopsDone;
			if (parms.loops < 0 || loopsDone < parms.loops)
			{
				elapsed = duration > 0f ? elapsed - duration : 0f;
				Apply(0f);
				return true;
			}

			isComplete = true;
			if (parms.onComplete != null) parms.onComplete();
			if (parms.onCompleteWParms != null) parms.onCompleteWParms(new TweenEvent(this, parms.onCompleteParms));
			return false;
		}

		void Apply(float t)
		{
			foreach (Member m in members)
			{
				if (m == null) continue;
				m.Set(target, Blend(m.type, m.start, m.end, t));
			}
		}

		static object Blend(Type type, object start, object end, float t)
		{
			PlugVector3Path path = end as PlugVector3Path;
			if (path != null) return path.GetPoint(t);
			if (type == typeof(Vector3)) return (Vector3)start + ((Vector3)end - (Vector3)start) * t;
			if (type == typeof(Vector2)) return (Vector2)start + ((Vector2)end - (Vector2)start) * t;
			if (type == typeof(Color)) return (Color)start + ((Color)end - (Color)start) * t;
			if (type == typeof(Quaternion)) return Quaternion.Slerp((Quaternion)start, (Quaternion)end, t);
			if (type == typeof(float) || type == typeof(double) || type == typeof(int) || type == typeof(long))
			{
				double a = Convert.ToDouble(start);
				double b = Convert.ToDouble(end);
				double v = a + (b - a) * t;
				if (type == typeof(int)) return (int)Math.Round(v);
				if (type == typeof(long)) return (long)Math.Round(v);
				return Convert.ChangeType(v, type);
			}
			// A type not handled above jumps from its start value to its end value only when the
			// tween reaches its end. HOTween instead tweens further types, such as Vector4, Rect
			// and string, with its own plugins.
			return t >= 1f ? end : start;
		}
	}
}
