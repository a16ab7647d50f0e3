using UnityEngine;

/// <summary>
/// Put on the buttons that skip a tutorial: a tap tells the tutorial which button was pressed,
/// so the tutorial's button lock lets that press through.
/// </summary>
public class SkipButtonNotifier : MonoBehaviour
{
	private void OnEnable()
	{
		UIEventListener.Get(gameObject).onPress += OnPressButton;
	}

	private void OnDisable()
	{
		UIEventListener.Get(gameObject).onPress -= OnPressButton;
	}

	private void OnPressButton(GameObject go, bool isPressed)
	{
		if (isPressed)
		{
			TutorialManager.instance.SetSelectedButton(gameObject);
		}
	}
}
