// The start: does the engine's part for the game's scripts and no more. It creates each scene's start
// objects as the engine would (blank, as a missing prefab loads), drives frames, follows level loads,
// and says where it stops and why.
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
	const float FrameSeconds = 1f / 30f;
	// How long the game may be quiet before the start calls it stuck: longer than the game's own waits
	// (the patch step waits 15 seconds for server information before it goes on with the default).
	const int QuietSeconds = 20;

	// Scenes in build order, each with the scripts of its start objects.
	static readonly string[] sceneNames = { "LogoScene", "CyletixGTLogoScene", "TitleScene", "GameScene" };
	static readonly string[][] sceneStarts =
	{
		new string[] { "CyletixLogoSceneManager" },
		new string[] { "CyletixGTLogoSceneManager" },
		new string[] { "TitleSceneManager", "PacketLockManager" },
		new string[] { "GameRule", "GUIManager", "SystemPrefabCreator", "GUIMovieManager", "GameScheduler", "EventPostGenerator", "BattleManager", "GameApp" },
	};

	static Assembly game;
	static string stopReason;
	static string lastProblem;
	static int lastActivityFrame;
	static string lastScene = "(none)";

	public static int Main(string[] args)
	{
		int maxFrames = 30 * 60;
		if (args.Length > 0)
			int.TryParse(args[0], out maxFrames);
		try
		{
			game = Assembly.Load("Assembly-CSharp");
		}
		catch (Exception)
		{
			string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Assembly-CSharp.dll");
			try
			{
				game = Assembly.LoadFrom(file);
			}
			catch (Exception e)
			{
				Console.WriteLine("start: the game's scripts (Assembly-CSharp) do not load: " + e.Message);
				return 1;
			}
		}

		EngineLoop.SceneNames = sceneNames;
		EngineLoop.SceneLoadRequested += CreateScene;
		Application.logMessageReceived += OnLog;
		Application.quitting += () => stopReason = "the game quit";

		Application.LoadLevel(0);
		int frame = 0;
		Stopwatch clock = Stopwatch.StartNew();
		while (stopReason == null && frame < maxFrames)
		{
			// Frames keep pace with real time, so that answers from the network arrive as they would.
			int ahead = (int)(frame * FrameSeconds * 1000f - clock.ElapsedMilliseconds);
			if (ahead > 0)
				Thread.Sleep(ahead);
			EngineLoop.Tick(FrameSeconds);
			frame++;
			if (frame - lastActivityFrame > QuietSeconds * 30)
				stopReason = "nothing has happened for " + QuietSeconds + " seconds";
		}
		if (stopReason == null)
			stopReason = "the frame limit (" + maxFrames + ") was reached";
		EngineLoop.SendToAll("OnApplicationQuit", null);

		Console.WriteLine("start: stopped in scene " + lastScene + " after " + frame + " frames: " + stopReason + ".");
		if (lastProblem != null)
			Console.WriteLine("start: last problem: " + lastProblem);
		return 0;
	}

	static void CreateScene(string sceneName, int index)
	{
		lastActivityFrame = Time.frameCount;
		lastScene = sceneName;
		Console.WriteLine("start: scene " + sceneName + (EngineLoop.LoadingAdditive ? " (added)" : ""));
		int at = Array.IndexOf(sceneNames, sceneName);
		if (at < 0)
		{
			Console.WriteLine("start: scene " + sceneName + " is not one this program knows; it stays empty.");
			return;
		}
		foreach (string className in sceneStarts[at])
		{
			Type type = game.GetType(className, false);
			if (type == null)
			{
				stopReason = "class " + className + " of scene " + sceneName + " is not in the build yet";
				return;
			}
			EngineLoop.CreateSceneObject(className);
		}
	}

	static void OnLog(string message, string stackTrace, LogType type)
	{
		lastActivityFrame = Time.frameCount;
		if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
		{
			lastProblem = message;
			if (message.Contains("SocketException") || message.Contains("Connection refused") || message.Contains("No such host"))
				stopReason = "no game server answers";
		}
		else if (type == LogType.Warning && message.Contains("no server address is set"))
		{
			// The game's requests fail as a lost network when no server is set; nothing goes on from there.
			lastProblem = message;
			stopReason = "no game server is set";
		}
	}
}
