/*
 * Runs the nickname window. Localized texts and the input change hook are set up in Awake, and
 * OnEnable reports a funnel step and subscribes the confirm and cancel handlers. On confirm, a
 * nickname longer than 12 characters is cut to 12 and a warning is shown without sending anything.
 * Otherwise the label's text is passed to NetworkManager. Cancel clears the movie, closes this
 * window and reopens Title through ReopenWindow.
 */
using UnityEngine;
using System.Collections.Generic;


public class MakeNicknameGUI : WindowGUI
{
	[SerializeField] UILabel _uiNicknameLabel;
	[SerializeField] UIInput _uiNicknameInput;
	[SerializeField] UIButton _uiCreateNicknameButton;
    [SerializeField] UIButton cancelButton;
    [SerializeField] UILabel uiWhatLordName;

	UILabel uiNicknameLabel { get { return _uiNicknameLabel; }}
	UIInput uiNicknameInput { get { return _uiNicknameInput; }}
	UIButton uiCreateNicknameButton { get { return _uiCreateNicknameButton; }}
	
	protected override void Awake()
	{
		EventDelegate evento = new EventDelegate();
		evento.target = this;
		evento.methodName = "OnInputNickname";
		
		EventDelegate.Add(uiNicknameInput.onChange, evento);

		// Button and label texts are set here, because the Start override below is empty.
		_uiCreateNicknameButton.titleText = StringTableManager.GetString(UIText.OK);
        cancelButton.titleText = StringTableManager.GetString(UIText.Cancel);
        uiWhatLordName.text = StringTableManager.GetString(UIText.MakeNickNameLord);
	}

	protected override void OnEnable()
	{
        GameStatistics.instance.SendFunnel("닉네임생성");
		UIEventListener.Get(uiCreateNicknameButton.gameObject).onClick += OnCreateNicknameButtonPressed;
        UIEventListener.Get(cancelButton.gameObject).onClick += OnClickCancel;
	}

	protected override void OnDisable()
	{
		// Destroyed buttons compare as null in Unity, so handlers are only removed from buttons
		// that still exist.
		if (uiCreateNicknameButton != null)
		    UIEventListener.Get(uiCreateNicknameButton.gameObject).onClick -= OnCreateNicknameButtonPressed;

        if(cancelButton != null)
            UIEventListener.Get(cancelButton.gameObject).onClick -= OnClickCancel;

	}
	
	/// <summary>
	/// This empty override means WindowGUI.Start never runs for this window.
	/// </summary>
	protected override void Start(){}

    protected override void OnDestroy()
    {
    }

	/// <summary>
	/// The callback is registered in Awake but does nothing, so typing triggers no checks.
	/// </summary>
	void OnInputNickname()
	{
	}
	
	void OnCreateNicknameButtonPressed(GameObject go)
	{
 		// For example, a 15-character entry is cut to its first 12, the warning is shown and the
 		// method returns. A second press then passes the check.
 		if(uiNicknameInput.value.Length > 12)
		{
			uiNicknameInput.value = uiNicknameInput.value.Remove(12);

			string resultMessage = string.Format(StringTableManager.GetString(ClientMessage.MaxNickNameLength), 12);

			AlarmManager.instance.AlarmClientMessage(resultMessage);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// The label's text is sent rather than uiNicknameInput.value.
		NetworkManager.instance.OnCreateNicknameGUIWithNPAButtonPressed(uiNicknameLabel.text);
	}

    void OnClickCancel(GameObject go)
    {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		GUIMovieManager.instance.Clear();
		GUIManager.instance.CloseWindow(WindowType.MakeNickname);
		// The Title window is reopened through TitleGUI.ReopenWindow instead of
		// GUIManager.OpenWindow.
		GUIManager.instance.GetWindow<TitleGUI>(WindowType.Title).ReopenWindow();
    }
}
