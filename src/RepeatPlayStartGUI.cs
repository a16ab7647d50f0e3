using UnityEngine;

/// <summary>
/// Repeat play start popup of the dungeon detail: how many runs the lord's stamina and the clear
/// limits allow for the current dungeon. Start begins repeat play with the first run; its close
/// button and the back key close it.
/// </summary>
public class RepeatPlayStartGUI : WindowGUI
{
	[SerializeField] private UILabel uiTitleLabel;
	[SerializeField] private UILabel uiCountLabel;
	[SerializeField] private UIButton uiStartButton;
	[SerializeField] private UIButton uiCloseButton;

	protected override void Awake()
	{
		uiTitleLabel.text = StringTableManager.GetString(UIText.RepeatPlayGUITitle);
		UIEventListener.Get(uiStartButton.gameObject).onClick += OnClickStart;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	public override bool OpenWindow()
	{
		int enableCount = RepeatPlayManager.instance.GetEnableRepeatCount(DungeonManager.instance.curDungeonId);
		uiCountLabel.text = string.Format(StringTableManager.GetString(UIText.RepeatPlayCount), enableCount);
		InputController.instance.PushPopup(OnCloseButtonPressed);

		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);

		return base.CloseWindow();
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		CloseWindow();
	}

	private void OnClickStart(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		CloseWindow();
		RepeatPlayManager.instance.StartRepeat();
		EventGenerator.instance.RepeatPlay(RepeatPlayEvent.NextStep);
	}
}
