using UnityEngine;

/// <summary>
/// Title screen: the title logo and a touch-to-start area. A touch opens the login window; while
/// the login packets run, the touch area is hidden and a wait text counts the login phases.
/// </summary>
public class TitleGUI : WindowGUI
{
	[SerializeField] UISprite uiLogo;
	[SerializeField] UIButton uiTouchStartButton;
	[SerializeField] GameObject uiTouchStart;
	[SerializeField] GameObject uiWait;
	[SerializeField] UILabel uiWaitLabel;

	private bool isWaitingGoLobby = false;

	public bool isWaiting { get { return isWaitingGoLobby; } }

	protected override void OnEnable()
	{
		string titleLogoSprite = SpriteManager.GetTitleLogoSprite();
		uiLogo.atlas = AtlasManager.GetAtlas(AtlasType.TitleLogo, titleLogoSprite);
		uiLogo.spriteName = titleLogoSprite;

		SoundManager.PlayBGM(SoundSceneType.Title);

		UIEventListener.Get(uiTouchStartButton.gameObject).onClick += OnTouchStartPressed;

		ShowTouchStart();
	}

	protected override void OnDisable()
	{
		if (uiTouchStartButton != null)
			UIEventListener.Get(uiTouchStartButton.gameObject).onClick -= OnTouchStartPressed;
	}

	/// <summary>
	/// Opens the title again after a cancelled account step, back at touch-to-start.
	/// </summary>
	public void ReopenWindow()
	{
		if (isOpened == false)
		{
			OpenWindow();
			return;
		}

		ShowTouchStart();
	}

	/// <summary>
	/// Called when a login packet is sent: the touch area goes and the wait text starts at the
	/// first phase.
	/// </summary>
	public void OpenWaitGoLobby()
	{
		if (isOpened == false)
			OpenWindow();

		isWaitingGoLobby = true;
		uiTouchStart.SetActive(false);
		uiWait.SetActive(true);
		ChangeWaitText(0);
	}

	/// <summary>
	/// Shows how many login steps are done.
	/// </summary>
	public void ChangeWaitText(int phase)
	{
		uiWaitLabel.text = string.Format("{0} {1}", StringTableDefineManager.GetString(ClientMessageDefine.Phase), phase);
	}

	private void ShowTouchStart()
	{
		isWaitingGoLobby = false;
		uiTouchStart.SetActive(true);
		uiWait.SetActive(false);
		uiWaitLabel.text = string.Empty;
	}

	private void OnTouchStartPressed(GameObject go)
	{
		if (isWaitingGoLobby == true)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		GUIManager.instance.OpenWindow(WindowType.Login);
	}
}
