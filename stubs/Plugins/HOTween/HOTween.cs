// Stands in for HOTween's HOTween: starts tweens and runs all of them once a frame.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();
		static HOTweenDriver driver;

		/// <summary>Tweens the named properties of the target to the end values of the parms over the duration.</summary>
		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			if (p_target == null) return null;
			Tweener tween = new Tweener(p_target, p_duration, p_parms);
			tweens.Add(tween);
			EnsureDriver();
			return tween;
		}

		/// <summary>Kills the given tween, or every tween of the given target; returns how many.</summary>
		public static int Kill(object p_target)
		{
			if (p_target == null) return 0;
			int count = 0;
			foreach (Tweener tween in tweens)
			{
				if (tween.destroyed) continue;
				if (ReferenceEquals(tween, p_target) || ReferenceEquals(tween.target, p_target))
				{
					tween.Kill();
					++count;
				}
			}
			tweens.RemoveAll(t => t.destroyed);
			return count;
		}

		internal static void Step(float delta)
		{
			Tweener[] running = tweens.ToArray();
			foreach (Tweener tween in running)
				if (!tween.Update(delta)) tweens.Remove(tween);
		}

		static void EnsureDriver()
		{
			if (driver != null) return;
			GameObject go = new GameObject("HOTween");
			Object.DontDestroyOnLoad(go);
			driver = go.AddComponent<HOTweenDriver>();
		}
	}

	internal class HOTweenDriver : MonoBehaviour
	{
		void Update()
		{
			HOTween.Step(Time.deltaTime);
		}
	}
}
