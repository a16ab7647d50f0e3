/*
 * A popup window with up to four text labels and an exit button. Enabling it plays a sound and
 * hooks the exit click. The click unhooks itself, closes the window, raises OnCloseEventHandler
 * and then destroys the popup's GameObject, so each instance closes only once.
 */
using UnityEngine;

public class PopupImageGUI : WindowGUI
{
	[SerializeField]
	private GameObject exitButtonObj;

	public delegate void CloseHandler();

	public event CloseHandler OnCloseEventHandler;

	[SerializeField]
	private UILabel uiLabel0;

	[SerializeField]
	private UILabel uiLabel1;

	[SerializeField]
	private UILabel uiLabel2;

	[SerializeField]
	private UILabel uiLabel3;

	protected override void Awake()
	{
	}

	protected override void Start()
	{
	}

	protected override void OnEnable()
	{
		// The sound plays every time the popup is enabled, not only the first time.
		SoundManager.PlaySFX(UISoundType.EmoticonBling, gameObject);
		UIEventListener.Get(exitButtonObj).onClick += OnEventClosePopupWindow;
	}

	protected override void OnDisable()
	{
		UIEventListener.Get(exitButtonObj).onClick -= OnEventClosePopupWindow;
	}

	protected override void OnDestroy()
	{
	}

	public override bool OpenWindow()
	{
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}

	void OnEventClosePopupWindow(GameObject Gobj)
	{
		// Unhooked before closing so the handler cannot run again during teardown. Removing it a
		// second time in OnDisable does nothing.
		UIEventListener.Get(exitButtonObj).onClick -= OnEventClosePopupWindow;
		CloseWindow();
		// Listeners run before the destroy, so they can still read the popup.
		if (OnCloseEventHandler != null)
		{
			OnCloseEventHandler();
		}
		UtilFunc.Destroy(gameObject);
	}

	public void SetText(int type, string text)
	{
		// type selects label 0 to 3. Any other value, or a label that is not assigned, is ignored.
		switch (type)
		{
			case 0:
				if (uiLabel0 != null) uiLabel0.text = text;
				break;
			case 1:
				if (uiLabel1 != null) uiLabel1.text = text;
				break;
			case 2:
				if (uiLabel2 != null) uiLabel2.text = text;
				break;
			case 3:
				if (uiLabel3 != null) uiLabel3.text = text;
				break;
		}
	}
}
