using System.Collections.Generic;

/// <summary>
/// The lord's battle skills: the skills learned (a dungeon's first clear may teach one), the one
/// chosen for battle, the skill being cast and the lasting effects of skills cast before.
/// </summary>
public class LordActiveSkillManager
{
	private static readonly LordActiveSkillManager _instance = new LordActiveSkillManager();

	private List<int> _learnedSkills = new List<int>();
	private List<LordActiveSkill> _activeEffectDataList = new List<LordActiveSkill>();
	private LordActiveSkillBase _currentSkill = null;
	private int _selectedBattleSkillID = Global.INVALID_VALUE;
	private int _lastNewSkillID = Global.INVALID_VALUE;

	private LordActiveSkillManager()
	{
	}

	public static LordActiveSkillManager instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// The skill chosen for the next battle, -1 for none.
	/// </summary>
	public int selectedBattleSkillID
	{
		get { return _selectedBattleSkillID; }
		set { _selectedBattleSkillID = value; }
	}

	/// <summary>
	/// Learned skills that may be used in battle at the lord's level.
	/// </summary>
	public List<int> enableBattleSkiils
	{
		get { return _learnedSkills.FindAll(IsEnableActiveSkill); }
	}

	public List<int> learnedSkills
	{
		get { return _learnedSkills; }
	}

	public List<LordActiveSkill> activeEffectDataList
	{
		get { return _activeEffectDataList; }
	}

	public LordActiveSkillBase currentSkill
	{
		get { return _currentSkill; }
		set { _currentSkill = value; }
	}

	/// <summary>
	/// The skill taught by the last dungeon cleared, -1 for none.
	/// </summary>
	public int lastNewSkillID
	{
		get { return _lastNewSkillID; }
	}

	private static int LordLevel()
	{
		LordUserManager manager = LordUserManager.instance;
		return (manager != null && manager.lordData != null) ? manager.lordData.lordLevel : 0;
	}

	public void LearnSkill(int skillID)
	{
		if (Global.IsValidValue(skillID) && _learnedSkills.Contains(skillID) == false)
		{
			_learnedSkills.Add(skillID);
		}
	}

	public bool HaveLearnedSkill()
	{
		return _learnedSkills.Count > 0;
	}

	/// <summary>
	/// The value row of a learned skill at the lord's level; null when the skill is not learned.
	/// </summary>
	public ActiveSkillValue GetActiveSkillValue(int skillID)
	{
		if (_learnedSkills.Contains(skillID) == false)
		{
			return null;
		}

		int lordLevel = LordLevel();
		ActiveSkillValue best = null;
		foreach (ActiveSkillValue value in ActiveSkillValueManager.instance.data)
		{
			if (value == null || value.lordskillId != skillID || value.userLevel > lordLevel)
			{
				continue;
			}
			if (best == null || value.skillLevel > best.skillLevel)
			{
				best = value;
			}
		}
		return best ?? ActiveSkillValueManager.GetData(skillID);
	}

	/// <summary>
	/// The lord skill a dungeon's first clear teaches (its first reward of the lord skill kind),
	/// -1 when it teaches none.
	/// </summary>
	public int GetTakeLordSkillWithDungeonID(int dungeonID)
	{
		FirstRewardData reward = FirstRewardDataManager.GetData(dungeonID);
		if (reward != null && reward.resourceType == (byte)RewardType.LordSkill)
		{
			return reward.id;
		}
		return Global.INVALID_VALUE;
	}

	/// <summary>
	/// After a dungeon's first clear: a skill it teaches is learned and kept for its direction.
	/// </summary>
	public void ProcessNewLordSkillDirection(int dungeonID)
	{
		int skillID = GetTakeLordSkillWithDungeonID(dungeonID);
		if (Global.IsInvalidValue(skillID) || _learnedSkills.Contains(skillID))
		{
			_lastNewSkillID = Global.INVALID_VALUE;
			return;
		}

		LearnSkill(skillID);
		_lastNewSkillID = skillID;
		if (Global.IsInvalidValue(_selectedBattleSkillID))
		{
			_selectedBattleSkillID = skillID;
		}
	}

	/// <summary>
	/// A learned skill whose lord level is reached.
	/// </summary>
	public bool IsEnableActiveSkill(int skillID)
	{
		if (_learnedSkills.Contains(skillID) == false)
		{
			return false;
		}
		ActiveSkillValue value = ActiveSkillValueManager.GetData(skillID);
		return value == null || value.userLevel <= LordLevel();
	}

	/// <summary>
	/// The chosen skill may be cast now: it is usable and no other skill is being cast.
	/// </summary>
	public bool IsCastableLordSkillFunction()
	{
		return _currentSkill == null && Global.IsValidValue(_selectedBattleSkillID) && IsEnableActiveSkill(_selectedBattleSkillID);
	}

	public void ClearCurrentSkill()
	{
		_currentSkill = null;
	}

	#region Cast

	/// <summary>
	/// The lord skill button was pressed: while auto play runs the skill is reserved and cast
	/// before the next hero acts (Player.ExecuteReservedLordSkill), and a second press cancels the
	/// reservation; otherwise it is cast now.
	/// </summary>
	public void OnLordSkillButtonPressed(int skillID)
	{
		if (GameConfig.instance.isAutoPlay)
		{
			bool isReserve = BattleManager.instance.isReserveLordSkill == false;
			BattleManager.instance.SetReserveLordSkill(isReserve);
			GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(isReserve ? BattleString.ReserveLordSkillOnAutoPlay : BattleString.CancelLordSkillOnAutoPlay));
			return;
		}

		Action(skillID);
	}

	/// <summary>
	/// Casts a lord skill: the lord is called onto the map and LordPlayerAction plays the skill,
	/// which clears the current skill when it ends. Only one skill may run at a time; returns
	/// whether the skill was cast.
	/// </summary>
	public bool Action(int skillID)
	{
		if (_currentSkill != null)
		{
			return false;
		}

		ActiveData activeData = ActiveDataManager.GetData(skillID);
		if (activeData == null)
		{
			return false;
		}

		LordActiveSkill lordActiveSkill = new LordActiveSkill();
		lordActiveSkill.activeData = activeData;
		_currentSkill = new LordActiveSkillBase(activeData, lordActiveSkill.resultSkillValue);

		if (CallLordPlayer(skillID, lordActiveSkill) == false)
		{
			// A failed call leaves no current skill, so the next press is not blocked.
			_currentSkill = null;
			return false;
		}

		GUIManager.instance.uiGameGUI.ShowLordSkillTitle(activeData.name);
		return true;
	}

	/// <summary>
	/// Spawns the lord as GuildSkill spawns the guild lord: on the tile of the first living boss
	/// (so the camera frames it), else of the first opponent, else of the first hero.
	/// </summary>
	private bool CallLordPlayer(int skillID, LordActiveSkill lordActiveSkill)
	{
		Character currentMember = GameStage.instance.currentMember;
		if (currentMember == null)
		{
			return false;
		}

		currentMember.UnsetGameObjectMarks(true);

		GameMapTile lordTile = null;
		foreach (Character opponent in GameStage.instance.opponentCamp)
		{
			if (opponent != null && opponent.stats.IsDead() == false && opponent.gametag.IsContainName("Boss"))
			{
				lordTile = opponent.assets.tile;
				break;
			}
		}
		if (lordTile == null && GameStage.instance.opponentCamp.Count > 0)
		{
			lordTile = GameStage.instance.opponentCamp[0].assets.tile;
		}
		if (lordTile == null)
		{
			lordTile = GameStage.instance.playerCamp[0].assets.tile;
		}
		if (lordTile == null)
		{
			return false;
		}

		GameCamera.MoveTo(lordTile, 0f, 0f);

		LordPlayer lordPlayer = GameStage.instance.SpawnObject(StageObjectType.LordCharacter, skillID, lordTile, DirectionType.Front, 1f, string.Empty, false) as LordPlayer;
		if (lordPlayer == null)
		{
			return false;
		}

		LordPlayerAction lordPlayerAction = lordPlayer.gameObject.GetComponent<LordPlayerAction>();
		if (lordPlayerAction == null)
		{
			lordPlayerAction = lordPlayer.gameObject.AddComponent<LordPlayerAction>();
		}

		// The lord skill data names no camp to tint, so none is tinted.
		lordPlayerAction.Init(lordPlayer, skillID, lordActiveSkill, GameCampType.MaxNum);
		return true;
	}

	#endregion // Cast

	/// <summary>
	/// Forgets everything learned (log-out).
	/// </summary>
	public void ClearLearnedSkillInfo()
	{
		_learnedSkills.Clear();
		_activeEffectDataList.Clear();
		_currentSkill = null;
		_selectedBattleSkillID = Global.INVALID_VALUE;
		_lastNewSkillID = Global.INVALID_VALUE;
	}
}
