/*
 * Exposes the time zone table as a singleton asset loaded from an asset bundle on first access. It
 * offers linear lookups by timeZoneIdx, by position and by any column's text value, plus JSON save
 * and restore of the row array under a fixed cache name.
 */
using UnityEngine;


// -------------------------------------------------------------------------------------
// LaboratoryTimezone.csv
// -------------------------------------------------------------------------------------
public class LaboratoryTimeZoneManager : ScriptableObject
{
	private static LaboratoryTimeZoneManager _instance = null;


	[SerializeField]
	private LaboratoryTimeZone[] _data = new LaboratoryTimeZone[0];


	public LaboratoryTimeZone[] data
	{
		get { return _data; }
	}


	public static LaboratoryTimeZoneManager instance
	{
		get { return LoadInstance(); }
	}


	static LaboratoryTimeZoneManager LoadInstance()
	{
		// Loads only when no instance is cached; a failed load leaves _instance null, so every
		// later access retries the load.
		if (_instance == null)
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath( "/Resources/datatable", "laboratorytimezone" );
			_instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryTimeZoneManager>( assetBundlePath, "laboratorytimezone" );
		}

		return _instance;
	}


	public static LaboratoryTimeZone GetData( int id )
	{
		// 검색해서 찾기
		foreach (LaboratoryTimeZone data in instance.data)
		{
			// timeZoneIdx is a byte, so an id outside 0 to 255 never matches and the call returns
			// null.
			if (data.timeZoneIdx == id)
				return data;
		}

		return null;
	}


	public static LaboratoryTimeZone GetDataAtIndex( int index )
	{
		if (index >= 0 &&
			index < instance.data.Length )
			return instance.data[index];

		return null;
	}


	public static LaboratoryTimeZone GetDataWithValue( int fieldNo, object value )
	{
		foreach (LaboratoryTimeZone data in instance.data)
		{
			object field = data.GetValueAtIndex( fieldNo );

			if (field.ToString() == value.ToString())
			{
				return data;
			}
		}

		return null;
	}


	public static int GetIndexWithValue( int fieldNo, object value )
	{
		for (int n = 0; n < instance.data.Length; ++n)
		{
			if (instance.data[n] == null)
				continue;

			object field = instance.data[n].GetValueAtIndex( fieldNo );

			// Rows are compared by the text of the field and the value, so
			// GetIndexWithValue(LaboratoryTimeZone.iStartHour, 9) finds the first row whose
			// startHour prints as "9".
			if (field.ToString() == value.ToString())
			{
				return n;
			}
		}

		return -1;
	}


	public void SaveDataCache()
	{
		string dataString = UtilFunc.JsonSerialize( _data );
		string fileName = this.GetCacheFileName();
		ES2.Save<string>( dataString, fileName );
	}

	public void LoadDataCache()
	{
		string fileName = this.GetCacheFileName();

		// With no cache file, _data keeps whatever the asset loaded; otherwise the cached array
		// replaces it entirely.
		if (ES2.Exists( fileName ) == false)
			return;

		string dataString = ES2.Load<string>( fileName );
		_data = UtilFunc.JsonDeserialize<LaboratoryTimeZone[]>( dataString );
	}

	public bool IsHaveDataCache()
	{
		string fileName = this.GetCacheFileName();
		return ES2.Exists( fileName );
	}

	string GetCacheFileName()
	{
		string path = "LaboratoryTimeZoneJapan";
		return path;
	}
}
