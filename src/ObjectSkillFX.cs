/*
 * Maps one CSV row of skill-effect settings onto ObjectSkillFX and keeps all rows in
 * ObjectSkillFXManager, a ScriptableObject loaded once from the "objectskillfx" asset bundle
 * entry. ReadData fills a row by column number, and GetValueAtIndex reads it back by the same
 * numbers. The manager's lookups scan the array in order and return the first match. The manager
 * can also write its array to an ES2 JSON cache and read it back, which replaces the loaded rows.
 */
using UnityEngine;
using System;
using CsvHelper;
using NSFWraps;

[Serializable]
public class ObjectSkillFX
{
	/// <summary>
	/// Column numbers shared by ReadData and GetValueAtIndex. They are bytes, so they widen
	/// straight into the int index parameters of GetValueAtIndex and the manager lookups.
	/// </summary>
	public const byte iObjectId = 0;
	public const byte iGrade = 1;
	public const byte iCategory = 2;
	public const byte iFxPrint = 3;
	public const byte iFxPrintID = 4;
	public const byte iFxPrefabPath = 5;
	public const byte iFxSize = 6;
	public const byte iIsPlay_cama = 7;
	public const byte iIsPlay_zoom = 8;
	public const byte iShakeRange = 9;
	public const byte iShakeCount = 10;
	[SerializeField]
	private int	_objectId;	// @피아블 아이디(HEX)
	[SerializeField]
	private EQUIP_GRADE	_grade;	// @장비 등급
	[SerializeField]
	private ITEM_CATEGORY	_category;	// @장비종류
	[SerializeField]
	private byte	_fxPrint;	// @이펙트 출력(0:출력 안함, 1:출력함)
	[SerializeField]
	private int	_fxPrintID;	// @출력할 이펙트 아이디(0:미출력)
	[SerializeField]
	private string	_fxPrefabPath;	// @캐릭터 프리팹 경로
	[SerializeField]
	private float	_fxSize;	// @이펙트 랜더링 크기
	[SerializeField]
	private byte	_isPlay_cama;	// @연출 카메라(0:미사용 1:사용)
	[SerializeField]
	private byte	_isPlay_zoom;	// @줌인 효과(0:미사용 1:사용)
	[SerializeField]
	private float	_shakeRange;	// @쉐이크 영역(0이면 미발동)
	[SerializeField]
	private int	_shakeCount;	// @쉐이크 회수


	public int		objectId { get {return _objectId; } set { _objectId = value; } }
	public EQUIP_GRADE		grade { get {return _grade; } set { _grade = value; } }
	public ITEM_CATEGORY		category { get {return _category; } set { _category = value; } }
	public byte		fxPrint { get {return _fxPrint; } set { _fxPrint = value; } }
	public int		fxPrintID { get {return _fxPrintID; } set { _fxPrintID = value; } }
	public string		fxPrefabPath { get {return _fxPrefabPath; } set { _fxPrefabPath = value; } }
	public float		fxSize { get {return _fxSize; } set { _fxSize = value; } }
	public byte		isPlay_cama { get {return _isPlay_cama; } set { _isPlay_cama = value; } }
	public byte		isPlay_zoom { get {return _isPlay_zoom; } set { _isPlay_zoom = value; } }
	public float		shakeRange { get {return _shakeRange; } set { _shakeRange = value; } }
	public int		shakeCount { get {return _shakeCount; } set { _shakeCount = value; } }


	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record returns without touching any field, so the object keeps
		// its previous or default values.
		if(reader==null||reader.IsRecordEmpty())return;
		objectId	= reader.GetField<int>(0);
		grade	= reader.GetField<EQUIP_GRADE>(1);
		category	= reader.GetField<ITEM_CATEGORY>(2);
		fxPrint	= reader.GetField<byte>(3);
		// Unlike the other numeric columns, this one is read as raw text and converted by
		// DataFunc.ConvertHexU32.
		fxPrintID	= DataFunc.ConvertHexU32(reader.GetField(4));
		fxPrefabPath	= reader.GetField<string>(5);
		fxSize	= reader.GetField<float>(6);
		isPlay_cama	= reader.GetField<byte>(7);
		isPlay_zoom	= reader.GetField<byte>(8);
		shakeRange	= reader.GetField<float>(9);
		shakeCount	= reader.GetField<int>(10);
	}

	/// <summary>
	/// Returns the field for a column number boxed as object; for example, 6 gives fxSize as a
	/// boxed float. Any number outside 0 to 10 gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:	return objectId;
			case 1:	return grade;
			case 2:	return category;
			case 3:	return fxPrint;
			case 4:	return fxPrintID;
			case 5:	return fxPrefabPath;
			case 6:	return fxSize;
			case 7:	return isPlay_cama;
			case 8:	return isPlay_zoom;
			case 9:	return shakeRange;
			case 10:	return shakeCount;
		}
		return null;
	}

	/// <summary>
	/// Overwrites every field of other with this row's values, so other must not be null. The path
	/// string is shared by reference, which is harmless because strings are immutable.
	/// </summary>
	public void CopyTo(ObjectSkillFX other)
	{
		other.objectId	= objectId;
		other.grade	= grade;
		other.category	= category;
		other.fxPrint	= fxPrint;
		other.fxPrintID	= fxPrintID;
		other.fxPrefabPath	= fxPrefabPath;
		other.fxSize	= fxSize;
		other.isPlay_cama	= isPlay_cama;
		other.isPlay_zoom	= isPlay_zoom;
		other.shakeRange	= shakeRange;
		other.shakeCount	= shakeCount;
	}
}

public class ObjectSkillFXManager : ScriptableObject
{
	/// <summary>
	/// Cached singleton that stays null until the first access to instance loads it.
	/// </summary>
	private static ObjectSkillFXManager _instance = null;

	[SerializeField]
	private ObjectSkillFX[] _data = new ObjectSkillFX[0];
	public ObjectSkillFX[]		data { get { return _data; } }

	public static ObjectSkillFXManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static ObjectSkillFXManager LoadInstance()
	{
		// UnityEngine.Object overloads ==, so a destroyed asset also counts as null and is loaded
		// again. If loading yields null, nothing is cached and the next access tries again.
		if(_instance==null)
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "objectskillfx");
			_instance = ResourceManager.LoadResourceFromAssetBundle<ObjectSkillFXManager>(assetBundlePath, "objectskillfx");
		}
		return _instance;
	}

	/// <summary>
	/// Linear scan on objectId. With duplicate ids the earliest row wins, and no match gives null.
	/// </summary>
	public static ObjectSkillFX GetData(int id)
	{
		foreach(ObjectSkillFX obj in instance.data)
		{
			if(obj.objectId==id)return obj;
		}
		return null;
	}

	public static ObjectSkillFX GetDataAtIndex(int index)
	{
		// Bounds-checked access, so -1 or Length returns null instead of throwing.
		return ((index>=0)&&(index<instance.data.Length)) ? instance.data[index] : null;
	}

	/// <summary>
	/// Compares by ToString, so values of different types can match: an int 1 matches a byte field
	/// holding 1, and the grade enum matches its name string, not its number. fieldNo must be 0 to
	/// 10 and the field non-null, otherwise val is null and its ToString call throws.
	/// </summary>
	public static ObjectSkillFX GetDataWithValue(int fieldNo, object value)
	{
		foreach(ObjectSkillFX obj in instance.data)
		{
			object val = obj.GetValueAtIndex(fieldNo);
			if(val.ToString()==value.ToString())return obj;
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ObjectSkillFX[] objs = instance.data;
		for(int i=0; i<objs.Length; ++i)
		{
			// Null rows are skipped here, and -1 means no row matched.
			if(objs[i]==null)continue;
			object val = objs[i].GetValueAtIndex(fieldNo);
			if(val.ToString()==value.ToString())return i;
		}
		return -1;
	}

	public void SaveDataCache()
	{
		string binary = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(binary, fileName);
	}

	/// <summary>
	/// Without a cache file the loaded data is left as is; otherwise the whole array is replaced by
	/// the deserialized one.
	/// </summary>
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if(!ES2.Exists(fileName))return;
		string binary = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<ObjectSkillFX[]>(binary);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		// The cache key is a fixed constant, so SaveDataCache, LoadDataCache and IsHaveDataCache
		// always address the same file.
		string fileName = "ObjectSkillFXJapan";
		return fileName;
	}
}
