/// <summary>
/// Waits for the configured delay and then ends the scenario. DoComplete runs ScenarioMission, has
/// the player camp play its winner pose, and sets turn control to UndoForEndEvent. The action has
/// no setup fields of its own, so parsing and extraction only pass the base data through.
/// </summary>
public class ApealStateAction : EventAction{

	public ApealStateAction()
	{
	}
	
	public override void Setup()
    {
        base.Setup();
    }

    protected override void UpdateAction()
    {
        // The timer keeps growing every frame with no cap, so IsCompletable stays true once the
        // delay has been reached.
        currentAccumTime += UnityEngine.Time.deltaTime;
    }

    protected override bool IsCompletable()
    {
		if (currentAccumTime < delay)
		{
			return false;
		}
			
		return true;
    }

    protected override void DoComplete()
    {
        GameStage.instance.ScenarioMission();
		
        GameStage.instance.WinnerActionPose(GameStage.instance.playerCamp);
        GameStage.instance.turnController.SetTurnControl(TurnControlState.UndoForEndEvent);
        
    }

    public override void OnSkipEventScript()
    {
        excutionMode = ExcutionMode.Completion;
        UtilFunc.Destroy(this);
    }
    //---------------------------------- EventAction function override area end ------------------------------


    //---------------------------------- Event script parsing area begin ------------------------------
    public override string ExtractionSetupDataToStr()
    {
        string buffer = base.ExtractionSetupDataToStr();
        return buffer;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int index = base.SelfSetupData(datas);
        // Returns the base index unchanged because this class reads no fields after the base ones.
        return index;
    }
    //---------------------------------- Event script parsing area end ------------------------------
}
