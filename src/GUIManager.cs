/*
 * Central scene-level hub for the NGUI interface: it keeps a static registry mapping each
 * WindowType to its live WindowGUI, builds windows on demand from a prefab path or by raising a
 * Create GUI event, and routes open, close and switch requests to them. Helper managers such as
 * the reward, dungeon and tutorial GUIs are created lazily as children of the HUD anchor, which
 * Start publishes through static fields that most other code parents under. Visit mode points the
 * inventory, lord and team managers at another lord's data, and leaving it restores a screen
 * chosen by the previous mode. Lobby creature models live in memberModels by instance id, parked
 * hidden under the anchor when unused, and scaled from per-prefab entries in memberScales.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIManager : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------------------
	[SerializeField] public UIAnchor	uiAnchor;	// HUD(Anchor)
	[SerializeField] public GameObject 	uiTopPanel;

	/// <summary>
	/// Set from uiAnchor in Start; until then both are null, so anything parented to
	/// anchorTransform earlier ends up at the scene root.
	/// </summary>
	[HideInInspector] static public GameObject 	anchorGameObject;
	[HideInInspector] static public Transform 	anchorTransform;
	//-------------------------------------------------------------------------------------------------------
	
	static private List<GameObject> uiWindows 	= new List<GameObject>();
    /// <summary>
    /// Registry behind GetWindow. Static, so entries outlive a single GUIManager; keys are written
    /// only by RegisterGUI and CreateGUI and removed only by UnregisterGUI.
    /// </summary>
    private static Dictionary<WindowType, WindowGUI> windows = new Dictionary<WindowType, WindowGUI>();
	
	[SerializeField] UIRoot 		uiRoot;
	private static 	UICamera		_uiCamera	= null;
	/// <summary>
	/// Backing field for instance, filled by a scene search on first use.
	/// </summary>
	private static 	GUIManager 		_instance	= null;
	
	private RewardDirectGUIManager 	_rewardManager		= null;
	private ComposeDirectMananger	_composeDirectManager	= null;
	private DungeonGUIManager		_dungeonGUIManager	= null;
	private TouchEffectManager		_touchEffectManager	= null;
	private TutorialGUIManager		_tutorialGUIManager	= null;
	private MenuNotifyManager		_menuNotifyManager	= null;
	private GUIPrefabListCreator 	_guiPrefabListManager	= null;
	
	/// <summary>
	/// Built on first read under the anchor with an identity local transform, plus a UIPanel at
	/// depth 800 so NGUI draws it above panels of lower depth.
	/// </summary>
	[HideInInspector] public  RewardDirectGUIManager rewardManager
	{
		get 
		{
			if (instance._rewardManager == null)
			{
				_rewardManager = new GameObject("RewardDirectGUIManager").AddComponent<RewardDirectGUIManager>();
				Transform trans = _rewardManager.transform;
				trans.parent = anchorTransform;
				trans.localPosition 	= Vector3.zero;
				trans.localScale 		= Vector3.one;
				trans.localRotation		= Quaternion.identity;
				
				UIPanel panel = _rewardManager.gameObject.AddComponent<UIPanel>();
			    if (panel != null)
			        panel.depth = 800;
			}
			return _rewardManager;
		}
	}
	
	/// <summary>
	/// Same lazy pattern as rewardManager, but no UIPanel is added, so its widgets belong to
	/// whatever panel is above it.
	/// </summary>
	[HideInInspector] public  ComposeDirectMananger composeDirectManager
	{
		get 
		{
			if (instance._composeDirectManager == null)
			{
				_composeDirectManager = new GameObject("ComposeDirectManager").AddComponent<ComposeDirectMananger>();
				Transform trans = _composeDirectManager.transform;
				trans.parent = anchorTransform;
				trans.localPosition 	= Vector3.zero;
				trans.localScale 		= Vector3.one;
				trans.localRotation		= Quaternion.identity;
			}
			return _composeDirectManager;
		}
	}
	
	[HideInInspector] public  DungeonGUIManager dungeonGUIManager
	{
		get 
		{
			if (instance._dungeonGUIManager == null)
			{
				_dungeonGUIManager = new GameObject("DungeonGUIManager").AddComponent<DungeonGUIManager>();
				Transform trans = _dungeonGUIManager.transform;
				trans.parent = anchorTransform;
				trans.localPosition 	= Vector3.zero;
				trans.localScale 		= Vector3.one;
				trans.localRotation		= Quaternion.identity;
			}
			return _dungeonGUIManager;
		}
	}

	[HideInInspector] public  TouchEffectManager touchEffectManager
	{
		get 
		{
			if (instance._touchEffectManager == null)
			{
				_touchEffectManager = new GameObject("TouchEffectManager").AddComponent<TouchEffectManager>();
				Transform trans = _touchEffectManager.transform;
				trans.parent = anchorTransform;
				trans.localPosition 	= Vector3.zero;
				trans.localScale 		= Vector3.one;
				trans.localRotation		= Quaternion.identity;
			}
			return _touchEffectManager;
		}
	}
	
	/// <summary>
	/// Gets the highest panel depth set here, 950, which puts it above the reward manager's 800.
	/// </summary>
	[HideInInspector] public TutorialGUIManager tutorialGUIManager
	{
		get 
		{
			if (instance._tutorialGUIManager == null)
			{
				_tutorialGUIManager = new GameObject("TutorialGUIManager").AddComponent<TutorialGUIManager>();
				Transform trans = _tutorialGUIManager.transform;
				trans.parent = anchorTransform;
				
				// The parent is null only when anchorTransform was still null, meaning Start has
				// not run; the anchor is then taken straight from uiAnchor and published early.
				if (trans.parent == null)
				{
					anchorTransform = uiAnchor.transform;
					trans.parent = anchorTransform;
				}
				
				trans.localPosition 	= Vector3.zero;
				trans.localScale 		= Vector3.one;
				trans.localRotation		= Quaternion.identity;
				
				UIPanel panel = _tutorialGUIManager.gameObject.AddComponent<UIPanel>();
				panel.depth = 950;
			}
			return _tutorialGUIManager;
		}
	}
	
	[HideInInspector] public MenuNotifyManager menuNotifyManager
	{
		get 
		{
			if (instance._menuNotifyManager == null)
			{
				_menuNotifyManager = new GameObject("MenuNotifyManager").AddComponent<MenuNotifyManager>();
				Transform trans = _menuNotifyManager.transform;
				trans.parent = anchorTransform;
				trans.localPosition 	= Vector3.zero;
				trans.localScale 		= Vector3.one;
				trans.localRotation		= Quaternion.identity;
			}
			return _menuNotifyManager;
		}
	}
	
	[HideInInspector] public GUIPrefabListCreator guiPrefabListManager
	{
		get 
		{
			if (instance._guiPrefabListManager == null)
			{
				_guiPrefabListManager = new GameObject("GuiPrefabListManager").AddComponent<GUIPrefabListCreator>();
				Transform trans = _guiPrefabListManager.transform;
				trans.parent = anchorTransform;
				trans.localPosition 	= Vector3.zero;
				trans.localScale 		= Vector3.one;
				trans.localRotation		= Quaternion.identity;
			}
			return _guiPrefabListManager;
		}
	}

	
	[SerializeField] private GameObject _UIRootGameObject 	= null;
	public 	 GameObject UIRootGameObject { get {return _UIRootGameObject;}}
	
	
	/// <summary>
	/// visitReserveMode is only stored and exposed; SetVisitMode never reads it, and Clear does not
	/// reset it.
	/// </summary>
	private VisitMode 	_visitReserveMode	= VisitMode.None;
	private VisitMode 	_visitMode			= VisitMode.None;
	/// <summary>
	/// -1 means no visited lord; SetVisitMode writes it when entering a visit mode and leaves it
	/// unchanged when returning to None.
	/// </summary>
	private long		_visitingLordID		= -1;
	
	/// <summary>
	/// Game-time second stamped on a visit; 0 means not stamped. SetVisitMode(None) drops all visit
	/// caches once IsExpiredUpdateTime with 600 returns true for this time.
	/// </summary>
	private double 		visitingDataCachingTime 	= 0;
	public 	bool 		isLoading 					= false;
	public 	bool 		isContentAlram 				= false;	// 이벤트 팝업 컨텐츠 알림
	
	/// <summary>
	/// Number of outstanding Blind opens in the dungeon scene; CloseWindow only really closes Blind
	/// when this falls to zero.
	/// </summary>
	private int _requestEnableCount = 0;
	
	
	public VisitMode visitReserveMode
	{
		get {return _visitReserveMode;}
		set {_visitReserveMode = value;}
	}
	public VisitMode visitMode
	{
		get {return _visitMode;}
	}
	public long visitingLordID
	{
		get {return _visitingLordID;}
	}
	
	public int requestEnableCount
	{
		get {return _requestEnableCount;}
		set { _requestEnableCount = value;}
	}
	

	/// <summary>
	/// Cached window getters: the lookup repeats while the field is null, and Unity reports
	/// destroyed objects as null, so a window registered later or re-registered after destruction
	/// is picked up.
	/// </summary>
	private 	 BattleInfoGUI 		_uibattleInfo;
	public 		 BattleInfoGUI 		uibattleInfo
	{
		get 
		{
			if (_uibattleInfo == null)
			{ 
				_uibattleInfo = instance.GetWindow(WindowType.BattleInfoGUI) as BattleInfoGUI;
			}
			return _uibattleInfo; 
		}
	}	
	private 	 StrategyInfoGUI 	_uiStrategyInfo;
	public 		 StrategyInfoGUI 	uiStrategyInfo
	{
		get 
		{
			if (_uiStrategyInfo == null)
			{ 
				_uiStrategyInfo = instance.GetWindow(WindowType.StrategyInfoGUI) as StrategyInfoGUI;
			}
			return _uiStrategyInfo; 
		}
	}
	private 	 GameGUI 			_uiGameGUI;
	[HideInInspector] public 	 GameGUI 			uiGameGUI
	{
		get 
		{
			if (_uiGameGUI == null)
			{ 
				_uiGameGUI = instance.GetWindow(WindowType.GameGUI) as GameGUI;
			}
			return _uiGameGUI; 
		}
	}
	
	
	private 	 LaboratoryGUI   	_uiLaboratoryGUI;
	public 		 LaboratoryGUI   	uiLaboratoryGUI
	{
		get 
		{
			if (_uiLaboratoryGUI == null)
			{ 
				_uiLaboratoryGUI = instance.GetWindow(WindowType.LaboratoryGUI) as LaboratoryGUI;
			}
			return _uiLaboratoryGUI; 
		}
	}
	
	// UI 카메라
	public static UICamera uiCamera
	{
		// Searched among the instance's children on first use and cached afterwards.
		get 
		{
			if (_uiCamera == null)
			{
				_uiCamera = instance.GetComponentInChildren<UICamera>();
			}
			return _uiCamera;
		}
	}
	
	public static GUIManager instance
	{
		get {
			// FindObjectOfType returns only active objects, so this stays null, and is searched
			// again on each read, while no active GUIManager exists.
			if(_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType(typeof(GUIManager)) as GUIManager;
			}
			return _instance;
		}
	}
	/// <summary>
	/// Screen size captured once by Update; both fields stay 0 until then.
	/// </summary>
	private float _uiWidth	= 0f;
	public  float uiWidth
	{
		get
		{
			return _uiWidth;
		}
		
		private set
		{
		}
	}
	public float _uiHeight	= 0f;
	public  float uiHeight
	{
		get
		{
			return _uiHeight;
		}
		
		private set
		{
		}
	}
	
	/// <summary>
	/// Screen width converted into UIRoot's virtual units, plus one, rounded up. Example: width
	/// 1280, activeHeight 720 and Screen.height 800 give 1280 × 0.9 + 1 = 1153. Before Update
	/// captures the size the result is 1.
	/// </summary>
	public float uiTutoWidth
	{
		get
		{
			return Mathf.Ceil(_uiWidth * (uiRoot.activeHeight / (float)Screen.height) + 1);
		}
	}
	
	/// <summary>
	/// Same conversion for the height, also scaled by activeHeight over Screen.height.
	/// </summary>
	public float uiTutoHeight
	{
		get
		{
			return Mathf.Ceil(_uiHeight * (uiRoot.activeHeight / (float)Screen.height) + 1);
		}
	}

    /// <summary>
    /// -1 is the value Clear resets this to.
    /// </summary>
    private int _packagePopupID = -1;
    public int packagePopupID
    {
        get { return _packagePopupID; }
        set { _packagePopupID = value; }
    }

    /// <summary>
    /// Lobby creature models keyed by creature instance id; models made from a data id alone use
    /// negative keys taken from notHaveCretureInstanceID.
    /// </summary>
    public Dictionary<long, GameObject> memberModels = new Dictionary<long, GameObject>();

    /// <summary>
    /// Base scale per prefab name with "(Clone)" removed, filled by AddModelScale and read by
    /// GetModelScale and SetModelScale.
    /// </summary>
    public Dictionary<string, Vector3> memberScales = new Dictionary<string, Vector3>();	

    /// <summary>
    /// Decremented before each use, so the first data-only model gets key -1002, the next -1003.
    /// </summary>
    private long notHaveCretureInstanceID = -1001;

	private bool _isNeedBackHeroDetail = false;
    /// <summary>
    /// 영웅상세 팝업뜨워져있으면 
    /// </summary>
    public bool isNeedBackHeroDetail
    {
        get { return _isNeedBackHeroDetail; }
        set { _isNeedBackHeroDetail = value; }
    }

	/// <summary>
	/// Resets per-session GUI state; visitReserveMode and visitingLordID keep their values. Reading
	/// dungeonGUIManager builds that manager when missing, so Clear may instantiate it, and
	/// RemoveAllMemeberModel also removes the lord model.
	/// </summary>
	public void Clear()
	{
		_visitMode			= VisitMode.None;
		visitingDataCachingTime 	= 0;
		_requestEnableCount	= 0;
		_packagePopupID     = -1;
		_isNeedBackHeroDetail = false;
		
		
		if (dungeonGUIManager != null)
		{
			dungeonGUIManager.Clear();
		}
		
		RemoveAllMemeberModel();
	}

	private void Destory()
	{
		memberScales.Clear();
	}
	
	public bool 				isStrongWayHidePopup	= false;
	public bool 				isActiveOffDirect		= false;
	/// <summary>
	/// isActiveOffDirect records the inverse of isShow; reading guiPrefabListManager creates that
	/// manager if it does not exist yet.
	/// </summary>
	public void SetActiveForDirect(bool isShow)
	{
		isActiveOffDirect		= !isShow;
		
		guiPrefabListManager.lobbyGUI.gameObject.SetActive(isShow);
	}


	/// <summary>
	/// Null is ignored and each listed window starts inactive; duplicates are not checked, so
	/// adding one twice lists it twice.
	/// </summary>
	private void RegisterGUI(GameObject window)
	{
		if (window == null)
			return;
		uiWindows.Add(window);
		window.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The first registration for a type wins; later ones are dropped, so a replacement window has
	/// to be unregistered first.
	/// </summary>
	public void RegisterGUI(WindowType windowType, WindowGUI window)
	{
		if (windows.ContainsKey(windowType))
			return;
		windows[windowType] = window;
	}
	
	public void UnregisterGUI(WindowType windowType)
	{
		windows.Remove(windowType);
	}
	
	/// <summary>
	/// Returns the registered window when there is one, cast to PrefabObject, which yields null if
	/// the registered type differs. Otherwise it instantiates the prefab at ResourceManager's path
	/// for the type under parentTransform, registers it and leaves it inactive. An empty path gives
	/// null and registers nothing.
	/// </summary>
	public PrefabObject CreateGUI<PrefabObject>(WindowType windowType, Transform parentTransform) where PrefabObject : WindowGUI
	{
		WindowGUI guiWindow = null;
        if (windows.TryGetValue(windowType, out guiWindow))
            return guiWindow as PrefabObject;
		
		PrefabObject resultObject = null;
		string resourcePath = ResourceManager.GetPathGUI(windowType);
		if (!string.IsNullOrEmpty(resourcePath))
		{
			GameObject copyPrefabObject = ResourceManager.CreateGUIPrefab(resourcePath, parentTransform.gameObject);
			resultObject = copyPrefabObject.GetComponent<PrefabObject>();
			UtilFunc.SetTransform(resultObject.gameObject, parentTransform, copyPrefabObject.transform);
		}
		
		if (resultObject == null)
			return null;
		
		windows[windowType] = resultObject;
		resultObject.gameObject.SetActive(false);
		return resultObject;
	}
	
	/// <summary>
	/// Null when the type is not registered.
	/// </summary>
	public WindowGUI GetWindow(WindowType windowType)
	{
		WindowGUI window = null;
		windows.TryGetValue(windowType, out window);
		return window;
	}
	

	public T GetWindow<T>(WindowType windowType) where T : WindowGUI
	{
		WindowGUI window = GetWindow(windowType);
		return window as T;
	}
	
	/// <summary>
	/// False for an unregistered type; otherwise whatever the window's own SwitchWindow returns.
	/// </summary>
	public bool SwitchWindow(WindowType windowType)
	{
		WindowGUI window = GetWindow(windowType);
		if (window == null)
			return false;
		return window.SwitchWindow();
	}
	
	/// <summary>
	/// When the tutorial manager's OpenGUIWindow returns true for the type, opening is deferred to
	/// a coroutine that waits out its server request; otherwise the window opens at once.
	/// </summary>
	public void OpenWindow(WindowType windowType)
	{
		if (TutorialManager.instance.OpenGUIWindow(windowType))
		{
			StartCoroutine(IEOpenExpeditionMenu(windowType));
		}
		else
		{
			OpenWindowType(windowType);
		}
	}

	/// <summary>
	/// Like OpenWindowType but hands back the window, or null when it still cannot be found after
	/// the Create event. Opening Blind in a dungeon scene bumps _requestEnableCount, which
	/// CloseWindow counts back down.
	/// </summary>
	public WindowGUI OpenAndReturnWindow(WindowType windowType)
	{
		if (windowType == WindowType.Blind && GameApp.instance != null && GameApp.instance.gameSceneType == GameSceneType.Dungeon)
			_requestEnableCount++;
		
		WindowGUI window = GetWindow(windowType);
		if (window == null)
		{
			// Raises a Create GUI event and looks again; only a window registered while that call
			// runs is found.
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, windowType);
			window = GetWindow(windowType);
			if (window == null)
				return null;
		}
		window.OpenWindow();
		return window;
	}

	private void OpenWindowType(WindowType windowType)
	{
		if (windowType == WindowType.Blind && GameApp.instance != null && GameApp.instance.gameSceneType == GameSceneType.Dungeon)
			_requestEnableCount++;
		
		WindowGUI window = GetWindow(windowType);
		if (window == null)
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, windowType);
			window = GetWindow(windowType);
		}
		if (window != null)
		{
			window.OpenWindow();
		}
	}
	/// <summary>
	/// Checks once per frame; the coroutine runs on this component, so it stops if the component is
	/// destroyed or its object disabled before the wait ends.
	/// </summary>
	private IEnumerator IEOpenExpeditionMenu(WindowType windowType)
	{
		while (TutorialManager.instance.IsWaitServerRequest)
		{
			yield return null;
		}
		
		OpenWindowType(windowType);
	}
	
	/// <summary>
	/// For Blind in a dungeon scene, closing is reference counted. Example: two opens make the
	/// count 2; the first close drops it to 1 and returns false with Blind still open; the second
	/// drops it to 0 and closes it. A count below zero is reset to 0 and the close goes ahead.
	/// </summary>
	public bool CloseWindow(WindowType windowType)
	{
		if (windowType == WindowType.Blind && GameApp.instance != null && GameApp.instance.gameSceneType == GameSceneType.Dungeon)
		{
			// 스테이지 던전은 블라인드 처리에서 제외
			if (GameRule.instance.IsScenarioDungeonType(DungeonManager.instance.GetCurrentDungeonType()))
			{
				// Here the counter is not touched and only the game background is disabled; the
				// Blind window itself stays as it is.
				EventGenerator.instance.UpdateGUI(GUIEventType.DisableGameBackground, WindowType.None);
				return false;
			}
			
			_requestEnableCount--;
			
			if (_requestEnableCount > 0)
				return false;
			
			if (_requestEnableCount < 0)
				_requestEnableCount = 0;
		}
		
		WindowGUI window = GetWindow(windowType);
		if (window == null)
			return false;
		return window.CloseWindow();
	}
	
	/// <summary>
	/// False for unregistered types as well as for closed windows.
	/// </summary>
	public bool IsOpen(WindowType windowType)
	{
		WindowGUI window = GetWindow(windowType);
		if (window == null)
			return false;
		return window.isOpened;
	}
	
	/// <summary>
	/// Each getter creates its manager when missing, so this both creates and activates the three
	/// lobby managers.
	/// </summary>
	public void CreateLobbyGUIManager()
	{
		if (composeDirectManager != null)
			composeDirectManager.gameObject.SetActive(true);
		if (dungeonGUIManager != null)
			dungeonGUIManager.gameObject.SetActive(true);
		if (rewardManager != null)
			rewardManager.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// The fields are nulled so the next getter read builds fresh managers.
	/// </summary>
	public void DestroyLobbyGUIManager()
	{
		if (_dungeonGUIManager != null)
			Destroy(_dungeonGUIManager.gameObject);
		_dungeonGUIManager = null;
		
		if (_rewardManager != null)
			Destroy(_rewardManager.gameObject);
		_rewardManager = null;
	}
	
	/// <summary>
	/// The field is kept; once Unity completes the destroy it compares equal to null, and the next
	/// dungeonGUIManager read builds a new manager.
	/// </summary>
	public void DestroyDungeonGUImanager()
	{
		if (_dungeonGUIManager != null)
			Destroy(_dungeonGUIManager.gameObject);
	}
	
	/// <summary>
	/// The reference is taken before unregistering because GetWindow cannot find it afterwards;
	/// CloseWindow runs first, so Blind's counting rules apply here too.
	/// </summary>
	public void DestroyWindowsGUI(WindowType type)
	{
		WindowGUI window = GetWindow(type);
		
		CloseWindow(type);
		UnregisterGUI(type);
	
		if( window != null )
			Destroy( window.gameObject );
	}
	
	/// <summary>
	/// Subscribes UpdateFriend for the object's lifetime; OnDestroy removes the handler.
	/// </summary>
	void Awake()
	{
		this.transform.localPosition = new Vector3(-2000,0,0);
		EventGenerator.instance.OnFriend += UpdateFriend;
		// playOnTime at 0 lets Update capture the screen size once a second of game time has
		// passed.
		playOnTime = 0f;
	}
	
	void Start()
	{
		// Publishes the anchor to all code that parents objects under it; any lazy manager created
		// before this point lacks a parent.
		anchorGameObject	= uiAnchor.gameObject;
		anchorTransform 	= uiAnchor.transform;
	}
	
	protected virtual void OnDestroy()
	{
		// Models are destroyed before the friend handler is detached.
		RemoveAllMemeberModel();
		
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnFriend -= UpdateFriend;
	}
	
	float playOnTime = 0f;
	void Update()
	{
		// Captures the screen size once: only while both fields are 0 and at least 1 second after
		// playOnTime. Example: losing focus at Time.time 30 sets playOnTime to 30, so capture
		// waits until 31 if the size is still unset.
		if (_uiWidth == 0 && _uiHeight == 0 && Time.time - playOnTime >= 1.0f)
		{
			_uiWidth  	= Screen.width;
			_uiHeight 	= Screen.height;
		}
	}
	//백그라운드에서 돌아왔을때 게임이 잠깐 동작하는 버그 임시대용.
	void OnApplicationFocus(bool focusStatus)
	{
		// Only losing focus moves playOnTime; regaining it changes nothing.
		if (!focusStatus)
		{
			playOnTime = Time.time;
		}
	}
	
	/// <summary>
	/// Every listed window other than the given one is deactivated; a window that is not in the
	/// list is still activated.
	/// </summary>
	public static void OpenWindowOnly(GameObject window)
	{
		if (window == null)
			return;
		foreach (GameObject go in uiWindows)
		{
			if (go != window)
				go.SetActive(false);
		}
		window.SetActive(true);
	}
	
	/// <summary>
	/// Entering Friend, PVP, PVPResult, ChattingFriend, InfinityRanking or VisitGuildMember points
	/// the lord, creature, equipment, costume and soul gear managers at lordID; None switches them
	/// back and reopens the screen the previous mode came from. Any other value only updates
	/// _visitMode.
	/// </summary>
	public void SetVisitMode(VisitMode visitMode, long lordID = -1)
	{
		VisitMode previousVisitMode = _visitMode;
		_visitMode	= visitMode;
		
		switch (visitMode)
		{
			case VisitMode.Friend :
			case VisitMode.PVP :
			case VisitMode.PVPResult :
			case VisitMode.ChattingFriend :
			case VisitMode.InfinityRanking:
			case VisitMode.VisitGuildMember:
				_visitingLordID = lordID;
				// Only stamped while 0, so later visits keep the earlier time.
				if (visitingDataCachingTime == 0)
				{
					visitingDataCachingTime = GameRule.totalSecond;
				}
				
				LordUserManager		.instance.	SetVisitMode(true,	lordID);
				InventoryCreatureManager .instance.	SetVisitMode(true,	lordID);
				InventoryEquipmentManager.instance.	SetVisitMode(true,	lordID);
                InventoryCostumeManager.instance.SetVisitMode(true, lordID);
                InventorySoulGearManager.instance.SetVisitMode(true, lordID);
				
				// 데이터 캐싱
				if (visitMode == VisitMode.PVP || visitMode == VisitMode.PVPResult)
				{
					PVPManager.instance.visiteePVPTeam.SetVisitMode(true,	lordID);
				}
				else
				{
					AttackTeamManager.instance.SetVisitMode(true, lordID);
				}

				break;
				
			case VisitMode.None:
				
				double elapsedTime;
				// Once the 600-second check passes, every visit cache is dropped and the stamp is
				// replaced with the value IsExpiredUpdateTime outputs.
				if (GameRule.instance.IsExpiredUpdateTime(600, visitingDataCachingTime, out elapsedTime))
				{
					visitingDataCachingTime = elapsedTime;
					
					LordUserManager			.instance.ClearAllVisitCache();
					InventoryCreatureManager.instance.ClearAllVisitCache();
					InventoryEquipmentManager.instance.ClearAllVisitCache();
					AttackTeamManager		.instance.ClearAllVisitCache();
					
					PVPManager.instance.visiteePVPTeam.ClearAllVisitCache();
					
                    InventoryCostumeManager.instance.ClearAllVisitCache();

                    VisitManager.instance.ClearVisitGuildInfo();
				}
				
				// _visitMode is already None at this point, so anything reading visitMode during
				// this event sees the player's own state.
				EventGenerator.instance.UpdateFriend(FriendEventType.LeaveFriend);
				
				LordUserManager				.instance.	SetVisitMode(false, -1);
				InventoryCreatureManager	.instance.	SetVisitMode(false, -1);
				InventoryEquipmentManager	.instance.	SetVisitMode(false, -1);
                InventoryCostumeManager.instance.SetVisitMode(false, -1);
                InventorySoulGearManager.instance.SetVisitMode(false, -1);
				
				// Rebuilds the player's lord model after the managers are back on the player's own
				// data.
				LordUserManager.instance.CreateLordModel(true);
				
				// The restore step is chosen by previousVisitMode, captured before _visitMode was
				// overwritten.
				if (VisitMode.Friend == previousVisitMode)
				{
					AttackTeamManager.instance.SetVisitMode(false, -1);
					OpenWindow(WindowType.FriendInfo);
				}
				else if (VisitMode.PVP == previousVisitMode)
				{
					PVPManager.instance.visiteePVPTeam.SetVisitMode(false, -1);
					EventGenerator.instance.UpdatePVPPopupGUIClosed(WindowType.MainLobby);
				}				
				else if (VisitMode.PVPResult == previousVisitMode)
				{
					PVPManager.instance.visiteePVPTeam.SetVisitMode(false, -1);
					instance.OpenWindow(WindowType.PVP);
				}
				else if (VisitMode.ChattingFriend == previousVisitMode)
				{
					AttackTeamManager.instance.SetVisitMode(false, -1);
					OpenWindow(WindowType.MainLobby);
				}
				else if (VisitMode.InfinityRanking == previousVisitMode)
				{
					AttackTeamManager.instance.SetVisitMode(false, -1);
					instance.dungeonGUIManager.OnEnterDungeonList(DungeonInfinityRankingManager.instance.currentRegionID);
					instance.OpenWindow(WindowType.DungeonInfinityRankingPopup);
				}
				else if (VisitMode.VisitGuildMember == previousVisitMode)
				{
					AttackTeamManager.instance.SetVisitMode(false, -1);
					// The guild manager's popped window type picks which guild screen to return
					// to; any other type reopens nothing.
					WindowType winType = GuildSystemManager.instance.PopWindowType();
					if (winType == WindowType.GuildLobbyGUI)
					{
						GuildSystemManager.instance.PopVisitLord();
						OpenWindow(WindowType.GuildLobbyGUI);
					}
					else if (winType == WindowType.GuildManagerGUI)
					{
						GuildManagerGUI mnaagerGui = GetWindow(WindowType.GuildManagerGUI) as GuildManagerGUI;
						GuildSystemManager.instance.PopVisitLord();
						mnaagerGui.OpenWindowWithTab();
					}
					else if (winType == WindowType.DungeonList)
					{
						instance.dungeonGUIManager.OnEnterDungeonList(1024);
						instance.OpenWindow(WindowType.GuildRaidRankingPopupGUI);
					}
				}
				// After leaving any other mode the guild visit stacks are popped and the player's
				// guild info restored; the VisitGuildMember branch above has already popped the
				// window type.
				if (previousVisitMode != VisitMode.VisitGuildMember)
				{
					GuildSystemManager.instance.PopVisitLord();
					GuildSystemManager.instance.PopWindowType();
					GuildSystemManager.instance.guilduserinfo.RestoreGuildMyInfo();
				}
				
				// Drops lobby models for creatures outside the played attack team, such as those
				// of the visited lord.
				RemoveNotMemeber();
				break;
		}
	}
	
	/// <summary>
	/// Sets the mode without any of SetVisitMode's manager switching or screen restoring.
	/// </summary>
	public void SetChangeOldVisitMode(VisitMode mode)
	{
		_visitMode = mode;
	}
	
	public void DisposeGameEventGUI()
	{
		DialogGUI	dialog	= instance.GetWindow(WindowType.Dialog) as DialogGUI;
		if (dialog != null)
		{
			dialog.CloseDialog();
		}
	}
	
	/// <summary>
	/// Acts only on LeaveFriend and picks the exit by the current visit mode; None and unlisted
	/// modes do nothing.
	/// </summary>
	void UpdateFriend(FriendEventType friendEventType, long instanceID = -1)
	{
		if(friendEventType != FriendEventType.LeaveFriend)
			return;
		
		switch(instance.visitMode)
		{
			case VisitMode.Friend:
				CloseWindow(WindowType.FriendInfo);
				instance.OpenWindow(WindowType.MainLobby);
				break;
			case VisitMode.PVP:
				instance.GetWindow(WindowType.PVP).gameObject.SetActive(false);
				instance.OpenWindow(WindowType.MainLobby);
				break;
			case VisitMode.PVPResult:
				// Leaving a PVP result plays a loading transition with PVPToFriend as the next
				// type instead of opening the lobby directly.
				WidgetGUIPrefabs guiPrefabs = instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
				LoadingGUI loadingGUI = Instantiate(guiPrefabs.loadingGUI) as LoadingGUI;
				UtilFunc.SetTransform(loadingGUI.gameObject, GUIManager.anchorTransform, guiPrefabs.loadingGUI.transform);
				loadingGUI.PlayLoadingToLobby(DungeonResultNextType.PVPToFriend);
				break;
			case VisitMode.ChattingFriend:
				if(instance != null)
				{
					instance.AllMoveParentMemberModel();
				}
				instance.OpenWindow(WindowType.MainLobby);
				break;
			case VisitMode.InfinityRanking:
				if (instance != null)
				{
					instance.AllMoveParentMemberModel();
					instance.dungeonGUIManager.ReturnMainLobbyForGuild();
				}
				break;
			case VisitMode.VisitGuildMember:
				CloseWindow(WindowType.GuildLobbyGUI);
				CloseWindow(WindowType.GuildManagerGUI);
				CloseWindow(WindowType.DungeonList);
				instance.OpenWindow(WindowType.MainLobby);
				break;
		}
	}
	
	
	/// <summary>
	/// False for a missing key and for a stored model that is null or destroyed.
	/// </summary>
	public bool isContainMemberModel(long instanceID)
	{
		if (!memberModels.ContainsKey(instanceID))
		{
			return false;
		}
		
		if (memberModels[instanceID] == null) 
		{
			return false;
		}
		return true;
	}


	//봄캐릭터 전용
	public GameObject CreateCreatureModel(int dataID, CostumeData costumeData, SoulGearTable[] soulGearTables)
	{
		// Both soul gear slots are shown for these models.
		bool[] isShowVisiModeAttachedSoulGear = new bool[2];
		for(int i = 0; i < isShowVisiModeAttachedSoulGear.Length; i++)
		{
			isShowVisiModeAttachedSoulGear[i] = true;
		}
		GameObject go = ResourceManager.CreateCreaturePrefabInLobby(dataID, true, true, isShowVisiModeAttachedSoulGear, costumeData, null, soulGearTables);
		
		if(go == null)
			return null;

		// A failed load returns above before the counter moves, so keys are taken only by stored
		// models.
		memberModels.Add(notHaveCretureInstanceID -= 1, go);
		// Parked hidden under the anchor with its collider and spin disabled until a view places
		// it.
		go.transform.parent = anchorTransform;
		go.SetActive(false);
		BoxCollider boxCollider = go.GetComponent<BoxCollider>();
		if (boxCollider != null)
			boxCollider.enabled = false;
		
		SpinWithMouse spin = go.GetComponent<SpinWithMouse>();

		if (spin == null)
			spin 		= go.AddComponent<SpinWithMouse>();
		
		spin.enabled = false;
		return go;
	}

	/// <summary>
	/// Returns the live stored model when there is one. Otherwise builds a new one: the own lobby
	/// uses the creature option's soul gear flags, visit mode shows both slots, and the costume's
	/// data is passed only when a costume is set.
	/// </summary>
	public UnityEngine.GameObject CreateCreatureModel(InventoryCreatureData invenData, bool[]	isShowVisiModeAttachedSoulGear = null)
	{
		if(invenData == null)
			return null;
		
		long key = invenData.instanceId;

		if (isContainMemberModel(key))
		{
			return GetMemberModel(key);
		}
		
		GameObject go = GetMemberModel(key);
		if (go == null)
		{
            bool[] isShowAttachedSoulGearInLobby = isShowVisiModeAttachedSoulGear;

            InventoryCostumeData costumeData = invenData.costume;
			if(instance.visitMode == VisitMode.None)
			{
                CreatureOption option = CreatureOptionManager.instance.GetCreatureOption(invenData.dataId);
                isShowAttachedSoulGearInLobby = option.isShowSoulGear;
			}
			else
			{
				isShowAttachedSoulGearInLobby = new bool[2];
				for(int i = 0; i < isShowAttachedSoulGearInLobby.Length; i++)
				{
					isShowAttachedSoulGearInLobby[i] = true;
				}
			}

            go = ResourceManager.CreateCreaturePrefabInLobby(invenData.data.creatureId, true, true,
                isShowAttachedSoulGearInLobby, (costumeData == null) ? null : costumeData.data, invenData, invenData.GetActiveSoulGearTables());
        }
		
		// Stores the new model; a destroyed model under the same key is overwritten.
		if (!isContainMemberModel(key))
		{
			memberModels[key] = go;
		}
		
		go.transform.parent = anchorTransform;
		go.SetActive(false);
		BoxCollider boxCollider = go.GetComponent<BoxCollider>();
		if (boxCollider != null)
			boxCollider.enabled = false;
		
		SpinWithMouse spin = go.GetComponent<SpinWithMouse>();
		
		if (spin == null)
			spin 		= go.AddComponent<SpinWithMouse>();
		
		spin.enabled = false;
		
		return go;
	}
	
	public GameObject GetMemberModel(long instanceID)
	{
		if (!isContainMemberModel(instanceID))
			return null;
		GameObject memberModel = memberModels[instanceID];
		return memberModel;
	}
	
	
	public void RemoveMemberModel(long instanceID)
	{
		if (!isContainMemberModel(instanceID))
			return;
		
		GameObject memberModel = memberModels[instanceID];
		if (memberModel != null)
			GameObject.Destroy(memberModel);
		memberModels[instanceID] = null;
		memberModels.Remove(instanceID);
	}
	
	/// <summary>
	/// Iterates a copy of the keys so values can be written inside the loop, then empties the
	/// dictionary and removes the lord model as well.
	/// </summary>
	public void RemoveAllMemeberModel()
	{
		if (memberModels != null)
		{
			List<long> keys = new List<long>(memberModels.Keys);
			for (int i = 0; i < keys.Count; i++)
			{
				GameObject memberModel = memberModels[keys[i]];
				if (memberModel != null)
					GameObject.Destroy(memberModel);
				memberModels[keys[i]] = null;
			}
			
			memberModels.Clear();
		}
		
		LordUserManager.instance.RemoveLordModel();
	}

	public void CreateAllMemeberModel()
	{
		LordUserManager		.instance.CreateLordModel(false);
		AttackTeamManager	.instance.CreateMemberModel();
		
		RemoveNotMemeber();
	}
	
	/// <summary>
	/// Keeps only models whose instance id has a valid index in AttackTeamManager's played team;
	/// every other model is destroyed and its key removed.
	/// </summary>
	public void RemoveNotMemeber()
	{
		List<long> keys = new List<long>(instance.memberModels.Keys);
		List<long> removeList = new List<long>();
		for (int i = 0; i < keys.Count; i++)
		{
			long instanceID = keys[i];
			
			int index = AttackTeamManager.instance.GetMemberIndex(AttackTeamManager.instance.playedTeamIndex, instanceID);
			if (Global.IsValidValue(index))
				continue;
			
			removeList.Add(keys[i]);
			
		}
		
		for (int i = 0; i < removeList.Count; i++)
		{
			long instanceId = removeList[i];
			RemoveMemberModel(instanceId);
		}
		
		keys.Clear();
		removeList.Clear();

		UtilFunc.ClearCache(false, true);
	}
	
	
	/// <summary>
	/// Sends each model outside teamManager's played team back under the anchor, hidden; with a
	/// null teamManager every model goes back. Team members stay where they are.
	/// </summary>
	public void HideModelAsAttackTeam(TeamManager teamManager)
	{
		List<long> keys = new List<long>(instance.memberModels.Keys);
		for (int i = 0; i < keys.Count; i++)
		{
			long instanceID = keys[i];
			GameObject go = GetMemberModel(instanceID);
			
			if (teamManager == null)
			{
				MoveParnetMemeberModel(go);
				continue;
			}
			
			int index = teamManager.GetMemberIndex(teamManager.playedTeamIndex, instanceID);
			if (Global.IsInvalidValue(index))
			{
				MoveParnetMemeberModel(go);
				continue;
			}
		}
	}
	
	public void AllMoveParentMemberModel()
	{
		// Does nothing while the game is quitting.
		if (GameApp.isQuitingGame) return;
		
		List<long> keys = new List<long>(memberModels.Keys);
		
		for (int i = 0; i < keys.Count; i++)
		{
			GameObject go = memberModels[keys[i]];
			MoveParnetMemeberModel(go);
		}
		
		if (LordUserManager.instance.lordModel != null)
		{
			LordUserManager.instance.LordModelBackParent();
		}
	}
	
	/// <summary>
	/// Skips null models and does nothing while the anchor is inactive, either itself or through a
	/// parent.
	/// </summary>
	public void MoveParnetMemeberModel(GameObject go)
	{
		if (go == null)
			return;
		if (!instance.uiAnchor.gameObject.activeSelf)
			return;
		if (!instance.uiAnchor.gameObject.activeInHierarchy)
			return;
		
		go.transform.parent = anchorTransform;
		go.SetActive(false);
	}
	
	/// <summary>
	/// Records a base scale once per prefab name; later calls for the same name keep the first
	/// value. Example: localScale (2,2,2) with lobbyOffsetScale (1,0.5,1) stores (2,1,2).
	/// </summary>
	public void AddModelScale(GameObject go)
	{
		if (go == null)
			return;
		
		string name = go.name.Replace("(Clone)", string.Empty);
		
		if (!memberScales.ContainsKey(name))
		{
			Vector3 scale = go.transform.localScale;			
			
			CreatureCustomTemplate customTemplate = go.GetComponent<CreatureCustomTemplate>();
			if( customTemplate != null )
			{
				scale = new Vector3
				(
					scale.x * customTemplate.lobbyOffsetScale.x,
					scale.y * customTemplate.lobbyOffsetScale.y,
					scale.z * customTemplate.lobbyOffsetScale.z
				);
			}
			
			memberScales.Add(name, scale);
		}
	}
	
	/// <summary>
	/// Vector3.one when the object is null or its prefab has no recorded scale.
	/// </summary>
	public Vector3 GetModelScale(GameObject go)
	{
		if (go == null)
			return Vector3.one;
		
		string name = go.name.Replace("(Clone)", string.Empty);
		if (memberScales.ContainsKey(name))
		{
			return memberScales[name];
		}
		return Vector3.one;
	}
	
	/// <summary>
	/// Places the model under parent at the origin with the stored scale times scaleMultiple and
	/// the standard creature view rotation; a null model or parent is ignored.
	/// </summary>
	public void SetModelScale(GameObject go, Transform parent, float scaleMultiple, int rebirthPopupLevel = 0)
	{
		if (go == null || parent == null)
			return;
		
		Vector3 scale = Vector3.one;
		string name = go.name.Replace("(Clone)", string.Empty);
		if (memberScales.ContainsKey(name))
		{
			scale = memberScales[name];
		}
		
		Transform trans 		= go.transform;
		trans.parent 			= parent;
		trans.localScale 		= scale * scaleMultiple;
		trans.localPosition 	= Vector3.zero;
		trans.localRotation 	= Quaternion.Euler(GameDefs.CreatureViewRotation);
		
		ResourceTemplate template = go.GetComponent<ResourceTemplate>();
		if (template != null)
		{
			// scaleMultiple at or below 0.1 always gives lobby; otherwise level 1 gives
			// dungeonHero, 2 gives lobby, and anything else dungeonLord. Example: 0.05 with level
			// 1 gives lobby; 1.0 with level 0 gives dungeonLord.
			ResourceTemplate.MaterialMode materialMode = scaleMultiple <= 0.1f 	? ResourceTemplate.MaterialMode.lobby
															: rebirthPopupLevel == 1 ? ResourceTemplate.MaterialMode.dungeonHero
															: rebirthPopupLevel == 2 ? ResourceTemplate.MaterialMode.lobby 
															: ResourceTemplate.MaterialMode.dungeonLord;
			
			template.ReserveToApplyMaterialInfo(materialMode);
			
			// Only models with a ResourceTemplate reach this point; the outline component is added
			// if missing and given the same material mode.
			CharacterOutlineOnOff outline = go.GetComponent<CharacterOutlineOnOff>();
			if (outline == null)
			{
				outline	= go.AddComponent<CharacterOutlineOnOff>();
			}
			
			outline.materialMode = materialMode;
		}
	}
}
