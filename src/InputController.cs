using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the device back button. Open popups push their close handler; the back button calls
/// the handler of the popup on top. With no popup open it pauses the battle (through the
/// registered pause event) or asks whether to quit the game.
/// </summary>
public class InputController : MonoBehaviour
{
	#region Variable_Member

	private class PopupAction
	{
		public UIEventListener.VoidDelegate action;
		public bool isIgnoreLock;
	}

	private static InputController _instance = null;

	private List<PopupAction> _popupActions = new List<PopupAction>();
	private System.Action _pauseEvent = null;

	[SerializeField]
	private QuitBox _uiQuitBox = null;

	#endregion // Variable_Member

	#region Property

	public static InputController instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<InputController>();
				if (_instance == null)
				{
					GameObject go = new GameObject("InputController");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<InputController>();
				}
			}
			return _instance;
		}
	}

	public QuitBox uiQuitBox
	{
		get { return _uiQuitBox; }
		set { _uiQuitBox = value; }
	}

	/// <summary>
	/// While an error alarm shows, the back button does nothing.
	/// </summary>
	public bool isErrorCodeAlarm { get; set; }

	/// <summary>
	/// Locks the back button for popups (e.g. during the result direction).
	/// </summary>
	public bool isPopupBackButtonLock { get; set; }

	/// <summary>
	/// Locks the back button while a tutorial step runs; only handlers pushed with isIgnoreLock
	/// still answer.
	/// </summary>
	public bool isTutoBackButtonLock { get; set; }

	/// <summary>
	/// A tutorial dialogue is on screen and takes the back button.
	/// </summary>
	public bool isDialogIngInBackButton { get; set; }

	public int popupCount
	{
		get { return _popupActions.Count; }
	}

	#endregion // Property

	#region Function

	/// <summary>
	/// The controller is made in code as well as from its prefab, so it builds its own quit box
	/// when none is set; the box lives under the controller (see QuitBox.CloseWindow).
	/// </summary>
	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}

		if (_uiQuitBox == null)
		{
			GameObject obj = ResourceManager.CreateGUIPrefab("CommonGroup/QuitBox", gameObject);
			if (obj != null)
			{
				_uiQuitBox = obj.GetComponent<QuitBox>();
			}
		}
	}

	private void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	/// <summary>
	/// The back key: the popup on top takes it unless a lock holds it; with no popup the
	/// registered pause event runs, or else the quit box asks whether to quit.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) == false || isErrorCodeAlarm)
		{
			return;
		}

		// the handlers of windows destroyed with their window set are gone with them
		_popupActions.RemoveAll(popupAction => popupAction.action.Target is Object && (Object)popupAction.action.Target == null);
		if (_popupActions.Count > 0)
		{
			PopupAction top = _popupActions[_popupActions.Count - 1];
			if (top.isIgnoreLock || (isPopupBackButtonLock == false && isTutoBackButtonLock == false))
			{
				top.action(null);
			}
		}
		else if (_pauseEvent != null)
		{
			_pauseEvent();
		}
		else if (_uiQuitBox != null)
		{
			_uiQuitBox.OpenWindow();
		}
	}

	/// <summary>
	/// Registers the close handler of a popup that just opened. A handler already registered
	/// moves to the top.
	/// </summary>
	public void PushPopup(UIEventListener.VoidDelegate action, bool isIgnoreLock = false)
	{
		if (action == null)
		{
			return;
		}

		RemoveAtPopupAction(action);
		PopupAction popupAction = new PopupAction();
		popupAction.action = action;
		popupAction.isIgnoreLock = isIgnoreLock;
		_popupActions.Add(popupAction);
	}

	public void RemoveAtPopupAction(UIEventListener.VoidDelegate action)
	{
		for (int i = _popupActions.Count - 1; i >= 0; --i)
		{
			if (_popupActions[i].action == action)
			{
				_popupActions.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// The back button in battle opens the pause menu.
	/// </summary>
	public void RegisterDefaultOnBattlePauseEvent()
	{
		_pauseEvent = OpenPauseMenu;
	}

	/// <summary>
	/// During the battle tutorial the back button offers to skip the tutorial instead.
	/// </summary>
	public void RegisterTutorialOnBattlePauseEvent()
	{
		_pauseEvent = null;
	}

	public void RemovePauseEvent()
	{
		_pauseEvent = null;
	}

	private void OpenPauseMenu()
	{
		if (GUIManager.instance != null)
		{
			GUIManager.instance.OpenWindow(WindowType.PauseInGameGUI);
		}
	}

	#endregion // Function
}
