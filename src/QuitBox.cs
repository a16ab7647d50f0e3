/*
 * Asks the player to confirm quitting. While the box is enabled, it attaches button listeners and
 * unlocks TutorialManager's instant-lock button, and it reinitializes that lock when disabled.
 * Closing reparents the box under InputController. OK closes the box and then calls
 * GameApp.QuitGame, while Cancel only closes it.
 */
using UnityEngine;

public class QuitBox : WindowGUI
{
    [SerializeField] private UILabel uiDesc;
    [SerializeField] private UIButton uiOKButton;
    [SerializeField] private UIButton uiCancelButton;
    [SerializeField] private UILabel uiPopupTitle;
    #region Windows Methods
    protected override void Awake()
	{

	}

	/// <summary>
	/// Enabling the box unlocks the tutorial's instant-lock button; OnDisable reinitializes it.
	/// </summary>
	protected override void OnEnable()
	{
		UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;
		UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;
	
        TutorialManager.instance.UnLockInstantLockButton();
    }

	protected override void OnDisable()
	{
	    if (uiCancelButton != null)
	    {
	        UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;
	    }

	    if (uiOKButton != null)
	    {
	        UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;
	    }

        TutorialManager.instance.InitializeInstantLockButton();
    }

    /// <summary>
    /// The texts come from StringTableDefineManager, not StringTableManager, and are set once in
    /// Start.
    /// </summary>
    protected override void Start()
    {
        uiDesc.text = StringTableDefineManager.GetString(ClientMessageDefine.Quit);
        uiOKButton.titleText = StringTableDefineManager.GetString(ClientMessageDefine.Ok);
        uiCancelButton.titleText = StringTableDefineManager.GetString(ClientMessageDefine.Cancel);
        uiPopupTitle.text = StringTableDefineManager.GetString(ClientMessageDefine.GameExit);
    }

    protected override void OnDestroy()
	{

	}

    public override bool CloseWindow()
    {
        // The box is moved under the InputController's transform before the base close runs.
        transform.parent = InputController.instance.transform;
        return base.CloseWindow();
    }
    #endregion

    #region Event Methods
    private void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		CloseWindow();
	}

	private void OnOKButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// The window is closed before the quit call.
		CloseWindow();
		GameApp.instance.QuitGame();
	}
    #endregion
}
