/*
 * Loads the set mod table singleton from an asset bundle on first use and offers static lookups
 * over its rows, either by position or by a field's value. The rows can be saved as JSON under a
 * language-specific name and loaded back, which replaces the array that came from the bundle.
 */
using UnityEngine;
using CsvHelper;

public class SetModTableManager : ScriptableObject {

	#region Variables (private)

	private static SetModTableManager _instance;

	[SerializeField]
	private SetModTable[] _data  = new SetModTable[0];

	#endregion Variables (private)

	#region Properties (public)

	public SetModTable[] data { get { return _data; } }
	public static SetModTableManager instance { get { return LoadInstance(); } }

	#endregion Properties (public)

	#region Functions (private)

	private static SetModTableManager LoadInstance()
	{
		// Loading is tried again on every access while the stored instance is still null, so a
		// failed load is not remembered.
		if( _instance == null ) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable" , "setmodtable" , false );
			_instance = ResourceManager.LoadResourceFromAssetBundle<SetModTableManager>(path, "setmodtable" , false , false );
		}

		return _instance;
	}

	#endregion Functions (private)

	#region Functions (public)

	public static SetModTable GetDataAtIndex( int index ) {
		if( index >= 0 && index < instance.data.Length ) {
			return instance.data[ index ];
		}
		return null;
	}

	public static SetModTable GetDataWithValue( int fieldNo , object value ) {
		foreach (SetModTable info in instance.data) {
			object other = info.GetValueAtIndex(fieldNo);
			// Both sides are compared as text, so an int field holding 12 matches a value of 12 or
			// "12"; the first matching row is returned.
			if (other.ToString() == value.ToString()) {
				return info;
			}
		}
		return null;
	}

	public static int GetIndexWithValue( int fieldNo , object value ) {
		SetModTable[] table = instance.data;
		for (int index = 0; index < table.Length; ++index) {
			SetModTable info = table[index];
			// Null rows are skipped but still counted, so the returned index lines up with
			// GetDataAtIndex.
			if( info == null )
				continue;
			object other = info.GetValueAtIndex(fieldNo);
			if (other.ToString() == value.ToString()) {
				return index;
			}
		}
		return -1;
	}

	public void SaveDataCache() {
		string data = UtilFunc.JsonSerialize( _data );
		string fileName = GetCacheFileName();
		ES2.Save(data, fileName);
	}

	public void LoadDataCache() {
		string fileName = GetCacheFileName();
		// Without a saved file the current rows are kept unchanged.
		if( ES2.Exists( fileName ) == false )
			return;
		string data = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<SetModTable[]>( data );
	}

	public bool IsHaveDataCache() {
		string fileName = GetCacheFileName();
		return ES2.Exists( fileName );
	}
	
	private string GetCacheFileName() {
		string filename = string.Format("SetModTable{0}" , GameConfig.instance.language.ToString() );
		return filename;
	}

	#endregion Functions (public)
}
