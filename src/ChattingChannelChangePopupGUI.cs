/*
 * Popup that asks for a common chat channel number and requests a join through NetworkManager.
 * Start wires both buttons and fills in the localized texts, and OnDestroy unwires the buttons.
 * OpenWindow and CloseWindow push and remove the cancel handler on InputController's popup stack,
 * so the popup action registered there always runs the same cancel path as the button.
 */
using UnityEngine;

public class ChattingChannelChangePopupGUI : WindowGUI
{
	[SerializeField]
	private UIInput uiInputText;
	[SerializeField]
	private UIButton uiOKButton;
	[SerializeField]
	private UIButton uiCancelButton;
	[SerializeField]
	private UILabel uiTitle;
	[SerializeField]
	private UILabel uiDesc;

	protected override void Awake()
	{

	}

	protected override void OnEnable()
	{
	}
	
	protected override void OnDisable()
	{
		// Clearing the field here means a reopened popup starts empty.
		if(uiInputText != null) uiInputText.value = string.Empty;
	}

	protected override void Start()
	{
		UIEventListener.Get(uiOKButton.gameObject).onClick += OnOnButtonPressed;
		UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;
		uiTitle.text = StringTableManager.GetString(UIText.ChattingChannelChangeTitle);
		uiDesc.text = StringTableManager.GetString(UIText.ChattingChannelChangeDesc);
		uiInputText.mDefaultText = StringTableManager.GetString(UIText.ChattingChannelInput);
		uiOKButton.titleText =  StringTableManager.GetString(UIText.OK);
		uiCancelButton.titleText =  StringTableManager.GetString(UIText.Cancel);
	}

	protected override void OnDestroy()
	{
		if(uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOnButtonPressed;
		}

		if(uiCancelButton != null)
		{
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;
		}
	}
	
	public override bool OpenWindow()
	{
		// The handler is registered before the base open; CloseWindow removes the same delegate.
		InputController.instance.PushPopup(OnCancelButtonPressed);
		return base.OpenWindow();
	}
	
	public override bool CloseWindow()
	{
		InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		return base.CloseWindow();
	}
	
	private void OnOnButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// An empty field is ignored without a message, though the click sound has already played.
		if(string.IsNullOrEmpty(uiInputText.value)) return;

		int ch = int.Parse(uiInputText.value);
		// Only 0 through 99 inclusive are accepted; 100 or -1 shows the range error.
		if(ch < 0 || ch > 99)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.ChattingCannelRangeError);
			return;
		}

		// Asking for the channel already in use shows its own message and sends nothing.
		if(ch == GameConfig.instance.chattingChannel)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.ChattingCannelSame);
			return;
		}

		// The popup stays open after the request, because this handler does not close it.
		NetworkManager.instance.ChattingChannelJoin(ch, ChatTabType.Common);
	}
	
	private void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
