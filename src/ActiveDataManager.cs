using UnityEngine;

/// <summary>
/// Table of the lord's active skills, loaded for the current game language with Korean as the
/// fallback, and reloaded when the language changes.
/// </summary>
public class ActiveDataManager : ScriptableObject
{
	private static ActiveDataManager _instance;

	[SerializeField]
	private ActiveData[] _data = new ActiveData[0];

	public ActiveData[] data
	{
		get { return _data; }
	}

	public static ActiveDataManager instance
	{
		get { return LoadInstance(); }
	}

	private static ActiveDataManager LoadInstance()
	{
		if (_instance == null)
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if (_instance == null)
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);

			if (_instance != null)
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
		}
		return _instance;
	}

	private static ActiveDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// The Korean table is "activedata"; other languages add the enum name.
		string filename = language == VALRITOLanguage.Korean ? "activedata" : "activedata" + language.ToString();
		string pathAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable", filename);
		return ResourceManager.LoadResourceFromAssetBundle<ActiveDataManager>(pathAsset, filename);
	}

	/// <summary>
	/// The row of a lord skill id, or null when no row has it.
	/// </summary>
	public static ActiveData GetData(int lordSkillId)
	{
		foreach (ActiveData aData in instance.data)
		{
			if (aData.lordskillId == lordSkillId)
				return aData;
		}

		return null;
	}

	public static ActiveData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		else
			return null;
	}

	private void OnUnload()
	{
		if (_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}

		LoadInstance();
	}
}
