/*
 * Runs the main mission for defense dungeons. It counts spawned monsters or map objects that fit
 * the current wave rule. When the last one dies, it either finishes the mission on the final wave
 * or clears the wave and hands control to GameStage for the next one. Setup subscribes to
 * GameStage's spawn and end-turn events and reads the wave count, target tag and protect range
 * from DefenseStageInfo; RemoveEvent undoes those subscriptions and detaches the die handlers. The
 * outcome goes to GameMissionManager.CheckCompletedMission through missionMgr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMissionDefense : GameMissionEvent
{
	/// <summary>
	/// Holds maxStageCount for FiniteWave. It stays -1 for InfiniteWave or any other type, so the
	/// final-wave branch matches only when currentWave is also -1.
	/// </summary>
	int maxWave = -1;
    
	public override void Setup()
	{
		currentTurn = 0;
		amenableCount = 0;
		missionMgr = gameObject.GetComponent<GameMissionManager>();

        // ! Spawn Event Handler Setting
        GameStage.instance.OnRegisterSpawnMemberEvent -= new GameStage.OnRegisterMissionMemberHandler(OnRegOfMember);
        // Each handler is removed before it is added, so calling Setup again does not subscribe it
        // twice.
        GameStage.instance.OnCampEndTurnEvent -= new GameStage.OnEndTurnHandler(OnCampEndTurn);
        
        GameStage.instance.OnRegisterSpawnMemberEvent += new GameStage.OnRegisterMissionMemberHandler(OnRegOfMember);
        GameStage.instance.OnCampEndTurnEvent += new GameStage.OnEndTurnHandler(OnCampEndTurn);

        // defenseInfo is read without a null check, so the current dungeon id must have defense
        // stage info.
        DefenseStageInfo defenseInfo = DefenseStageInfoManager.instance.GetDefenseStageInfo(DungeonManager.instance.curDungeonId);

        var curDungeon = DungeonManager.instance.curDungeon;
        switch ((DungeonType)curDungeon.dgType) {
            case DungeonType.FiniteWave:
                maxWave = defenseInfo.maxStageCount;
                break;
            case DungeonType.InfiniteWave:
                maxWave = -1;
                break;
        }

		switch(mainMisisonType)
		{
        case MAINMISSONTYPE.DEFENSE:
			DungeonDefenseManager.instance.currentTargetTag = defenseInfo.targetTag;
			break;
		}

			// IsConditionRegistCharacter matches against this tag for the KillTargets and
			// KillObjects wave types.
			amenableTagName			= DungeonDefenseManager.instance.commonBossTag;

		DungeonDefenseManager.instance.currentProtectRange = defenseInfo.objectProtectRange;
        
        // Set from maxStageCount for every dungeon type, even where maxWave stays -1.
        DungeonDefenseManager.instance.lastWave = defenseInfo.maxStageCount;
	}

	protected override void OnCampEndTurn(GameCampType campType, int turnNo)
	{
        base.OnCampEndTurn(campType, turnNo);
    }

	protected override void OnEndGame()
	{
        base.OnEndGame();
	}

    /// <summary>
    /// Waits frame by frame until GameStage has started, then reports the wave number that was
    /// passed in.
    /// </summary>
    IEnumerator UpdateWaveCompletionAfterGameStarted(int currentWave)
    {
        while(!GameStage.instance.isStartGame) {
            yield return null;
        }

        EventGenerator.instance.UpdateWaveCompletion(currentWave);
    }

	public override void StartGame()
	{
		//! update wave turn under play
        StartCoroutine(UpdateWaveCompletionAfterGameStarted(DungeonDefenseManager.instance.currentWave));
	}

	protected override void SuccessfulMission()
	{
		// Acts only while the status is None, so only the first outcome counts.
		if (missionStatus != MissionStatus.None) return;
        _missionStatus = MissionStatus.Succeeded;
		missionMgr.CheckCompletedMission(_mainSubType, MISSIONTYPE.NONE, true, missonName);
		RemoveEvent();
	}

	protected override void UnSuccessfulMission()
	{
        if(missionStatus != MissionStatus.None) return;
		// Guarded by the same None check, so whichever of the two outcome methods runs first sets
		// the status.
		_missionStatus = MissionStatus.Succeeded;
		missionMgr.CheckCompletedMission(_mainSubType, MISSIONTYPE.NONE, true, missonName);
		RemoveEvent();
	}

    /// <summary>
    /// KillAll registers every monster. KillTargets registers monsters that carry amenableTagName.
    /// KillObjects registers map objects that carry it. Boss monsters also show a boss icon. Other
    /// wave types register any character.
    /// </summary>
    private void OnRegOfMember(StageObjectType objetype, Character chr)
    {
        Monster mon = chr as Monster;
        MapObject obj = null;

        switch (DungeonDefenseManager.instance.waveMissionType) {
		case WaveMissionType.KillAll:
			if (mon == null) return;
            if(GameRule.instance.IsDefenseBossMonster((byte)mon.monsterAIType)) {
                chr.assets.hud.EnableBossIcon(true);
            }
			break;
		case WaveMissionType.KillTargets:
			if (mon == null) return;
			if (!IsConditionRegistCharacter(chr)) return;
            if(GameRule.instance.IsDefenseBossMonster((byte)mon.monsterAIType)) {
                chr.assets.hud.EnableBossIcon(true);
            }
            break;
		case WaveMissionType.KillObjects:
			// 구조물 조건은 다를 수 있으니 분리되어 있음.
			obj = chr as MapObject;
			if (obj == null) return;
			if (!IsConditionRegistCharacter(chr)) return;
			break;
		}
        

		// Each registered character adds one to regCount and to regChrList; its death is handled
		// by OnDestroyObject.
		chr.OnDieEvent				+= OnDestroyObject;

		regCount ++;
		if (regChrList == null) {
			regChrList = new List<Character>();
		}
		regChrList.Add(chr);
	}

	/// <summary>
	/// The condition regist character
	/// </summary>
	/// <returns><c>true</c>, if condition regist character was ised, <c>false</c> otherwise.</returns>
	/// <param name="character">Character.</param>
	private bool IsConditionRegistCharacter(Character character)
	{
		// Matches by tag name only.
		if(character.gametag.IsContainName(amenableTagName)) {
			return true;
		}
		return false;
	}

	protected override void RemoveEvent()
	{
		GameStage.instance.OnRegisterSpawnMemberEvent				-= OnRegOfMember;
		GameStage.instance.OnCampEndTurnEvent			-= OnCampEndTurn;

		// regCount is reset here, so deaths that come after RemoveEvent are ignored by the
		// regCount check in OnDestroyObject.
		if (regChrList != null) {
			regCount = 0;
			for (int i = 0; i < regChrList.Count; ++i) {
				if(regChrList[i] != null)
					regChrList[i].OnDieEvent -= OnDestroyObject;
			}
			regChrList.Clear();
		}

		base.RemoveEvent();
	}

    /// <summary>
    /// When DestroyAllOpponentsExcept returns true, waits one second. It then waits until chr
    /// compares equal to null before GameStage processes the next wave.
    /// </summary>
    IEnumerator WaitDestroyCompletion(Character chr)
    {
        GameMapTile orgTile = null;
        if(chr != null) {
            orgTile = chr.orgPositionTile;
        }

        if (GameStage.instance.DestroyAllOpponentsExcept(chr)) {
            yield return new WaitForSeconds(1.0f);
        }

        while ( true ) {
            if (chr == null) {
                break;
            }
            yield return null;
        }

        GameStage.instance.PostProcessWave();
    }

    private void OnDestroyObject (Character chr) {
		// Counts a death only while registered targets remain, and detaches the handler so each
		// character counts once.
		if (regCount > 0) {
			regCount --;
			amenableCount ++;

            chr.OnDieEvent		-= OnDestroyObject;
			
			switch(mainMisisonType)
			{
			case MAINMISSONTYPE.DEFENSE:
                // The last registered target has died: with three registered, the third death
                // brings regCount to 0.
                if (regCount <= 0) {
                    
                    // A menu exit ends wave processing; GameMissionManager has already claimed the
                    // result in that case.
                    if (DungeonDefenseManager.instance.isExitFromMenu) {
                        return;
                    }

                    // The final wave is cleared: the cleared count is set to maxWave and the
                    // mission succeeds.
                    if (DungeonDefenseManager.instance.currentWave == maxWave) {
                        DungeonDefenseManager.instance.lastClearedWaveCount = maxWave;
                        SuccessfulMission();
                    } else {
                        // Before the next wave, an annihilated player camp ends the mission
                        // instead.
                        if (GameStage.instance.playerCamp.IsAnnihilated) {
                            UnSuccessfulMission();
                            return;
                        }

                        // Marks the next wave as being prepared, disables the exit button, shows
                        // the wave-clear effect and records the cleared wave.
                        DungeonDefenseManager.instance.isPreparingNextWave = true;

                        MenuButtonGUI menuBtnGUI = GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI);
                        if (null != menuBtnGUI) { menuBtnGUI.IsDisableExitBattle = true;}

                        if(GUIManager.instance != null && GUIManager.instance.uiGameGUI != null) {
                            GUIManager.instance.uiGameGUI.ShowWaveClearEffect();
                        }

                        DungeonDefenseManager.instance.lastClearedWaveCount = DungeonDefenseManager.instance.currentWave;

                        // Holds the turn flow until WaitDestroyCompletion hands the wave to
                        // PostProcessWave.
                        GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitWaveCompletionEvent);
                        StartCoroutine(WaitDestroyCompletion(chr));
                    }
                }
                break;
			default:
				break;
			}
		}
	}

	public override void SetupMissionData(MissionData missionData, MAINSUBTYPE mainType, byte chllangeId)
	{
		base.SetupMissionData(missionData, mainType, chllangeId);
		mainMisisonType			= MAINMISSONTYPE.DEFENSE;
        // The stage is set up for whatever wave DungeonDefenseManager holds at this point.
        int currentWave = DungeonDefenseManager.instance.currentWave;
        GameStage.instance.SetupWave(currentWave);
    }

	public override void RemoveAllEvent()
	{
		base.RemoveAllEvent();
        // Also detaches this class's own subscriptions after the base class removes its events.
        RemoveEvent();
    }
}
