using UnityEngine;

/// <summary>
/// Reads the sub mission data that a dungeon map prefab carries, without starting the stage:
/// for example the party conditions a challenge mission sets before the dungeon may be entered.
/// </summary>
public class LoadSubDataManager
{
	public LoadSubDataManager()
	{
	}
	
	/// <summary>
	/// The party conditions of the map's mission: a required character, a job type and a level
	/// cap, from its SubSetOffensive mission. The missions of a map stand under an object named
	/// after their DungeonMissionType; a map without one is searched whole. Without such a mission
	/// the info says that nothing needs to be compared.
	/// </summary>
	public void CheckIntoEnterDungeonClear(string mapPrefab, DungeonMissionType questType, out completedMissonInfo missionInfo)
	{
		missionInfo = new completedMissonInfo();
		missionInfo.jobType = JobType.None;
		missionInfo.level = -1;
		missionInfo.characterID = -1;
		missionInfo.IsUsingLordSkill = false;
		
		if (string.IsNullOrEmpty(mapPrefab)) return;
		
		string path = ResourceManager.GetAssetBundlePath("/Resources/Map", mapPrefab, false);
		GameObject map = ResourceManager.LoadPrefabFromAssetBundle(path, mapPrefab, false, true);
		if (map == null) return;
		
		SubSetOffensive mission = FindMission(map, questType);
		if (mission == null) return;
		
		missionInfo.jobType = mission.GetJobType;
		missionInfo.level = (mission.GetLimitLevel == 0) ? -1 : mission.GetLimitLevel;
		missionInfo.characterID = (mission.GetSpecialPlayerID == 0) ? -1 : mission.GetSpecialPlayerID;
	}
	
	private static SubSetOffensive FindMission(GameObject map, DungeonMissionType questType)
	{
		Transform group = FindChild(map.transform, questType.ToString());
		SubSetOffensive[] missions = (group != null)
			? group.GetComponentsInChildren<SubSetOffensive>(true)
			: map.GetComponentsInChildren<SubSetOffensive>(true);
		
		return (missions != null && missions.Length > 0) ? missions[0] : null;
	}
	
	private static Transform FindChild(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name) return child;
			
			Transform found = FindChild(child, name);
			if (found != null) return found;
		}
		return null;
	}
}
