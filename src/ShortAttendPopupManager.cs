/*
 * Holds the popup definitions of short-term attendance events as a ScriptableObject singleton,
 * looked up by popupCode. Rows come from the asset bundle on first access, from a list of
 * ShortTermAttendancePopupInfo, from a binary ES2 file, or from a JSON cache. Each path that
 * refills the table replaces the array. A popup row found here supplies the popupCode and dueDays
 * that ShortAttendDataManager.GetShortAttendanceData uses to gather that popup's daily rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShortAttendPopupManager : ScriptableObject {
    /// <summary>
    /// Key of the binary file that SaveData writes and LoadData reads.
    /// </summary>
    private static readonly string es2Identifier = "shorttermattendancepopup.dat";
    [SerializeField] ShortAttendPopup[] _data = new ShortAttendPopup[0];
	public ShortAttendPopup[] data
	{
		get { return _data; }
	}

	//싱글톤
	static ShortAttendPopupManager _instance;
	public static ShortAttendPopupManager instance
	{
		get 
		{
			return LoadInstance ();
		}
	}
	
	private static ShortAttendPopupManager LoadInstance()
	{
		if (_instance == null) 
		{
			string filePath = ResourceManager.GetAssetBundlePath ("/Resources/datatable", "shortattendpopup");
			_instance = ResourceManager.LoadResourceFromAssetBundle<ShortAttendPopupManager> (filePath, "shortattendpopup");
		}
		return _instance;
	}

	public static ShortAttendPopup GetDataAtIndex(int index)
	{
		if (index >= 0 && index < ShortAttendPopupManager.instance.data.Length) 
		{
			return ShortAttendPopupManager.instance.data[index];
		}
		return null;
	}
	
	public static ShortAttendPopup GetDataWithValue(int fieldNo, object value)
	{
		foreach (ShortAttendPopup data in ShortAttendPopupManager.instance.data) 
		{
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	/// <summary>
	/// The search is by popupCode and returns the first row with that code, or null. It reads the
	/// singleton rather than this object.
	/// </summary>
	public ShortAttendPopup GetDataWithDay(int popupcode)
	{
		foreach (ShortAttendPopup data in ShortAttendPopupManager.instance.data)
        {            
            if (data.popupCode == popupcode)
				return data;
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ShortAttendPopup[] datas = ShortAttendPopupManager.instance.data;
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

	public bool SetShortTermAttendanceData(List<ShortTermAttendancePopupInfo> attendanceList)
	{
		// A null list returns false and keeps the current table.
		if (attendanceList == null)
			return false;

		int count = 0;
		_data = null;
		// An empty list leaves zero rows and still returns true.
		_data = new ShortAttendPopup[attendanceList.Count];

		foreach (ShortTermAttendancePopupInfo info in attendanceList)
		{
			_data[count] = new ShortAttendPopup();
			_data[count].popupCode = info.popup_code;
			_data[count].target = info.target;
			_data[count].startDate = info.start_date;
			_data[count].endDate = info.end_date;
			_data[count].dueDays = info.due_days;
			_data[count].popupTitle = info.popup_title;
			_data[count].popupDesc = info.popup_desc;
			_data[count].popupWarning = info.popup_warning;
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
            if ( count == 0 ) return -1;

            // Existing rows are reused when the count matches, so all eight fields must be
            // overwritten from the file.
            instance.ResetDataSize(count);

            for (int i = 0; i < count; ++i)
            {
                // Read order and types mirror SaveData exactly, and the dates stay as plain
                // strings.
                instance.data[i].popupCode = reader.Read<int>();
                instance.data[i].target = reader.Read<byte>();
                instance.data[i].startDate = reader.Read<string>();
                instance.data[i].endDate = reader.Read<string>();
                instance.data[i].dueDays = reader.Read<byte>();
                instance.data[i].popupTitle = reader.Read<int>();
                instance.data[i].popupDesc = reader.Read<int>();
                instance.data[i].popupWarning = reader.Read<int>();
            }
        }

        return version;
    }

    void ResetDataSize(int length)
    {
        // The array is rebuilt only when the length changes. When it matches, the existing rows
        // are kept for LoadData to overwrite.
        if ( data.Length != length )
        {
            _data = null;
            _data = new ShortAttendPopup[length];
            for (int i = 0; i < length; ++i)
            {
                _data[i] = new ShortAttendPopup();
            }
        }
    }

    public static void SaveData(int version)
    {
        // The length follows the version so LoadData knows how many rows to read. A null row
        // throws while its fields are written.
        int length = instance.data.Length;
        using (ES2Writer writer = ES2Writer.Create(es2Identifier))
        {
            writer.Write(version);
            writer.Write(length);
            for (int i=0;i<length;++i)
            {
                writer.Write(instance.data[i].popupCode);
                writer.Write(instance.data[i].target);
                writer.Write(instance.data[i].startDate);
                writer.Write(instance.data[i].endDate);
                writer.Write(instance.data[i].dueDays);
                writer.Write(instance.data[i].popupTitle);
                writer.Write(instance.data[i].popupDesc);
                writer.Write(instance.data[i].popupWarning);
            }
            writer.Save(false);
        }
    }

    public void SaveDataCache(){
		// JsonUtility로 리스트를 직렬화하면 안에 dictionary들은 serialize가 되지 않습니다.
		string json = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(json, fileName);
	}
	
	/// <summary>
	/// The table is left as it is when no cache file exists. Otherwise the JSON contents replace
	/// it.
	/// </summary>
	public void LoadDataCache(){
		string fileName = GetCacheFileName();
		
		if (!ES2.Exists (fileName))
			return;
		
		// JsonUtility로 리스트를 직렬화하면 안에 dictionary들은 serialize가 되지 않습니다.
		string json = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<ShortAttendPopup[]>(json);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	/// <summary>
	/// The cache save, load and existence check all share this fixed name.
	/// </summary>
	private string GetCacheFileName(){
		string fileName = "ShortAttendPopupJapan";
		
		return fileName;
	}
}
