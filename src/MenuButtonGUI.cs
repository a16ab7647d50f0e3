using UnityEngine;

/// <summary>
/// The battle's menu buttons: pause, auto play and exit. The auto button shows whether auto play
/// is on; the exit button can be disabled while a battle may not be left.
/// </summary>
public class MenuButtonGUI : WindowGUI
{
	[SerializeField]
	private Transform _uiAutoButtonTrans = null;
	[SerializeField]
	private SpriteOnOff _uiAutoButtonOnOff = null;
	[SerializeField]
	private UIButton _uiExitButton = null;

	private bool _isAutoPlay = false;
	private bool _isDisableExitBattle = false;

	/// <summary>
	/// The auto button turns auto play on and off.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		if (_uiAutoButtonTrans != null)
		{
			UIEventListener.Get(_uiAutoButtonTrans.gameObject).onClick += OnAutoButtonPressed;
		}
	}

	private void OnAutoButtonPressed(GameObject go)
	{
		GameConfig.instance.ToggleAutoPlay();
	}

	public Transform uiAutoButtonTrans
	{
		get { return _uiAutoButtonTrans; }
	}

	public bool isAutoPlay
	{
		get { return _isAutoPlay; }
	}

	/// <summary>
	/// While set, the battle cannot be left from the menu.
	/// </summary>
	public bool IsDisableExitBattle
	{
		get
		{
			return _isDisableExitBattle;
		}
		set
		{
			_isDisableExitBattle = value;
			if (_uiExitButton != null)
			{
				_uiExitButton.gameObject.SetActive(value == false);
			}
		}
	}

	public void SetAutoButtonState(bool isAutoPlay)
	{
		_isAutoPlay = isAutoPlay;
		if (_uiAutoButtonOnOff != null)
		{
			_uiAutoButtonOnOff.state = isAutoPlay ? ButtonState.On : ButtonState.Off;
		}
	}
}
