/*
 * Drives the end-of-match screen. GameOver hides every result panel, shows the one that matches
 * the win or loss and the stage type, sets the dungeon title and may submit a leaderboard score.
 * It then starts EndGameOver, which waits a little and then checks each frame until the network
 * layer has both the dungeon post string and the response string. OnFinishGameOver then sends the
 * stage's result request. The dungeon event from EventGenerator finishes the flow: on success it
 * raises OnCompleteGameOverEvent with the result, and on failure it sends the player back to the
 * lobby.
 */
using System.Collections;
using UnityEngine;

public class GameOverGUI : WindowGUI
{
	[SerializeField]	private		UILabel										uiDungeonName	= null;
	[SerializeField]	private		TypesOnOff									uiStageTypeOnOff = null;

	[SerializeField]	private		GameOverWinGUI								uiWinGUI		= null;
	[SerializeField]	private		GameOverWinScenarioGUI						uiWinScenarioGUI	= null;
	[SerializeField]	private		GameOverLoseGUI								uiLoseGUI		= null;

	[SerializeField]	private		PVPGameOverWinGUI							uiPVPWinGUI		= null;
	[SerializeField]	private		PVPGameOverLoseGUI							uiPVPLoseGUI	= null;

	[SerializeField]	private		PVPGameOverWinGUI							uiDimensionWinGUI	= null;
	[SerializeField]	private		PVPGameOverLoseGUI							uiDimensionLoseGUI	= null;

	[SerializeField]	private		InfinityGameOverWinGUI						uiInfinityWinGUI = null;
	[SerializeField]	private		InfinityGameOverLoseGUI						uiInfinityLoseGUI = null;

	[SerializeField]	private		GuildRaidGameOverWinGUI						uiGuildRaidWinoGUI	= null;

	// Defense
	[SerializeField]	private		DefenseGameOverWinGUI						uiDefenseWinGUI = null;

	[SerializeField]	private		GameOverWinGUI								uiDefenseNormalWinGUI	= null;
	[SerializeField]	private		GameOverLoseGUI								uiDefenseNormalLoseGUI		= null;

	/// <summary>
	/// Set from outside before GameOver; OnFinishGameOver reads it and clears it, so each match
	/// defaults back to ranked.
	/// </summary>
	[HideInInspector]	public	bool									isFriendlyMatch		= false;

	private		bool											isWin				= false;
	/// <summary>
	/// Set to true once the result request goes out; nothing in this class sets it back.
	/// </summary>
	private		bool											_isExpectRefreshPacket	= false;
	public		bool											isExpectRefreshPacket
	{
		get
		{
			return _isExpectRefreshPacket;
		}
		private set
		{
			_isExpectRefreshPacket = value;
		}
	}

	//------------------------------------------------------------------------------
	public	delegate	void					OnCompleteGameOverHandler	(bool isWin);
	public 			event	OnCompleteGameOverHandler	OnCompleteGameOverEvent		= null;

	//------------------------------------------------------------------------------
	protected override void Awake()
	{
		// Attached in Awake and detached in OnDestroy, so results still arrive while the window is
		// disabled.
		EventGenerator.instance.OnDungeonEvent += OnDungeonEvent;
	}
	protected override void Start()
	{
	}
	protected override void OnEnable()
	{
		// Any input blocker still open when this window appears is closed.
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);
	}
	protected override void OnDisable()
	{
	}
	protected override void OnDestroy()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnDungeonEvent -= OnDungeonEvent;
		}
	}

	//------------------------------------------------------------------------------
	public		void				GameOver			(bool isVictory, string reason="")
	{
		//여기가 실제로 게임이 끝난 곳.

		if (RepeatPlayManager.instance.isRepeating == false)
		{
			// During repeat play the sleep timeout is left as it is; otherwise the configured
			// optionSleep is restored.
			GameRule.instance.SetScreenSleepTimeOut(GameConfig.instance.optionSleep);
		}

		// The back button stays locked until a failed result releases it in OnDungeonEvent.
		InputController.instance.isPopupBackButtonLock	= true;

		// Every result panel is hidden first, so exactly the branches below decide which one
		// shows.
		uiWinGUI.gameObject.SetActive(false);
		uiLoseGUI.gameObject.SetActive(false);
		uiWinScenarioGUI.gameObject.SetActive(false);

		uiPVPWinGUI.gameObject.SetActive(false);
		uiPVPLoseGUI.gameObject.SetActive(false);

		uiDimensionWinGUI.gameObject.SetActive(false);
		uiDimensionLoseGUI.gameObject.SetActive(false);

		uiInfinityWinGUI.gameObject.SetActive(false);
		uiInfinityLoseGUI.gameObject.SetActive(false);

		uiGuildRaidWinoGUI.gameObject.SetActive(false);

		uiDefenseWinGUI.gameObject.SetActive(false);
		uiDefenseNormalWinGUI.gameObject.SetActive(false);
		uiDefenseNormalLoseGUI.gameObject.SetActive(false);

		uiDungeonName.gameObject.SetActive(true);
		GUIManager.instance.CloseWindow(WindowType.GameGUI);

		isWin	= isVictory;

		GameStageType		stageType	= GameStage.instance.stageType;
		// The stage type's integer value is used as an index, so the TypesOnOff children must
		// follow the enum's order.
		uiStageTypeOnOff.OnOnlyAtIndex((int)stageType);
		if (isWin)
		{
			SoundManager.PlayBGM(SoundSceneType.MissionSuccess);

			if (stageType == GameStageType.PVP)
			{
				// Friendly and ranked wins show the same panel; only ranked wins add a PVP win to
				// the leaderboard.
				if (isFriendlyMatch)
				{
					uiPVPWinGUI.UpdateDisplay();
				}
				else
				{
					uiPVPWinGUI.UpdateDisplay();

					PlayServiceManager.instance.SubmitLeaderBoardScore(PlayServiceDefines.LeaderboardType.PVPWinCount, 1, true);
				}
			}
			else if (stageType == GameStageType.DimensionBreak)
			{
				uiDimensionWinGUI.UpdateDisplay();

				PlayServiceManager.instance.SubmitLeaderBoardScore(PlayServiceDefines.LeaderboardType.DimensionClearCount, 1, true);
			}
			else if (stageType == GameStageType.InfinityDungeon)
			{
				uiInfinityWinGUI.UpdateDisplay();
			}
			else if (stageType == GameStageType.GuildRaidDungeon)
			{
				if (GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType))
				{
					uiWinScenarioGUI.UpdateDisplay();
				}
				else
				{
					uiGuildRaidWinoGUI.UpdateDisplay();
				}
			}
			else if(stageType == GameStageType.Defense)
			{
				if (GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType))
				{
					uiDefenseWinGUI.UpdateDisplay();
				}
				else
				{
					uiDungeonName.gameObject.SetActive(false);
				}
			}
			else if(stageType == GameStageType.DefenseNormal)
			{
				if (GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType))
				{
					uiWinScenarioGUI.UpdateDisplay();
				}
				else
				{
					uiDefenseNormalWinGUI.UpdateDisplay();
					// The score is divided by 100 before it is submitted; for example, 12300 is
					// sent as 123.
					PlayServiceManager.instance.SubmitLeaderBoardScore(PlayServiceDefines.LeaderboardType.DungeonScore, ScoreManager.instance.totalScore / 100, true);
				}
			}
			else
			{
				if (GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType))
				{
					uiWinScenarioGUI.UpdateDisplay();
				}
				else
				{
					uiWinGUI.UpdateDisplay();

					PlayServiceManager.instance.SubmitLeaderBoardScore(PlayServiceDefines.LeaderboardType.DungeonScore, ScoreManager.instance.totalScore / 100, true);
				}
			}
		}
		else
		{
			SoundManager.PlayBGM(SoundSceneType.MissionFail);

			// Losses in stage types without their own branch, such as GuildRaidDungeon and
			// Defense, use the general lose panel with the reason text.
			if (stageType == GameStageType.PVP)
			{
				uiPVPLoseGUI.UpdateDisplay();
			}
			else if (stageType == GameStageType.DimensionBreak)
			{
				uiDimensionLoseGUI.UpdateDisplay();
			}
			else if (stageType == GameStageType.InfinityDungeon)
			{
				uiInfinityLoseGUI.UpdateDisplay(reason);
			}
			else if(stageType == GameStageType.DefenseNormal)
			{
				uiDefenseNormalLoseGUI.UpdateDisplay(reason);
			}
			else
			{
				uiLoseGUI.UpdateDisplay(reason);
			}
		}

		RegionData			region		= DungeonManager.instance.curRegion;
		DungeonData			dungeon		= DungeonManager.instance.curDungeon;
		// PVP, guild raid and scenario dungeons get no title; dimension break shows its stage
		// number; the others use the dungeon's name.
		if (stageType == GameStageType.PVP)
		{
			uiDungeonName.text	= string.Empty;
		}
		else if (stageType == GameStageType.DimensionBreak)
		{
			DimensionStageInfo	dimensionStageInfo	= DimensionBreakManager.instance.currentDimensionStageInfo;
			uiDungeonName.text	= string.Format(StringTableManager.GetString(UIText.DimensionStageName), dimensionStageInfo.stageNo);
		}
		else if (stageType == GameStageType.InfinityDungeon)
		{
			uiDungeonName.text	= GameRule.instance.GetDungeonName(dungeon, region);
		}
		else if (stageType == GameStageType.GuildRaidDungeon)
		{
			uiDungeonName.text = string.Empty;
		}
		else if (GameRule.instance.IsScenarioDungeonType((DungeonType)dungeon.dgType))
		{
			uiDungeonName.text	= string.Empty;
		}
		else
		{
			uiDungeonName.text	= GameRule.instance.GetDungeonName(dungeon, region);
		}

		StartCoroutine(EndGameOver());
	}

	//------------------------------------------------------------------------------
	private		IEnumerator 	EndGameOver		()
	{
		// Wins wait 2 seconds and losses 1 second before the network check starts.
		if (isWin)
		{
			yield return new WaitForSeconds(2f);
		}
		else
		{
			yield return new WaitForSeconds(1f);
		}

		// Checks once per frame until both dungeon strings are non-empty, with no time limit.
		while (string.IsNullOrEmpty(NetworkManager.instance.dungeonPostString) == true ||
			string.IsNullOrEmpty(NetworkManager.instance.dungeonResponseString) == true)
		{
			yield return null;
		}

		OnFinishGameOver();
	}

	//------------------------------------------------------------------------------
	private		void			OnFinishGameOver()
	{
		isExpectRefreshPacket	= true;

		GameStageType			stageType	= GameStage.instance.stageType;
		if (stageType == GameStageType.PVP)
		{
			if (isFriendlyMatch)
			{
				// Cleared before the friendly result is sent, so it no longer applies even if that
				// call fails.
				isFriendlyMatch		= false;
				if (NetworkManager.instance.ExcuteFriendlyPVPResult() == false)
				{
					return;
				}
			}
			else if (NetworkManager.instance.ExcutePVPResult() == false)
			{
				return;
			}
		}
		else if (stageType == GameStageType.DimensionBreak)
		{
			if (NetworkManager.instance.ExcuteDimensionGameResult() == false)
			{
				return;
			}
		}
		else if (stageType == GameStageType.InfinityDungeon)
		{
			if (NetworkManager.instance.ExcuteInfinityDungeonGameResult() == false)
			{
				return;
			}
		}
		else if (stageType == GameStageType.GuildRaidDungeon)
		{
			if (NetworkManager.instance.ExcuteGuildRaidGameResult() == false)
			{
				return;
			}
		}
		else if (stageType == GameStageType.Defense)
		{
			if (NetworkManager.instance.ExecuteDefenseGameResult() == false)
			{
				return;
			}
		}
		else if (NetworkManager.instance.ExcuteDungeonResult() == false)
		{
			return;
		}
	}

	//------------------------------------------------------------------------------
	private		void		OnDungeonEvent		(DungeonEvent dungeonEvent)
	{
		if (dungeonEvent == DungeonEvent.GetDungeonResultData)
		{
			// Stops EndGameOver in case the result arrives while it is still waiting.
			StopAllCoroutines();

			if (OnCompleteGameOverEvent != null)
			{
				OnCompleteGameOverEvent(isWin);
			}
		}
		else if (dungeonEvent == DungeonEvent.FailDungeonResultData)
		{
			StopAllCoroutines();

			// On failure the back button is unlocked, stage loading is reset and the scene type is
			// set to Lobby; OnCompleteGameOverEvent is not raised.
			InputController.instance.isPopupBackButtonLock	= false;

			GameApp.instance.ResetLodingGameStage();
			GameApp.instance.gameSceneType	= GameSceneType.Lobby;
		}
	}
}
