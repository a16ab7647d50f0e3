/*
 * Drives the full-screen loading popup for two transitions: entering a dungeon stage and returning
 * from a dungeon to the lobby. Both entry methods set GUIManager.isLoading, show the creature
 * panel and a tip, subscribe OnCompletePercent to the progress slider and activate the object. For
 * a dungeon, BeginLoadGameStage tears down any existing stage, loads the map and forwards stage
 * load progress to the slider. For the lobby, DeleteAndGoLobby destroys the stage and advances the
 * slider itself in fixed steps. Once the slider completes at 1, OnCompletePercent awakens the new
 * stage or calls GoLobby, and both paths clear isLoading and destroy this object.
 */
using UnityEngine;
using System.Collections;

public class LoadingGUI : MonoBehaviour 
{
	private string _stageName = string.Empty;
    [SerializeField]
    private TweenSliderWithPercentLabel uiCompletePercent;
    [SerializeField]
    private LoadingCreatureUI uiCreatureUI;
    [SerializeField]
    private LoadingSetEquipmentUI uiSetEquipmentUI;
	[SerializeField]
	private UILabel uiTipDesc;
	private bool _isRestore = false;
    private bool isGameStage;
    /// <summary>
    /// Set only by PlayLoadingToLobby and handed to NextDungeonResult by GoLobby.
    /// </summary>
    private DungeonResultNextType nextType;

    //------------------------------------------------------------------------------------
    //Unity base function
    //------------------------------------------------------------------------------------
    void Awake()
    {
        transform.localPosition = GameDefs.PopupPosition;
    }
    // Use this for initialization
    void OnEnable()
    {
        // Each activation closes the repeat-play windows and opens the Blind window.
        GUIManager.instance.CloseWindow(WindowType.RepeatPlayGUI);
        GUIManager.instance.CloseWindow(WindowType.RepeatPlayRewardGUI);
        GUIManager.instance.OpenWindow(WindowType.Blind);
    }
    void OnDisable()
    {
        // The Blind window is closed on disable only while the dungeon scene is current.
        if (GameApp.instance != null && GameApp.instance.gameSceneType == GameSceneType.Dungeon)
        {
			GUIManager.instance.CloseWindow(WindowType.Blind);
        }
    }
    // Use this for initialization
    void Start()
    {
    }
    void OnDestroy()
    {
        if (uiCompletePercent != null)
        {
            uiCompletePercent.OnCompleteEvent -= OnCompletePercent;
        }
    }
    //------------------------------------------------------------------------------------
    public void PlayLoadingToGoDungeon(string dungeonName,bool isRestore)
    {
        GameRule.instance.SetScreenSleepTimeOut(-1, false);
		if(MessageBoxManager.instance != null && MessageBoxManager.instance.toastMessageBox != null)
		{
			MessageBoxManager.instance.toastMessageBox.CloseWindow();
		}
		
		GUIManager.instance.isLoading = true;
        isGameStage = true;
        _stageName = dungeonName;
        _isRestore = isRestore;
        uiCompletePercent.AddCount(0f);
        ShowLoadingContent();
        uiCompletePercent.OnCompleteEvent += OnCompletePercent;
		AnimationUtil.PlayTween(uiCompletePercent.gameObject, true, 0, true);
		RandomTipDesc();
		gameObject.SetActive(true);


    }
    private void ShowLoadingContent()
    {
        uiCreatureUI.gameObject.SetActive(false);
        uiSetEquipmentUI.gameObject.SetActive(false);

        // 일단 고정으로 달았음...
        bool isCreature = true;

        if (isCreature)
        {
            uiCreatureUI.UpdateDisplay();
            uiCreatureUI.gameObject.SetActive(true);
        }
        else
        {
            uiSetEquipmentUI.UpdateDisplay();
            uiSetEquipmentUI.gameObject.SetActive(true);
        }
    }
    public void BeginLoadGameStage()
    {
        // Must follow PlayLoadingToGoDungeon, which sets the _stageName and _isRestore values this
        // coroutine reads.
        StartCoroutine(IELoadGameStage());        
    }
    IEnumerator IELoadGameStage()
    {
        // The loading screen has been active for two frames before the old stage is torn down.
        yield return null;
        yield return null;

		if(GameStage.instance != null)
		{
			// The old stage is deactivated, its iTween and HOTween animations stopped and its
			// event GUI disposed before DestroyStage; GameGUI.EndGame runs first only if the game
			// had started.
			GameStage.instance.gameObject.SetActive(false);
			iTween.Stop();
			Holoville.HOTween.HOTween.Kill(GameApp.instance.transform);
			GUIManager.instance.DisposeGameEventGUI();
			if(GameStage.instance.isStartGame == true) {
				GameGUI gameGUI = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;
				gameGUI.EndGame();
			}

			GameStage.DestroyStage();
		}

        // 게임 스테이지 로드..
        DungeonMissionType stageSubjet = (DungeonMissionType)(byte)DungeonManager.instance.curMissionNo;
        LoadGameMap gameMapLoader = new LoadGameMap();
        // Progress forwarding and stage loading happen only if the map binary loads; otherwise
        // nothing here advances the bar.
        if (gameMapLoader.LoadGameMapToReadBinary(_stageName, stageSubjet, false, true))
        {
			GameConfig.instance.InitAutoPlay();

            GameStage.instance.name = _stageName;
            // Removing before adding keeps a single OnProgressPercent subscription on the stage
            // instance.
            GameStage.instance.OnLoadProgressEvent -= OnProgressPercent;
            GameStage.instance.OnLoadProgressEvent += OnProgressPercent;
            GameStage.instance.LoadGameStage(stageSubjet, _isRestore);        
        }        
    }

	private void RandomTipDesc()
	{
		// Uses the current dungeon's tip, falling back to a random tip when it is null or empty.
		string tip = StringTableManager.GetStringTipByDungeonID(DungeonManager.instance.curDungeonId);
		if(string.IsNullOrEmpty(tip) == true)
        	tip = StringTableManager.GetStringTipByRandom();
		uiTipDesc.text = tip;
	}
    void OnProgressPercent(float percent)
    {
        uiCompletePercent.AddCount(percent);
    }
    private IEnumerator CoAwakeGameStage()
	{
		// Half a second after the bar fills, progress is unhooked and the stage awakened; 0.1 s
		// later isLoading is cleared and the popup destroyed.
		yield return new WaitForSeconds(0.5f);

        GameStage.instance.OnLoadProgressEvent -= OnProgressPercent;
        GameStage.instance.AwakeGameStage(_isRestore);

		yield return new WaitForSeconds(0.1f);
        GUIManager.instance.isLoading = false;
        UtilFunc.Destroy(gameObject);
    }
    /// <summary>
    /// 로비 돌아오기.
    /// </summary>
    public void PlayLoadingToLobby(DungeonResultNextType type)
    {
		if(MessageBoxManager.instance != null && MessageBoxManager.instance.toastMessageBox != null)
		{
			MessageBoxManager.instance.toastMessageBox.CloseWindow();
		}
		
		GUIManager.instance.isLoading = true;
        isGameStage = false;
        nextType = type;
        RandomTipDesc();
        ShowLoadingContent();
        // The bar starts at 0.1 here, and DeleteAndGoLobby then moves it to 0.3, 0.6, 0.8 and 1.
        uiCompletePercent.AddCount(0.1f);
        gameObject.SetActive(true);
        uiCompletePercent.OnCompleteEvent += OnCompletePercent;
        StartCoroutine(DeleteAndGoLobby());
        GUIManager.instance.OpenWindow(WindowType.Blind);
    }
    IEnumerator DeleteAndGoLobby()
    {
		GUIManager.instance.touchEffectManager.RemoveAllEffect();
        // 씬 전환 되기 전에 가비지 클린을 위해서 조작...
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.GameOver);
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.DungeonResult);
        yield return null;
        GameStage.DestroyStage();
        yield return null;

        OnProgressPercent(0.3f);
        yield return new WaitForSeconds(0.1f);
        EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.DungeonToLobby);
        yield return null;
        OnProgressPercent(0.6f);
        yield return new WaitForSeconds(0.1f);
        
        OnProgressPercent(0.8f);
        yield return new WaitForSeconds(0.1f);
        UtilFunc.ClearCache(true, true);
        yield return null;
        OnProgressPercent(1f);
        yield return null;
        
    }

    private void GoLobby()
    {
        GUIManager.instance.dungeonGUIManager.NextDungeonResult(nextType);
        GUIManager.instance.isLoading = false;
        GUIManager.instance.isContentAlram = false;
        UtilFunc.Destroy(gameObject);
    }

    void OnCompletePercent()
    {
        // Completion events are ignored while uiCompletePercent.to is below 1, so only the final
        // step of either path moves on.
        if (uiCompletePercent.to >= 1f)
        {
            if (isGameStage)
            {
                StartCoroutine(CoAwakeGameStage());                
            }
            else
            {
                GoLobby();
            }
        }
    }
}
