using UnityEngine;

/// <summary>
/// Battle score board: one label per score table entry (score, exp, gold, ...), refreshed when the
/// score manager reports a new value.
/// </summary>
public class ScoreTableGUI : WindowGUI
{
	[SerializeField]
	private UILabel[] uiValues = new UILabel[(int)ScoreTableType.None];

	private int[] values = new int[(int)ScoreTableType.None];

	protected override void Awake()
	{
		EventGenerator.instance.OnScoreTable += OnScoreTable;
	}

	protected override void OnDestroy()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnScoreTable -= OnScoreTable;
	}

	public int GetValue(ScoreTableType tableType)
	{
		int index = (int)tableType;
		return (index >= 0 && index < values.Length) ? values[index] : 0;
	}

	private void OnScoreTable(ScoreTableType tableType, int value)
	{
		int index = (int)tableType;
		if (index < 0 || index >= values.Length)
			return;

		values[index] = value;

		if (index < uiValues.Length && uiValues[index] != null)
			uiValues[index].text = value.ToString();
	}
}
