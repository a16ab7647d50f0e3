/*
 * Keeps the guild attendance reward rows in a lazily loaded ScriptableObject and offers three ways
 * to refill them: a binary ES2 file with a version header, a list of server reward entries, or a
 * JSON cache. LoadData and SaveData share one field order, so a change to either must be mirrored
 * in the other, or later fields read shifted values. LoadData and SaveData work on the static
 * instance, while SetGuildAttedanceData and the cache methods work on the object they are called
 * on.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildAttendanceDataManager : ScriptableObject
{
	private static GuildAttendanceDataManager _instance;

	[SerializeField]
	private GuildAttendanceData[] _data = new GuildAttendanceData[0];


	#region Load & Write

	/// <summary>
	/// Names the binary ES2 file used by LoadData and SaveData, which is separate from the JSON
	/// cache key.
	/// </summary>
	static readonly string es2Identifier = "guildattendancedata.dat";

	/// <summary>
	/// Returns the stored version, or -1 when the file is missing or holds zero rows. In the zero
	/// case the current rows are left untouched.
	/// </summary>
	public static int LoadData ()
	{
		int version = -1;
		if (!ES2.Exists (es2Identifier))		return version;

		using (ES2Reader reader = ES2Reader.Create(es2Identifier))
		{
			version = reader.Read<int> ();
			int itemCount = reader.Read<int>();
			if (itemCount == 0)		return -1;

			// Existing row objects are reused when the count matches the current array, so a
			// same-size reload overwrites them in place. Otherwise a new array and new rows are
			// created.
			bool isNew = (instance._data.Length != itemCount) ? true : false;
			if (isNew) instance._data = new GuildAttendanceData[itemCount];

			for (int i = 0; i < itemCount; ++i)
			{
				if (isNew) instance.data[i] = new GuildAttendanceData();

				instance.data[i].guildAttendanceNo		= reader.Read<byte>();
				instance.data[i].attendanceGold			= reader.Read<int>();
				instance.data[i].attendanceCash			= reader.Read<int>();
				instance.data[i].attendanceManastone	= reader.Read<int>();
				instance.data[i].attendanceGene			= reader.Read<int>();
				instance.data[i].geneCount				= reader.Read<int>();
				instance.data[i].attendanceMonster		= reader.Read<int>();
				instance.data[i].monsterLevel			= reader.Read<int>();
				instance.data[i].attendanceWp			= reader.Read<int>();
				instance.data[i].attendanceEquip		= reader.Read<int>();
				instance.data[i].attendanceItem			= reader.Read<int>();
				instance.data[i].itemCount				= reader.Read<int>();
				instance.data[i].attendanceCapsule		= reader.Read<int>();
				instance.data[i].attendanceEnergy		= reader.Read<int>();
			}
		}

		return version;
	}

	/// <summary>
	/// Writes the version, then the row count, then each row's fields in exactly the order LoadData
	/// reads them.
	/// </summary>
	public static void SaveData (int version)
	{
		int itemCount = instance.data.Length;
		using (ES2Writer writer = ES2Writer.Create(es2Identifier))
		{
			writer.Write(version);
			writer.Write(itemCount);
			
			for (int i = 0; i < itemCount; ++i)
			{
				writer.Write(instance.data[i].guildAttendanceNo);
				writer.Write(instance.data[i].attendanceGold);
				writer.Write(instance.data[i].attendanceCash);
				writer.Write(instance.data[i].attendanceManastone);
				writer.Write(instance.data[i].attendanceGene);
				writer.Write(instance.data[i].geneCount);
				writer.Write(instance.data[i].attendanceMonster);
				writer.Write(instance.data[i].monsterLevel);
				writer.Write(instance.data[i].attendanceWp);
				writer.Write(instance.data[i].attendanceEquip);
				writer.Write(instance.data[i].attendanceItem);
				writer.Write(instance.data[i].itemCount);
				writer.Write(instance.data[i].attendanceCapsule);
				writer.Write(instance.data[i].attendanceEnergy);
			}

			writer.Save(false);
		}
	}
	#endregion
	
	/// <summary>
	/// Rebuilds the rows from server entries and returns false only for a null list. An empty list
	/// gives an empty array and returns true.
	/// </summary>
	public bool SetGuildAttedanceData(List<AttendanceGuildInfo> attendancelist)
	{
		if(attendancelist == null)		return false;
		
		// The first pass counts the non-null entries so the array has no empty slots. The second
		// pass uses j as a separate write index, so entries [a, null, b] fill _data[0] and
		// _data[1].
		int i = 0;
		foreach(AttendanceGuildInfo guildInfo in attendancelist)
		{
			if(guildInfo != null)
				i++;
		}
		
		_data = new GuildAttendanceData[i];
		
		int j = 0;
		for (i = 0; i < attendancelist.Count; ++i)
		{
			AttendanceGuildInfo guildInfo = attendancelist[i];
			if (guildInfo == null)	continue;

			_data[j] = new GuildAttendanceData();
			// The cast keeps only the low 8 bits, so an attend_count of 300 would be stored as 44.
			_data[j].guildAttendanceNo			= (byte) guildInfo.attend_count;
			_data[j].attendanceGold				= guildInfo.reward_gold;
			_data[j].attendanceCash				= guildInfo.reward_jewelry;
			_data[j].attendanceManastone		= guildInfo.reward_manastone;
			// The gene, monster, equip, item and capsule fields go through DataFunc.ConvertHexU32,
			// while the other fields are copied as they are.
			_data[j].attendanceGene				= DataFunc.ConvertHexU32(guildInfo.reward_gene);
			_data[j].geneCount					= guildInfo.reward_count;
			_data[j].attendanceMonster			= DataFunc.ConvertHexU32(guildInfo.reward_monster);
			_data[j].monsterLevel				= guildInfo.reward_mon_level;
			_data[j].attendanceWp				= guildInfo.reward_friendship;
			_data[j].attendanceEquip			= DataFunc.ConvertHexU32(guildInfo.reward_equip);
			_data[j].attendanceItem				= DataFunc.ConvertHexU32(guildInfo.reward_item);
			_data[j].itemCount					= guildInfo.reward_item_count;
			_data[j].attendanceCapsule			= DataFunc.ConvertHexU32(guildInfo.reward_capsule);
			_data[j].attendanceEnergy			= guildInfo.reward_stamina;
			j++;
		}
		
		return true;
	}		
	
	public GuildAttendanceData[] data
	{
		get { return _data; }
	}
	public static GuildAttendanceDataManager instance
	{
		get { return LoadInstance(); }
	}
	
	private static GuildAttendanceDataManager LoadInstance()
	{
		if( _instance == null )
		{
			string pathAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable", "guildattendancedata");
			_instance = ResourceManager.LoadResourceFromAssetBundle<GuildAttendanceDataManager>(pathAsset, "guildattendancedata");
		}
		return _instance;
	}


	public static GuildAttendanceData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		else
			return null;
	}

	public static GuildAttendanceData GetDataWithValue(int fieldNo, object value)
	{
		foreach(GuildAttendanceData aData in instance.data)
		{
			object itemValue = aData.GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return aData;
		}
		
		return null;
	}
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		GuildAttendanceData[] array = instance.data;
		for(int i = 0; i < array.Length; ++i)
		{
			if(array[i] == null)	continue;
			object itemValue = array[i].GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return i;
		}

		return -1;
	}

	#region Save Data Cache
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
		this._data = UtilFunc.JsonDeserialize<GuildAttendanceData[]>(dataString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	/// <summary>
	/// The key is fixed, so every save replaces the same ES2 entry.
	/// </summary>
	private string GetCacheFileName()
	{
		string filename = "GuildAttendanceDataJapan";
		return filename;
	}
	#endregion
}
