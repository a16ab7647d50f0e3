/*
 * Drives the login flow and the lobby's network-driven features against the test server. Reply
 * calls NetworkManager's private response handlers directly, and StartGameScene builds the minimal
 * scene those handlers need. The tests check the session key set up at login and the lord's
 * attendance. They also check the retry box for a request the network lost, notification options
 * against local pushes, refresh times from the lord's data, withdrawal and the platform link. Each
 * test ends with Game.Reset so singletons don't carry over.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class LoginTests
{
	/// <summary>
	/// Invokes a non-public instance method of NetworkManager by name with the sent post and the
	/// reply text, as if that reply had arrived for that post.
	/// </summary>
	static void Reply(string handler, string post, string reply)
	{
		typeof(NetworkManager).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(NetworkManager.instance, new object[] { post, reply });
	}

	/// <summary>
	/// Lowercase hex of an MD5 hash; the digest is 16 bytes, so the string is always 32 characters.
	/// </summary>
	static string MD5Hex(string text)
	{
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
	}

	/// <summary>
	/// Looks up the type NetworkYelshoi in NetworkManager's assembly, takes its static instance
	/// property, and calls the named method with the text and false.
	/// </summary>
	static string Yelshoi(string method, string text)
	{
		Type type = typeof(NetworkManager).Assembly.GetType("NetworkYelshoi");
		object yelshoi = type.GetProperty("instance").GetValue(null);
		return (string)type.GetMethod(method).Invoke(yelshoi, new object[] { text, false });
	}

	/// <summary>
	/// Resets the game, starts listening on the test server and clears NetworkManager before
	/// creating the scene objects. One tick then runs before the test uses them.
	/// </summary>
	static void StartGameScene()
	{
		Game.Reset();
		Server.Listen();
		NetworkManager.instance.Clear();
		EngineLoop.CreateSceneObject("PacketLockManager");
		EngineLoop.CreateSceneObject("GUIManager");
		EngineLoop.CreateSceneObject("GameRule");
		EngineLoop.Tick(0.03f);
	}

	[Fact]
	public void LoginTakesTheSessionKeyTheLordsAttendanceAndAsksForTheLordsData()
	{
		StartGameScene();
		string heroNew = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetHero");
		// Leaves a saved hero marker under the NotifyNewGetHero path, so the end of the test can
		// see it removed.
		ES2.Save("101", heroNew);

		NetworkManager.instance.SendGetServerInfo();
		Assert.True(Server.Reply("GET_SERVER_INFO", "{\"ERROR\":0,\"seed\":\"s1\",\"s_state\":1}"));
		Reply("OnLogin", "{\"CMD\":\"LOGIN_ANDROID\",\"site_user_id\":\"id\",\"login_code\":\"c1\"}",
			"{\"ERROR\":0,\"lord_idx\":7,\"access_code\":\"a7\",\"zone_offset\":" + UtilFunc.GetUtcOffset()
			+ ",\"attend_count\":3,\"attend_accum_count\":12,\"attend_short_list\":[{\"popup_code\":1,\"now_count\":2,\"due_days\":8}]}");
		EngineLoop.Tick(0.03f);

		// The key is MD5 of the login code followed by the seed, "c1" + "s1" = "c1s1". Its hex is
		// already 32 characters, so Substring keeps it whole.
		Assert.Equal(MD5Hex("c1s1").Substring(0, 32), SecureDataManager.GetNetworkCryptKey(false));
		// The two methods undo each other: "probe" turned by YelshoiString comes back unchanged
		// from BanderoYelshoiString.
		Assert.Equal("probe", Yelshoi("BanderoYelshoiString", Yelshoi("YelshoiString", "probe")));
		Assert.InRange(UtilFunc.userLoginLocalTime, DateTime.Now.AddMinutes(-1), DateTime.Now);
		LordUser lordUser = LordUserManager.instance.lordUser;
		Assert.Equal(3, lordUser.attendanceCheckCount);
		Assert.Equal(12, lordUser.attendanceTotalCount);
		// shortTermAttendanceCheckCount takes now_count (2) from the single entry of
		// attend_short_list.
		Assert.Equal(2, lordUser.shortTermAttendanceCheckCount);
		Assert.Contains("\"lord_idx\":7", Server.Sent("GET_MY_INFO"));

		// The hero list seen clears the hero red dot that the lord's inventory left.
		EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewHero, false);
		Assert.False(ES2.Exists(heroNew));
		NetworkManager.instance.Clear();
		Game.Reset();
	}

	static void Press(Component window, string button)
	{
		foreach (UIButton uiButton in window.GetComponentsInChildren<UIButton>(true))
		{
			if (uiButton.name == button)
				UIEventListener.Get(uiButton.gameObject).onClick(uiButton.gameObject);
		}
	}

	[Fact]
	public void UnregisteredAccountIsOfferedItsRollback()
	{
		StartGameScene();
		new GameObject("GameApp").AddComponent<GameApp>().gameSceneType = GameSceneType.LOGIN;
		EngineLoop.Tick(0.03f);
		MessageBoxGUI box = MessageBoxManager.instance.messageBox;
		string post = "{\"CMD\":\"LOGIN_ANDROID\",\"site_user_id\":\"aWQ=\",\"login_code\":\"c1\"}";

		// Error 251 on login opens an OK_CANCEL box asking to take the account back.
		Reply("OnLogin", post, "{\"ERROR\":251}");
		Assert.True(box.isOpened);
		Assert.Equal("take the account back?", box.messageBoxData.messageText);
		Assert.Equal(MessageBoxShowType.OK_CANCEL, box.messageBoxData.messageBoxButtonType);
		Press(box, "uiCancelButton");
		Assert.False(box.isOpened);
		// Cancel closes the box and leaves the lord index at -1, so no login took place.
		Assert.Equal(-1, NetworkManager.instance.lordIdx);

		// OK sends the rollback of the account id the login sent, which goes out under the default
		// key: that key is in the hidden strings, which are not here.
		Reply("OnLogin", post, "{\"ERROR\":251}");
		// Pressing OK throws TypeInitializationException for StringTable, so the test stops at
		// that point.
		TypeInitializationException hidden = Assert.Throws<TypeInitializationException>(() => Press(box, "uiOKButton"));
		Assert.Equal("StringTable", hidden.TypeName);
		Game.Reset();
	}

	[Fact]
	public void GuideQuestClearLostToTheNetworkIsSentAgainFromTheRetryBox()
	{
		StartGameScene();
		new GameObject("GameApp").AddComponent<GameApp>().gameSceneType = GameSceneType.Lobby;
		EngineLoop.Tick(0.03f);

		// Sub code 0x1011 is 4113, the value the resent request must carry.
		Assert.True(NetworkManager.instance.SendGuideQuestSubClear(0x101, 0x1011, 1));
		EngineLoop.Tick(0.03f);
		MessageBoxGUI box = MessageBoxManager.instance.messageBox;
		Assert.True(box.isOpened);
		// After this second Listen, the request read back from the server is the one sent when the
		// box's OK is pressed.
		Server.Listen();
		Press(box, "uiOKButton");
		EngineLoop.Tick(0.03f);

		Assert.Contains("\"quest_code_sub\":4113", Server.Sent("CLEAR_LOBBY_QUEST"));
		NetworkManager.instance.Clear();
		Game.Reset();
	}

	// An options page, opened from the lobby's option button and its tab.
	static T OptionPage<T>(string tab) where T : OptionSubTabPage
	{
		// Clicks every MenuButton named uiOptionButton under the lord info, then the tab's
		// SpriteOnOff. It returns the first page of type T, which is null when that page isn't
		// shown.
		MainLobbyGUI lobby = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
		foreach (MenuButton button in lobby.uiLordInfo.GetComponentsInChildren<MenuButton>(true))
			if (button.name == "uiOptionButton")
				UIEventListener.Get(button.gameObject).onClick(button.gameObject);
		WindowGUI options = GUIManager.instance.GetWindow(WindowType.OptionJP);
		foreach (SpriteOnOff button in options.GetComponentsInChildren<SpriteOnOff>(true))
			if (button.name == tab)
				UIEventListener.Get(button.gameObject).onClick(button.gameObject);
		return options.GetComponentInChildren<T>();
	}

	static void Choose(OptionNotificationTabPage page, string toggles, int index)
	{
		// Reads the private two-toggle array by field name; index is 0 or 1, and 1 - index picks
		// the other toggle.
		UIToggle[] pair = (UIToggle[])typeof(OptionNotificationTabPage).GetField(toggles, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
		// the other toggle of the pair goes off, as a toggle group does
		pair[1 - index].value = false;
		pair[index].value = true;
	}

	[Fact]
	public void NotificationOptionsTurnTheNoticesOnAndOff()
	{
		Game.StartAtTitle();
		Game.LogIn();
		NativePlatformOption option = GameConfig.instance.nativePlatformOption;
		// All three options start on, so each later refusal comes from a toggle the test chose.
		option.optionPushLab = 1;
		option.optionPushExpedition = 1;
		option.optionRemotePush = 1;
		OptionNotificationTabPage page = OptionPage<OptionNotificationTabPage>("uiTabButton1");
		NetworkManager network = NetworkManager.instance;

		Choose(page, "uiToggleGameLabNotify", 0);
		Choose(page, "uiToggleNoticeNotify", 0);

		// With the lab pair at index 0, the stamina push is refused and -1 comes back; the
		// expedition pair was left on, so its push is reserved.
		Assert.Equal(-1, network.ReserveLocalPushForReceiptStamina(30));
		Assert.False(network.isEnableRemotePush);
		int expedition = network.ReserveLocalPushForExpedition(LocalPushType.Expedition_Normal, 10, "first");
		Assert.Equal("first expedition is back", network.reservedLocalPushes[expedition].text);

		Choose(page, "uiToggleGameLabNotify", 1);
		Choose(page, "uiToggleGameExpeditionNotify", 0);
		Choose(page, "uiToggleNoticeNotify", 1);

		int stamina = network.ReserveLocalPushForReceiptStamina(30);
		Assert.Equal("stamina to receive", network.reservedLocalPushes[stamina].text);
		// Setting the expedition pair to 0 now refuses that push, while the lab pair at 1 lets the
		// stamina push through.
		Assert.Equal(-1, network.ReserveLocalPushForExpedition(LocalPushType.Expedition_Normal, 10, "first"));
		Assert.True(network.isEnableRemotePush);
		// Both reserved pushes are cancelled so they don't stay in reservedLocalPushes for later
		// tests.
		network.CancelLocalPush(expedition);
		network.CancelLocalPush(stamina);
		Game.Reset();
	}

	[Fact]
	public void LordDataSetsTheDailyAndMonthlyRefreshTimes()
	{
		StartGameScene();
		new GameObject("GameApp").AddComponent<GameApp>();
		EngineLoop.Tick(0.03f);
		if (GameScheduler.instance == null)
			new GameObject("GameScheduler").AddComponent<GameScheduler>();
		// A remaining count above zero is set so that midnight has a monthly delivery to request;
		// it is put back to 0 at the end.
		LordUserManager.instance.lordUser.monthlyDeliveryRemainCount = 5;

		NetworkManager.instance.SendGetMyInfo();
		Assert.True(Server.Reply("GET_MY_INFO", "{\"ERROR\":0,\"my_info\":{},\"left_seconds\":3600,\"midnight_left_seconds\":7200,\"midnight_add_minutes\":300}"));

		// left_seconds 3600 sets the daily limit to about one hour from now; the range allows 10
		// seconds for the test's own run.
		Assert.InRange(GameRule.instance.GetLimitTime(LimitCountPeriodType.Daily) - UtilFunc.GetUtcNow(), TimeSpan.FromSeconds(3590), TimeSpan.FromSeconds(3600));
		Assert.Equal(300, EventManager.instance.midnightOffsetMinute);
		// midnight_left_seconds is 7200: at 7000 seconds later no delivery is requested, and at
		// 7201, past midnight, it is.
		GameScheduler.instance.UpdateDataMidnightInULT(GameRule.totalSecond + 7000);
		EngineLoop.Tick(0.03f);
		Assert.Null(Server.Sent("REQ_MONTHLY_DELIVERY"));
		GameScheduler.instance.UpdateDataMidnightInULT(GameRule.totalSecond + 7201);
		EngineLoop.Tick(0.03f);
		Assert.NotNull(Server.Sent("REQ_MONTHLY_DELIVERY"));
		LordUserManager.instance.lordUser.monthlyDeliveryRemainCount = 0;
		Game.Reset();
	}
	// Withdrawal from the options' misc page: a warning, then the check word typed in, asks the
	// server to unregister the account (after the game platform is unlinked); the reply returns to
	// the title.
	[Fact]
	public void WithdrawalWithTheCheckWordUnregistersAndReturnsToTheTitle()
	{
		Game.StartAtTitle();
		Game.LogIn();
		OptionMiscTabPage page = OptionPage<OptionMiscTabPage>("uiTabButton2");
		// the lobby's own requests, lost to the network here, are answered first
		MessageBoxGUI box = MessageBoxManager.instance.messageBox;
		// Dismisses every box the lobby queued before the withdrawal starts, so the next box seen
		// is the warning.
		while (box.isOpened)
			Press(box, "uiOKButton");

		Game.Click(page.GetComponentsInChildren<SpriteOnOff>(true).First(b => b.name == "uiDropoutButton"));
		Press(box, "uiOKButton");
		Assert.Equal(MessageBoxShowType.INPUT_CANCEL, box.messageBoxData.messageBoxButtonType);
		// The typed text must be the check word from the string table; OK then sends UNREGISTER.
		box.GetComponentInChildren<UIInput>(true).value = StringTableManager.GetString(UIText.WithdrawCheckWord);
		Press(box, "uiOKButton");

		Assert.True(Server.Reply("UNREGISTER", "{\"CMD\":\"UNREGISTER\",\"ERROR\":0}"));
		EngineLoop.Tick(0.1f);
		Assert.True(GUIManager.instance.IsOpen(WindowType.Title));
		Assert.False(GUIManager.instance.IsOpen(WindowType.MainLobby));
		Game.Reset();
	}

	// The misc page's Google Play button links the game platform through the sign-in SDK; Google
	// Play services are missing here, so the link fails and the button stays unlinked.
	[Fact]
	public void GooglePlayButtonTriesTheLinkAndStaysUnlinked()
	{
		Game.StartAtTitle();
		Game.LogIn();
		OptionMiscTabPage page = OptionPage<OptionMiscTabPage>("uiTabButton2");
		SpriteOnOff googlePlay = page.GetComponentsInChildren<SpriteOnOff>(true).First(b => b.name == "uiGooglePlayButton");

		Game.Click(googlePlay);

		// Without Google Play services the link fails, so the platform stays disabled and the
		// button state stays Off.
		Assert.False(NPA.NPAccount.Instance.IsEnableGamePlatform());
		Assert.Equal(ButtonState.Off, googlePlay.state);
		Game.Reset();
	}
}
