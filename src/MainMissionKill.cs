/*
 * Tracks the opponents this kill mission must defeat and decides its outcome. Setup hooks the
 * stage's spawn-registration and end-of-turn events, StartGame adds opponents already in the camp,
 * and each registered character's death lowers regCount. The last death calls SuccessfulMission,
 * while a passed turn limit on the player camp calls UnSuccessfulMission. Whichever outcome comes
 * first sets missionStatus, and RemoveEvent then unhooks every handler so the other outcome cannot
 * follow.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The main mission to defeat opponents: all of them (KILL_ALLOPPONENT) or those carrying the
/// mission's target tag (KILL_SPECAILTARGET). It wins when the last registered target dies and
/// loses when the turn limit passes first.
/// </summary>
public class MainMissionKill : GameMissionEvent
{
	public override void Setup()
	{
		currentTurn = 0;
		amenableCount = 0;
		missionMgr = gameObject.GetComponent<GameMissionManager>();

		// Removing before adding keeps a repeated Setup from leaving the handlers subscribed
		// twice, which would count each spawn twice.
		GameStage.instance.OnRegisterSpawnMemberEvent -= new GameStage.OnRegisterMissionMemberHandler(OnRegOfMember);
		GameStage.instance.OnCampEndTurnEvent -= new GameStage.OnEndTurnHandler(OnCampEndTurn);

		GameStage.instance.OnRegisterSpawnMemberEvent += new GameStage.OnRegisterMissionMemberHandler(OnRegOfMember);
		GameStage.instance.OnCampEndTurnEvent += new GameStage.OnEndTurnHandler(OnCampEndTurn);
	}

	protected override void OnCampEndTurn(GameCampType campType, int turnNo)
	{
		// The limit is counted on the end of the player camp's turns.
		if (campType != GameCampType.Player0)
			return;

		if (IsLimitTurn(turnNo, maxLimitTurn))
		{
			GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
			UnSuccessfulMission();
		}
	}

	private void OnRegOfMember(StageObjectType objetype, Character chr)
	{
		Monster mon = chr as Monster;
		// Only Monster and PVPMonster characters are targets; any other character type is ignored.
		if (mon == null && (chr is PVPMonster) == false)
			return;

		// With a special target only the tagged opponents count.
		if (mainMisisonType == MAINMISSONTYPE.KILL_SPECAILTARGET && string.IsNullOrEmpty(amenableTagName) == false)
		{
			if (chr.gametag.IsContainName(amenableTagName) == false)
				return;
		}

		if (regChrList == null)
		{
			regChrList = new List<Character>();
		}
		// Unsubscribing first keeps one death handler per character; the Contains check in
		// StartGame is what keeps a character from being counted twice.
		chr.OnDieEvent -= OnDestroyObject;
		chr.OnDieEvent += OnDestroyObject;
		regCount++;
		regChrList.Add(chr);
	}

	private void OnDestroyObject(Character chr)
	{
		if (regCount > 0)
		{
			regCount--;
		}
		chr.OnDieEvent -= OnDestroyObject;
		if (regChrList != null)
		{
			regChrList.Remove(chr);
		}

		// With three registered targets, regCount goes 3, 2, 1, 0, and the third death wins the
		// mission; the guard above keeps extra deaths from driving the count below zero.
		if (regCount <= 0)
		{
			SuccessfulMission();
		}
	}

	protected override void OnEndGame()
	{
		base.OnEndGame();
	}

	public override void StartGame()
	{
		if (GameStage.instance.opponentCamp == null)
			return;

		for (int i = 0; i < GameStage.instance.opponentCamp.Count; i++)
		{
			Character chr = GameStage.instance.opponentCamp[i];
			// Opponents already announced through the spawn event are skipped so they are not
			// counted again.
			if (regChrList != null && regChrList.Contains(chr))
				continue;
			OnRegOfMember(StageObjectType.Monster, chr);
		}
	}

	protected override void SuccessfulMission()
	{
		// Only the first outcome counts: once the status has left None, a later call does nothing.
		if (missionStatus != MissionStatus.None) return;

		_missionStatus = MissionStatus.Succeeded;
		missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, missonName);
		RemoveEvent();
	}

	protected override void UnSuccessfulMission()
	{
		if (missionStatus != MissionStatus.None) return;

		_missionStatus = MissionStatus.Failed;
		missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, false, StringTableManager.GetString(UIText.TurnOverInMainMission));
		RemoveEvent();
	}

	protected override void RemoveEvent()
	{
		GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
		GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;

		if (regChrList != null)
		{
			// The count is reset and every death handler removed, so deaths after the mission has
			// ended cannot call SuccessfulMission again.
			regCount = 0;
			for (int i = 0; i < regChrList.Count; ++i)
			{
				if (regChrList[i] != null)
					regChrList[i].OnDieEvent -= OnDestroyObject;
			}
			regChrList.Clear();
		}

		base.RemoveEvent();
	}
}
