/*
 * Keeps a singleton record of equipment collection entries, mapping each equipment data ID to the
 * first instance ID registered for it. AddEquipmentDataID fills the map and marks it dirty.
 * SaveEquipmentDictionary writes the map as JSON to the user save file, but only while it is
 * dirty. LoadEquipmentDictionary restores the map from that file, and SendVerification reports the
 * smallest and largest stored instance IDs to the server.
 */
using System.Collections.Generic;

public class EquipmentDictionaryManager
{
    EquipmentDictionaryManager()
    {

    }
    private static readonly EquipmentDictionaryManager _instance = new EquipmentDictionaryManager();

    //key : 데이터 아이디, value : 인스턴스 아이디
    Dictionary<int, long> equipmentDataIDs = new Dictionary<int, long>();
    /// <summary>
    /// 도감에 새로운 아이디가 추가되면 true로 set하고 save 함수를 실행해야함
    /// </summary>
    private bool isWrite = false;

    public int haveCount
    {
        get { return equipmentDataIDs.Count; }
        private set { }
    }

    public static EquipmentDictionaryManager instance
    {
        get { return _instance; }
    }

    public void ClearDictionary()
    {
        equipmentDataIDs.Clear();
    }

    public void AddEquipmentDataID(string dataIdString, long instanceID)
    {
        // The hex string is parsed into the int key. An already known data ID is ignored, so the
        // first instance ID stays and the dirty flag is not raised.
        if (equipmentDataIDs.ContainsKey(DataFunc.ConvertHexU32(dataIdString))) return;
      
        isWrite = true;
        equipmentDataIDs.Add(DataFunc.ConvertHexU32(dataIdString), instanceID);
    }

    public void SaveEquipmentDictionary()
    {
        // Nothing is written unless an add happened since the last save; the flag is reset only
        // after a successful write.
        if (!isWrite) return;

        string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "EquipmentDictionary");
        if (ES2.Exists(path)) ES2.Delete(path);
      
        string jsonString = UtilFunc.JsonSerialize(equipmentDataIDs);
        ES2.Save<string>(jsonString, path);

        isWrite = false;
    }

    public void LoadEquipmentDictionary()
    {        
        string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "EquipmentDictionary");
        // With no save file the current entries stay untouched. Otherwise they are replaced by the
        // file's contents, and the dirty flag is left as it was.
        if (!ES2.Exists(path)) return;

        string jsonString = ES2.Load<string>(path);
        equipmentDataIDs.Clear();
        Dictionary<int, long> tempData = UtilFunc.JsonDeserialize<Dictionary<int, long>>(jsonString);
        foreach (int key in tempData.Keys)
        {
            equipmentDataIDs.Add(key, tempData[key]);
        }
  
	}

    public bool isContain(int dataID)
    {
        return equipmentDataIDs.ContainsKey(dataID);
    }

    /// <summary>
    /// 등록된 장비의 인스턴스 아이디를 가져온다.
    /// </summary>
    /// <param name="dataID">장비 아이디</param>
    /// <returns>없을시 -1</returns>
    public long GetDictionary(int dataID)
    {
        if (!equipmentDataIDs.ContainsKey(dataID)) return -1;

        return equipmentDataIDs[dataID];
    }

    public void SendVerification()
    {
        // Both bounds start at -1, so an empty map sends (-1, -1). maxID is replaced by any larger
        // instance ID; minID is replaced by any smaller one, or whenever Global.IsInvalidValue
        // reports its current value.
        long maxID = -1;
        long minID = -1;
        long tempID = 0;
        foreach (int key in equipmentDataIDs.Keys)
        {
            tempID = equipmentDataIDs[key];
            if (maxID < tempID)
            {
                maxID = tempID;
            }
            if (Global.IsInvalidValue(minID) || minID > tempID)
            {
                minID = tempID;
            }
        }

        NetworkManager.instance.SendEquipmentDictionaryVerification(minID, maxID);
    }
}
