/*
 * Shows a one-button tip box whose message can hold several lines, split on '@' into a scrollable
 * text list. Show fills the title and OK label, falling back to MessageBoxManager defaults when
 * the data leaves them empty. It then lays out each line by the configured language and opens the
 * window under the GUI anchor. OnEnable ties the OK button and an InputController popup action to
 * OnOKButtonPressed. OnDisable undoes both and fires OnResultHanlder once before clearing it.
 */
using UnityEngine;

public class MessageBoxGUITip : MessageBoxGUI
{
	public delegate void DelegateResultHanlder();

	[SerializeField]
	protected UITextList uiText;

	public event DelegateResultHanlder OnResultHanlder;

	/// <summary>
	/// Left empty so the base class's Awake logic does not run for this box.
	/// </summary>
	protected override void Awake()
	{
	}

	protected override void OnEnable()
	{
		if (uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;
		}
		InputController.instance.PushPopup(OnOKButtonPressed, false);
	}

	protected override void OnDisable()
	{
		// Fires the parameterless result event once when the box is disabled, then clears it so a
		// later enable does not call old listeners again.
		DelegateResultHanlder onResultHanlder = this.OnResultHanlder;
		if (onResultHanlder != null)
		{
			onResultHanlder();
		}
		this.OnResultHanlder = null;
		if (uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;
		}
		// Guards the popup-stack removal in case InputController.instance is null.
		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
		}
	}

	protected override void Start()
	{
		uiOKButton.titleText = StringTableManager.GetString(UIText.OK);
	}

	protected override void OnDestroy()
	{
	}

	public override bool OpenWindow()
	{
		// Calls the base open first, then reparents and positions the box, so base logic runs
		// before the move.
		bool result = base.OpenWindow();
		if (GUIManager.instance != null)
		{
			base.transform.parent = GUIManager.instance.uiAnchor.transform;
			base.transform.localPosition = GameDefs.PopupPosition;
		}
		return result;
	}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}

	public override void Show(ref MessageBoxData data)
	{
		if (uiOKButton != null)
		{
			if (string.IsNullOrEmpty(data.OKButtonText))
			{
				uiOKButton.titleText = MessageBoxManager.OKString;
			}
			else
			{
				uiOKButton.titleText = data.OKButtonText;
			}
		}
		if (uiMessageBoxTitle != null)
		{
			if (string.IsNullOrEmpty(data.titleMessage))
			{
				uiMessageBoxTitle.text = MessageBoxManager.noticeString;
			}
			else
			{
				uiMessageBoxTitle.text = data.titleMessage;
			}
		}
		uiText.Clear();
		// The message text must not be null, because it is split here; each '@' starts a new entry
		// in the text list.
		string[] lines = data.messageText.Split('@');
		VALRITOLanguage language = GameConfig.instance.language;
		TextFlowController textFlowController = new TextFlowController();
		string text = string.Empty;
		foreach (string line in lines)
		{
			text = line;
			switch (language)
			{
			case VALRITOLanguage.Korean:
				// Korean and any unlisted language pass the line through ChangeTextWithLine with
				// 37, English with 56. Japanese, Chinese, Thai and Chinese_CN keep the line as is.
				text = textFlowController.ChangeTextWithLine(line, 37, false);
				break;
			case VALRITOLanguage.English:
				text = textFlowController.ChangeTextWithLine(line, 56, false);
				break;
			case VALRITOLanguage.Japanese:
			case VALRITOLanguage.Chinese:
			case VALRITOLanguage.Thai:
			case VALRITOLanguage.Chinese_CN:
				text = line;
				break;
			default:
				text = textFlowController.ChangeTextWithLine(line, 37, false);
				break;
			}
			uiText.Add(text);
		}
		// Resets both the list's scroll value and its scroll bar to 0 after the lines are added.
		uiText.scrollValue = 0f;
		uiText.scrollBar.value = 0f;
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		SwitchParent();
		OpenWindow();
	}

	/// <summary>
	/// Empty because the tip box has only the OK button, so the show type is ignored.
	/// </summary>
	protected override void ChangeButtonState(MessageBoxShowType type)
	{
	}

	protected override void OnOKButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
