using UnityEngine;

/// <summary>
/// Loads a dungeon map for the stage: the map prefab named after the stage comes from the "Map"
/// bundle and is placed under the game stage. The missions of a map stand under objects named
/// after their DungeonMissionType; only the group of the chosen mission stays active.
/// </summary>
public class LoadGameMap
{
	private GameObject _mapObject = null;

	/// <summary>
	/// The map placed by the last successful load.
	/// </summary>
	public GameObject mapObject { get { return _mapObject; } }

	public LoadGameMap()
	{
	}

	/// <summary>
	/// Returns false when the stage has no map prefab. isCache keeps the prefab in the bundle
	/// cache; isUnload lets the bundle go after loading.
	/// </summary>
	public bool LoadGameMapToReadBinary(string stageName, DungeonMissionType missionType, bool isCache, bool isUnload)
	{
		if (string.IsNullOrEmpty(stageName))
			return false;

		string path = ResourceManager.GetAssetBundlePath("/Resources/Map", stageName, false);
		GameObject prefab = ResourceManager.LoadPrefabFromAssetBundle(path, stageName, isCache, isUnload);
		if (prefab == null)
		{
			Debug.LogError("LoadGameMap : no map prefab for stage " + stageName);
			return false;
		}

		_mapObject = Object.Instantiate(prefab) as GameObject;
		if (_mapObject == null)
			return false;

		_mapObject.name = stageName;
		if (GameStage.instance != null)
		{
			_mapObject.transform.parent = GameStage.instance.transform;
		}

		SelectMissionGroup(_mapObject.transform, missionType);
		_mapObject.SetActive(true);
		return true;
	}

	/// <summary>
	/// Direct children named after a DungeonMissionType are mission groups: the chosen one stays on
	/// and the others are switched off. A map without such groups is left as it is.
	/// </summary>
	private static void SelectMissionGroup(Transform map, DungeonMissionType missionType)
	{
		string selectedName = missionType.ToString();
		for (int i = 0; i < map.childCount; ++i)
		{
			Transform child = map.GetChild(i);
			if (System.Enum.IsDefined(typeof(DungeonMissionType), child.name) == false)
				continue;

			child.gameObject.SetActive(child.name == selectedName);
		}
	}
}
