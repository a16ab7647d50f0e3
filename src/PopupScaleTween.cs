using UnityEngine;

/// <summary>
/// Scale animation of a popup, added to the popup's object by the popup itself: it grows in on
/// open, pops a little on a re-open while shown, and shrinks away on close. closeTweenDuration is
/// how long the close takes, for the popup to wait before it hides.
/// </summary>
public class PopupScaleTween : MonoBehaviour
{
	public float	openTweenDuration	= 0.2f;
	public float	reOpenTweenDuration	= 0.15f;
	public float	closeTweenDuration	= 0.15f;

	public Vector3	closedScale			= new Vector3(0.01f, 0.01f, 1f);
	public Vector3	reOpenScale			= new Vector3(0.9f, 0.9f, 1f);

	private Vector3	_openedScale		= Vector3.one;
	private bool	_isScaleKept		= false;

	void Awake()
	{
		KeepOpenedScale();
	}

	private void KeepOpenedScale()
	{
		if (_isScaleKept)
			return;

		_openedScale = transform.localScale;
		if (_openedScale.x <= closedScale.x)
			_openedScale = Vector3.one;
		_isScaleKept = true;
	}

	public void PlayOpen()
	{
		Play(closedScale, _openedScale, openTweenDuration);
	}

	public void PlayReOpen()
	{
		Play(reOpenScale, _openedScale, reOpenTweenDuration);
	}

	public void PlayClose()
	{
		Play(_openedScale, closedScale, closeTweenDuration);
	}

	private void Play(Vector3 from, Vector3 to, float duration)
	{
		KeepOpenedScale();

		TweenScale tween = TweenScale.Begin(gameObject, duration, to);
		if (tween == null)
		{
			transform.localScale = to;
			return;
		}

		tween.from = from;
		tween.to = to;
		tween.ResetToBeginning();
		tween.PlayForward();
	}
}
