/*
 * Builds and runs the Misc tab of the options window: account linking, logout, account withdrawal,
 * customer-center banner, purchase restoration, time-zone check, credits, game-platform connection
 * and the Japanese voice pack download. Awake sets the localized labels, subscribes every button's
 * NGUI click handler and reads the voice patch state once; OnEnable refreshes the account, logout
 * and platform buttons each time the tab is shown, and OnDestroy removes the handlers again.
 * Several buttons are SpriteOnOff widgets whose On/Off state is both what the user sees and the
 * gate each handler checks before acting. Withdrawal runs as a chain of two message boxes before
 * any network call, and the voice download hands off to a VoicePatchGUI window whose completion
 * event refreshes this page.
 */
using UnityEngine;
using System.IO;

public class OptionMiscTabPage : OptionSubTabPage
{
	public override OptionTabPageType     tabPageType             { get { return OptionTabPageType.Misc; }}

	//			Account Link
	[SerializeField] private SpriteOnOff  uiAccountLink;

	//			Language Option,  	Server Option,  Log Out
	[SerializeField] private SpriteOnOff  uiLanguageButton;
	[SerializeField] private OptionLanguagePopupGUI uiLanguagePopup;
	[SerializeField] private SpriteOnOff  uiServerButton;
	[SerializeField] private OptionServerPopupGUI uiServerPopup;
	[SerializeField] private SpriteOnOff  uiLogoutButton;

	//			Dropout Button
	[SerializeField] private SpriteOnOff  uiDropoutButton;

	//			Notice Button
	[SerializeField] private UIButton  uiNoticeButton;

	// 			Restoration purchase Button
	[SerializeField] private UIButton  uiRestorationConsume;

	//			TimeZone Button
	[SerializeField] private UIButton  uiTimeZoneButton;

	// 			Game developer Button
	[SerializeField] private UIButton  uiMakePeopleButton;

	[SerializeField] private UILabel   uiGameVersion;

	//			Text
	[SerializeField] private UILabel   uiAccountAlertDesc;
	[SerializeField] private UILabel   uiAccountLinkTitle;
	[SerializeField] private UILabel   uiLanguageTitle;
	[SerializeField] private UILabel   uiServerTitle;

	//			Coupon Button
	[SerializeField] private UIButton  uiCouponButton;
	[SerializeField] private OptionCouponPopupGUI uiCouponPopup;

	


//	----------------	 Voice Language Option		----------------
	[SerializeField] private UILabel    uiVoiceLanguage;
	[SerializeField] private UnityEngine.GameObject uiVoice;
	[SerializeField] private SpriteOnOff uiVoiceLanguageDownloadState;
	[SerializeField] private UIButton	 uiVoiceLanguageDownloadButton;

	[SerializeField] private SpriteOnOff  uiGooglePlayButton;

	/// <summary>
	/// Credits instance created by the credits button. While it is non-null the button does
	/// nothing, so only one copy is built at a time; the tween-complete and skip handlers destroy
	/// it.
	/// </summary>
	private GameObject endingCredit;

	/// <summary>
	/// LocalizeDisplayText has to run before UpdateUI, because UpdateUI overwrites the
	/// voice-download labels with the patch-size text. UpdateUI runs here once; after that it runs
	/// again only when a voice patch completes.
	/// </summary>
	protected override void Awake()
	{
		LocalizeDisplayText();

		UIEventListener.Get(uiAccountLink.gameObject).onClick += OnAccountLinkPreesed;

		UIEventListener.Get(uiLanguageButton.gameObject).onClick += OnLangueButtonPressed;
		UIEventListener.Get(uiServerButton.gameObject).onClick += OnServerButtonPressed;
		UIEventListener.Get(uiLogoutButton.gameObject).onClick  += OnLogoutButtonPressed;

		UIEventListener.Get(uiDropoutButton.gameObject).onClick += OnDropoutButtonPressed;

		UIEventListener.Get(uiNoticeButton.gameObject).onClick += OnNoticeButtonPressed;

		UIEventListener.Get(uiRestorationConsume.gameObject).onClick += OnClickRestarationConsume;

		UIEventListener.Get(uiTimeZoneButton.gameObject).onClick += OnClickTimeZone;

		UIEventListener.Get(uiCouponButton.gameObject).onClick  += OnCouponButtonPressed;
		UIEventListener.Get(uiMakePeopleButton.gameObject).onClick += OnMakePeopleButtonPressed;

		UIEventListener.Get(uiGooglePlayButton.gameObject).onClick += OnGooglePlayButtonPressed;

		// The platform button shows the connected label when its state is On and the disconnected
		// label when Off, matching the states set in OnEnable and UpdateConnected.
		uiGooglePlayButton.SetOnLabel(StringTableManager.GetString(UIText.GoogleConnected));
		uiGooglePlayButton.SetOffLabel(StringTableManager.GetString(UIText.GoogleDisConnected));
		// Hides the parent object of the coupon button, so the whole coupon row stays hidden even
		// though its click handler is subscribed.
		uiCouponButton.transform.parent.gameObject.SetActive(false);
		

		uiVoice.gameObject.SetActive (true);
		uiTimeZoneButton.gameObject.SetActive(false);

		// The download button is null-checked here and in OnDestroy, unlike the other buttons, so
		// the page still works when it is not assigned.
		if( uiVoiceLanguageDownloadButton != null )
		{
			UIEventListener.Get(uiVoiceLanguageDownloadButton.gameObject).onClick += OnVoiceLanguageDownloadButtonPressed;
		}


		UpdateUI();
	}

	/// <summary>
	/// The account link is On, and so pressable, only for accounts that are not yet registered;
	/// once registered it is Off and shows the completed label. The logout button uses the opposite
	/// rule.
	/// </summary>
	protected override void OnEnable()
	{
		uiAccountLink.state = GameConfig.isAccountRegistered ? ButtonState.Off : ButtonState.On;
		
		uiGooglePlayButton.gameObject.SetActive(true);

			if (NPA.NPAccount.Instance.IsEnableGamePlatform())
			{
				uiGooglePlayButton.state = ButtonState.On;
			}
			else
			{
				uiGooglePlayButton.state = ButtonState.Off;
			}

		// Language and server controls are hidden again every time the tab is enabled, so their
		// handlers cannot be reached from this page.
		uiLanguageButton.gameObject.SetActive(false);
		uiLanguageTitle.gameObject.SetActive(false);
		uiServerButton.gameObject.SetActive(false);
		uiServerTitle.gameObject.SetActive(false);

		uiLogoutButton.state  = GameConfig.isAccountRegistered ? ButtonState.On : ButtonState.Off; 

		uiDropoutButton.state = ButtonState.On;
	}

	protected override void OnDisable()
	{
	}

	/// <summary>
	/// Each reference is null-checked because it may be unassigned or already destroyed when the
	/// page is torn down.
	/// </summary>
	protected override void OnDestroy()
	{
		if( uiAccountLink != null ) UIEventListener.Get(uiAccountLink.gameObject).onClick -= OnAccountLinkPreesed;

		if( uiLanguageButton != null  ) UIEventListener.Get(uiLanguageButton.gameObject).onClick -= OnLangueButtonPressed;
		if( uiServerButton != null 	  ) UIEventListener.Get(uiServerButton.gameObject).onClick -= OnServerButtonPressed;
		if( uiLogoutButton != null 	  ) UIEventListener.Get(uiLogoutButton.gameObject).onClick -= OnLogoutButtonPressed;

		if( uiDropoutButton != null   ) UIEventListener.Get(uiDropoutButton.gameObject).onClick -= OnDropoutButtonPressed;
		
		if( uiNoticeButton != null   ) UIEventListener.Get(uiNoticeButton.gameObject).onClick -= OnNoticeButtonPressed;

		if( uiRestorationConsume != null ) UIEventListener.Get(uiRestorationConsume.gameObject).onClick -= OnClickRestarationConsume;

		if( uiTimeZoneButton != null ) UIEventListener.Get(uiTimeZoneButton.gameObject).onClick -= OnClickTimeZone;

		if( uiCouponButton != null ) UIEventListener.Get(uiCouponButton.gameObject).onClick -= OnCouponButtonPressed;
		if( uiMakePeopleButton != null ) UIEventListener.Get(uiMakePeopleButton.gameObject).onClick -= OnMakePeopleButtonPressed;

		if( uiGooglePlayButton != null ) UIEventListener.Get(uiGooglePlayButton.gameObject).onClick -= OnGooglePlayButtonPressed;

		if( uiVoiceLanguageDownloadButton != null ) UIEventListener.Get(uiVoiceLanguageDownloadButton.gameObject).onClick -= OnVoiceLanguageDownloadButtonPressed;
	}

	/// <summary>
	/// The account link's On label is the link prompt and its Off label is the completed text,
	/// matching OnEnable, where Off means registered.
	/// </summary>
	private void LocalizeDisplayText()
	{
		uiAccountLink.SetOnLabel(StringTableManager.GetString(UIText.OptionAccountLinkTitle));
		uiAccountLink.SetOffLabel(StringTableManager.GetString(UIText.OptionAccountLinkCompleteTitle));

		uiLogoutButton.SetLabel(StringTableManager.GetString(UIText.OptionLogoutTitle));

		uiDropoutButton.SetLabel(StringTableManager.GetString(UIText.OptionGameDrop));

		uiNoticeButton.titleText = StringTableManager.GetString (UIText.OptionCustomerCenter);

		uiRestorationConsume.titleText = StringTableManager.GetString (UIText.OptionRestorationConsume);

		uiTimeZoneButton.titleText = StringTableManager.GetString (UIText.OptionTimeZone);

		uiCouponButton.titleText = StringTableManager.GetString (UIText.CouponTitle);

		uiMakePeopleButton.titleText = StringTableManager.GetString (UIText.OptionGameDeveloper);

		// The version title string is a format whose {0} receives GameDefs.GameVersion.
		uiGameVersion.text = string.Format (StringTableManager.GetString (UIText.OptionGameVersionTitle), GameDefs.GameVersion);

		uiAccountAlertDesc.text = StringTableManager.GetString (UIText.OptionAccountAlertDesc);
		uiAccountLinkTitle.text = StringTableManager.GetString (UIText.OptionAccountCertification);
		uiLanguageTitle.text    = StringTableManager.GetString (UIText.OptionLanguage);
		uiServerTitle.text      = StringTableManager.GetString (UIText.OptionServer);
		uiVoiceLanguage.text	= StringTableManager.GetString(UIText.HeroVoiceJapanese);
		uiVoiceLanguageDownloadState.SetOnLabel(StringTableManager.GetString(UIText.HeroVoiceDownload));
		uiVoiceLanguageDownloadState.SetOffLabel(StringTableManager.GetString(UIText.HeroVoiceNotAvailableLanguage));
	}

	/// <summary>
	/// A patch size greater than 0 turns the download state On and appends "MB", so 35 gives the
	/// additional-download text formatted with 35 followed by "MB". A size of 0 shows the
	/// latest-version text, and any negative size shows the not-available text, both in the Off
	/// state.
	/// </summary>
	private void UpdateUI()
	{
		VoiceLanguageManager.instance.RefreshData();

		if( uiVoiceLanguageDownloadState != null )
		{
			VoiceLanguageType languageType = VoiceLanguageType.Japanese;
			int patchSize = VoiceLanguageManager.instance.GetPatchSize(languageType);
			if( patchSize > 0 )
			{
				uiVoiceLanguageDownloadState.state = ButtonState.On;
				uiVoiceLanguageDownloadState.SetOnLabel( string.Format(StringTableManager.GetString(UIText.HeroVoiceAdditionalDownload), patchSize) + "MB");
			}
			else if( patchSize == 0 )
			{
				uiVoiceLanguageDownloadState.state = ButtonState.Off;
				uiVoiceLanguageDownloadState.SetOffLabel( StringTableManager.GetString(UIText.HeroVoiceLastestVersion) );
			}
			else
			{
				uiVoiceLanguageDownloadState.state = ButtonState.Off;
				uiVoiceLanguageDownloadState.SetOffLabel( StringTableManager.GetString(UIText.HeroVoiceNotAvailableLanguage) );
			}
		}


		// Writes the current voice language back to itself only when it is not None, so a None
		// setting is never written here.
		SelectVoiceLanguage(VoiceLanguageManager.currentVoiceLanguageType, VoiceLanguageManager.currentVoiceLanguageType != VoiceLanguageType.None);
	}
		
	/// <summary>
	/// The window is created through the event generator and then fetched. If the language maps to
	/// VALRITOLanguage.None, the window is created but never opened and no completion handler is
	/// attached.
	/// </summary>
	private void DownloadVoiceLanguage(VoiceLanguageType languageType)
	{
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.VoicePatchGUI);
		VoicePatchGUI window = GUIManager.instance.GetWindow(WindowType.VoicePatchGUI) as VoicePatchGUI;
		if( window != null )
		{
			VALRITOLanguage voicePatchLanguage = VoiceLanguageManager.GetVALRITOLanguageFromVoiceLanguageType(languageType);
			if( voicePatchLanguage != VALRITOLanguage.None )
			{
				window.voicePatchLanguage = voicePatchLanguage;
				window.OnCompletePatchEvent += OnCompleteVoicePatch;
				window.OpenWindow();
			}
		}
	}

	/// <summary>
	/// Unsubscribes first so that a later download does not stack a second handler, then re-reads
	/// the patch size so the label shows the new state.
	/// </summary>
	private void OnCompleteVoicePatch()
	{
		VoicePatchGUI window = GUIManager.instance.GetWindow(WindowType.VoicePatchGUI) as VoicePatchGUI;
		if( window != null )
		{
			window.OnCompletePatchEvent -= OnCompleteVoicePatch;
		}
		UpdateUI();
	}

	private void SelectVoiceLanguage(VoiceLanguageType languageType, bool isToggleOn)
	{
		if( isToggleOn )
		{
			VoiceLanguageManager.currentVoiceLanguageType = languageType;
		}
	}


	// 게임 플랫폼 업데이트
	// OnEnable 타이밍상 올바르게 처리되지 않아서 GooglePlaySign 갱신됨을 Option창의 go-down 시점을 포착하여 갱신.
	public void UpdateConnected()
	{
		// The account link and logout states follow the same registration rules as OnEnable.
		uiAccountLink.state = GameConfig.isAccountRegistered ? ButtonState.Off : ButtonState.On;

		// 위치 강제초기화
		uiGooglePlayButton.gameObject.SetActive(false);		
		uiGooglePlayButton.gameObject.SetActive(true);

			if (NPA.NPAccount.Instance.IsEnableGamePlatform())
			{
				uiGooglePlayButton.state = ButtonState.On;
			}
			else
			{
				uiGooglePlayButton.state = ButtonState.Off;
			}

		uiLogoutButton.state = GameConfig.isAccountRegistered ? ButtonState.On : ButtonState.Off;
	}


	/// <summary>
	/// Only an unregistered account (state On) starts registration; otherwise only the cancel sound
	/// plays.
	/// </summary>
	private void OnAccountLinkPreesed(GameObject go)
	{

		if (uiAccountLink.state != ButtonState.On)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GameApp.instance.RegisterAccountJP();
	}

	private void OnLangueButtonPressed(GameObject go)
	{
		// Plays the cancel sound when the language button is not On; when it is On the handler
		// returns without doing anything else.
		if (uiLanguageButton.state != ButtonState.On)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
	}

	private void OnServerButtonPressed(GameObject go)
	{
		// Same rule as the language button: cancel sound when not On, no other action when On.
		if (uiServerButton.state != ButtonState.On)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
	}

	/// <summary>
	/// A registered account gets an OK/CANCEL confirmation handled by ConfirmLogout; a guest
	/// account gets an alarm message instead and is not logged out.
	/// </summary>
	private void OnLogoutButtonPressed(GameObject go)
	{
		if (uiLogoutButton.state == ButtonState.Off )
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		if( GameConfig.isAccountRegistered == true) {

			MessageBoxData messageBox = new MessageBoxData();
			
			messageBox.messageText = StringTableManager.GetString(ClientMessage.ConfirmLogout);
			messageBox.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
			messageBox.OnResultHandler += ConfirmLogout;
			
			MessageBoxManager.instance.RequestOpen(ref messageBox); 
		}else{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ClientMessage.CannotLogoutWithGuestAccount));	
		}
	}

	/// <summary>
	/// Any result other than OK leaves the user logged in. On OK the window is closed before the
	/// logout call.
	/// </summary>
	private void ConfirmLogout(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
			return;

		CloseWindow();
		GameApp.instance.LogOut(global::LogOutType.UserLogOut);
	}

	/// <summary>
	/// First of three withdrawal steps: an OK/CANCEL box whose text depends on whether the account
	/// is registered. OK leads to OnMessageBoxResultWithdraw.
	/// </summary>
	private void OnDropoutButtonPressed(GameObject go)
	{
		if (uiDropoutButton.state == ButtonState.Off)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		MessageBoxData messageBox = new MessageBoxData();

		messageBox.titleMessage = StringTableManager.GetString(UIText.WithdrawConfirm);
		messageBox.messageText = StringTableManager.GetString(GameConfig.isAccountRegistered ? UIText.WithdrawNormal : UIText.WithdrawSignoutUser);
		
		messageBox.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;

		messageBox.OnResultHandler += OnMessageBoxResultWithdraw;
		MessageBoxManager.instance.RequestOpen(ref messageBox);
	}

	/// <summary>
	/// Second step: an input box, whose result goes to OnMessageBoxResultSuccessWithdraw, where the
	/// typed text is checked.
	/// </summary>
	private void OnMessageBoxResultWithdraw(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
			return;

		MessageBoxData messageBox = new MessageBoxData();
		
		messageBox.titleMessage = StringTableManager.GetString(UIText.WithdrawConfirm);
		messageBox.messageText = StringTableManager.GetString(UIText.WithdrawMakeSure);
		
		messageBox.messageBoxButtonType = MessageBoxShowType.INPUT_CANCEL;
		
		messageBox.OnResultHandler += OnMessageBoxResultSuccessWithdraw;
		MessageBoxManager.instance.RequestOpen(ref messageBox);
	}

	private void OnMessageBoxResultSuccessWithdraw(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
			return;

		// The typed text must compare equal, using string.CompareTo, to the localized check word.
		// Any difference shows the wrong-input alarm and stops before anything is disconnected.
		if (result.message.CompareTo(StringTableManager.GetString(UIText.WithdrawCheckWord)) != 0)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.WithdrawWrongInputConfirmText));
			return;
		}
		// Disconnects the play service first, then sends the unregister request to the server.
		PlayServiceManager.instance.Disconnect();
		NetworkManager.instance.SendUnregister();
	}

	private void OnNoticeButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The contact banner is pre-requested and then opened; closing it calls
		// OnNoticeBannerClosed, which calls NetworkManager.ShowPlate.
		BannerManager.instance.PreRequestBanner(BannerPlace.Contact);
		BannerManager.instance.OpenBanner(BannerPlace.Contact, OnNoticeBannerClosed);
	}

	private void OnNoticeBannerClosed()
	{
		NetworkManager.instance.ShowPlate();
	}

	private void OnClickRestarationConsume(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		InAppPurchaseManager.instance.RestorationConsume(RestorationPurchaseType.UserRequest);
	}

	private void OnClickTimeZone(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The game's integer time-zone offset is turned into a UTC offset string and inserted into
		// the localized message shown as an alarm.
		int gameTimeZone = UtilFunc.GetGameTimeZoneOffset();

		System.Text.StringBuilder timeErrString = new System.Text.StringBuilder();
		timeErrString.AppendFormat( StringTableManager.GetString(ClientMessage.OptionCheckTimeZone), UtilFunc.GetUtcOffsetString(gameTimeZone) );

		AlarmManager.instance.AlarmClientMessage(timeErrString.ToString());
	}

	private void OnCouponButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		// Opens the coupon popup, although Awake hides the coupon button's parent.
		uiCouponPopup.OpenWindow();
	}

	// 게임 개발자 목록 켬
	private void OnMakePeopleButtonPressed(GameObject go)
	{
		if (endingCredit != null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// The credits prefab is instantiated under the GUI anchor. Both the first UITweener found
		// in its children and the optional skip button route to the same destroy handler.
		endingCredit = ResourceManager.CreateGUIPrefab("LobbyGroup/EndingCredit", GUIManager.instance.uiAnchor.gameObject);

		UITweener endingCreditLine = endingCredit.GetComponentInChildren<UITweener>();
		endingCreditLine.OnCompleteEvent += OnCompletePlayingEndingCreading;

		MovieClipSkipButton skipButton = endingCredit.GetComponent<MovieClipSkipButton>();
		if( skipButton != null ) skipButton.OnSkipButtonPressedEvent += OnCompletePlayingEndingCreading;

		endingCredit.SetActive(true);
	}

	private void OnGooglePlayButtonPressed(GameObject go)
	{
		// Connects or disconnects based on the current platform state. The button's On/Off look is
		// not changed here; it is updated by the next OnEnable or UpdateConnected call.
		if (NPA.NPAccount.Instance.IsEnableGamePlatform())
		{
			NetworkManager.instance.DisconnectGamePlatform();
		}
		else
		{
			NetworkManager.instance.ConnectGamePlatform();
		}
	}

	private void OnCompletePlayingEndingCreading()
	{
		UtilFunc.Destroy(endingCredit);
	}

	private void OnVoiceLanguageDownloadButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Only the Japanese voice pack is downloaded, and only when the click comes from the
		// download button itself.
		if( uiVoiceLanguageDownloadButton.gameObject == go )
		{
			DownloadVoiceLanguage(VoiceLanguageType.Japanese);
		}
	}
}
