/*
 * After delay elapses, closes the pause window if it is open and calls
 * GameStage.instance.SkipBattleTutorial(false). The timer in UpdateAction sets IsExecute once and
 * then holds the time at delay + 1.
 */
using UnityEngine;

public class TutorialBattleSkipAction : EventAction
{
	private bool IsExecute = false;

	public override void Setup()
	{
		base.Setup();

		currentAccumTime = 0;
	}

	protected override void UpdateAction()
	{
		currentAccumTime +=  Time.deltaTime;
        
        if(currentAccumTime >= delay && !IsExecute) 
        {
        	IsExecute = true;
        }
        if(currentAccumTime >= delay) 
        {
        	currentAccumTime = delay + 1;
        }
        
	}

	protected override bool IsCompletable()
	{
		if(IsExecute)
		{
			return true;
		}

		return false;
	}

	protected override void DoComplete()
	{
		PauseInGameGUI pauseGui = GUIManager.instance.GetWindow(WindowType.PauseInGameGUI) as PauseInGameGUI;
		// The pause window is closed first; if it is missing or not open, nothing is closed.
		if( pauseGui != null && pauseGui.isOpened ) pauseGui.CloseWindow();
		
        GameStage.instance.SkipBattleTutorial(false);
	}

	public override void OnSkipEventScript()
	{
		// Skipping marks the action complete and destroys it without calling DoComplete, so
		// SkipBattleTutorial is not invoked on this path.
		this.excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}
	
//////////////////////////////////	< Data Setting >	//////////////////////////////////

	public override string ExtractionSetupDataToStr() 
	{
		string resultData = base.ExtractionSetupDataToStr();
		
		return resultData;
	}
	
	public override int SelfSetupData(params string[] datas)
	{
		
		int dataIndex = base.SelfSetupData (datas);
		
		return 0;
	}
}
