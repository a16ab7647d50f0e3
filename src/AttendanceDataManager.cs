/*
 * Holds the attendance reward table as a ScriptableObject singleton that loads from the asset
 * bundle datatable the first time instance is read. Every static lookup goes through instance, so
 * the first such call triggers the load. SetAttendanceData can rebuild the table from nested
 * AttendanceInfo maps. SaveData and LoadData write it to and read it from a binary ES2 file, and a
 * separate JSON cache lives under a fixed name. Every path that rebuilds the table replaces the
 * _data array outright instead of editing rows in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttendanceDataManager : ScriptableObject {
    /// <summary>
    /// Key of the binary file that SaveData writes and LoadData reads.
    /// </summary>
    private static readonly string es2Identifier = "attendance.dat";
	/// <summary>
	/// Starts empty, so lookups see zero rows rather than null until the asset or a load fills it.
	/// </summary>
	[SerializeField] AttendanceData[] _data = new AttendanceData[0];
	public AttendanceData[] data
	{
		get { return _data; }
	}

	//싱글톤
	static AttendanceDataManager _instance;
	public static AttendanceDataManager instance
	{
		get 
		{
			return LoadInstance ();
		}
	}
	
	/// <summary>
	/// The load runs once and the result is cached. If the bundle load returns null, _instance
	/// stays null and the next access tries again.
	/// </summary>
	private static AttendanceDataManager LoadInstance()
	{
		if (_instance == null) 
		{
			string filePath = ResourceManager.GetAssetBundlePath ("/Resources/datatable", "attendancedata");
			_instance = ResourceManager.LoadResourceFromAssetBundle<AttendanceDataManager> (filePath, "attendancedata");
		}
		return _instance;
	}

	public static AttendanceData GetDataAtIndex(int index)
	{
		// Out-of-range indices, including negatives, return null instead of throwing.
		if (index >= 0 && index < AttendanceDataManager.instance.data.Length) 
		{
			return AttendanceDataManager.instance.data[index];
		}
		return null;
	}
	
	public static AttendanceData GetDataWithValue(int fieldNo, object value)
	{
		foreach (AttendanceData data in AttendanceDataManager.instance.data) 
		{
			object fieldValue = data.GetValueAtIndex(fieldNo);
			// Compares string forms, so an int 5 matches the string "5". A null value throws here.
			// The first match in table order wins.
			if (fieldValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	public static AttendanceData GetDataWithDay(int year, int month, int day)
	{
		foreach (AttendanceData data in AttendanceDataManager.instance.data)
        {
		    // attendanceYear packs two fields. Bits 8 to 23 go to the year and the low byte to the
		    // month, and each is passed through DataFunc.ConvertDecToHex before the compare. For a
		    // stored 0x00123405 the masks give 0x1234 and 0x05 before conversion.
		    int curYear = DataFunc.ConvertDecToHex((data.attendanceYear & 0x00ffff00) >> 8);   // 년
		    int curMonth = DataFunc.ConvertDecToHex(data.attendanceYear & 0x000000ff);         // 월
            
		    // The day is compared directly, with no conversion. The first row that matches all
		    // three values is returned.
		    if (curYear == year && curMonth == month && data.attendanceDate == day )
				return data;
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		AttendanceData[] datas = AttendanceDataManager.instance.data;
		for (int i=0; i<datas.Length; ++i)
		{
			var data = datas[i];
			// Null rows are skipped without shifting i, so the result is still an index into data.
			// A result of -1 means no match.
			if (data == null)
				continue;
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	public  bool SetAttendanceData(Dictionary<string, Dictionary<string, AttendanceInfo>> attendanceList)
	{
		int currentCount = AttendanceDataManager.instance.data.Length;

	    int count = 0, maxCount = 0;

	    // The first pass only counts inner entries across all outer maps, so the array can be
	    // sized exactly. Neither level's keys are used.
	    foreach (Dictionary<string, AttendanceInfo> info in attendanceList.Values )
	    {
	        foreach ( AttendanceInfo tmpInfo in info.Values )
	        {
	            ++maxCount;
	        }
	    }

        // The old table is discarded even when the new one is empty. An empty map gives zero rows.
        _data = new AttendanceData[maxCount];

        foreach (Dictionary<string, AttendanceInfo> info in attendanceList.Values)
	    {
            foreach ( AttendanceInfo tmpInfo in info.Values)
            {
                // Rows are filled in dictionary enumeration order, and GetDataAtIndex and
                // GetIndexWithValue later see that same order.
                _data[count] = new AttendanceData();

                // attend_no and attend_date are cast to byte, so values above 255 wrap. year_month
                // and several reward fields go through DataFunc.ConvertHexU32 instead.
                _data[count].attendanceNo = (byte)tmpInfo.attend_no;
                _data[count].attendanceYear = DataFunc.ConvertHexU32(tmpInfo.year_month);
                _data[count].attendanceDate = (byte)tmpInfo.attend_date;
                _data[count].attendanceGold = tmpInfo.reward_gold;
                _data[count].attendanceCash = tmpInfo.reward_jewelry;
                _data[count].attendanceManastone = tmpInfo.reward_manastone;
                _data[count].attendanceGene = DataFunc.ConvertHexU32(tmpInfo.reward_gene);
                _data[count].geneCount = tmpInfo.reward_count;
                _data[count].attendanceMonster = DataFunc.ConvertHexU32(tmpInfo.reward_monster);
                _data[count].monsterLevel = tmpInfo.reward_mon_level;
                _data[count].attendanceWp = tmpInfo.reward_friendship;
                _data[count].attendanceEquip = DataFunc.ConvertHexU32(tmpInfo.reward_equip);
                _data[count].attendanceItem = DataFunc.ConvertHexU32(tmpInfo.reward_item);
                _data[count].itemCount = tmpInfo.reward_item_count;
                _data[count].attendanceCapsule = DataFunc.ConvertHexU32(tmpInfo.reward_capsule);
                ++count;
            }
	    }

		return true;
	}

    /// <summary>
    /// Returns the saved version, or -1 when the file is missing or holds no rows. The current
    /// table is replaced by a new array of count rows read from the file.
    /// </summary>
    public static int LoadData()
    {
        int version = -1;
        if (!ES2.Exists(es2Identifier))
        {
            return version;
        }

        using ( ES2Reader reader = ES2Reader.Create(es2Identifier) )
        {
            // Fields are read in exactly the order and types that SaveData writes them. A change
            // to one method must be mirrored in the other, or every later value shifts.
            version = reader.Read<int>();

            int count = reader.Read<int>();
            // A zero row count returns -1 and leaves the current table untouched, because the new
            // array is only created after this check.
            if ( count == 0 )
            {
                return -1;
            }
            instance._data = new AttendanceData[count];
            for (int i = 0; i < count; ++i)
            {
                instance._data[i] = new AttendanceData();
                instance.data[i].attendanceNo = reader.Read<byte>();
                instance.data[i].attendanceYear = reader.Read<int>();
                instance.data[i].attendanceDate = reader.Read<byte>();
                instance.data[i].attendanceGold = reader.Read<int>();
                instance.data[i].attendanceCash = reader.Read<int>();
                instance.data[i].attendanceManastone = reader.Read<int>();
                instance.data[i].attendanceGene = reader.Read<int>();
                instance.data[i].geneCount = reader.Read<int>();
                instance.data[i].attendanceMonster = reader.Read<int>();
                instance.data[i].monsterLevel = reader.Read<int>();
                instance.data[i].attendanceWp = reader.Read<int>();
                instance.data[i].attendanceEquip = reader.Read<int>();
                instance.data[i].attendanceItem = reader.Read<int>();
                instance.data[i].itemCount = reader.Read<int>();
                instance.data[i].attendanceCapsule = reader.Read<int>();
            }
        }

        return version;
    }

    public static void SaveData(int version)
    {
        // The length is written right after the version so LoadData knows how many rows follow. A
        // null row throws while its fields are written.
        int length = instance.data.Length;
        using (ES2Writer writer = ES2Writer.Create(es2Identifier) )
        {
            writer.Write(version);
            writer.Write(length);
            for(int i=0;i<length;++i)
            {
                writer.Write(instance.data[i].attendanceNo);
                writer.Write(instance.data[i].attendanceYear);
                writer.Write(instance.data[i].attendanceDate);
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
            }
            writer.Save(false);
        }
    }

    /// <summary>
    /// Writes the whole table as JSON under the fixed cache name.
    /// </summary>
    public void SaveDataCache(){
		// JsonUtility로 리스트를 직렬화하면 안에 dictionary들은 serialize가 되지 않습니다.
		string json = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(json, fileName);
	}
	
	/// <summary>
	/// When no cache file exists, _data is left unchanged. Otherwise it is replaced by whatever the
	/// JSON holds.
	/// </summary>
	public void LoadDataCache(){
		string fileName = GetCacheFileName();
		
		if (!ES2.Exists (fileName))
			return;
		
		// JsonUtility로 리스트를 직렬화하면 안에 dictionary들은 serialize가 되지 않습니다.
		string json = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<AttendanceData[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	/// <summary>
	/// SaveDataCache, LoadDataCache and IsHaveDataCache all use this same name, so the three agree
	/// on one file.
	/// </summary>
	private string GetCacheFileName(){
		string fileName = "AttendanceDataJapan";
		
		return fileName;
	}
}
