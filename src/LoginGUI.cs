/*
 * Runs the login window. It offers ID login, guest login and a switch to account creation. Awake
 * hooks the ID input change callback by method name, and Start fills the localized titles.
 * OnEnable subscribes the three button handlers, and OnDisable removes the same handlers when
 * their buttons still exist. Both login paths send the literal "device_id" together with the text
 * of the ID label.
 */
using UnityEngine;


public class LoginGUI : WindowGUI
{
	[SerializeField] UILabel _uiID;
	[SerializeField] UIInput IDInput;
    [SerializeField] UILabel uiIDTitle;
	[SerializeField] UIButton uiIDCreateButton;
	[SerializeField] UIButton uiLoginButton;
	[SerializeField] UIButton uiGuestLoginButton;
	[SerializeField] GameObject uiLoginPopup;
    [SerializeField] UILabel uiPopupTitle;

	
	public UILabel uiID { get { return _uiID; } }

	protected override void Awake()
	{
		EventDelegate evento = new EventDelegate();
		evento.target = this;
		evento.methodName = "OnIDInput";
		
		// EventDelegate resolves "OnIDInput" by name on this component, so renaming that method
		// breaks the hookup.
		EventDelegate.Add(IDInput.onChange, evento);
	}

	protected override void Start()
	{
        uiIDTitle.text = StringTableManager.GetString(UIText.LoginID);
        uiIDCreateButton.titleText = StringTableManager.GetString(UIText.LoginCreateAccount);
        uiGuestLoginButton.titleText = StringTableManager.GetString(UIText.LoginGuest);
        uiLoginButton.titleText = StringTableManager.GetString(UIText.LoginButtonTitle);
        uiPopupTitle.text = StringTableManager.GetString(UIText.LoginPoupTitle);

		base.Start();
	}
	protected override void OnEnable()
	{
		UIEventListener.Get(uiIDCreateButton.gameObject).onClick += OnIDCreateButtonPressed;
		UIEventListener.Get(uiLoginButton.gameObject).onClick += OnLoginButtonPressed;
		UIEventListener.Get(uiGuestLoginButton.gameObject).onClick += OnGuestLoginButtonPressed;
	}
	
	protected override void OnDisable()
	{
		// These checks guard against buttons already destroyed during teardown, which Unity
		// reports as null.
		if (uiIDCreateButton != null)
			UIEventListener.Get(uiIDCreateButton.gameObject).onClick -= OnIDCreateButtonPressed;
		
		if (uiLoginButton != null)
			UIEventListener.Get(uiLoginButton.gameObject).onClick -= OnLoginButtonPressed;
		if (uiGuestLoginButton != null)
			UIEventListener.Get(uiGuestLoginButton.gameObject).onClick -= OnGuestLoginButtonPressed;
	}
	
	void OnIDInput()
	{
		// The alarm fires whenever the ID label's text differs from the raw input value.
		if(uiID.text.CompareTo(IDInput.value) != 0)
		{
           AlarmManager.instance.AlarmClientMessage(ClientMessage.OnlyAlphaNumeric);
		}
	}
	
	void OnIDCreateButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // Title and Login are both closed before the intro movie starts playing.
        GUIManager.instance.CloseWindow(WindowType.Title);
		GUIManager.instance.CloseWindow(WindowType.Login);
        GUIMovieManager.Play(MovieType.IntroFirstPhase);
	}

	void OnLoginButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // The ID label's text is sent, not the input's value.
        NetworkManager.instance.SendLogin("device_id", uiID.text);
	}

	void OnGuestLoginButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Guest mode is flagged before the login request goes out.
		GameConfig.instance.isGuestMode = true;
		// The label has to be filled before SendLogin, because SendLogin reads uiID.text. The
		// identifier comes from UtilFunc with false as its argument.
		this._uiID.text = UtilFunc.generateDeviceUniqueIdentifier(false);

        NetworkManager.instance.SendLogin("device_id", uiID.text);
        // Only the Title window is closed here, while the Login window stays open.
        GUIManager.instance.CloseWindow(WindowType.Title);
    }
}
