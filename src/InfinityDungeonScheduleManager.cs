/*
 * Holds the infinity dungeon schedule rows in a lazily loaded singleton and maps dungeon ids to
 * stage ids. Rows can come from the asset bundle, from SetScheduleData, or from a JSON cache
 * stored in ES2 under a path below Global.defaultDataPath. LoadDataCacheFast reads the same cache
 * as LoadDataCache but walks the JSON tokens by hand, filling only the seven named fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

public class InfinityDungeonScheduleManager : ScriptableObject
{
	private static InfinityDungeonScheduleManager _instance;

	[SerializeField]
	private InfinityDungeonSchedule[] _data = new InfinityDungeonSchedule[0];

	/// <summary>
	/// Reads this object's own rows, not the static instance. It returns the stageId of the first
	/// row with the given dgId, or -1.
	/// </summary>
	public int GetStageID(int dungeonId)
	{
		for(int i=0; i<this.data.Length; ++i)
		{
			if(this.data[i].dgId == dungeonId)
				return this.data[i].stageId;
		}
		return -1;
	}

	public InfinityDungeonSchedule[] data
	{
		get { return _data; }
	}
	public static InfinityDungeonScheduleManager instance
	{
		get { return LoadInstance(); }
	}
	
	private static InfinityDungeonScheduleManager LoadInstance()
	{
		if(_instance == null)
		{
			string pathAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable", "infinitydungeonschedule");
			_instance = ResourceManager.LoadResourceFromAssetBundle<InfinityDungeonScheduleManager>(pathAsset, "infinitydungeonschedule");
		}
		return _instance;
	}

	public static InfinityDungeonSchedule GetData(int id)
	{
		foreach(InfinityDungeonSchedule aData in instance.data)
		{
			if(aData.dgId == id)	return aData;
		}

		return null;
	}

	public static InfinityDungeonSchedule GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		else
			return null;
	}
	
	public static InfinityDungeonSchedule GetDataWithValue(int fieldNo, object value)
	{
		foreach(InfinityDungeonSchedule aData in instance.data)
		{
			object itemValue = aData.GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return aData;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		InfinityDungeonSchedule[] array = instance.data;
		for(int i = 0; i < array.Length; ++i)
		{
			if(array[i] == null)	continue;
			object itemValue = array[i].GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return i;
		}

		return -1;
	}

	#region Save Data Cache
	/// <summary>
	/// Stores the caller's array itself, so later changes the caller makes to it show through here.
	/// </summary>
	public void SetScheduleData(InfinityDungeonSchedule[] data)
	{
		this._data = data;
	}

	public void SaveDataCache()
	{
		string dataString = UtilFunc.JsonSerialize(this._data);
		string filename = GetCacheFileName();
		ES2.Save(dataString, filename);
	}

	public void LoadDataCache()
	{
		string filename = GetCacheFileName();

		if (!ES2.Exists(filename))
			return;

		string dataString = ES2.Load<string>(filename);
		this._data = UtilFunc.JsonDeserialize<InfinityDungeonSchedule[]>(dataString);
	}

	public void LoadDataCacheFast()
	{
		string filename = GetCacheFileName();

		if(!ES2.Exists(filename)) return;

		string dataString = ES2.Load<string>(filename);

		var stringReader = new StringReader(dataString);
		var jsonReader = new JsonTextReader(stringReader);
		List<InfinityDungeonSchedule> data = new List<InfinityDungeonSchedule>();
		string name = String.Empty;
		// Finds the first array, then builds one row per object and adds it when that object's
		// EndObject token arrives. Tokens outside objects are skipped.
		while (jsonReader.Read())
		{
			if (jsonReader.TokenType == JsonToken.StartArray)
			{
				while (jsonReader.Read())
				{
					if (jsonReader.TokenType == JsonToken.StartObject)
					{
						var tb = new InfinityDungeonSchedule();
						while (jsonReader.Read())
						{
							if (jsonReader.TokenType == JsonToken.EndObject)
							{
								data.Add(tb);
								break;
							}
							// After a property name, the next token is read as its value and
							// routed by name. Unknown names fall through the switch and leave the
							// defaults.
							if (jsonReader.TokenType == JsonToken.PropertyName)
							{
								name = jsonReader.Value.ToString();
							}
							if (jsonReader.Read())
							{
								// For example, {"dgId":5,"stageId":12} sets dgId to 5 and stageId
								// to 12, while the other fields keep their defaults. Convert
								// narrows the reader's integer values, so a value outside 0 to 255
								// for a byte field throws OverflowException.
								switch (name)
								{
								case "stageMonth":
									tb.stageMonth = Convert.ToByte(jsonReader.Value);
									break;
								case "dgId":
									tb.dgId = Convert.ToInt32(jsonReader.Value);
									break;
								case "stageId":
									tb.stageId = Convert.ToInt32(jsonReader.Value);
									break;
								case "endTurn":
									tb.endTurn = Convert.ToByte(jsonReader.Value);
									break;
								case "extraLevel":
									tb.extraLevel = Convert.ToInt32(jsonReader.Value);
									break;
								case "extraSkillLevel":
									tb.extraSkillLevel = Convert.ToByte(jsonReader.Value);
									break;
								case "monsterFirstTurn":
									tb.monsterFirstTurn = Convert.ToByte(jsonReader.Value);
									break;
								}
							}
						}
					}
				}
			}
		}

		// The array is replaced only after parsing ends, so the old rows stay in place until then.
		this._data = data.ToArray();
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	private string GetCacheFileName()
	{
		string filename = "InfinityDungeonScheduleJapan";
		// Unlike the other tables, the key is prefixed with Global.defaultDataPath and a slash.
		filename = string.Format("{0}/{1}", Global.defaultDataPath, filename);
		return filename;
	}
	#endregion
}
