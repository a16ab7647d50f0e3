/*
 * Loads the skill table in the configured language, or else Korean, and resolves skills and their
 * effects. A creature's skill slots are turned into skill rows. A skill's effect slots become rows
 * from SkillEffectTableManager, and the effect chance is scaled by skill level. Loading, reloading
 * on language change and the ES2 JSON cache follow the same pattern as the other table managers.
 */
using UnityEngine;
using System.Xml.Serialization;

public class SkillDataManager : ScriptableObject {
	private static SkillDataManager _instance;

	[SerializeField] private SkillData[] _data = new SkillData[0];

	/// <summary>
	/// Maps effect slot 0 to 3 onto effect01 to effect04; any other index keeps the -1 sentinel.
	/// </summary>
	public static SkillEffectTable GetEffectWithIndex( SkillData skill, int index )
	{
		int effectTableID = -1;

		switch (index) {
		case 0:
			effectTableID = skill.effect01;
			break;
		case 1:
			effectTableID = skill.effect02;
			break;
		case 2:
			effectTableID = skill.effect03;
			break;
		case 3:
			effectTableID = skill.effect04;
			break;
		default:
			break;
		}
		
		// An effect id of -1, whether from a bad index or from the row itself, returns null
		// without a lookup.
		if( effectTableID != -1 )
			return SkillEffectTableManager.GetData(effectTableID);
		
		return null;
	}

	/// <summary>
	/// Prefers the effect row's chance when that row exists and its chance passes
	/// Global.IsValidValue; otherwise it uses the skill's own chance.
	/// </summary>
	public static float GetEffectChance( SkillData skillData, byte skillLevel, SkillEffectTable skillEffectData )
	{
		if( skillEffectData != null && Global.IsValidValue(skillEffectData.effectChance) ) {

			// A negative factor is clamped to 0. For example, chance 0.3 with factor 0.05 at level
			// 3 gives 0.3 + 2 × 0.05 = 0.4, and level 1 always gives the base chance.
			float factor = skillEffectData.effectChanceFactor < 0f ? 0f : skillEffectData.effectChanceFactor;

			return skillEffectData.effectChance + (float)(skillLevel-1) * factor;
		}
		else {

			// When the skill row also has no valid chance, the result is 1.
			if( Global.IsInvalidValue(skillData.effectChance) )
				return 1f;

			float factor = skillData.effectChanceFactor < 0f ? 0f : skillData.effectChanceFactor;

			return skillData.effectChance + (float)(skillLevel-1) * factor;
		}
	}

	/// <summary>
	/// Slots 0 to 4 map to skill0 to skill4; other indices and unmatched skill ids return null.
	/// </summary>
	public static SkillData GetDataAtIndexInCreatureData( CreatureData creatureData, int index )
	{
		switch (index) {
		case 0:
			return GetData(creatureData.skill0);
		case 1:
			return GetData(creatureData.skill1);
		case 2:
			return GetData(creatureData.skill2);
		case 3:
			return GetData(creatureData.skill3);
		case 4:
			return GetData(creatureData.skill4);
		default:
			return null;
		}
	}

	#region Property

	public SkillData[] data {
		get { return _data; }
	}

	public static SkillDataManager instance {
		get { return LoadInstance(); }
	}

	#endregion // Property

	private static SkillDataManager LoadInstance() {
		if (_instance == null) {
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if (_instance == null)
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			if (_instance != null) {
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}

		return _instance;
	}
	
	private static SkillDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// This manager lowercases the language name before appending it, unlike the other table
		// managers; Korean uses the bare "skilldata".
		string resourceName = (language == VALRITOLanguage.Korean) ? "skilldata" : "skilldata" + language.ToString().ToLower();
		string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", resourceName, false);
		return ResourceManager.LoadResourceFromAssetBundle<SkillDataManager>(assetPath, resourceName, false, false);
	}

	public static SkillData GetData(int id) {
		foreach (SkillData data in instance.data) {
			if (data.skillId == id) {
				return data;
			}
		}
		return null;
	}

	public static SkillData GetDataAtIndex(int index) {
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	public static SkillData GetDataWithValue(int fieldNo, object value) {
		foreach (SkillData data in instance.data) {
			object tmpValue = data.GetValueAtIndex(fieldNo);
			if (tmpValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value) {
		for (int i = 0; i < instance.data.Length; i++) {
			SkillData data = instance.data[i];
			if (data == null) continue;
			object tmpValue = data.GetValueAtIndex(fieldNo);
			if (tmpValue.ToString() == value.ToString()) {
				return i;
			}
		}
		return -1;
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

	
	#region DataCache


	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);
		string cacheFileName = GetCacheFileName();
		ES2.Save(json, cacheFileName);
	}

	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		
		if( !ES2.Exists( cacheFileName ) ) 
			return;

		string strJson = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<SkillData[]>(strJson);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}

	private string GetCacheFileName()
	{
		string cacheName = "SkillDataJapan";
		return cacheName;
	}

	
	#endregion //DataCache =============================================================================
}
