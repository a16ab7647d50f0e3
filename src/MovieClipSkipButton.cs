/*
 * Turns skip input into OnSkipButtonPressedEvent, played with a touch sound. While enabled, the
 * same handler is hooked both to the button's click and to InputController's popup action stack.
 * OnDisable removes both hooks, so the button only responds while it is active.
 */
using UnityEngine;

public class MovieClipSkipButton : MonoBehaviour
{
	[SerializeField]
	private UIButton _uiSkipButton;

	public delegate void OnSkipButtonPressedHandler();

	public event OnSkipButtonPressedHandler OnSkipButtonPressedEvent;

	private UIButton uiSkipButton
	{
		get { return _uiSkipButton; }
	}

	private void Awake()
	{

	}

	void Start()
	{
	}

	private void OnEnable()
	{
		UIEventListener.Get(uiSkipButton.gameObject).onClick += OnSkipButtonPressed;
		// Pushing the handler lets InputController invoke the same skip path. OnDisable removes
		// this exact delegate.
		InputController.instance.PushPopup(OnSkipButtonPressed);
	}

	private void OnDisable()
	{
		// The null checks let teardown go ahead if the button or InputController is already gone.
		if (uiSkipButton != null)
			UIEventListener.Get(uiSkipButton.gameObject).onClick -= OnSkipButtonPressed;
		if (InputController.instance != null)
			InputController.instance.RemoveAtPopupAction(OnSkipButtonPressed);
	}

	private void OnDestroy()
	{

	}

	private void OnSkipButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (OnSkipButtonPressedEvent != null)
		{
			OnSkipButtonPressedEvent();
		}
	}
}
