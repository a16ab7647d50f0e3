// Stand-in for the Unity engine: the running application (levels, paths, platform, log callbacks).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static LogCallback registered;
		static string dataFolder;

		public static event LogCallback logMessageReceived;

		public static void RegisterLogCallback(LogCallback handler)
		{
			registered = handler;
		}

		public static void RegisterLogCallbackThreaded(LogCallback handler)
		{
			registered = handler;
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback a = registered;
			LogCallback b = logMessageReceived;
			try
			{
				if (a != null)
					a(condition, stackTrace, type);
				if (b != null)
					b(condition, stackTrace, type);
			}
			catch (Exception e)
			{
				Console.WriteLine("[Exception in log callback] " + e.Message);
			}
		}

		#region Levels

		public static int loadedLevel { get; internal set; }

		public static string loadedLevelName { get; internal set; } = string.Empty;

		public static int levelCount
		{
			get { return EngineLoop.SceneNames.Length; }
		}

		public static bool isLoadingLevel
		{
			get { return EngineLoop.LevelLoadPending; }
		}

		public static void LoadLevel(int index)
		{
			EngineLoop.RequestLevel(null, index, false);
		}

		public static void LoadLevel(string name)
		{
			EngineLoop.RequestLevel(name, -1, false);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			return EngineLoop.RequestLevel(null, index, false);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return EngineLoop.RequestLevel(levelName, -1, false);
		}

		public static void LoadLevelAdditive(int index)
		{
			EngineLoop.RequestLevel(null, index, true);
		}

		public static void LoadLevelAdditive(string name)
		{
			EngineLoop.RequestLevel(name, -1, true);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(int index)
		{
			return EngineLoop.RequestLevel(null, index, true);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			return EngineLoop.RequestLevel(levelName, -1, true);
		}

		#endregion

		#region Platform

		public static bool isPlaying
		{
			get { return true; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isMobilePlatform
		{
			get { return false; }
		}

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		public static int targetFrameRate { get; set; } = -1;

		public static bool runInBackground { get; set; }

		public static string version { get; set; } = "1.0";

		public static string bundleIdentifier { get; set; } = string.Empty;

		public static string unityVersion
		{
			get { return "stand-in"; }
		}

		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static bool isQuitting { get; private set; }

		/// <summary>Raised by Quit; the host decides what quitting means.</summary>
		public static event Action quitting;

		/// <summary>
		/// This stub does not end the process, unlike Unity's player: it only sets isQuitting, logs
		/// and raises quitting.
		/// </summary>
		public static void Quit()
		{
			isQuitting = true;
			Debug.Log("Application.Quit");
			Action handler = quitting;
			if (handler != null)
				handler();
		}

		/// <summary>
		/// Only logs the address in this stub, unlike Unity, which opens it with the system's
		/// browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}

		#endregion

		#region Paths

		/// <summary>Where saved data lives: the UNITY_PERSISTENT_DATA_PATH variable, else a folder under the current directory.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (dataFolder == null)
				{
					string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					if (string.IsNullOrEmpty(path))
						path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
					Directory.CreateDirectory(path);
					dataFolder = path;
				}
				return dataFolder;
			}
			set
			{
				dataFolder = value;
				if (!string.IsNullOrEmpty(value))
					Directory.CreateDirectory(value);
				PlayerPrefs.Reload();
			}
		}

		public static string temporaryCachePath
		{
			get
			{
				string path = Path.Combine(persistentDataPath, "cache");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string dataPath
		{
			get { return DataFolder.Root ?? Directory.GetCurrentDirectory(); }
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(dataPath, "StreamingAssets"); }
		}

		#endregion
	}
}
