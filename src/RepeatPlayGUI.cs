/*
 * Shows the repeat-play control button with the remaining repeat count, plus a countdown gauge.
 * BeginTimerToNextStep starts a coroutine that hides the gauge pieces one at a time and then
 * raises the next-step repeat event. Repeat events from EventGenerator update the count,
 * background and button state, and can simulate a press. Pressing the button while it is On opens
 * the repeat reward window.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class RepeatPlayGUI : WindowGUI
{
	[SerializeField]
	private GameObject background;

	[SerializeField]
	private SpriteOnOff controlButton;

	[SerializeField]
	private GameObject leftTimeGaugeParent;

	[SerializeField]
	private GameObject[] leftTimeGauge;

	/// <summary>
	/// Seconds between hiding gauge pieces. Awake sets it to 2 divided by the piece count; for
	/// example, 4 pieces gives 0.5 seconds each, about 2 seconds in total.
	/// </summary>
	private float hideNextGameObjectsTime;

	protected override void Awake()
	{
		this.hideNextGameObjectsTime = 2f / (float)this.leftTimeGauge.Length;
		// Subscribed in Awake and removed in OnDestroy, so repeat events are handled even while
		// the window is disabled.
		EventGenerator.instance.OnRepeatPlay += new EventGenerator.DelegateRepeatPlay(this.OnRepeatPlay);
	}

	protected override void OnEnable()
	{
		// The press handler is pushed to InputController on enable and removed on disable. The
		// button is reset to On and the count label is refreshed.
		InputController.instance.PushPopup(new UIEventListener.VoidDelegate(this.OnClickControlButton), false);
		this.controlButton.state = ButtonState.On;
		this.UpdateRepeatCount();
		if (GameApp.instance != null)
		{
			// In the dungeon scene the background and gauge are hidden, in other scenes they are
			// shown, and with no GameApp they are left unchanged.
			if (GameApp.instance.gameSceneType == GameSceneType.Dungeon)
			{
				this.background.SetActive(false);
				this.leftTimeGaugeParent.SetActive(false);
			}
			else
			{
				this.background.SetActive(true);
				this.leftTimeGaugeParent.SetActive(true);
			}
		}
		UIEventListener.Get(this.controlButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickControlButton);
	}

	protected override void OnDisable()
	{
		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(new UIEventListener.VoidDelegate(this.OnClickControlButton));
		}
		// Stops any running countdown so that NextStep is not raised after the window is disabled.
		base.StopAllCoroutines();
		if (this.controlButton != null)
		{
			UIEventListener.Get(this.controlButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickControlButton);
		}
	}

	protected override void OnDestroy()
	{
		EventGenerator.instance.OnRepeatPlay -= new EventGenerator.DelegateRepeatPlay(this.OnRepeatPlay);
	}

	public void BeginTimerToNextStep()
	{
		base.StartCoroutine(this.OnTimeToNextStep());
	}

	private IEnumerator OnTimeToNextStep()
	{
		// Shows every piece, then hides one per wait from the last index down, and raises NextStep
		// after index 0. For example, with 4 pieces it hides 3, 2, 1 and 0 at 0.5, 1.0, 1.5 and
		// 2.0 seconds.
		int hideObjectCount = this.leftTimeGauge.Length - 1;
		for (int i = 0; i < this.leftTimeGauge.Length; i++)
		{
			this.leftTimeGauge[i].SetActive(true);
		}
		this.background.SetActive(true);
		this.leftTimeGaugeParent.SetActive(true);
		for (;;)
		{
			yield return new WaitForSeconds(this.hideNextGameObjectsTime);
			this.leftTimeGauge[hideObjectCount].SetActive(false);
			hideObjectCount--;
			if (hideObjectCount < 0)
			{
				EventGenerator.instance.RepeatPlay(RepeatPlayEvent.NextStep);
				yield break;
			}
		}
	}

	private void UpdateRepeatCount()
	{
		this.controlButton.SetLabel(string.Format(StringTableManager.GetString(UIText.RepeatPlayTimes), RepeatPlayManager.instance.repeatCount.ToString()));
	}

	public void OnClickControlButton(GameObject go)
	{
		// Presses are ignored while the button object is inactive.
		if (!this.controlButton.gameObject.activeSelf)
		{
			return;
		}
		// The press handler is removed and pushed again, the same pair used for
		// RegisterBackButtonToTheTop, so it stays registered after each press.
		InputController.instance.RemoveAtPopupAction(new UIEventListener.VoidDelegate(this.OnClickControlButton));
		InputController.instance.PushPopup(new UIEventListener.VoidDelegate(this.OnClickControlButton), false);
		// In the Off state a press only plays a cancel sound; in the On state it opens the reward
		// window.
		if (this.controlButton.state != ButtonState.On)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		}
		else
		{
			GUIManager.instance.OpenWindow(WindowType.RepeatPlayRewardGUI);
		}
	}

	private void OnRepeatPlay(RepeatPlayEvent repeatPlayEvent)
	{
		// BackButtonOnRepeat acts as a press. RegisterBackButtonToTheTop re-registers the handler
		// only while the button is active. Other event values are ignored.
		if (repeatPlayEvent == RepeatPlayEvent.ChangeRepeatCount)
		{
			this.UpdateRepeatCount();
		}
		else if (repeatPlayEvent == RepeatPlayEvent.ShowBackground)
		{
			this.background.SetActive(true);
		}
		else if (repeatPlayEvent == RepeatPlayEvent.EnableControlButton)
		{
			this.controlButton.state = ButtonState.On;
		}
		else if (repeatPlayEvent == RepeatPlayEvent.DisableControlButton)
		{
			this.controlButton.state = ButtonState.Off;
		}
		else if (repeatPlayEvent == RepeatPlayEvent.BackButtonOnRepeat)
		{
			this.OnClickControlButton(null);
		}
		else if (repeatPlayEvent == RepeatPlayEvent.RegisterBackButtonToTheTop && this.controlButton.gameObject.activeSelf)
		{
			InputController.instance.RemoveAtPopupAction(new UIEventListener.VoidDelegate(this.OnClickControlButton));
			InputController.instance.PushPopup(new UIEventListener.VoidDelegate(this.OnClickControlButton), false);
		}
	}
}
