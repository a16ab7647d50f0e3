using UnityEngine;

/// <summary>
/// Scenario dialogue window: the speaker's name and line. CloseDialog ends the dialogue shown.
/// </summary>
public class DialogGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiName;
	[SerializeField]
	private UILabel uiText;

	public void CloseDialog()
	{
		uiName.text = string.Empty;
		uiText.text = string.Empty;
		CloseWindow();
	}
}
