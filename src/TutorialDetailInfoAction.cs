/*
 * Tutorial step that marks a named tile with a finger and a destination marker, and finishes when
 * the character detail popup becomes active. After delay, UpdateAction calls InitMovToTileAction
 * once. That call places both markers on the tile and subscribes OnInputEqualTileEvent to the game
 * GUI's detail-info event, which accepts only a character standing on that tile. While waiting,
 * IsCompletable shows a hint message on short taps. DoComplete and OnSkipEventScript unsubscribe
 * and return the markers to the tutorial GUI root.
 */
using UnityEngine;

public class TutorialDetailInfoAction : EventAction
{
	[SerializeField]
	private string targetTileStr;

	private bool IsExecute = false;

	private string longTouchMsg = string.Empty; 

	private Transform targetPushbuttonTrans;

	private Transform destinationTrans;

	private GameMapTile selectTile;

	private bool isTouchScreen = false;
	private float touchTimeControl = 0f;

	private GameObject detailPopUpGo;

	private TutorialPlayer tutorialplayer;

	private GameGUI gameGUI;
	
	public override void Setup()
	{
		base.Setup();

		currentAccumTime = 0;

        targetPushbuttonTrans = GUIManager.instance.tutorialGUIManager.touchFinger;
        
        destinationTrans = GUIManager.instance.tutorialGUIManager.destinationMark;

		// Loaded once here; if the result is null or empty, a fixed fallback text is shown
		// instead.
		longTouchMsg = StringTableManager.GetString(BattleString.TutorialDetailBox);
	}

	protected override void UpdateAction()
	{
		currentAccumTime +=  Time.deltaTime;
        
        if(currentAccumTime >= delay && !IsExecute) 
        {
        	IsExecute = true;
        	InitMovToTileAction();
        }
        // Clamped to delay + 1 so the timer stops growing; IsExecute keeps the setup call to once.
        if(currentAccumTime >= delay) 
        {
        	currentAccumTime = delay + 1;
        }
	}

	protected override bool IsCompletable()
	{
		if(!IsExecute) return false;

		if(gameGUI == null) gameGUI = GUIManager.instance.uiGameGUI;

		if(gameGUI != null)
		{
			// On the first pass only the popup's GameObject is cached; its active state is checked
			// from the next call on.
			if(detailPopUpGo == null)
			{
				CharacterDetailPopupGUI detailGui = GUIManager.instance.GetWindow(WindowType.CharacterDetailPopupGUI) as CharacterDetailPopupGUI;
				
				detailPopUpGo = detailGui.gameObject;
			}
			else
			{
				if(detailPopUpGo.activeSelf)
				{
					return true;
				}
				
				// A press starts timing the touch, and time accumulates below while isTouchScreen
				// stays set.
				if( Input.GetMouseButtonDown(0) )
				{
					touchTimeControl = 0f;
					isTouchScreen = true;
				}
			}
		}

		if(isTouchScreen)
		{
			touchTimeControl += Time.deltaTime;

			// A release counts as a short tap if it comes before the long-tap time minus 0.1 s.
			// Example: with a long-tap time of 0.8 s, releasing after 0.5 s shows the hint, while
			// releasing after 0.75 s does not and leaves timing running until the next press.
			if( Input.GetMouseButtonUp(0) && touchTimeControl < EasyTouch.GetlongTapTime() - 0.1f )
			{
				isTouchScreen = false;
				touchTimeControl = 0f;

				if( !string.IsNullOrEmpty(longTouchMsg) )
				{
					gameGUI.ShowSystemMessageOnHUD(longTouchMsg);
				}
				else
				{
					gameGUI.ShowSystemMessageOnHUD("===== Long Touch =====");
				}
			}
		}

		return false;
	}
	
	protected override void DoComplete()
	{
		GUIManager.instance.uiGameGUI.RemoveTutorialEvent();
		destinationTrans.parent = GUIManager.instance.tutorialGUIManager.transform;
        targetPushbuttonTrans.parent = GUIManager.instance.tutorialGUIManager.transform;
	
        GUIManager.instance.tutorialGUIManager.CloseSelectTutorialGui(TutorialGUIRes.FingerMark);
	}

	public override void OnSkipEventScript()
	{
		GameGUI tmpgui = GUIManager.instance.uiGameGUI;
		if(tmpgui != null)
		{
			tmpgui.RemoveTutorialEvent();
		}

		if(targetPushbuttonTrans != null)
		{
			targetPushbuttonTrans.parent = GUIManager.instance.tutorialGUIManager.transform;
		}

		if(destinationTrans != null)
		{
			destinationTrans.parent = GUIManager.instance.tutorialGUIManager.transform;
		}

		this.excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	private void InitMovToTileAction()
	{
		Camp playerCamp = GameStage.instance.playerCamp;
		
			selectTile = GameStage.currentMap.FindTileWithText(targetTileStr);

			Transform tmpTrasformt = selectTile.transform;

			targetPushbuttonTrans.parent = tmpTrasformt;
			targetPushbuttonTrans.localScale = Vector3.one;
			targetPushbuttonTrans.localPosition = new Vector3(45, -60, -20f);
			targetPushbuttonTrans.gameObject.SetActive(true);

			destinationTrans.parent = tmpTrasformt;
			destinationTrans.localScale = Vector3.one;
			destinationTrans.localPosition = new Vector3(0, 0, -10f);
			destinationTrans.gameObject.SetActive(true);

			tutorialplayer = GameStage.instance.currentMember as TutorialPlayer;
			tutorialplayer.SetTutorialProgress(true);

			GameGUI gameGui = GUIManager.instance.uiGameGUI;

			// Earlier tutorial handlers are removed before this one is added, and DoComplete
			// removes them again.
			gameGui.RemoveTutorialEvent();
			
			gameGui.OnTutorialDetailInfoEvent += OnInputEqualTileEvent;
	}
	
	private bool OnInputEqualTileEvent( Character targetCharacter )
	{
		// Returns true only when the character's tile equals the marked tile.
		if(selectTile.IsEqualTile(targetCharacter.assets.tile))
		{
			return true;
		}
		
		return false;
	}
	
	
//////////////////////////////////	< Data Setting >	//////////////////////////////////
	
	public override string ExtractionSetupDataToStr() 
	{
		string resultData = base.ExtractionSetupDataToStr();
		
		// Only targetTileStr follows the base fields, and SelfSetupData reads it back at the same
		// index.
		resultData += GameEventParser.StrdataSpliter (targetTileStr);
		
		return resultData;
	}
	
	public override int SelfSetupData(params string[] datas)
	{
		
		int dataIndex = base.SelfSetupData (datas);
		
		targetTileStr 	= GameEventParser.GetStrDataCheckWithEmpty		(datas, dataIndex++);
		
		return 0;
	}
}
