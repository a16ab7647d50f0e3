/*
 * Exposes the culture reward table as a lazily loaded, per-language singleton asset. The first
 * read of instance loads the asset for the configured language, falls back to the Korean asset,
 * and subscribes OnUnload to language updates. OnUnload then drops the singleton and reloads it.
 * The static lookups scan data linearly, and the cache methods save or restore that array as JSON.
 */
using UnityEngine;


// -------------------------------------------------------------------------------------
// LaboratoryCultureReward.csv
// -------------------------------------------------------------------------------------
public class LaboratoryCultureRewardManager : ScriptableObject
{
	private static LaboratoryCultureRewardManager _instance = null;


	[SerializeField]
	private LaboratoryCultureReward[] _data = new LaboratoryCultureReward[0];


	public LaboratoryCultureReward[] data
	{
		get { return _data; }
	}


	public static LaboratoryCultureRewardManager instance
	{
		get { return LoadInstance(); }
	}


	static LaboratoryCultureRewardManager LoadInstance()
	{
		if (_instance == null)
		{
			// Tries the configured language first and falls back to the Korean table if that asset
			// is missing. If both loads fail, _instance stays null and the next access tries
			// again.
			_instance = CreateInstanceWithLanguage( GameConfig.instance.language );

			if (_instance == null)
			{
				_instance = CreateInstanceWithLanguage( VALRITOLanguage.Korean );
			}

			if (_instance != null)
			{
				EventGenerator.instance.OnUpdateLanguage += new EventGenerator.DelegateUpdateLanguage( _instance.OnUnload );
			}
		}

		return _instance;
	}

	static LaboratoryCultureRewardManager CreateInstanceWithLanguage( VALRITOLanguage language )
	{
		// Korean uses the bare table name, while any other language appends its enum name. The
		// same string serves as both the bundle name and the asset name.
		string assetName = ( language == VALRITOLanguage.Korean ? "laboratoryculturereward" : "laboratoryculturereward" + language.ToString() );
		string assetBundlePath = ResourceManager.GetAssetBundlePath( "/Resources/datatable", assetName );

		return ResourceManager.LoadResourceFromAssetBundle<LaboratoryCultureRewardManager>( assetBundlePath, assetName );
	}


	public static LaboratoryCultureReward GetData( int id )
	{
		// 검색해서 찾기
		foreach (LaboratoryCultureReward data in instance.data)
		{
			if (data.creatureId == id)
				return data;
		}

		return null;
	}


	public static LaboratoryCultureReward GetDataAtIndex( int index )
	{
		if (index >= 0 &&
			index < instance.data.Length )
			return instance.data[index];

		return null;
	}


	public static LaboratoryCultureReward GetDataWithValue( int fieldNo, object value )
	{
		foreach (LaboratoryCultureReward data in instance.data)
		{
			object field = data.GetValueAtIndex( fieldNo );

			// Matching is by text: a boxed int 7 and the string "7" both print "7" and match, so
			// the value's type need not equal the field's type.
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

			if (field.ToString() == value.ToString())
			{
				return n;
			}
		}

		return -1;
	}


	void OnUnload()
	{
		if (_instance != null)
		{
			// Removal must come before _instance is cleared, because the delegate is built from
			// _instance.OnUnload; delegate equality then finds the registered handler.
			EventGenerator.instance.OnUpdateLanguage -= new EventGenerator.DelegateUpdateLanguage( _instance.OnUnload );
			_instance = null;

			Resources.UnloadUnusedAssets();
		}

		// Reloads at once, so the table for the newly selected language is loaded and subscribed
		// again.
		LoadInstance();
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

		if (ES2.Exists( fileName ) == false)
			return;

		string dataString = ES2.Load<string>( fileName );
		_data = UtilFunc.JsonDeserialize<LaboratoryCultureReward[]>( dataString );
	}

	public bool IsHaveDataCache()
	{
		string fileName = this.GetCacheFileName();
		return ES2.Exists( fileName );
	}

	string GetCacheFileName()
	{
		string path = "LaboratoryCultureRewardJapan";
		return path;
	}
}
