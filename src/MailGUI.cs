using UnityEngine;

/// <summary>
/// Mail box window: one tab per mail kind (friend points, mail, event, reward), each with a new
/// mark.
/// </summary>
public class MailGUI : WindowGUI
{
	[SerializeField]
	private GameObject[] uiNewMarks = new GameObject[(int)MailKind.Count];

	protected override void OnEnable()
	{
		for (int i = 0; i < (int)MailKind.Count; ++i)
		{
			ShowNewMark((MailKind)i, MailManager.instance.GetMailBox((MailKind)i).isShowNewMailMark);
		}
	}

	public void ShowNewMark(MailKind kind, bool isNew)
	{
		int index = (int)kind;
		if (index < 0 || index >= uiNewMarks.Length || uiNewMarks[index] == null)
			return;

		uiNewMarks[index].SetActive(isNew);
	}
}
