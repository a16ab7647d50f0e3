using UnityEngine;

/// <summary>
/// Marks the button a tutorial step waits for. The step hands over the real button
/// (SetEventGameObject); a tap on it (or the back button, once registered) sets IsClicked.
/// </summary>
public class TutorialEventButton : MonoBehaviour
{
	#region Variable_Member

	private GameObject _eventGameObject = null;
	private Transform _originalParent = null;
	private int _depth = -1;
	private bool _isKeepPosition = false;
	private bool _isCopyCollider = false;
	private bool _isClicked = false;
	private bool _isBackButtonRegistered = false;
	private TutorialActionBtnPhase _fillAction = TutorialActionBtnPhase.None;

	#endregion // Variable_Member

	#region Property

	public GameObject eventGameObject
	{
		get { return _eventGameObject; }
	}

	public Transform originalParent
	{
		get { return _originalParent; }
	}

	public int depth
	{
		get { return _depth; }
	}

	public bool isKeepPosition
	{
		get { return _isKeepPosition; }
	}

	public bool isCopyCollider
	{
		get { return _isCopyCollider; }
	}

	public TutorialActionBtnPhase fillAction
	{
		get { return _fillAction; }
	}

	public bool IsClicked
	{
		get { return _isClicked; }
	}

	/// <summary>
	/// A button has been handed over.
	/// </summary>
	public bool HasSelctedButton
	{
		get { return _eventGameObject != null; }
	}

	#endregion // Property

	#region Function

	public void SetEventGameObject(Transform target, Transform parent, int depth = -1, bool isKeepPosition = false, bool isCopyCollider = false)
	{
		SetEventGameObject(target != null ? target.gameObject : null, parent, depth, isKeepPosition, isCopyCollider);
	}

	/// <summary>
	/// Takes the button the step waits for; parent is where it belongs when the step ends and
	/// depth the panel depth it is shown at (-1: unchanged).
	/// </summary>
	public void SetEventGameObject(GameObject target, Transform parent, int depth = -1, bool isKeepPosition = false, bool isCopyCollider = false)
	{
		Release();

		_eventGameObject = target;
		_originalParent = parent;
		_depth = depth;
		_isKeepPosition = isKeepPosition;
		_isCopyCollider = isCopyCollider;
		_isClicked = false;

		if (_eventGameObject != null)
		{
			UIEventListener.Get(_eventGameObject).onClick += OnClickEventButton;
		}
	}

	/// <summary>
	/// The action button kind the step fills the button with (move, a skill, end turn…).
	/// </summary>
	public void ButtonFillAction(TutorialActionBtnPhase action)
	{
		_fillAction = action;
	}

	/// <summary>
	/// Lets the back button count as a tap on the tutorial button.
	/// </summary>
	public void RegisteBackButtonEvent()
	{
		if (_isBackButtonRegistered)
		{
			return;
		}
		_isBackButtonRegistered = true;
		InputController.instance.PushPopup(OnClickEventButton, true);
	}

	/// <summary>
	/// Lets the button go: no button is waited for any more.
	/// </summary>
	public void ResetButtonEvent()
	{
		Release();
		_eventGameObject = null;
		_originalParent = null;
		_isClicked = false;
		_fillAction = TutorialActionBtnPhase.None;
	}

	private void OnClickEventButton(GameObject go)
	{
		_isClicked = true;
	}

	private void Release()
	{
		if (_eventGameObject != null)
		{
			UIEventListener.Get(_eventGameObject).onClick -= OnClickEventButton;
		}
		if (_isBackButtonRegistered)
		{
			InputController.instance.RemoveAtPopupAction(OnClickEventButton);
			_isBackButtonRegistered = false;
		}
	}

	private void OnDestroy()
	{
		Release();
	}

	#endregion // Function
}
