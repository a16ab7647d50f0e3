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
}
