/*
 * Ends the battle tutorial after delay has elapsed. DoComplete hides the tutorial skip button,
 * releases the back-button lock, reinitializes the battle tutorial through TutorialManager and
 * restores the default pause handler. Skipping runs the same teardown, then marks the action
 * complete and destroys it.
 */
using UnityEngine;

public class TutorialBattleCompleteAction : EventAction
{
	private bool delayExecute = false;

	public override void Setup()
	{
		base.Setup();

		currentAccumTime = 0;
	}

	protected override void UpdateAction()
	{
		currentAccumTime +=  Time.deltaTime;
        
        if(currentAccumTime >= delay) 
        {
        	// Clamps the timer just past delay so it stops growing once the wait is over.
        	currentAccumTime = delay + 1;
        }
        
        if(currentAccumTime >= delay && !delayExecute)
        {
            delayExecute = true;
        }

	}

	protected override bool IsCompletable()
	{
		if(!delayExecute) return false;

		return true;
	}

	protected override void DoComplete()
	{
		GUIManager.instance.tutorialGUIManager.HideTutorialSkipButton();
		InputController.instance.isTutoBackButtonLock = false; 
        TutorialManager.instance.InitBattleTutorial();
        InputController.instance.RegisterDefaultOnBattlePauseEvent();
	}

	public override void OnSkipEventScript()
	{
		// DoComplete runs before the action is marked complete and destroyed, so a skip leaves
		// input and GUI in the same state as a normal finish.
		DoComplete();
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
