using UnityEngine;

/// <summary>
/// The application object of the game scene. It lives as long as the program, knows which part
/// of the game is on screen (gameSceneType) and leads from one part to the next: into the
/// lobby, into a battle stage (through the loading screen), back to the title on log-out, and out
/// of the program.
/// </summary>
public class GameApp : MonoBehaviour
{
	#region Variable_Member

	private static GameApp _instance = null;
	private static bool _isQuitingGame = false;

	[SerializeField]
	private bool _isDebugMode = false;

	private GameSceneType _gameSceneType = GameSceneType.None;
	private bool _isLoadingGameStage = false;
	private bool _isRestoreGameStage = false;
	private bool _isUseRebornAtRestore = false;
	private LoadingGUI _loadingGUI = null;

	#endregion // Variable_Member

	#region Property

	public static GameApp instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// True once the program has started to quit; windows then stop reacting.
	/// </summary>
	public static bool isQuitingGame
	{
		get { return _isQuitingGame; }
	}

	public GameSceneType gameSceneType
	{
		get { return _gameSceneType; }
		set { _gameSceneType = value; }
	}

	/// <summary>
	/// Debug builds let the stat fields of heroes be edited.
	/// </summary>
	public bool isDebugMode
	{
		get { return _isDebugMode; }
		set { _isDebugMode = value; }
	}

	/// <summary>
	/// The potential restore request went out since the game started.
	/// </summary>
	public bool isReqPotential { get; set; }

	/// <summary>
	/// A battle stage is being loaded (from StartGameStage until the stage has woken up).
	/// </summary>
	public bool IsLoadingGameStage
	{
		get { return _isLoadingGameStage; }
	}

	public bool isRestoreGameStage
	{
		get { return _isRestoreGameStage; }
	}

	public bool isUseRebornAtRestore
	{
		get { return _isUseRebornAtRestore; }
	}

	#endregion // Property

	#region Unity

	private void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}

		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// The game scene starts at the title: the window sets are built, the scene's system prefabs
	/// made, and the title opens.
	/// </summary>
	private void Start()
	{
		_gameSceneType = GameSceneType.Title;
		EventGenerator.instance.OnGameScene += OnGameScene;
		GUIManager.instance.guiPrefabListManager.Create();
		EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.CreatePrefab);
		GUIManager.instance.OpenWindow(WindowType.Title);
	}

	private void OnApplicationQuit()
	{
		_isQuitingGame = true;
	}

	private void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	/// <summary>
	/// Heard before the window sets: back from a battle, the lobby set builds its windows again.
	/// </summary>
	private void OnGameScene(GameSceneEvent gameSceneEvent)
	{
		if (gameSceneEvent == GameSceneEvent.DungeonToLobby)
		{
			_gameSceneType = GameSceneType.Lobby;
		}
	}

	#endregion // Unity

	#region Flow

	/// <summary>
	/// The login is over (failed, given up or moved to another server): back to the title.
	/// </summary>
	public void InitializeGame()
	{
		ResetLodingGameStage();
		_gameSceneType = GameSceneType.Title;
		EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.LogOut);
	}

	/// <summary>
	/// After log-in: the game data is ready, so the lobby's window sets are built and the lobby
	/// comes up.
	/// </summary>
	public void EnterLobby()
	{
		_gameSceneType = GameSceneType.Lobby;
		_isLoadingGameStage = false;
		EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.LoginToLobby);
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
		SoundManager.PlayBGM(SoundSceneType.Lobby);
	}

	/// <summary>
	/// Shows (or hides) the loading screen that leads into a battle.
	/// </summary>
	public void LoadingGUI(bool isShow)
	{
		if (isShow == false)
		{
			return;
		}
		PrepareLoadingGUI();
		if (_loadingGUI != null)
		{
			_loadingGUI.gameObject.SetActive(true);
		}
	}

	private void PrepareLoadingGUI()
	{
		if (_loadingGUI != null || GUIManager.instance == null)
		{
			return;
		}

		GameObject go = ResourceManager.CreateGUIPrefab("WidgetGroup/" + WidgetType.LoadingGUI.ToString(), GUIManager.instance.uiAnchor != null ? GUIManager.instance.uiAnchor.gameObject : null);
		if (go != null)
		{
			_loadingGUI = go.GetComponent<LoadingGUI>();
		}
	}

	/// <summary>
	/// Loads the stage of the current dungeon through the loading screen. isNewGame false
	/// continues a stage that was saved.
	/// </summary>
	public void StartGameStage(bool isNewGame)
	{
		_isLoadingGameStage = true;
		_isRestoreGameStage = isNewGame == false;
		_gameSceneType = GameSceneType.Dungeon;

		DungeonData dungeon = DungeonManager.instance.curDungeon;
		if (dungeon != null)
		{
			GameStage.instance.stageType = GameRule.GetGameStageTypeFromRegionId(dungeon.regionId);
		}
		EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.LobbyToDungeon);

		PrepareLoadingGUI();
		if (_loadingGUI == null)
		{
			return;
		}

		string stageName = dungeon != null ? dungeon.mapPrefeb : string.Empty;
		_loadingGUI.PlayLoadingToGoDungeon(stageName, _isRestoreGameStage);
		_loadingGUI.BeginLoadGameStage();
	}

	/// <summary>
	/// Continues a battle from its snapshot; useReborn revives the player's camp on the way.
	/// </summary>
	public void RestoreGameStage(bool useReborn = false)
	{
		_isUseRebornAtRestore = useReborn;
		StartGameStage(false);
	}

	/// <summary>
	/// The stage load is over (or given up).
	/// </summary>
	public void ResetLodingGameStage()
	{
		_isLoadingGameStage = false;
		_isRestoreGameStage = false;
		_isUseRebornAtRestore = false;
	}

	/// <summary>
	/// Logs out and goes back to the title, for the reason given.
	/// </summary>
	public void LogOut(LogOutType logOutType)
	{
		Debug.Log("LogOut: " + logOutType.ToString());
		GameConfig.instance.logOutType = logOutType;
		NetworkManager.instance.SendLogout();
		NetworkManager.instance.Clear();
		GameSnapShotSystem.instance.DestroySnapShot();
		InitializeGame();
	}

	/// <summary>
	/// Links the account with the platform account (Japan builds): opens the account sync box.
	/// </summary>
	public void RegisterAccountJP()
	{
		if (GUIManager.instance != null)
		{
			GUIManager.instance.OpenWindow(WindowType.AccountSyncBoxGUI);
		}
	}

	public void QuitGame()
	{
		QuitApplication();
	}

	public static void QuitApplication()
	{
		_isQuitingGame = true;
		Application.Quit();
	}

	/// <summary>
	/// Tells the user that a tampered client was found; the callback usually quits.
	/// </summary>
	public static void ShowHackDetectionMessage(string message, MessageBoxData.DelegateResultHanlder onResult)
	{
		Debug.LogWarning("Hack detection: " + message);
		if (MessageBoxManager.instance == null)
		{
			if (onResult != null)
			{
				onResult(new MessageBoxResult());
			}
			return;
		}

		MessageBoxData data = new MessageBoxData();
		data.messageText = message;
		data.messageBoxButtonType = MessageBoxShowType.OK;
		if (onResult != null)
		{
			data.OnResultHandler += onResult;
		}
		MessageBoxManager.instance.RequestOpen(ref data);
	}

	#endregion // Flow
}
