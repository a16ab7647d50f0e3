/*
 * Runs the account-creation window. It collects an ID and a nickname, checks both through GameRule
 * and sends a create-account request through NetworkManager, or on cancel goes back to the title
 * and login windows. Awake hooks the two input change callbacks by method name. OnEnable clears
 * all fields and subscribes the button handlers, and OnDisable removes those same handlers. Start
 * fills the localized labels and then runs the base Start.
 */
using UnityEngine;
using System.Collections.Generic;


public class LoginCreateGUI : WindowGUI
{
	[SerializeField] UILabel _uiID;
	[SerializeField] UIInput IDInput;
	[SerializeField] UILabel _uiNickName;
	[SerializeField] UIInput nickNameInput;
	[SerializeField] UIButton _uiIDCreateButton;
	[SerializeField] UIButton _uiCancelButton;
    [SerializeField] UILabel uiPopupTitle;

    [SerializeField] UILabel uiIDitle;
    [SerializeField] UILabel uiNickNameitle;

	public UILabel uiID { get { return _uiID; } }
	public UILabel uiNickName { get { return _uiNickName; } }
	UIButton uiIDCreateButton { get { return _uiIDCreateButton; } }
	UIButton uiCancelButton { get { return _uiCancelButton; } }
	
	protected override void Awake()
	{
		// NGUI's EventDelegate looks up the method by its name on the target, so this string has
		// to match the OnIDInput method name exactly.
		EventDelegate evento = new EventDelegate();
		evento.target = this;
		evento.methodName = "OnIDInput";

		EventDelegate.Add(IDInput.onChange, evento);

		EventDelegate evento2 = new EventDelegate();
		evento2.target = this;
		evento2.methodName = "OnNickNameInput";
		
		EventDelegate.Add(nickNameInput.onChange, evento2);
	}

	protected override void OnEnable()
	{
        GameStatistics.instance.SendFunnel("닉네임생성");
		// The labels and inputs are reset on every enable, so the window starts empty each time it
		// opens.
		_uiID.text = string.Empty;
		_uiNickName.text = string.Empty;
		IDInput.value = string.Empty;
		nickNameInput.value = string.Empty;

		// Handlers are added on each enable and removed in OnDisable, so repeated opens do not
		// stack duplicate click callbacks.
		UIEventListener.Get(uiIDCreateButton.gameObject).onClick += OnIDCreateButtonPressed;
		UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;
	}

	protected override void OnDisable()
	{
		// The null checks cover teardown, where Unity's overloaded equality makes destroyed
		// buttons compare as null.
		if (uiIDCreateButton != null)
			UIEventListener.Get(uiIDCreateButton.gameObject).onClick -= OnIDCreateButtonPressed;
		
		if (uiCancelButton != null)
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;
	}

	protected override void Start()
	{
        uiIDitle.text = StringTableManager.GetString(UIText.LoginID);
        uiNickNameitle.text = StringTableManager.GetString(UIText.LogginNickName);
        uiPopupTitle.text = StringTableManager.GetString(UIText.LoginCreateAccount);

        uiCancelButton.titleText = StringTableManager.GetString(UIText.Cancel);
        uiIDCreateButton.titleText = StringTableManager.GetString(UIText.LoginCreateAccount);

		// Localized titles are assigned before the base Start runs.
		base.Start();
	}

	void OnIDInput()
	{
		// The alphanumeric warning is shown whenever the ID label's text differs from the raw
		// input value.
		if(uiID.text.CompareTo(IDInput.value) != 0)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.OnlyAlphaNumeric);
		}
	}

	void OnNickNameInput()
	{
		if(nickNameInput.value.Length > 22)
		{
			// Remove(12) keeps the first 12 characters and drops the rest. The warning below is
			// then formatted with 12 as its limit.
			nickNameInput.value = nickNameInput.value.Remove(12);

			string resultMessage = string.Format(StringTableManager.GetString(ClientMessage.MaxNickNameLength), 12);

			AlarmManager.instance.AlarmClientMessage(resultMessage);

			return;
		}
	}

	void OnIDCreateButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // The ID is checked before the nickname, and a failure of either check returns without
        // sending anything.
        if (!GameRule.instance.VerifyUserID(uiID.text)) //적합한 ID인지 아닌지 체크
		{
			return;
		}

        if (!GameRule.instance.VerifyNickName(uiNickName.text)) //닉네임이  적합한 지 아닌지 체크
		{
			return;
		}

        // The request uses the label texts rather than the input values. Its third argument is an
        // empty string and its fourth is true.
        NetworkManager.instance.SendCreateAccount(uiNickName.text, uiID.text, string.Empty, true);
	}
	
	void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		// The movie is cleared and this window is closed before Title and then Login are reopened.
		GUIMovieManager.instance.Clear();
		GUIManager.instance.CloseWindow(WindowType.CreateAccount);
        GUIManager.instance.OpenWindow(WindowType.Title);
		GUIManager.instance.OpenWindow(WindowType.Login);
	}
}
