using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle screen: turn and camp banners, the HUD line for system messages, buff titles,
/// tile marks (destination and others), the lord skill title and the parts of the screen that
/// show or hide as the battle moves between choosing, moving and fighting. The battle windows
/// (action buttons, menu…) are children of uiGameUIModeParent.
/// </summary>
public class GameGUI : WindowGUI
{
	public delegate bool OnTutorialDetailInfoHandler(Character targetCharacter);

	/// <summary>
	/// While a tutorial step runs, asked whether the detail info of a character may open.
	/// </summary>
	public event OnTutorialDetailInfoHandler OnTutorialDetailInfoEvent;

	/// <summary>
	/// What the screen shows now.
	/// </summary>
	public enum UIMode
	{
		None,
		Battle,
		MoveAction,
		Moving,
		HitFrame,
	}

	#region Variable_Member

	[SerializeField]
	private GameObject _uiGameUIModeParent = null;
	[SerializeField]
	private UILabel _uiSystemMessage = null;
	[SerializeField]
	private UILabel _uiLordSkillTitle = null;
	[SerializeField]
	private UILabel _uiOccupyTitle = null;
	[SerializeField]
	private UILabel _uiOccupyMessage = null;
	[SerializeField]
	private UILabel _uiUnderAttackNotice = null;
	[SerializeField]
	private GameObject _uiBattleMenu = null;
	[SerializeField]
	private GameObject _uiMapObjectHud = null;

	private UIMode _uiMode = UIMode.None;
	private int _activeParts = 0;
	private string _systemMessage = string.Empty;
	private float _systemMessageTime = 0f;
	private List<string> _buffTitles = new List<string>();
	private Dictionary<GameMapTile, GUITileMarkType> _tileMarks = new Dictionary<GameMapTile, GUITileMarkType>();
	private GameCampType _currentCamp = GameCampType.MaxNum;
	private bool _isGameEnded = false;
	private bool _isShowBattleMenu = true;
	private bool _isShowMapObjectHud = false;
	private int _hitFrameCount = 0;
	private int _waveClearCount = 0;
	private int _coopPlayCount = 0;

	#endregion // Variable_Member

	#region Property

	public GameObject uiGameUIModeParent
	{
		get { return _uiGameUIModeParent != null ? _uiGameUIModeParent : gameObject; }
	}

	/// <summary>
	/// A popup is open over the battle (the battle input waits).
	/// </summary>
	public bool isShowPopup { get; set; }

	public UIMode uiMode
	{
		get { return _uiMode; }
	}

	public string systemMessage
	{
		get { return _systemMessage; }
	}

	public GameCampType currentCamp
	{
		get { return _currentCamp; }
	}

	public bool isGameEnded
	{
		get { return _isGameEnded; }
	}

	public List<string> buffTitles
	{
		get { return _buffTitles; }
	}

	public bool isShowBattleMenu
	{
		get { return _isShowBattleMenu; }
	}

	public int hitFrameCount
	{
		get { return _hitFrameCount; }
	}

	public int waveClearCount
	{
		get { return _waveClearCount; }
	}

	public int coopPlayCount
	{
		get { return _coopPlayCount; }
	}

	#endregion // Property

	#region Unity

	protected override void Update()
	{
		base.Update();
		if (_systemMessageTime > 0f)
		{
			_systemMessageTime -= Time.deltaTime;
			if (_systemMessageTime <= 0f && _uiSystemMessage != null)
			{
				_uiSystemMessage.text = string.Empty;
			}
		}
	}

	#endregion // Unity

	#region Turn

	public void StartCampTurn(GameCampType campType)
	{
		_currentCamp = campType;
	}

	public void EndCampTurn(GameCampType campType)
	{
		if (_currentCamp == campType)
		{
			_currentCamp = GameCampType.MaxNum;
		}
	}

	public void EndTurn()
	{
		_uiMode = UIMode.None;
	}

	public void ClearTurn()
	{
		_uiMode = UIMode.None;
		_buffTitles.Clear();
	}

	public void EndGame()
	{
		_isGameEnded = true;
		_tileMarks.Clear();
		_buffTitles.Clear();
		RemoveTutorialEvent();
	}

	#endregion // Turn

	#region Mode

	public void ChangeUIMode()
	{
		_uiMode = _uiMode == UIMode.Battle ? UIMode.None : UIMode.Battle;
	}

	public void UIAsBattle()
	{
		_uiMode = UIMode.Battle;
	}

	public void ShowUIAsBattle()
	{
		_uiMode = UIMode.Battle;
		ShowUIMenuAsBattle();
	}

	public void ShowUIAsMoveAction()
	{
		_uiMode = UIMode.MoveAction;
	}

	public void ShowUIAsMoving()
	{
		_uiMode = UIMode.Moving;
		HideUIMenuAsBattle();
	}

	public void ShowUIAsMovingEnd()
	{
		_uiMode = UIMode.Battle;
		ShowUIMenuAsBattle();
	}

	public void ShowUIAsHITFrame(int creatureId, bool isCritical)
	{
		_uiMode = UIMode.HitFrame;
		_hitFrameCount++;
	}

	public void ShowUIMenuAsBattle()
	{
		_isShowBattleMenu = true;
		if (_uiBattleMenu != null)
		{
			_uiBattleMenu.SetActive(true);
		}
	}

	public void HideUIMenuAsBattle()
	{
		_isShowBattleMenu = false;
		if (_uiBattleMenu != null)
		{
			_uiBattleMenu.SetActive(false);
		}
	}

	/// <summary>
	/// Shows or hides a part of the battle screen.
	/// </summary>
	public void PartGUIActive(GameGUIType part, bool isActive)
	{
		if (isActive)
		{
			_activeParts |= (int)part;
		}
		else
		{
			_activeParts &= ~(int)part;
		}
	}

	public void MapObjectHud(bool isShow)
	{
		_isShowMapObjectHud = isShow;
		if (_uiMapObjectHud != null)
		{
			_uiMapObjectHud.SetActive(isShow);
		}
	}

	public bool isShowMapObjectHud
	{
		get { return _isShowMapObjectHud; }
	}

	/// <summary>
	/// Hides the cast target marks of characters standing on portals.
	/// </summary>
	public void HideCastTrargetHudUsingPortal()
	{
		List<GameMapTile> tiles = new List<GameMapTile>(_tileMarks.Keys);
		foreach (GameMapTile tile in tiles)
		{
			if (tile != null && tile.portal != null)
			{
				_tileMarks.Remove(tile);
			}
		}
	}

	#endregion // Mode

	#region Message

	/// <summary>
	/// A line on the battle HUD that stays for the given seconds.
	/// </summary>
	public void ShowSystemMessageOnHUD(string message, float duration = 1.5f)
	{
		_systemMessage = message ?? string.Empty;
		_systemMessageTime = duration;
		if (_uiSystemMessage != null)
		{
			_uiSystemMessage.text = _systemMessage;
		}
	}

	public void AddBuffTitle(bool isBuff, string title, int skillEffectId, Character owner)
	{
		if (string.IsNullOrEmpty(title))
		{
			return;
		}
		_buffTitles.Add(title);
	}

	public void ShowLordSkillTitle(string skillName)
	{
		if (_uiLordSkillTitle != null)
		{
			_uiLordSkillTitle.text = skillName ?? string.Empty;
		}
	}

	/// <summary>
	/// Title and message of an occupied tile; isShow false clears them.
	/// </summary>
	public void ShowSkillTileOccupy(string title, string message, bool isPlayer, bool isShow, bool isEffect)
	{
		if (_uiOccupyTitle != null)
		{
			_uiOccupyTitle.text = isShow ? title : string.Empty;
		}
		if (_uiOccupyMessage != null)
		{
			_uiOccupyMessage.text = isShow ? message : string.Empty;
		}
	}

	public void ShowUnderAttackNotice(string attackerName, string targetName)
	{
		string text = string.Format("{0} > {1}", attackerName, targetName);
		if (_uiUnderAttackNotice != null)
		{
			_uiUnderAttackNotice.text = text;
		}
		ShowSystemMessageOnHUD(text);
	}

	/// <summary>
	/// Floating text over a character (e.g. a dodge or an ignored terrain damage).
	/// </summary>
	public void ShowHUDTextForEffectPhysical(Character target, string text, HudTextType hudTextType, bool isCritical)
	{
		ShowSystemMessageOnHUD(text);
	}

	public void ShowWaveClearEffect()
	{
		_waveClearCount++;
	}

	public void PlayCoopWithBattle()
	{
		_coopPlayCount++;
	}

	/// <summary>
	/// Passes a score ball's arrival on to the guild raid score window.
	/// </summary>
	public void DirectScoreWithScoreBall()
	{
		GuildRaidScoreGUI scoreGUI = FindObjectOfType<GuildRaidScoreGUI>();
		if (scoreGUI != null)
		{
			scoreGUI.DirectScoreWithScoreBall();
		}
	}

	#endregion // Message

	#region TileMark

	public void ShowTileMark(GameMapTile tile, GUITileMarkType markType)
	{
		if (tile != null)
		{
			_tileMarks[tile] = markType;
		}
	}

	public void HideTileMark(GameMapTile tile, GUITileMarkType markType)
	{
		GUITileMarkType current;
		if (tile != null && _tileMarks.TryGetValue(tile, out current) && current == markType)
		{
			_tileMarks.Remove(tile);
		}
	}

	#endregion // TileMark

	#region Tutorial

	public void RemoveTutorialEvent()
	{
		OnTutorialDetailInfoEvent = null;
	}

	#endregion // Tutorial
}
