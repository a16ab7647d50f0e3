/*
 * Gives static access to the CombatPowerTable rows stored in one ScriptableObject asset, which is
 * loaded from an asset bundle the first time instance is read. It can also save and load an
 * optional JSON copy of the rows through ES2.
 */
using UnityEngine;

public class CombatPowerTableManager : ScriptableObject {
	
	static CombatPowerTableManager _instance;
	
	[SerializeField]	private CombatPowerTable[] _data = new CombatPowerTable [0];
	
	public CombatPowerTable[] data { get { return _data; } }
	public static CombatPowerTableManager instance { get { return LoadInstance(); } }

	/// <summary>
	/// Loads only while _instance is null, so a failed load is tried again on the next access.
	/// </summary>
	static CombatPowerTableManager LoadInstance(){
		if(_instance == null) {
			var path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "combatpowertable", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<CombatPowerTableManager>(path, "combatpowertable", false, false);
		}
		
		return _instance;
	}

	public static CombatPowerTable GetDataAtIndex(int index){
		if(index >= 0 && index < instance.data.Length) return instance.data[index];
		
		return null;
	}
	
	/// <summary>
	/// Scans rows in order and compares their ToString forms, so an int 5 matches a byte column
	/// holding 5. The first matching row wins.
	/// </summary>
	public static CombatPowerTable GetDataWithValue(int fieldNo, object value){
		foreach( CombatPowerTable elem in instance.data ){
			var val = elem.GetValueAtIndex(fieldNo);
			if(val.ToString() == value.ToString()){
				return elem;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Works like GetDataWithValue but returns the row's position, skips null rows, and returns -1
	/// when no row matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value){
		var arr = instance.data;
		for(int i=0;i<arr.Length;i++) {
			if(arr[i] == null) continue;
			var val = arr[i].GetValueAtIndex(fieldNo);
			if(val.ToString() == value.ToString()){
				return i;
			}
		}
		
		return -1;
	}
	
    #region Data Cache
    public void SaveDataCache(){
    	var json = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
    	ES2.Save(json, fileName);       
    }
    
    public void LoadDataCache(){
    	string fileName =  GetCacheFileName();
    	if(!ES2.Exists(fileName))	return;
    	
    	var json = ES2.Load<string>(fileName);
    	// Replaces the whole array, so rows fetched earlier stay the old objects.
    	_data = UtilFunc.JsonDeserialize<CombatPowerTable[]>(json);
    }
    
    public bool IsHaveDataCache(){
    	string fileName =  GetCacheFileName();
    	return ES2.Exists(fileName);
    }

    
    string GetCacheFileName(){
      var fileName = "CombatPowerTableJapan";
      
      return fileName;
    }
    #endregion
}
