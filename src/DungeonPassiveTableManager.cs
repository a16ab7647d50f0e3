/*
 * Keeps one table of per-dungeon passive skill rows, loaded through ResourceManager on the first
 * call to any static lookup and reused after that. Each row has five skill slots, and each slot
 * pairs a skill id with a target code. SkillTarget and SkillId turn a slot index into those two
 * fields, so both GetSkillIds overloads can loop over the slots instead of naming each field. The
 * cache methods replace the rows with a JSON copy stored under a fixed name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[System.SerializableAttribute]
public class DungeonPassiveTableManager: ScriptableObject {
	private static DungeonPassiveTableManager _instance;
	
	public DungeonPassiveTable[] data { get { return this._data; } }
	[SerializeField]
	private DungeonPassiveTable[] _data = new DungeonPassiveTable[0];
	
	/// <summary>
	/// Calls LoadInstance on every access. A successful load is kept and reused, but a load that
	/// returns null leaves the field null and is tried again on the next access.
	/// </summary>
	public static DungeonPassiveTableManager instance { get { return LoadInstance(); } }


    #region Helper functions
    /// <summary>
    /// Collects skill ids from every row whose dgId matches, in table order and then slot order,
    /// and keeps duplicates. A slot is skipped when either its target or its id is judged invalid.
    /// The result is an empty list when no row matches.
    /// </summary>
    public static List<int> GetSkillIds(int curDungeonId)
    {
        List<int> ret = new List<int>();
        foreach(DungeonPassiveTable t in instance.data)
        {
            if (t.dgId != curDungeonId)
                continue;
            for(int i = 0; i < 5; ++i)
            {
                byte target = SkillTarget(t, i);
                if (Global.IsInvalidValue(target))
                    continue;
                int skillId = SkillId(t, i);
                if (Global.IsInvalidValue(skillId))
                    continue;
                ret.Add(skillId);
            }
            
        }
        return ret;
    }
    /// <summary>
    /// Works like the overload above, but keeps a slot only when its target code fits the character
    /// type: code 0 keeps it only for Player, 1 only for Monster, 2 for either, and any other code
    /// for neither. For example, a slot with target 1 is returned for Monster and dropped for
    /// Player.
    /// </summary>
    public static List<int> GetSkillIds(CharacterType player, int curDungeonId)
    {
        List<int> ret = new List<int>();
        foreach (DungeonPassiveTable t in instance.data)
        {
            if (t.dgId != curDungeonId)
                continue;
            for (int i = 0; i < 5; ++i)
            {
                byte target = SkillTarget(t, i);
                if (Global.IsInvalidValue(target))
                    continue;
                int skillId = SkillId(t, i);
                if (Global.IsInvalidValue(skillId))
                    continue;
                switch(target)
                {
                    case 0: //플레이어
                        if (player == CharacterType.Player)
                            ret.Add(skillId);
                        break;
                    case 1: //몬스터
                        if (player == CharacterType.Monster)
                            ret.Add(skillId);
                        break;
                    case 2: //둘다
                        ret.Add(skillId);
                        break;
					default:
						break;
                }                
            }

        }
        return ret;
    }
    /// <summary>
    /// Maps slot index 0 to 4 onto the first to fifth target field. Any other index gives 255.
    /// </summary>
    public static byte SkillTarget(DungeonPassiveTable table, int index)
    {
        switch (index)
        {
            case 0:
                return table.skill01Target;
            case 1:
                return table.skill02Target;
            case 2:
                return table.skill03Target;
            case 3:
                return table.skill04Target;
            case 4:
                return table.skill05Target;
            default:
                return 255;
        }
    }
    /// <summary>
    /// Uses the same index mapping as SkillTarget. Any other index gives -1.
    /// </summary>
    public static int SkillId(DungeonPassiveTable table, int index)
    {
        switch (index)
        {
            case 0:
                return table.skill01;
            case 1:
                return table.skill02;
            case 2:
                return table.skill03;
            case 3:
                return table.skill04;
            case 4:
                return table.skill05;
            default:
                return -1;
        }
    }

        #endregion
        #region Create/Load

        private static DungeonPassiveTableManager LoadInstance()
        {
            if (_instance == null)
            {
                string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "dungeonpassivetable");
                _instance = ResourceManager.LoadResourceFromAssetBundle<DungeonPassiveTableManager>(path, "dungeonpassivetable");
            }
            return _instance;
        }

        /// <summary>
        /// Returns the first row whose dgId equals id, or null. GetSkillIds, by contrast, reads
        /// every row for the dungeon.
        /// </summary>
        public static DungeonPassiveTable GetData(int id)
    {
        foreach(DungeonPassiveTable t in instance.data)
        {
            if (t.dgId == id)
                return t;
        }

        return null;
    }
    
    public static DungeonPassiveTable GetDataAtIndex(int index)
    {
        if(index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
		
		return null;
	}
	
	/// <summary>
	/// Compares the string forms of the field and of value, so an int 3 matches a field holding 3
	/// whatever its numeric type. The first match in table order wins.
	/// </summary>
	public static DungeonPassiveTable GetDataWithValue(int fieldNo, object value) {

		foreach(DungeonPassiveTable t in instance.data) {
			object fieldValue = t.GetValueAtIndex(fieldNo);
			if( fieldValue.ToString() == value.ToString() ) {
				return t;
			}
		}
		
		return null;
	}
		
	/// <summary>
	/// Uses the same string comparison but returns the array position. Null rows are skipped, and
	/// -1 means no match.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value) {
		for(int i = 0; i < instance.data.Length; ++i) {
			if(instance.data[i] == null)
				continue;
			object fieldValue = instance.data[i].GetValueAtIndex(fieldNo);
			if( fieldValue.ToString() == value.ToString() ) {
				return i;
			}
		}
		
		return -1;
	}


	#region Cache
	public void SaveDataCache() {
		string jsonString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();

		ES2.Save(jsonString, filename);
	}

	/// <summary>
	/// When no cache entry exists, the current rows are left as they are. Otherwise the whole array
	/// is replaced.
	/// </summary>
	public void LoadDataCache() {
		string filename = GetCacheFileName();

		if ( ES2.Exists(filename) == false ) {
			return;
		}

		string jsonString = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<DungeonPassiveTable[]>(jsonString);
	}

	public bool IsHaveDataCache() {
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	/// <summary>
	/// The name is a constant, so every instance saves to and reads from the same entry.
	/// </summary>
	string GetCacheFileName() {
		string filename = "DungeonPassiveTableJapan";
		return filename;
	}
	#endregion
	#endregion
}
