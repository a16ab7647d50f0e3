/*
 * While enabled, keeps the Blind window open and, depending on the serialized flag, turns the game
 * background off or on. Disabling closes the Blind window but leaves the background setting as it
 * was.
 */
using UnityEngine;

/// <summary>
/// 화면 최상단 블라인드와 게임 화면의 백그라운드를 띄움
/// </summary>
public class BlindController : MonoBehaviour {
	[SerializeField] bool isDisableGameBackground;

	void OnEnable() {
		if(GUIManager.instance != null)		GUIManager.instance.OpenWindow(WindowType.Blind);

		if(isDisableGameBackground) {
			EventGenerator.instance.UpdateGUI(GUIEventType.DisableGameBackground, WindowType.None);
		}
		else {
			EventGenerator.instance.UpdateGUI(GUIEventType.EnableGameBackground, WindowType.None);
		}
	}

	void OnDisable() {
		if(GUIManager.instance != null)		GUIManager.instance.CloseWindow(WindowType.Blind);
	}
}
