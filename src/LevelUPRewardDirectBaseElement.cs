/*
 * Base class for one queued reward animation. PlayDirect records whether the tutorial is locking
 * button presses and lifts that lock while the animation runs. A subclass calls OnCompleteDirect
 * when done, which restores the lock, raises OnCompleteDirectionEvent and destroys the element.
 */
using UnityEngine;

public abstract class LevelUPRewardDirectBaseElement : MonoBehaviour
{
	public delegate void OnCompleteRewardDirectionHandler();

    public abstract RewardPopupDirectionType GetRewardPopupDirectionType();

	public event OnCompleteRewardDirectionHandler OnCompleteDirectionEvent;

	private bool IsInProgressTutorial = false;

	public virtual void PlayDirect()
	{
		IsInProgressTutorial = TutorialManager.instance.IsLockPushButton;

		if (IsInProgressTutorial)
		{
			TutorialManager.instance.SetStopPushButton(false);
		}
	}

	protected void OnCompleteDirect()
	{
		if (IsInProgressTutorial)
		{
			IsInProgressTutorial = false;
			TutorialManager.instance.SetStopPushButton(true);
		}

		// 연출 종료.
		if (OnCompleteDirectionEvent != null)
		{
			OnCompleteDirectionEvent();
		}

		Destroy(gameObject);
	}
}
