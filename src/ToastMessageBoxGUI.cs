/*
 * Shows a short text toast that fades in, stays, fades out and closes itself. The object survives
 * scene loads and is parked under MessageBoxManager while closed. Opening moves it under the title
 * scene's anchor or the GUI manager's anchor at a fixed offset. HOTween drives the panel alpha:
 * ToastAnimationOn fades it to 1 over onOffTime, then ToastAnimationOff waits visibleTime and
 * fades it to 0, and that completion closes the window.
 */
using UnityEngine;

public class ToastMessageBoxGUI : WindowGUI {
	public enum ToastAnimationMode
    {
        Opening,
        On,
        Closing,
    }

	[SerializeField]
	private UIPanel uiMessageBoxPanel;
    [SerializeField]
	private UILabel uiMessage;
    [SerializeField]
	private float visibleTime = 2.0f;
    [SerializeField]
	private float onOffTime = 0.3f;

	private float accumTime = 0.0f;

	private ToastAnimationMode mode;

	protected override void Awake()
	{
		DontDestroyOnLoad(gameObject);

		if(MessageBoxManager.instance != null)
		{
			transform.parent = MessageBoxManager.instance.transform;
		}
	}

	protected override void OnEnable(){}
	protected override void OnDisable(){}
	// for title scene's static popup animation 문제 해결.
	protected override void Start(){}
	protected override void OnDestroy(){}

	public bool OpenWindow(string message)
	{
		// The text is replaced even when the toast is already open, but the fade timing is not
		// restarted.
		uiMessage.text = message;

		return OpenWindow();
	}

	public override bool OpenWindow()
	{
		// A second open while showing returns true without starting another fade.
		if(isOpened)
		{
			return true;
		}

		ToastAnimationOn();

        bool result = base.OpenWindow();
		
		if(TitleSceneManager.instance != null)
		{
			transform.parent = TitleSceneManager.instance.uiAnchor.transform;
		}
		else
		{
			transform.parent = GUIManager.instance.uiAnchor.transform;
		}

		// Placed 200 units below the anchor's centre, at the popup depth.
		transform.localPosition = new Vector3(0.0f, -200.0f, GameDefs.PopupPosition.z);
		transform.localScale = Vector3.one;
		transform.localRotation = Quaternion.identity;


		return result;
	}

	public override bool CloseWindow()
	{
		if(MessageBoxManager.instance != null)
		{
			transform.parent = MessageBoxManager.instance.transform;
		}
		return base.CloseWindow();
	}

	private void ToastAnimationOn()
	{
		mode = ToastAnimationMode.Opening;
		accumTime = 0.0f;

		// alpha 처리
		uiMessageBoxPanel.alpha = 0.0f;
		// On completion it chains to ToastAnimationOff, which schedules the fade-out.
		Holoville.HOTween.HOTween.To(uiMessageBoxPanel, onOffTime, new Holoville.HOTween.TweenParms().Prop("alpha", 1).Ease(Holoville.HOTween.EaseType.Linear).OnComplete(ToastAnimationOff));
	}

	private void ToastAnimationOff()
	{
		mode = ToastAnimationMode.On;
		accumTime = 0.0f;

		// alpha 처리
		uiMessageBoxPanel.alpha = 1.0f;
		Holoville.HOTween.HOTween.To(uiMessageBoxPanel, onOffTime, new Holoville.HOTween.TweenParms().Prop("alpha", 0).Delay(visibleTime).Ease(Holoville.HOTween.EaseType.Linear).OnComplete(ToastAnimationClose));
	}

	private void ToastAnimationClose()
	{
		CloseWindow();
	}

	/// <summary>
	/// Takes whole seconds. The value applies to the next fade-out scheduled, not to one already
	/// running.
	/// </summary>
	public void SetVisibleTime(int time = 2)
	{
		visibleTime = time;
	}
}
