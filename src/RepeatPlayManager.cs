/*
 * Runs automatic repetition of a dungeon. StartRepeat sets the flag, starts the count at 1 and
 * turns off screen sleep. While repeating, AddReward stores clones of each reward for the result
 * window. StopRepeat either clears everything or, for reasons that show a result, keeps the
 * rewards and waits for ShowResult, except that a ServerResponse opens the reward window at once.
 * _repeatCountAfterLogin collects clear increases across sessions and is reset only by Clear.
 */
using System.Collections.Generic;
using UnityEngine;

public class RepeatPlayManager
{
	private bool _isRepeating;
	private int _repeatCount;
	private int _clearCount;
	private int _repeatCountAfterLogin;
	private int _accmulateCostStamina;
	private RepeatPlayStopReason _repeatPlayStopReason;
	private List<DungeonServerReward> _rewardList = new List<DungeonServerReward>();
	private static readonly RepeatPlayManager _instance = new RepeatPlayManager();

	public bool isRepeating
	{
		get
		{
			return _isRepeating;
		}
	}

	public int repeatCount
	{
		get
		{
			return _repeatCount;
		}
		set
		{
			_repeatCount = value;
			EventGenerator.instance.RepeatPlay(RepeatPlayEvent.ChangeRepeatCount);
		}
	}

	public int clearCount
	{
		get
		{
			return _clearCount;
		}
		set
		{
			// Only increases are added to the running total, so going from 3 to 5 adds 2, while
			// resetting to 0 adds nothing.
			if (value - _clearCount > 0)
			{
				_repeatCountAfterLogin += value - _clearCount;
			}
			_clearCount = value;
		}
	}

	public int repeatCountAfterLogin
	{
		get
		{
			return _repeatCountAfterLogin;
		}
	}

	public int accmulateCostStamina
	{
		get
		{
			return _accmulateCostStamina;
		}
		set
		{
			_accmulateCostStamina = value;
		}
	}

	public RepeatPlayStopReason repeatPlayStopReason
	{
		get
		{
			return _repeatPlayStopReason;
		}
	}

	public List<DungeonServerReward> rewardList
	{
		get
		{
			return _rewardList;
		}
	}

	public static RepeatPlayManager instance
	{
		get
		{
			return _instance;
		}
	}

	private RepeatPlayManager()
	{
	}

	public void Clear()
	{
		_isRepeating = false;
		_repeatCount = 0;
		_clearCount = 0;
		_repeatCountAfterLogin = 0;
		_accmulateCostStamina = 0;
		_repeatPlayStopReason = RepeatPlayStopReason.None;
		_rewardList.Clear();
	}

	public void ClearRepeatInfo()
	{
		_isRepeating = false;
		// The property is used here instead of the field so listeners receive ChangeRepeatCount,
		// and _repeatCountAfterLogin is kept.
		repeatCount = 0;
		_clearCount = 0;
		_accmulateCostStamina = 0;
		if (!GUIManager.instance.IsOpen(WindowType.GameGUI))
		{
			// The sleep setting is restored only when the game GUI is not open, using the stop
			// reason that is still set.
			GameRule.instance.SetScreenSleepTimeOut(GameConfig.instance.optionSleep, repeatPlayStopReason == RepeatPlayStopReason.UserRequest);
		}
		_rewardList.Clear();
	}

	public void StartRepeat()
	{
		// A call while already repeating is ignored, so the count and stop reason are not reset.
		if (isRepeating)
		{
			return;
		}
		_isRepeating = true;
		repeatCount = 1;
		_repeatPlayStopReason = RepeatPlayStopReason.None;
		// A timeout of -1 keeps the screen awake during the repeat.
		GameRule.instance.SetScreenSleepTimeOut(-1, false);
		EventGenerator.instance.RepeatPlay(RepeatPlayEvent.StartRepeat);
	}

	public void StopRepeat(RepeatPlayStopReason repeatPlayStop)
	{
		if (isRepeating)
		{
			_repeatPlayStopReason = repeatPlayStop;
			GUIManager.instance.CloseWindow(WindowType.RepeatPlayGUI);
			GUIManager.instance.CloseWindow(WindowType.RepeatPlayRewardGUI);
			// For reasons that show a result, the rewards stay in the list. Only ServerResponse
			// opens the reward window here, and the other reasons wait for ShowResult, which
			// clears the list afterwards.
			if (IsShowResultStopReason(repeatPlayStop))
			{
				_isRepeating = false;
				if (_repeatPlayStopReason == RepeatPlayStopReason.ServerResponse)
				{
					GUIManager.instance.OpenWindow(WindowType.RepeatPlayRewardGUI);
					_repeatPlayStopReason = RepeatPlayStopReason.None;
				}
			}
			else
			{
				// None, SystemError, UserRequest and Tutorial drop the collected rewards without
				// showing them.
				ClearRepeatInfo();
			}
		}
	}

	public void ShowResult()
	{
		GUIManager.instance.OpenWindow(WindowType.RepeatPlayRewardGUI);
		ClearRepeatInfo();
		_repeatPlayStopReason = RepeatPlayStopReason.None;
	}

	public bool IsShowResultStopReason(RepeatPlayStopReason repeatPlayStop)
	{
		switch (repeatPlayStop)
		{
		case RepeatPlayStopReason.None:
		case RepeatPlayStopReason.SystemError:
		case RepeatPlayStopReason.UserRequest:
		case RepeatPlayStopReason.Tutorial:
			return false;
		default:
			return true;
		}
	}

	public void ExcuteNextStep()
	{
		if (isRepeating)
		{
			RepeatPlayGUI repeatPlayGUI = GUIManager.instance.OpenAndReturnWindow(WindowType.RepeatPlayGUI) as RepeatPlayGUI;
			repeatPlayGUI.BeginTimerToNextStep();
		}
	}

	public int GetEnableRepeatCount(int dungeonID)
	{
		DungeonData data = DungeonDataManager.GetData(dungeonID);
		if (data == null)
		{
			return 0;
		}
		// For example, stamina 50 with cost 8 gives 6 runs. A region maximum of 10 with 7 clears
		// lowers this to 3, and a dungeon limit lowers it further. A limit with no DungeonClear
		// record caps the count at joinLimit.
		int repeatCount = LordUserManager.instance.lordUser.stamina / data.costStamina;
		RegionClear regionClear = DungeonManager.instance.GetRegionClear(data.regionId);
		if (Global.IsValidValue(regionClear.maxClearCount))
		{
			int regionClearsLeft = regionClear.maxClearCount - regionClear.clearCount;
			if (regionClearsLeft < 0)
			{
				regionClearsLeft = 0;
			}
			if (repeatCount > regionClearsLeft)
			{
				repeatCount = regionClearsLeft;
			}
		}
		if (Global.IsValidValue(data.joinLimit))
		{
			DungeonClear dungeonClear = DungeonManager.instance.GetDungeonClear(dungeonID);
			if (dungeonClear == null)
			{
				if (repeatCount > data.joinLimit)
				{
					repeatCount = data.joinLimit;
				}
			}
			else
			{
				int dungeonClearsLeft = dungeonClear.maxClearCount - dungeonClear.clearCount;
				if (dungeonClearsLeft < 0)
				{
					dungeonClearsLeft = 0;
				}
				if (repeatCount > dungeonClearsLeft)
				{
					repeatCount = dungeonClearsLeft;
				}
			}
		}
		if (repeatCount < 0)
		{
			repeatCount = 0;
		}
		return repeatCount;
	}

	public void AddReward(DungeonServerReward dungeonServerReward)
	{
		if (_isRepeating)
		{
			// Each reward is cloned before it is stored, and a clone that is not a
			// DungeonServerReward is skipped.
			DungeonServerReward dungeonServerReward2 = dungeonServerReward.Clone() as DungeonServerReward;
			if (dungeonServerReward2 != null)
			{
				_rewardList.Add(dungeonServerReward2);
			}
		}
	}
}
