/*
 * Shows queued system notifications one at a time. Display takes the next entry from
 * SystemNotificationManager, fills the text and its icon, and opens the window. Enabling resets
 * all tweens and starts the begin tweens two frames later. When every begin tween is done,
 * CoPlayEndTweens holds the banner and then plays the end tweens. When those finish, the window
 * closes and Display runs again to show the next queued entry.
 */
using UnityEngine;
using System.Collections;

public class SystemNotificationGUI : WindowGUI {
    [SerializeField]
	private UILabel uiTitle;
    [SerializeField]
	private UILabel uiBody;
    [SerializeField]
	private UITweener[] uiBeginTweeners;
    [SerializeField]
	private UITweener[] uiEndTweeners;
    [SerializeField]
	private UISprite[] uiIcons = new UISprite[(int)SystemNotificationIcon.Max];

	/// <summary>
	/// Max selects no icon, so the loop in Display hides every icon.
	/// </summary>
	private SystemNotificationIcon notifyIcon = SystemNotificationIcon.Max;

	protected override void OnEnable()
	{
		// begin tweener
		foreach(UITweener tweener in uiBeginTweeners)
		{
			tweener.OnCompleteEvent += OnBeginTweenCompleted;
		}

		// end tweener
		foreach(UITweener tweener in uiEndTweeners)
		{
			tweener.OnCompleteEvent += OnEndTweenCompleted;
		}

		StartCoroutine(CoPlayBeginTweens());
	}

	protected override void OnDisable()
	{
		foreach(UITweener tweener in uiBeginTweeners)
		{
			if(tweener != null)
			{
				tweener.OnCompleteEvent -= OnBeginTweenCompleted;
			}
		}

		// end tweener
		foreach(UITweener tweener in uiEndTweeners)
		{
			if(tweener != null)
			{
				tweener.OnCompleteEvent -= OnEndTweenCompleted;
			}
		}
   	}

	protected override void OnDestroy()	{}

	public void Display()
	{
		// Returns while a banner is showing. Queued entries are picked up by the chain in
		// OnEndTweenCompleted.
		if(isOpened || (SystemNotificationManager.instance.GetCount() == 0))
		{
			return;
		}
		// 1개씩 dequeue해서 가져온다.
		SystemNotification notification = SystemNotificationManager.instance.Dequeue();

		// 메시지 셋팅
		uiTitle.text = notification.title;
		uiBody.text = notification.body;
		notifyIcon = notification.icon;

		// Activates only the icon whose index equals the notification's icon value.
		for(int i = 0; i < uiIcons.Length; ++i)
		{
			if(i == (int)notifyIcon)
			{
				uiIcons[i].gameObject.SetActive(true);
			}
			else
			{
				uiIcons[i].gameObject.SetActive(false);
			}
		}

		OpenWindow();
	}

	private IEnumerator CoPlayBeginTweens()
	{
		foreach(UITweener tweener in uiBeginTweeners)
		{
			tweener.ResetToBeginning();
			tweener.enabled = false;
		}

		foreach(UITweener tweener in uiEndTweeners)
		{
			tweener.ResetToBeginning();
			tweener.enabled = false;
		}
		
		// The begin tweens are enabled only after two frames have passed since the reset.
		yield return null;
		yield return null;

		foreach(UITweener tweener in uiBeginTweeners)
		{
			tweener.enabled = true;
		}
	}

	private void OnBeginTweenCompleted()
	{
		foreach(UITweener tweener in uiBeginTweeners)
		{
			// Returns while any begin tween is still enabled, so the end sequence starts after the
			// last one.
			if(tweener.enabled == true)
			{
				return;
			}
		}

		StartCoroutine(CoPlayEndTweens());
	}

	private IEnumerator CoPlayEndTweens()
	{
		GameObject iconUIEffect = null;
		if(notifyIcon == SystemNotificationIcon.Achievement)
		{
			GameObject effectParent = uiIcons[(int)SystemNotificationIcon.Achievement].gameObject;
			SoundManager.PlaySFX(UISoundType.AchievementNotification, effectParent);
			iconUIEffect = EffectManager.PlayUIEffect(EffectId.AchievementNotification, effectParent, true, true);
		}

		// Holds for 2 s, then waits up to 3 s more while the queue is empty. A newly queued entry
		// ends that wait early.
		yield return new WaitForSeconds(2.0f);

		float startTime = Time.realtimeSinceStartup;
		float elapsedTime = 0f;

		while((SystemNotificationManager.instance.GetCount() == 0) &&
			(elapsedTime < 3.0f))
		{
			yield return new WaitForSeconds(0.1f);
			elapsedTime = Time.realtimeSinceStartup - startTime;
		}

		if(iconUIEffect != null)
		{
			UtilFunc.Destroy(iconUIEffect);
		}

		foreach(UITweener tweener in uiEndTweeners)
		{
			tweener.enabled = true;
		}
	}

	private void OnEndTweenCompleted()
	{
		foreach(UITweener tweener in uiEndTweeners)
		{
			if(tweener.enabled == true)
			{
				return;
			}
		}

		// Closing first lets Display pass its isOpened check and chain the next entry.
		CloseWindow();

		Display();
	}
}
