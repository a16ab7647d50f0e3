using UnityEngine;

/// <summary>
/// Holds the score rules from the "scoretable" bundle asset; the game uses the first row.
/// </summary>
public class ScoreTableManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private ScoreTable[]	_data = new ScoreTable[0];

	public ScoreTable[] data
	{
		get { return _data; }
	}

	private static ScoreTableManager		_instance = null;

	public static ScoreTableManager instance
	{
		get { return LoadInstance(); }
	}
	#endregion // Property

	#region Function

	private static ScoreTableManager LoadInstance()
	{
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "scoretable", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ScoreTableManager>(assetPath, "scoretable");
		}
		return _instance;
	}

	public static ScoreTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// Compares the text forms of the field and the value; the first match or null.
	/// </summary>
	public static ScoreTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (ScoreTable row in instance.data)
		{
			if (row == null)
			{
				continue;
			}
			object cmp = row.GetValueAtIndex(fieldNo);
			if (cmp != null && cmp.ToString() == value.ToString())
			{
				return row;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ScoreTable[] rows = instance.data;
		for (int i = 0; i < rows.Length; ++i)
		{
			if (rows[i] == null)
			{
				continue;
			}
			object cmp = rows[i].GetValueAtIndex(fieldNo);
			if (cmp != null && cmp.ToString() == value.ToString())
			{
				return i;
			}
		}
		return -1;
	}
	#endregion // Function
}
