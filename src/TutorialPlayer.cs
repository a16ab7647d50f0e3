using UnityEngine;

/// <summary>
/// A player character of a tutorial battle. While a tutorial step waits for a certain tile, the
/// step's handler decides which touched tiles the character may act on.
/// </summary>
public class TutorialPlayer : Player
{
	public delegate bool OnTutorialInputHandler(GameMapTile tile);

	/// <summary>
	/// Asked for each touched tile while a tutorial step runs; true lets the touch through.
	/// </summary>
	public event OnTutorialInputHandler OnTutorialInputHandlerEvent;

	private bool _isTutorialProgress = false;

	/// <summary>
	/// True while a tutorial step is explaining something on this character.
	/// </summary>
	public bool isTutorialProgress
	{
		get { return _isTutorialProgress; }
	}

	public void SetTutorialProgress(bool isProgress)
	{
		_isTutorialProgress = isProgress;
	}

	/// <summary>
	/// Drops every tutorial touch handler.
	/// </summary>
	public void RemoveTouchEvent()
	{
		OnTutorialInputHandlerEvent = null;
	}

	/// <summary>
	/// While a tutorial step waits for a tile, only the touches its handler lets through act.
	/// </summary>
	public override bool HandleInput(GameMapTile inputTile)
	{
		if (OnTutorialInputHandlerEvent != null && OnTutorialInputHandlerEvent(inputTile) == false)
		{
			return false;
		}
		return base.HandleInput(inputTile);
	}

	public void ResetTutorialInfo()
	{
		RemoveTouchEvent();
		_isTutorialProgress = false;
	}
}
