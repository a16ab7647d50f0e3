// Stands in for LeanTween: here its alpha tween, fading an object's renderer materials over a time.
using UnityEngine;

public static class LeanTween
{
	/// <summary>Fades the alpha of the object's renderer materials to the value over the time in seconds.</summary>
	public static void alpha(GameObject gameObject, float to, float time)
	{
		if (gameObject == null) return;
		LeanTweenAlpha fade = gameObject.GetComponent<LeanTweenAlpha>();
		if (fade == null) fade = gameObject.AddComponent<LeanTweenAlpha>();
		fade.Begin(to, time);
	}
}

/// <summary>Runs one alpha fade of LeanTween.alpha, frame by frame.</summary>
public class LeanTweenAlpha : MonoBehaviour
{
	Material[] materials;
	float[] from;
	float to;
	float time;
	float elapsed;

	internal void Begin(float target, float seconds)
	{
		Renderer r = GetComponent<Renderer>();
		materials = r != null ? r.materials : new Material[0];
		from = new float[materials.Length];
		for (int i = 0; i < materials.Length; ++i) from[i] = materials[i].color.a;
		to = target;
		time = seconds;
		elapsed = 0f;
		enabled = true;
		if (seconds <= 0f) Apply(1f);
	}

	void Update()
	{
		if (materials == null) return;
		elapsed += Time.deltaTime;
		Apply(time > 0f ? Mathf.Clamp01(elapsed / time) : 1f);
	}

	void Apply(float t)
	{
		for (int i = 0; i < materials.Length; ++i)
		{
			Color c = materials[i].color;
			c.a = from[i] + (to - from[i]) * t;
			materials[i].color = c;
		}
		if (t >= 1f)
		{
			materials = null;
			enabled = false;
		}
	}
}
