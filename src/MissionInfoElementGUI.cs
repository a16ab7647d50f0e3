using UnityEngine;

/// <summary>
/// One sub mission line of the pause menu's mission info.
/// </summary>
public class MissionInfoElementGUI : MonoBehaviour
{
	[SerializeField]
	private UILabel uiContent;

	public void SetSubMissionContent(string content)
	{
		uiContent.text = content;
	}
}
