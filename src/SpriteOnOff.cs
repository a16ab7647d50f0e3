using UnityEngine;

/// <summary>
/// A widget with an on look, an off look and an optional none look (e.g. a button that is
/// usable, unusable or hidden). Setting state shows the objects of that look and hides the
/// others; each look may carry its own label.
/// </summary>
public class SpriteOnOff : MonoBehaviour
{
	#region Variable_Member

	[SerializeField]
	private GameObject[] _onObjects = new GameObject[0];
	[SerializeField]
	private GameObject[] _offObjects = new GameObject[0];
	[SerializeField]
	private GameObject[] _noneObjects = new GameObject[0];

	[SerializeField]
	private UILabel _onLabel = null;
	[SerializeField]
	private UILabel _offLabel = null;
	[SerializeField]
	private UILabel _noneLabel = null;

	[SerializeField]
	private UITweener _onTween = null;

	[SerializeField]
	private ButtonState _state = ButtonState.Off;

	#endregion // Variable_Member

	#region Property

	public ButtonState state
	{
		get
		{
			return _state;
		}
		set
		{
			_state = value;
			Refresh();
		}
	}

	/// <summary>
	/// The objects of the on look.
	/// </summary>
	protected GameObject[] uiOnImages
	{
		get
		{
			return _onObjects;
		}
	}

	#endregion // Property

	#region Function

	private void Awake()
	{
		Refresh();
	}

	private void Refresh()
	{
		SetActive(_onObjects, _state == ButtonState.On);
		SetActive(_offObjects, _state == ButtonState.Off);
		SetActive(_noneObjects, _state == ButtonState.None);
	}

	private static void SetActive(GameObject[] objects, bool active)
	{
		if (objects == null)
		{
			return;
		}

		foreach (GameObject go in objects)
		{
			if (go != null)
			{
				go.SetActive(active);
			}
		}
	}

	/// <summary>
	/// Same text on every look.
	/// </summary>
	public void SetLabel(string text)
	{
		SetOnLabel(text);
		SetOffLabel(text);
		SetNoneLabel(text);
	}

	public void SetOnLabel(string text)
	{
		if (_onLabel != null)
		{
			_onLabel.text = text;
		}
	}

	public void SetOffLabel(string text)
	{
		if (_offLabel != null)
		{
			_offLabel.text = text;
		}
	}

	public void SetNoneLabel(string text)
	{
		if (_noneLabel != null)
		{
			_noneLabel.text = text;
		}
	}

	public string GetOnLabel()
	{
		return _onLabel != null ? _onLabel.text : string.Empty;
	}

	public void OnLabelActive(bool active)
	{
		if (_onLabel != null)
		{
			_onLabel.gameObject.SetActive(active);
		}
	}

	public void OffLabelActive(bool active)
	{
		if (_offLabel != null)
		{
			_offLabel.gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// Plays the on tween, or resets it; the state is left as it is.
	/// </summary>
	public void PlayTweenAtOn(bool isOn)
	{
		if (_onTween == null)
		{
			return;
		}

		if (isOn)
		{
			_onTween.ResetToBeginning();
			_onTween.PlayForward();
		}
		else
		{
			_onTween.ResetToBeginning();
			_onTween.enabled = false;
		}
	}

	#endregion // Function
}
