using UnityEngine;

/************************************************************************
 BlindGUI (class)
    GUI對應的各種程式間的接口。
 * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
public class BlindGUI : WindowGUI {

	// Global gameobjects (need not to destroy)
	[SerializeField] GameObject				gameBackground;

	/************************************************************************/
	// Event functions
	/************************************************************************/
	/// <summary>
	///  Awake function of the Unity.
	///  @return none.
	/// </summary>
	protected override void Awake() {
		// Subscribed in Awake and removed in OnDestroy, so background toggles still arrive while
		// this window is disabled.
		EventGenerator.instance.OnGUIEvent					+= OnGUIEvent;
	}

	protected override void OnEnable() {
		// Enabling the window always shows the background again, even after a Disable event.
		gameBackground.SetActive( true );
	}

	/// <summary>
	///  OnDestroy method of the Unity.
	///  @return none.
	/// </summary>
	protected override void OnDestroy() {
		EventGenerator.instance.OnGUIEvent					-= OnGUIEvent;
	}

	/************************************************************************/
	// Notify event
	/************************************************************************/
	private void OnGUIEvent( GUIEventType guiEvent, WindowType windowType ) {
		if( guiEvent == GUIEventType.EnableGameBackground ) {
			gameBackground.SetActive( true );
		}
		else if( guiEvent == GUIEventType.DisableGameBackground ) {
			gameBackground.SetActive( false );
		}
	}
}
