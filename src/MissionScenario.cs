using UnityEngine;

/// <summary>
/// Mission of a scenario stage: the stage's events decide the end, so the mission itself only
/// follows the turns and reports the outcome the stage gives it.
/// </summary>
public class MissionScenario : GameMissionEvent
{
	public override void Setup()
	{
		currentTurn = 0;
		amenableCount = 0;
		missionMgr = gameObject.GetComponent<GameMissionManager>();
		mainMisisonType = MAINMISSONTYPE.SCENARIO;

		GameStage.instance.OnCampEndTurnEvent -= new GameStage.OnEndTurnHandler(OnCampEndTurn);
		GameStage.instance.OnCampEndTurnEvent += new GameStage.OnEndTurnHandler(OnCampEndTurn);
	}

	protected override void OnCampEndTurn(GameCampType campType, int turnNo)
	{
		base.OnCampEndTurn(campType, turnNo);
	}

	public override void StartGame()
	{
	}

	protected override void SuccessfulMission()
	{
		if (missionStatus != MissionStatus.None) return;

		_missionStatus = MissionStatus.Succeeded;
		missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, missonName);
		RemoveEvent();
	}

	protected override void UnSuccessfulMission()
	{
		if (missionStatus != MissionStatus.None) return;

		_missionStatus = MissionStatus.Failed;
		missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, false, missonName);
		RemoveEvent();
	}

	protected override void RemoveEvent()
	{
		GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
		base.RemoveEvent();
	}
}
