/*
 * Holds the daily rows of short-term attendance events as a ScriptableObject singleton. Rows come
 * from the asset bundle on first access, from a list of ShortTermAttendanceDataInfo through
 * SetShortTermAttendanceData, from a binary ES2 file through LoadData, or from a JSON cache.
 * GetShortAttendanceData gathers the rows of one popup, using the popupCode and dueDays of a
 * ShortAttendPopup row. SaveData and LoadData must agree field for field on order and type.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShortAttendDataManager : ScriptableObject {
    /// <summary>
    /// Key of the binary file that SaveData writes and LoadData reads.
    /// </summary>
    private static readonly string es2Identifier = "shorttermattendancedata.dat";
    [SerializeField] ShortAttendData[] _data = new ShortAttendData[0];
	public ShortAttendData[] data
	{
		get { return _data; }
	}

	//싱글톤
	static ShortAttendDataManager _instance;
	public static ShortAttendDataManager instance
	{
		get 
		{
			return LoadInstance ();
		}
	}
	
	private static ShortAttendDataManager LoadInstance()
	{
		if (_instance == null) 
		{
			string filePath = ResourceManager.GetAssetBundlePath ("/Resources/datatable", "shortattenddata");
			_instance = ResourceManager.LoadResourceFromAssetBundle<ShortAttendDataManager> (filePath, "shortattenddata");
		}
		return _instance;
	}

	public static ShortAttendData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < ShortAttendDataManager.instance.data.Length) 
		{
			return ShortAttendDataManager.instance.data[index];
		}
		return null;
	}

	public static ShortAttendData GetDataWithValue(int fieldNo, object value)
	{
		foreach (ShortAttendData data in ShortAttendDataManager.instance.data) 
		{
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	public ShortAttendData[] GetShortAttendanceData(ShortAttendPopup popupdata)
	{
		// At most dueDays rows are collected, and they are taken in table order, not sorted by
		// dayNo.
		ShortAttendData[] result = new ShortAttendData[popupdata.dueDays];
		int addidx = 0;
		for (int i=0; i<data.Length; ++i)
		{
			// Matching rows are copied in order until the result is full, and any later matches
			// are ignored.
			if(data[i].popupCode == popupdata.popupCode)
			{
				result[addidx] = data[i];
				addidx++;
				if (addidx >= result.Length)
					break;
			}
		}

		// When matches run out early, a shorter copy is returned instead of the full-size array.
		if (addidx < result.Length -1)
		{
			ShortAttendData[] shortResult = new ShortAttendData[addidx+1];
			for (int i=0; i<shortResult.Length; ++i)
			{
				shortResult[i] = result[i];
			}

			return shortResult;
		}

		return result;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ShortAttendData[] datas = ShortAttendDataManager.instance.data;
		for (int i=0; i<datas.Length; ++i)
		{
			var data = datas[i];
			if (data == null)
				continue;
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	public bool SetShortTermAttendanceData(List<ShortTermAttendanceDataInfo> attendanceList)
	{
		// A null list returns false and keeps the current table.
		if (attendanceList == null)
			return false;

		int count = 0;
		// An empty list leaves zero rows and still returns true.
		_data = new ShortAttendData[attendanceList.Count];
		foreach (ShortTermAttendanceDataInfo info in attendanceList)
		{
			_data[count] = new ShortAttendData();
			_data[count].popupCode = info.popup_code;
			_data[count].dayNo= info.day_no;
			_data[count].name= info.name;
			_data[count].desc = info.desc;
			_data[count].resourceType = info.reward_type;
			// The five reward values are taken only when at least five are present. A shorter or
			// missing list sets all five to -1, and values past the fifth are dropped.
			if (info.reward_values == null || info.reward_values.Count < 5)
			{
				_data[count].resourceValue01 = -1;			// 없음
				_data[count].resourceValue02 = -1;
				_data[count].resourceValue03 = -1;
				_data[count].resourceValue04 = -1;
				_data[count].resourceValue05 = -1;
			}
			else
			{
				_data[count].resourceValue01 = info.reward_values[0];
				_data[count].resourceValue02 = info.reward_values[1];
				_data[count].resourceValue03 = info.reward_values[2];
				_data[count].resourceValue04 = info.reward_values[3];
				_data[count].resourceValue05 = info.reward_values[4];
			}
			_data[count].display = info.display;

			count++;
		}

		return true;
	}

    public static int LoadData()
    {
        int version = -1;
        if (!ES2.Exists(es2Identifier))
        {
            return version;
        }

        using (ES2Reader reader = ES2Reader.Create(es2Identifier))
        {
            version = reader.Read<int>();

            int count = reader.Read<int>();
            // A zero count returns -1 and leaves the table untouched.
            if (count == 0) return -1;

            // Row objects are reused when the size already matches, so every field below must be
            // read, or old values would survive.
            instance.ResetDataSize(count);

            for (int i = 0; i < count; ++i)
            {
                // Read order and types mirror SaveData exactly.
                instance.data[i].popupCode = reader.Read<int>();
                instance.data[i].dayNo = reader.Read<byte>();
                instance.data[i].name = reader.Read<int>();
                instance.data[i].desc = reader.Read<string>();
                instance.data[i].resourceType = reader.Read<byte>();
                instance.data[i].resourceValue01 = reader.Read<int>();
                instance.data[i].resourceValue02 = reader.Read<int>();
                instance.data[i].resourceValue03 = reader.Read<int>();
                instance.data[i].resourceValue04 = reader.Read<int>();
                instance.data[i].resourceValue05 = reader.Read<int>();
                instance.data[i].display = reader.Read<string>();
            }
        }

        return version;
    }


    void ResetDataSize(int length)
    {
        // The array is rebuilt only when the length changes. When it matches, the existing rows
        // are kept for LoadData to overwrite.
        if (data.Length != length)
        {
            _data = null;
            _data = new ShortAttendData[length];
            for (int i = 0; i < length; ++i)
            {
                _data[i] = new ShortAttendData();
            }
        }
    }

    public static void SaveData(int version)
    {

        // The length follows the version so LoadData knows how many rows to read.
        int length = instance.data.Length;
        using (ES2Writer writer = ES2Writer.Create(es2Identifier))
        {
            writer.Write(version);
            writer.Write(length);
            for (int i=0;i<length;++i)
            {
                writer.Write(instance.data[i].popupCode);
                writer.Write(instance.data[i].dayNo);
                writer.Write(instance.data[i].name);
                writer.Write(instance.data[i].desc);
                writer.Write(instance.data[i].resourceType);
                writer.Write(instance.data[i].resourceValue01);
                writer.Write(instance.data[i].resourceValue02);
                writer.Write(instance.data[i].resourceValue03);
                writer.Write(instance.data[i].resourceValue04);
                writer.Write(instance.data[i].resourceValue05);
                writer.Write(instance.data[i].display);
            }
            writer.Save(false);
        }
    }


    /// <summary>
    /// Writes the table as JSON under the fixed cache name.
    /// </summary>
    public void SaveDataCache(){
		// JsonUtility로 리스트를 직렬화하면 안에 dictionary들은 serialize가 되지 않습니다.
		string json = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(json, fileName);
	}
	
	/// <summary>
	/// The table is left as it is when no cache file exists.
	/// </summary>
	public void LoadDataCache(){
		string fileName = GetCacheFileName();
		
		if (!ES2.Exists (fileName))
			return;
		
		// JsonUtility로 리스트를 직렬화하면 안에 dictionary들은 serialize가 되지 않습니다.
		string json = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<ShortAttendData[]>(json);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	private string GetCacheFileName(){
		string fileName = "ShortAttendDataJapan";
		
		return fileName;
	}
}
