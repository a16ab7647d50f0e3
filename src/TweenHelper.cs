using UnityEngine;

/// <summary>
/// Plays the tweens of its object from the beginning whenever the object is shown. Disabling the
/// helper keeps the tweens where they are.
/// </summary>
public class TweenHelper : MonoBehaviour
{
	[SerializeField] private float delay = 0f;

	private void OnEnable()
	{
		if (delay > 0f)
		{
			Invoke("PlayTweens", delay);
			return;
		}

		PlayTweens();
	}

	private void OnDisable()
	{
		CancelInvoke("PlayTweens");
	}

	public void PlayTweens()
	{
		if (enabled == false)
			return;

		UITweener[] tweens = GetComponents<UITweener>();
		for (int i = 0; i < tweens.Length; ++i)
		{
			if (tweens[i] == null)
				continue;

			tweens[i].ResetToBeginning();
			tweens[i].PlayForward();
		}
	}
}
