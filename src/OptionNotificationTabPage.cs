/*
 * Shows three notification settings (laboratory, expedition and notice/event push), each as a pair
 * of NGUI toggles where index 0 is labelled "no" and index 1 "ok". OnEnable turns on the toggle
 * whose index equals the value stored in GameConfig's native platform options. Each toggle change
 * finds the toggle that is on and writes its index back to that option. The notice setting is also
 * sent to the server through NetworkManager.NPASetPushOnOff.
 */
using UnityEngine;

public class OptionNotificationTabPage : OptionSubTabPage
{
	public override OptionTabPageType tabPageType { get { return OptionTabPageType.Notification; } }

	/// <summary>
	/// Each toggle array is used with exactly two entries, indices 0 and 1, and pairs with the
	/// label array of the same group.
	/// </summary>
	[SerializeField] protected UIToggle[]	uiToggleGameLabNotify;
	[SerializeField] protected UILabel[]	uiToggleGameLabNotifyText;
	[SerializeField] protected UIToggle[]	uiToggleGameExpeditionNotify;
	[SerializeField] protected UILabel[]	uiToggleGameExpeditionNotifyText;
	[SerializeField] protected UIToggle[]	uiToggleNoticeNotify;
	[SerializeField] protected UILabel[]	uiToggleNoticeNotifyText;
	
	[SerializeField] protected UILabel      uiGameNotifyTitle;
	[SerializeField] protected UILabel      uiGameLabNotifyTitle;
	[SerializeField] protected UILabel      uiGameExpeditionNotifyTitle;
	[SerializeField] protected UILabel      uiNoticeNotifyTitle;
	[SerializeField] protected UILabel      uiIOSPushNotify;

	[SerializeField] protected UIScrollView uiTabScrollView;

	/// <summary>
	/// Both toggles of each pair share one handler, so a change to either toggle saves that pair's
	/// setting.
	/// </summary>
	protected override void Awake()
	{
		LocalizeDisplayText();

		// 이벤트 등록
		EventDelegate.Add(uiToggleGameLabNotify[0].onChange, UpdateGameLabNotify);
		EventDelegate.Add(uiToggleGameLabNotify[1].onChange, UpdateGameLabNotify);

		EventDelegate.Add(uiToggleGameExpeditionNotify[0].onChange, UpdateGameExpeditionNotify);
		EventDelegate.Add(uiToggleGameExpeditionNotify[1].onChange, UpdateGameExpeditionNotify);

		EventDelegate.Add(uiToggleNoticeNotify[0].onChange, UpdateNoticeNotify);
		EventDelegate.Add(uiToggleNoticeNotify[1].onChange, UpdateNoticeNotify);
	}

	/// <summary>
	/// The stored option values are used directly as array indices, so they have to be 0 or 1. If
	/// setting value fires onChange, the update handlers also run, and the notice handler then
	/// sends the push setting.
	/// </summary>
	protected override void OnEnable()
	{
		uiToggleGameLabNotify[GameConfig.instance.nativePlatformOption.optionPushLab].value = true;
		uiToggleGameExpeditionNotify[GameConfig.instance.nativePlatformOption.optionPushExpedition].value = true;
		uiToggleNoticeNotify[GameConfig.instance.nativePlatformOption.optionRemotePush].value = true;

		uiIOSPushNotify.gameObject.SetActive(false);

		// Resets the scroll view so the tab always opens at its starting position.
		uiTabScrollView.ResetPosition();
	}

	protected override void OnDisable()
	{
	}

	protected override void OnDestroy()
	{
		if( uiToggleGameLabNotify[0] != null ) EventDelegate.Remove(uiToggleGameLabNotify[0].onChange, UpdateGameLabNotify);
		if( uiToggleGameLabNotify[1] != null ) EventDelegate.Remove(uiToggleGameLabNotify[1].onChange, UpdateGameLabNotify);

		if( uiToggleGameExpeditionNotify[0] != null ) EventDelegate.Remove(uiToggleGameExpeditionNotify[0].onChange, UpdateGameExpeditionNotify);
		if( uiToggleGameExpeditionNotify[1] != null ) EventDelegate.Remove(uiToggleGameExpeditionNotify[1].onChange, UpdateGameExpeditionNotify);

		if( uiToggleNoticeNotify[0] != null )    EventDelegate.Remove(uiToggleNoticeNotify[0].onChange, UpdateNoticeNotify);
		if( uiToggleNoticeNotify[1] != null )    EventDelegate.Remove(uiToggleNoticeNotify[1].onChange, UpdateNoticeNotify);
	}

	// 알림설정 텍스트
	private void LocalizeDisplayText()
	{
		// The laboratory title comes from the MenuType string entry rather than a UIText one.
		uiGameNotifyTitle.text = StringTableManager.GetString(UIText.OptionGameNotify);
		uiGameLabNotifyTitle.text = StringTableManager.GetString(MenuType.Laboratory);
		uiGameExpeditionNotifyTitle.text = StringTableManager.GetString(UIText.Expedition);
		uiNoticeNotifyTitle.text = StringTableManager.GetString(UIText.OptionNoticeEvent);
		uiToggleGameLabNotifyText[0].text = StringTableManager.GetString(UIText.OptionNotifyNo);
		uiToggleGameLabNotifyText[1].text = StringTableManager.GetString(UIText.OptionNotifyOk);
		uiToggleGameExpeditionNotifyText[0].text = StringTableManager.GetString(UIText.OptionNotifyNo);
		uiToggleGameExpeditionNotifyText[1].text = StringTableManager.GetString(UIText.OptionNotifyOk);
		uiToggleNoticeNotifyText[0].text = StringTableManager.GetString(UIText.OptionNotifyNo);
		uiToggleNoticeNotifyText[1].text = StringTableManager.GetString(UIText.OptionNotifyOk);
	}

	/// <summary>
	/// Picks the first toggle that is on: with [1] on, index 1 ("ok") is stored, and with [0] on, 0
	/// ("no"). The index stays -1 if none is on, and Global.IsInvalidValue decides whether the
	/// index may be saved.
	/// </summary>
	protected void UpdateGameLabNotify()
	{
		int index = -1;
		for( int i = 0; i < uiToggleGameLabNotify.Length; ++i)
		{
			if( uiToggleGameLabNotify[i].value == true )
			{
				index = i;
				break;
			}
		}

		if( Global.IsInvalidValue(index) == true )
		{
			return;
		}

		GameConfig.instance.nativePlatformOption.optionPushLab = index;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	/// <summary>
	/// Same rule as the laboratory handler, applied to the expedition push option.
	/// </summary>
	protected void UpdateGameExpeditionNotify()
	{
		int index = -1;
		for( int i = 0; i < uiToggleGameExpeditionNotify.Length; ++i)
		{
			if( uiToggleGameExpeditionNotify[i].value == true )
			{
				index = i;
				break;
			}
		}
		
		if( Global.IsInvalidValue(index) == true )
		{
			return;
		}
		
		GameConfig.instance.nativePlatformOption.optionPushExpedition = index;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}
	
	/// <summary>
	/// Same rule as the other handlers, but after saving it also sends the stored value to the
	/// server, so the remote push state follows the toggle.
	/// </summary>
	protected void UpdateNoticeNotify()
	{
		int index = -1;
		for( int i = 0; i < uiToggleNoticeNotify.Length; ++i)
		{
			if( uiToggleNoticeNotify[i].value == true )
			{
				index = i;
				break;
			}
		}
		
		if( Global.IsInvalidValue(index) == true )
		{
			return;
		}

		GameConfig.instance.nativePlatformOption.optionRemotePush = index;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.NPASetPushOnOff(GameConfig.instance.nativePlatformOption.optionRemotePush);

	}
}
