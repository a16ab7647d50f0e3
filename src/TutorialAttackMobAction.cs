/*
 * Tutorial step that points a finger marker at a named map tile and finishes when the tutorial
 * player touches that tile. After the 0.3 s wait set in Setup, UpdateAction calls InitAttackAction
 * every frame until it has run. That method waits for the player to be in HandleInputState,
 * attaches the marker and subscribes OnInputEqualTileEvent, which sets isCompleted on a matching
 * touch. DoComplete returns the shared finger marker to the tutorial GUI root and hides it.
 */
using UnityEngine;

public class TutorialAttackMobAction : EventAction
{
	[SerializeField]
	private string targetTag;

	[SerializeField]
	private string attackToTargetTile;

	[SerializeField]
	private bool IsOneClickEventEnd = false;

	private bool IsExecute = false;
	private GameMapTile touchTile;
	private TutorialPlayer tutorialPlayer;
	private bool isCompleted = false;
	private GameObject targetFingerGo;
	private bool isTimeComplete = false;
	
	public override void Setup()
	{
		base.Setup();
		// Overrides any delay read from setup data; the timer and flags are cleared so the action
		// waits again.
		delay = 0.3f;
		currentAccumTime = 0;
		isTimeComplete = false;
		isCompleted = false;
	}

    void OnShowStartAction()
    {
			
	}

	protected override void UpdateAction()
	{
		if(!isTimeComplete)
		{
			currentAccumTime +=  Time.deltaTime;

         	if(currentAccumTime >= delay)
            {
                isTimeComplete = true;
            }
               
            return;
		}

		// Runs each frame until InitAttackAction sets IsExecute.
		if(!IsExecute)
		{
			InitAttackAction();
        }
	}
	
	protected override bool IsCompletable()
	{
		if(!IsExecute) return false;

		if (isCompleted) return true;

		return false;
	}

	protected override void DoComplete()
	{
		if(tutorialPlayer != null)
		{
			tutorialPlayer.RemoveTouchEvent();
		}
		
		Transform tmpTransform = GUIManager.instance.tutorialGUIManager.touchFinger;
		tmpTransform.parent = GUIManager.instance.tutorialGUIManager.transform;
        tmpTransform.localPosition = Vector3.zero;
        tmpTransform.localScale = Vector3.one;
        tmpTransform.gameObject.SetActive(false);
        
        targetFingerGo = null;
        isTimeComplete = false;
        currentAccumTime = 0f;
        GUIManager.instance.tutorialGUIManager.CloseSelectTutorialGui(TutorialGUIRes.FingerMark);
	}

	public override void OnSkipEventScript()
	{
		if(tutorialPlayer != null)
		{
			tutorialPlayer.ResetTutorialInfo();
		}
		
		this.excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	private void InitAttackAction()
	{
		// IsExecute is set only on the call after the marker was placed, so completion checks
		// begin one frame later.
		if(targetFingerGo != null)
		{
			IsExecute = true;
			return;
		}
		
		Camp	playerCamp = GameStage.instance.playerCamp;
		if(playerCamp == null) return;

		// Only the first TutorialPlayer in the camp is used; if it is not yet in HandleInputState,
		// the method returns and is retried next frame.
		foreach(Character player in playerCamp)
		{
			tutorialPlayer = player as TutorialPlayer;
			if(tutorialPlayer != null)
			{
				if(!tutorialPlayer.states.IsEqualState<HandleInputState>())
				{
					return;
				}
		
				touchTile = GameStage.currentMap.FindTileWithText(attackToTargetTile);

        		Transform tmpTransform = GUIManager.instance.tutorialGUIManager.touchFinger;
				tmpTransform.gameObject.SetActive(true);
				tmpTransform.parent = touchTile.transform;
		        tmpTransform.localPosition = new Vector3 (28, -28, -1000);
		        tmpTransform.localScale = new Vector3 (0.7f, 0.7f, 1);
		        targetFingerGo = tmpTransform.gameObject;
					
		        tutorialPlayer.RemoveTouchEvent();
				tutorialPlayer.OnTutorialInputHandlerEvent += OnInputEqualTileEvent;
				break;
			}
		}
	}

	private bool OnInputEqualTileEvent( GameMapTile maptile )
	{
		if( maptile == null ) return false;

		// Tiles are matched by name; a match sets isCompleted, which IsCompletable reports once
		// IsExecute is set.
		if(touchTile.IsEqualTile(maptile.name))
		{
			isCompleted = true;
			return true;
		}

		return false;
	}

//////////////////////////////////	< Data Setting >	//////////////////////////////////

	public override string ExtractionSetupDataToStr() 
	{
		// The order here (targetTag, attackToTargetTile, IsOneClickEventEnd) must match the reads
		// in SelfSetupData.
		string resultData = base.ExtractionSetupDataToStr();
		
		resultData += GameEventParser.StrdataSpliter (targetTag);
		resultData += GameEventParser.StrdataSpliter (attackToTargetTile);
		resultData += GameEventParser.StrdataSpliter (IsOneClickEventEnd.ToString());
		
		return resultData;
	}
	
	public override int SelfSetupData(params string[] datas)
	{
		
		int dataIndex = base.SelfSetupData (datas);
		
		targetTag 			= GameEventParser.GetStrDataCheck 	(datas, dataIndex++);
		attackToTargetTile	= GameEventParser.GetStrDataCheckWithEmpty (datas, dataIndex++);
		IsOneClickEventEnd  = GameEventParser.GetStrTypeBool			(datas, dataIndex++, false);
		
		return 0;
	}
}
