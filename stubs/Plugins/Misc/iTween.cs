// Stands in for the iTween animation plug-in: each running tween is a component on the animated
// object; Stop ends every running tween.
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private static readonly List<iTween> running = new List<iTween>();

	void OnEnable()
	{
		if (running.Contains(this) == false)
			running.Add(this);
	}

	void OnDisable()
	{
		running.Remove(this);
	}

	/// <summary>
	/// Stops and removes every running tween.
	/// </summary>
	public static void Stop()
	{
		iTween[] tweens = running.ToArray();
		running.Clear();
		foreach (iTween tween in tweens)
		{
			if (tween != null)
				Destroy(tween);
		}
	}
}
