using UnityEngine;

/// <summary>
/// A lobby menu button: label, on/off look, a "new" mark and an event banner with its own text.
/// </summary>
public class MenuButton : MonoBehaviour
{
	[SerializeField]
	private UILabel _uiLabel = null;
	[SerializeField]
	private SpriteOnOff _uiOnOff = null;
	[SerializeField]
	private GameObject _uiNewMark = null;
	[SerializeField]
	private GameObject _uiEventMark = null;
	[SerializeField]
	private UILabel _uiEventLabel = null;

	private ButtonState _state = ButtonState.On;
	private bool _isNew = false;
	private bool _isEvent = false;

	public ButtonState state
	{
		get
		{
			return _state;
		}
		set
		{
			_state = value;
			if (_uiOnOff != null)
			{
				_uiOnOff.state = value;
			}
		}
	}

	public bool isNew
	{
		get { return _isNew; }
	}

	public bool isEvent
	{
		get { return _isEvent; }
	}

	public void SetLabel(string text)
	{
		if (_uiLabel != null)
		{
			_uiLabel.text = text;
		}
		if (_uiOnOff != null)
		{
			_uiOnOff.SetLabel(text);
		}
	}

	public void SetNew(bool isNew)
	{
		_isNew = isNew;
		if (_uiNewMark != null)
		{
			_uiNewMark.SetActive(isNew);
		}
	}

	/// <summary>
	/// Shows or hides the event banner; the text is shown only with the banner.
	/// </summary>
	public void SetEvent(bool isEvent, string text)
	{
		_isEvent = isEvent;
		if (_uiEventMark != null)
		{
			_uiEventMark.SetActive(isEvent);
		}
		if (_uiEventLabel != null)
		{
			_uiEventLabel.text = isEvent ? text : string.Empty;
		}
	}
}
