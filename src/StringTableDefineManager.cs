using UnityEngine;

/// <summary>
/// Texts that are needed before the patch brings the string table: startup, patch and quit
/// messages, keyed by ClientMessageDefine. The table ships in Resources, so it is there before any
/// bundle download.
/// </summary>
public class StringTableDefineManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private StringTableManager.StringTable[]	_data = new StringTableManager.StringTable[0];

	public StringTableManager.StringTable[] data
	{
		get { return _data; }
	}

	private static StringTableDefineManager		_instance = null;

	public static StringTableDefineManager instance
	{
		get { return LoadInstance(); }
	}
	#endregion // Property

	#region Function

	/// <summary>
	/// Loads once from Resources; a failed load is retried on the next access.
	/// </summary>
	private static StringTableDefineManager LoadInstance()
	{
		if (_instance == null)
		{
			string path = "DefineResources/DataTable/StringTableDefine";
			_instance = Resources.Load(path, typeof(StringTableDefineManager)) as StringTableDefineManager;
		}
		return _instance;
	}

	/// <summary>
	/// The row id is the define's position in ClientMessageDefine. A missing table or row gives an
	/// empty string.
	/// </summary>
	public static string GetString(ClientMessageDefine define)
	{
		StringTableManager.StringTable row = GetData((int)define);
		if (row == null || row.text == null)
		{
			return string.Empty;
		}
		return row.text;
	}

	public static StringTableManager.StringTable GetData(int id)
	{
		if (instance == null)
		{
			return null;
		}

		foreach (StringTableManager.StringTable row in instance.data)
		{
			if (row != null && row.id == id)
			{
				return row;
			}
		}
		return null;
	}

	public static StringTableManager.StringTable GetDataAtIndex(int index)
	{
		if (instance != null && index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}
	#endregion // Function
}
