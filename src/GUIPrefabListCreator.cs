/*
 * Builds and tears down the GUI prefab groups (common, title, union, lobby, dungeon and widget) as
 * the game moves between scenes. Create subscribes to scene and prefab-update events, then builds
 * the common and title groups. Later groups are created or destroyed in OnGameSceneEvent according
 * to the transition. Each group lives in one field, and its Create method returns early while that
 * field is set, so the field must be nulled after destruction for the group to be rebuilt.
 * OnGUIPrefabsEvent handles only CloseAll, which closes a group's windows without destroying them.
 */
using UnityEngine;
using System.Collections;

public class GUIPrefabListCreator : MonoBehaviour {
	const string commonGUIPrefabPath = "Anything/CommonGUIPrefabList";
	const string titleGUIPrefabPath = "Anything/TitleGUIPrefabList";
	const string unionGUIPrefabPath = "Anything/UnionGUIPrefabList";
	const string lobbyGUIPrefabPath = "Anything/LobbyGUIPrefabList";
	const string dungeonGUIPrefabPath = "Anything/DungeonGUIPrefabList";
	const string widgetGUIPrefabPath = "Anything/widgetGUIPrefabs";
	const string soundManagerPrefabPath = "Anything/SoundManager";
	const string messageBoxManagerPrefabPath = "Anything/MessageBoxManager";
	const string inputControllerPrefabPath = "Anything/InputController";

	CommonGUIPrefabs commonGUI = null;
	TitleGUIPrefabs titleGUI = null;
	UnionGUIPrefabs unionGUI = null;
	LobbyGUIPrefabs _lobbyGUI = null;
	DungeonGUIPrefabs dungeonGUI = null;
	WidgetGUIPrefabs widgetGUIPrefabs = null;

	/// <summary>
	/// These read through the held components, so the group must already exist.
	/// </summary>
	public Transform commonGUITransform { get { return commonGUI.transform; } }
	public GameObject unionGUIGameObject { get { return unionGUI.gameObject; } }
	public LobbyGUIPrefabs lobbyGUI { get { return _lobbyGUI; } }

	/// <summary>
	/// Removes the two handlers that Create adds.
	/// </summary>
	void Destroy() {
		EventGenerator.instance.OnGameScene -= OnGameSceneEvent;
		EventGenerator.instance.OnGUIPrefabsUpdate -= OnGUIPrefabsEvent;
	}

	public void Create() {
		EventGenerator.instance.OnGameScene += OnGameSceneEvent;
		EventGenerator.instance.OnGUIPrefabsUpdate += OnGUIPrefabsEvent;

		CreateCommonGUI();
		CreateTitleGUI();
		GUIManager.instance.rewardManager.Init();
	}

	public void OnGUIPrefabsEvent(GUIPrefabType type, GUIPrefabUpdateCMDType cmdType) {
		if (cmdType == GUIPrefabUpdateCMDType.CloseAll) {
			switch (type) {
				case GUIPrefabType.Title:		titleGUI.CloseAllGUI(); break;
				// Closing the lobby or dungeon group also closes the union windows.
				case GUIPrefabType.Lobby:		_lobbyGUI.CloseAllGUI(); unionGUI.CloseAllGUI();break;
				case GUIPrefabType.Dungeon:		dungeonGUI.CloseAllGUI(); unionGUI.CloseAllGUI();break;
			}
		}
	}

	/// <summary>
	/// Runs one frame after the transition handler, then clears caches. Only LobbyToDungeon then
	/// builds the dungeon group and requests the GameOver and DungeonResult windows; for PvPToPvP
	/// it only clears.
	/// </summary>
	IEnumerator ClearAndAfter(GameSceneEvent gameSceneEvent) {
		yield return null;

		UtilFunc.ClearCache(true,true);

		if(gameSceneEvent == GameSceneEvent.LobbyToDungeon) {
			CreateDungeonGUI();
			EventGenerator.instance.UpdateGUI(GUIEventType.Create,WindowType.GameOver);		
			EventGenerator.instance.UpdateGUI(GUIEventType.Create,WindowType.DungeonResult);					
		}
	}

	public void OnGameSceneEvent(GameSceneEvent gameSceneEvent) {
		// Leaving the title destroys the title group, then creates the lobby manager, widget,
		// lobby and union groups.
		if(gameSceneEvent == GameSceneEvent.GoTitle) {
			if(titleGUI != null) {
				titleGUI.DestroyAllGUI();
				UtilFunc.Destroy(titleGUI.gameObject);
			}
			// The field is nulled so that CreateTitleGUI can rebuild the title group on LogOut.
			titleGUI = null;
			UtilFunc.ClearCache(false,true);

			if (GUIManager.instance != null)
				GUIManager.instance.CreateLobbyGUIManager();
			
			CreateWidget();
			CreateLobbyGUI();
			CreateUnionGUI();
		}
		else if(gameSceneEvent == GameSceneEvent.LobbyToDungeon) {
			if(_lobbyGUI != null) {
				_lobbyGUI.DestroyAllGUI();				
				UtilFunc.Destroy(_lobbyGUI.gameObject);							
			}

			if (GUIManager.instance != null)
			{
				GUIManager.instance.DestroyLobbyGUIManager();
				GUIManager.instance.RemoveAllMemeberModel();
			}

			EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.DungeonResult);
			//채팅은 남아지게~
			{
				// The chat window is kept and its render queue switched for the dungeon;
				// DungeonToLobby switches it back with false.
				ChattingPopupGUI go = GUIManager.instance.GetWindow(WindowType.Chatting) as ChattingPopupGUI;
				if(go != null) {
					go.RendererQeueChange(true);
				}
			}

			StartCoroutine(ClearAndAfter(gameSceneEvent));			
		}
		else if(gameSceneEvent == GameSceneEvent.PvPToPvP) {
			// Destroys the stage, the dungeon group and the result windows. The coroutine then
			// only clears caches, because dungeon creation there is limited to LobbyToDungeon.
			GameStage.DestroyStage();

			if(dungeonGUI != null) {
				dungeonGUI.DestroyAllGUI();				
				UtilFunc.Destroy(dungeonGUI.gameObject);			
			}
			dungeonGUI = null;							

			if (GUIManager.instance != null)
				GUIManager.instance.DestroyDungeonGUImanager();

			EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.GameOver);		
			EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.DungeonResult);			
			StartCoroutine(ClearAndAfter(gameSceneEvent));
		}
		else if(gameSceneEvent == GameSceneEvent.DungeonToLobby) {
			if(dungeonGUI != null) {
				dungeonGUI.DestroyAllGUI();				
				UtilFunc.Destroy(dungeonGUI.gameObject);			
			}
			dungeonGUI = null;				
			
			if (GUIManager.instance != null)
			{
				GUIManager.instance.DestroyDungeonGUImanager();
				{
					ChattingPopupGUI go = GUIManager.instance.GetWindow(WindowType.Chatting) as ChattingPopupGUI;
					if(go != null) {
						go.RendererQeueChange(false);
					}
				}
				GUIManager.instance.CreateAllMemeberModel();
				GUIManager.instance.CreateLobbyGUIManager();
			}
			
			CreateLobbyGUI();			
		}
		else if (gameSceneEvent == GameSceneEvent.DungeonToDungeon)
		{
			// Tears down the dungeon group and its manager but creates nothing here.
			if (dungeonGUI != null)
			{
				dungeonGUI.DestroyAllGUI();
				UtilFunc.Destroy(dungeonGUI.gameObject);
			}
			dungeonGUI = null;

			if (GUIManager.instance != null)
			{
				GUIManager.instance.DestroyDungeonGUImanager();
			}
		}
		else if (gameSceneEvent == GameSceneEvent.LogOut) {
			// A language change rebuilds the common group before the rest is torn down.
			if (GameConfig.instance.logOutType == LogOutType.ChangeLanguage)
			{
				DestroyCommonGUI();
				CreateCommonGUI();
			}

			if (unionGUI != null) {
				unionGUI.DestroyAllGUI();				
				UtilFunc.Destroy(unionGUI.gameObject);								
			}
			unionGUI = null;	
			
			if (GUIManager.instance != null) {
				GUIManager.instance.DestroyLobbyGUIManager();
				GUIManager.instance.CloseWindow(WindowType.LordInfo);
			}

			if (_lobbyGUI != null) {
				_lobbyGUI.DestroyAllGUI();
				UtilFunc.Destroy(_lobbyGUI.gameObject);			
				_lobbyGUI = null;
			}
			
			if (GUIManager.instance != null)
				GUIManager.instance.DestroyDungeonGUImanager();

			if(dungeonGUI != null) {
				dungeonGUI.DestroyAllGUI();				
				UtilFunc.Destroy(dungeonGUI.gameObject);			
			}
			dungeonGUI = null;		
			
			// Once every group is gone, caches are cleared and the title group is rebuilt and
			// opened.
			UtilFunc.ClearCache(false,true);			

			CreateTitleGUI();			

			GUIManager.instance.OpenWindow(WindowType.Title);						
		}
		else if (gameSceneEvent == GameSceneEvent.ChangeLanguageOnLobby)
		{
			// The coroutine is started by name. It waits half a second, then logs out with the
			// ChangeLanguage type.
			StartCoroutine("ReturnTitleForChageLanguage");
		}
	}

	IEnumerator ReturnTitleForChageLanguage()
	{
		yield return new WaitForSeconds(0.5f);

		GameApp.instance.LogOut(LogOutType.ChangeLanguage);		
	}

	public void CreateCommonGUI() {
		if(commonGUI != null)	return;			
		
		// The prefab's component is fetched and placed under GUIManager's uiAnchor through
		// SetTransform, and only then asked to build its windows.
		GameObject prefab = ResourceManager.CreateGUIPrefab(commonGUIPrefabPath,gameObject);

		commonGUI = prefab.GetComponent<CommonGUIPrefabs>();
		UtilFunc.SetTransform(commonGUI.gameObject,GUIManager.instance.uiAnchor.transform,prefab.transform);

		commonGUI.CreateGUI();
	}
	
	/// <summary>
	/// The field is nulled so that CreateCommonGUI, called right after this on a language change,
	/// builds a fresh group.
	/// </summary>
	public void DestroyCommonGUI() {
		commonGUI.DestroyAllGUI();
		UtilFunc.Destroy(commonGUI.gameObject);
		commonGUI = null;
	}
	
	void CreateTitleGUI() {
		if(titleGUI != null)	return;
		
		GameObject prefab = ResourceManager.CreateGUIPrefab(titleGUIPrefabPath,gameObject);
		
		titleGUI = prefab.GetComponent<TitleGUIPrefabs>();
		UtilFunc.SetTransform(titleGUI.gameObject,GUIManager.instance.uiAnchor.transform,prefab.transform);

		titleGUI.CreateGUI();
	}	
	
	void CreateUnionGUI() {
		if(unionGUI != null)	return;

		GameObject prefab = ResourceManager.CreateGUIPrefab(unionGUIPrefabPath,gameObject);
		
		unionGUI = prefab.GetComponent<UnionGUIPrefabs>();
		UtilFunc.SetTransform(unionGUI.gameObject,GUIManager.instance.uiAnchor.transform,prefab.transform);
		
		unionGUI.CreateGUI();
	}	
	
	void CreateWidget() {
		if (widgetGUIPrefabs != null)	return;

		Transform t = gameObject.transform.parent.transform;

		GameObject prefab = ResourceManager.CreateGUIPrefab(widgetGUIPrefabPath, gameObject);
		widgetGUIPrefabs = prefab.GetComponent<WidgetGUIPrefabs>();
		// The widget group is registered with GUIManager and opened, and it is not placed under
		// uiAnchor. Its field is never cleared, so it is built once and survives later
		// transitions.
		GUIManager.instance.RegisterGUI(WindowType.WidgetGUIPrefabs, widgetGUIPrefabs);
		widgetGUIPrefabs.OpenWindow();
	}
	
	void CreateLobbyGUI() {
		if(_lobbyGUI != null)	return;

		GameObject prefab = ResourceManager.CreateGUIPrefab(lobbyGUIPrefabPath,gameObject);
		
		_lobbyGUI = prefab.GetComponent<LobbyGUIPrefabs>();
		UtilFunc.SetTransform(_lobbyGUI.gameObject,GUIManager.instance.uiAnchor.transform, prefab.transform);
		
		_lobbyGUI.CreateGUI();
	}	
	
	void CreateDungeonGUI() {
		if(dungeonGUI != null)	return;
		
		GameObject prefab = ResourceManager.CreateGUIPrefab(dungeonGUIPrefabPath,gameObject);
		
		dungeonGUI = prefab.GetComponent<DungeonGUIPrefabs>();
		UtilFunc.SetTransform(dungeonGUI.gameObject,GUIManager.instance.uiAnchor.transform, prefab.transform);
		
		dungeonGUI.CreateGUI();
	}		
}
