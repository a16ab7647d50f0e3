using Protocols;
using UnityEngine;
using Xunit;

public class GuiTests
{
	static MessageBoxData Box(string text)
	{
		MessageBoxData data = new MessageBoxData();
		data.messageText = text;
		data.messageBoxButtonType = MessageBoxShowType.OK;
		return data;
	}

	static void PressOK(MessageBoxGUI box)
	{
		foreach (UIButton button in box.GetComponentsInChildren<UIButton>(true))
		{
			if (button.name == "uiOKButton")
				UIEventListener.Get(button.gameObject).onClick(button.gameObject);
		}
	}

	[Fact]
	public void WindowOpensAndClosesThroughTheGuiManager()
	{
		Game.Reset();
		EngineLoop.CreateSceneObject("GUIManager");
		EngineLoop.Tick(0.03f);
		GUIManager gui = GUIManager.instance;
		WindowGUI window = gui.CreateGUI<BlindGUI>(WindowType.Blind, gui.transform);
		int closes = 0;
		window.OnCloseEvent += () => closes++;

		Assert.False(gui.IsOpen(WindowType.Blind));
		gui.OpenWindow(WindowType.Blind);
		Assert.True(gui.IsOpen(WindowType.Blind));
		Assert.False(window.OpenWindow());

		Assert.True(gui.CloseWindow(WindowType.Blind));
		Assert.False(gui.CloseWindow(WindowType.Blind));
		Assert.False(window.isOpened);
		Assert.Equal(1, closes);
		Game.Reset();
	}

	[Fact]
	public void MessageBoxRequestedWhileOneIsOpenWaitsForTheAnswer()
	{
		Game.Reset();
		EngineLoop.CreateSceneObject("GUIManager");
		new GameObject("GameApp").AddComponent<GameApp>();
		EngineLoop.Tick(0.03f);
		GameApp.instance.gameSceneType = GameSceneType.Lobby;
		MessageBoxManager manager = MessageBoxManager.instance;
		MessageBoxData first = Box("first");
		MessageBoxData second = Box("second");
		MessageBoxResultType answer = MessageBoxResultType.Cancel;
		first.OnResultHandler += result => answer = result.resultType;

		manager.RequestOpen(ref first);
		manager.RequestOpen(ref second);
		Assert.True(manager.messageBox.isOpened);
		Assert.Same(first, manager.messageBox.messageBoxData);

		PressOK(manager.messageBox);
		Assert.Equal(MessageBoxResultType.OK, answer);
		Assert.True(manager.messageBox.isOpened);
		Assert.Same(second, manager.messageBox.messageBoxData);

		PressOK(manager.messageBox);
		Assert.False(manager.messageBox.isOpened);
		Game.Reset();
	}

	[Fact]
	public void MessageBoxRequestedDuringLoginWhileOneIsOpenIsDropped()
	{
		Game.Reset();
		EngineLoop.CreateSceneObject("GUIManager");
		new GameObject("GameApp").AddComponent<GameApp>();
		EngineLoop.Tick(0.03f);
		GameApp.instance.gameSceneType = GameSceneType.LOGIN;
		MessageBoxManager manager = MessageBoxManager.instance;
		MessageBoxData first = Box("first");
		MessageBoxData second = Box("second");

		manager.RequestOpen(ref first);
		manager.RequestOpen(ref second);
		Assert.True(manager.messageBox.isOpened);
		PressOK(manager.messageBox);

		Assert.False(manager.messageBox.isOpened);
		Game.Reset();
	}

	static void Tap(Component window, string name)
	{
		foreach (Transform t in window.GetComponentsInChildren<Transform>(true))
			if (t.name == name)
				UIEventListener.Get(t.gameObject).onClick(t.gameObject);
	}

	// The lobby's guild button, pressed once the guild menu's dungeon is cleared, with the server's reply of the lord's guild.
	static void OpenGuild(string reply)
	{
		Game.StartAtTitle();
		Game.LogIn();
		DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "102080" });
		GUIManager.instance.CloseWindow(WindowType.MainLobby);
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
		Tap(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonGuild");
		Assert.True(Server.Reply("GET_MY_GUILD_INFO", reply));
		EngineLoop.Tick(0.1f);
	}

	// A lord with no guild opens the creation tab of the guild window and founds a guild with the name typed in.
	[Fact]
	public void GuildIsFoundedFromItsCreationTab()
	{
		OpenGuild("{\"ERROR\":0}");
		try
		{
			// the gold and the dungeon a foundation asks for
			LordUserManager.instance.lordUser.gold = 100;
			DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "101010" });
			Assert.True(Server.Reply("GET_INVITED_LIST", "{\"ERROR\":0,\"guild_list\":[]}"));
			WindowGUI window = GUIManager.instance.GetWindow(WindowType.GuildNoMemberGUI);
			Tap(window, "uiButtonTab2");
			GuildNoMemberBuildGUI build = window.GetComponentInChildren<GuildNoMemberBuildGUI>();
			Assert.True(build.isOpened);
			Wire.Field<UIInput>(build, "uiGuildName").value = "knights";
			Wire.Press(build, "uiButtonBuildOnOff");
			Game.Press(GUIManager.instance.GetWindow(WindowType.MessageBoxGUIComplete), "uiOKButton");

			Assert.Contains("\"guild_name\":\"knights\"", Server.Sent("REQ_ESTABLISH_GUILD"));
		}
		finally
		{
			Game.Reset();
		}
	}

	// The master of a guild opens the guild manager from the guild lobby, and each of its tabs opens its page.
	[Fact]
	public void GuildManagerTabsOpenTheirPages()
	{
		OpenGuild("{\"ERROR\":0,\"guild_info\":{\"guild_idx\":77,\"guild_name\":\"k\",\"guild_master_lord_idx\":7,\"guild_state\":-1},\"guild_member\":[{\"lord_idx\":7,\"nick_name\":\"lord\"}]}");
		try
		{
			Tap(GUIManager.instance.GetWindow(WindowType.GuildLobbyGUI), "uiManagerButton");
			WindowGUI manager = GUIManager.instance.GetWindow(WindowType.GuildManagerGUI);
			Assert.True(manager.isOpened);

			string[] pages = { "uiGuildMemberUI", "uiRequestPresentUI", "uiInviteUI", "uiElemnentUI", "uiTakeOverUI" };
			for (int i = pages.Length - 1; i >= 0; i--)
			{
				Tap(manager, "uiButtonTab" + i);
				Assert.True(Wire.Field<WindowGUI>(manager, pages[i]).isOpened);
				Assert.False(Wire.Field<WindowGUI>(manager, pages[(i + 1) % pages.Length]).isOpened);
			}
		}
		finally
		{
			Game.Reset();
		}
	}

	// The newbie event opens on its attendance page, whose check asks the server for the attendance; its start
	// package page refers back to the window it sits in.
	[Fact]
	public void NewbieEventShowsItsAttendancePageWhoseCheckIsSent()
	{
		Game.StartAtTitle();
		Game.LogIn();
		try
		{
			// a login's new-user attendance, whose check list shows the attendance tab
			LordUserManager.instance.lordUser.SetShortAttendance(new System.Collections.Generic.List<AttendanceShort> { new AttendanceShort { popup_code = (int)ShortAttendancePopupType.newUserType, check_list = new System.Collections.Generic.List<byte> { 0 } } });
			Tap(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonEventMenu");
			WindowGUI window = GUIManager.instance.GetWindow(WindowType.NewbieEvent);
			Assert.Same(window, Wire.Field<NewbieEventGUI>(window.GetComponentInChildren<NewbieStartPackagePage>(true), "uiNewbieEventGUI"));
			NewbieAttendencePage page = window.GetComponentInChildren<NewbieAttendencePage>();
			Assert.NotNull(page);
			Wire.Press(page, "checkButton");

			Assert.NotNull(Server.Sent("GET_ATTENDANCE_SHORT_LIST"));
		}
		finally
		{
			Game.Reset();
		}
	}

	// The lobby's package buttons hold the package popups whose conditions pass (popup 1, while a bought
	// level-up package has rewards left); a button opens its popup.
	[Fact]
	public void LobbyPackageButtonOpensItsPopup()
	{
		Game.StartAtTitle();
		Game.LogIn();
		try
		{
			// the level-up package's item, as its purchase leaves it
			InventoryItemManager.instance.UpdateItem(new ItemInfo { item_idx = 900, item_code = "990001", item_count = 1 });
			GUIManager.instance.CloseWindow(WindowType.MainLobby);
			GUIManager.instance.OpenWindow(WindowType.MainLobby);
			PackageShopPopupButton button = (GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI).uiPackageShopPopupButtons[0];
			Assert.True(button.gameObject.activeSelf);
			Assert.Equal(1, button.packagePopupId);
			Game.Click(button);

			Assert.True(Object.FindObjectOfType<LevelUpPackagePopupGUI>().isOpened);
		}
		finally
		{
			InventoryItemManager.instance.Clear();
			Game.Reset();
		}
	}

	// A gene row's detail button in the laboratory's gene culture list opens the detail of that row's gene.
	[Fact]
	public void GeneRowsDetailButtonOpensThatGenesDetail()
	{
		Game.StartAtTitle();
		Game.LogIn();
		try
		{
			InventoryItemManager.instance.UpdateItem(new ItemInfo { item_idx = 803, item_code = "C0001", item_count = 3 });
			// the laboratory's gene culture, as a move to the laboratory opens it
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LaboratoryGUI);
			LaboratoryGUI laboratory = GUIManager.instance.GetWindow(WindowType.LaboratoryGUI) as LaboratoryGUI;
			laboratory.OpenWindow();
			laboratory.OpenGeneCulturePopup(GeneCultureType.Gene);
			EngineLoop.Tick(0.03f);
			UIScrollView2 list = Wire.Field<UIScrollView2>(Wire.Field<LaboratoryGeneCulturePopupGUI>(laboratory, "_uiGeneCulturePopup"), "uiScrollView");
			Wire.Press(list.listItems[0].Target.GetComponent<LaboratoryGeneElement>(), "uiDetailButton");

			LaboratoryGeneCultureDetailPopupGUI detail = Wire.Field<LaboratoryGeneCultureDetailPopupGUI>(laboratory, "_uiGeneCultureDetailPopup");
			Assert.True(Wire.Field<GameObject>(detail, "uiRoot").activeSelf);
			Assert.StartsWith("gene - ", Wire.Field<UILabel>(detail, "uiWindowNames").text);
		}
		finally
		{
			InventoryItemManager.instance.Clear();
			Game.Reset();
		}
	}

	// Windows that index their art open from their buttons on the placeholders alone: the options
	// switching tabs, chat, friends, the guild, the world map, and the pause menu with its options.
	[Fact]
	public void LobbyWindowsOpenOnTheirPlaceholders()
	{
		string errors = "";
		Application.LogCallback onLog = (message, stack, type) => { if (type == LogType.Exception) errors += message + "\n"; };
		Game.StartAtTitle();
		Game.LogIn();
		Application.logMessageReceived += onLog;
		try
		{
			GUIManager gui = GUIManager.instance;
			MainLobbyGUI lobby = gui.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
			Tap(lobby.uiLordInfo, "uiOptionButton");
			WindowGUI options = gui.GetWindow(WindowType.OptionJP);
			Tap(options, "uiTabButton2");
			Assert.NotNull(options.GetComponentInChildren<OptionMiscTabPage>());
			Tap(options, "uiTabButton1");
			Assert.Null(options.GetComponentInChildren<OptionMiscTabPage>());
			Assert.NotNull(options.GetComponentInChildren<OptionNotificationTabPage>());
			Tap(options, "uiExitButton");

			Tap(lobby.uiLordInfo, "uiChattingButton");
			Assert.True(gui.IsOpen(WindowType.Chatting));
			gui.CloseWindow(WindowType.Chatting);

			// the dungeons that open the friend and guild menus are cleared
			DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "101010" });
			DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "102080" });
			Tap(lobby, "uiButtonFriend");
			Assert.True(gui.IsOpen(WindowType.FriendInfo));
			Assert.NotNull(Server.Sent("GET_FRIEND_LIST"));
			gui.CloseWindow(WindowType.FriendInfo);
			gui.OpenWindow(WindowType.MainLobby);
			Tap(lobby, "uiButtonGuild");
			Assert.True(Server.Reply("GET_MY_GUILD_INFO", "{\"ERROR\":0}"));
			EngineLoop.Tick(0.1f);
			Assert.True(Server.Reply("GET_INVITED_LIST", "{\"ERROR\":0,\"guild_list\":[]}"));
			Assert.True(gui.IsOpen(WindowType.GuildNoMemberGUI));
			gui.CloseWindow(WindowType.GuildNoMemberGUI);
			gui.OpenWindow(WindowType.MainLobby);
			Tap(lobby, "uiButtonWorldMap");
			Assert.True(gui.IsOpen(WindowType.DungeonWorldMap));

			// the PVP window with its reward page; the guild raid's reward result as its list opens it
			gui.OpenWindow(WindowType.PVP);
			gui.CloseWindow(WindowType.PVP);
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildRaidRewrdResultPopupGUI);
			gui.OpenWindow(WindowType.GuildRaidRewrdResultPopupGUI);
			gui.CloseWindow(WindowType.GuildRaidRewrdResultPopupGUI);

			// the pause menu as the back key opens it, then its options tab
			gui.OpenWindow(WindowType.PauseInGameGUI);
			Tap(gui.GetWindow(WindowType.PauseInGameGUI), "uiTabButtonInOther1");
			EngineLoop.Tick(0.03f);
			Assert.NotNull(gui.GetWindow(WindowType.PauseInGameGUI).GetComponentInChildren<PauseInOption>());
			Assert.Equal("", errors);
		}
		finally
		{
			Application.logMessageReceived -= onLog;
			Game.Reset();
		}
	}
}
