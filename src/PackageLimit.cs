/*
 * Keeps package limit rows (a parent group, a hierarchy level and a shop id) in
 * PackageLimitManager, loaded once from the "packagelimit" asset bundle entry. Rows are read from
 * CSV by column number and looked up by scanning the array in order. The rows can also be saved to
 * or restored from an ES2 JSON cache.
 */
using UnityEngine;
using System;
using CsvHelper;
using NSFWraps;

[Serializable]
public class PackageLimit
{
	public const byte iParentGroup = 0;
	public const byte iHeirarchy = 1;
	public const byte iShopId = 2;
	[SerializeField]
	private int	_parentGroup;	// @상위 그룹 번호
	[SerializeField]
	private int	_heirarchy;	// @계층
	[SerializeField]
	private int	_shopId;	// @Shop.tbl 의 상품 아이디(HEX)


	public int		parentGroup { get {return _parentGroup; } set { _parentGroup = value; } }
	public int		heirarchy { get {return _heirarchy; } set { _heirarchy = value; } }
	public int		shopId { get {return _shopId; } set { _shopId = value; } }


	public void ReadData(CsvReader reader)
	{
		if(reader==null||reader.IsRecordEmpty())return;
		parentGroup	= reader.GetField<int>(0);
		heirarchy	= reader.GetField<int>(1);
		// The shop id is converted from raw text by DataFunc.ConvertHexU32, while the other two
		// columns are plain int.
		shopId	= DataFunc.ConvertHexU32(reader.GetField(2));
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:	return parentGroup;
			case 1:	return heirarchy;
			case 2:	return shopId;
		}
		return null;
	}

	public void CopyTo(PackageLimit other)
	{
		other.parentGroup	= parentGroup;
		other.heirarchy	= heirarchy;
		other.shopId	= shopId;
	}
}

public class PackageLimitManager : ScriptableObject
{
	private static PackageLimitManager _instance = null;

	[SerializeField]
	private PackageLimit[] _data = new PackageLimit[0];
	public PackageLimit[]		data { get { return _data; } }

	public static PackageLimitManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static PackageLimitManager LoadInstance()
	{
		// Lazy load. A null result is not cached, so the next access loads again.
		if(_instance==null)
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "packagelimit");
			_instance = ResourceManager.LoadResourceFromAssetBundle<PackageLimitManager>(assetBundlePath, "packagelimit");
		}
		return _instance;
	}

	/// <summary>
	/// Matches on shopId, not on the first column, so id here is a shop id; the first matching row
	/// wins.
	/// </summary>
	public static PackageLimit GetData(int id)
	{
		foreach(PackageLimit obj in instance.data)
		{
			if(obj.shopId==id)return obj;
		}
		return null;
	}

	public static PackageLimit GetDataAtIndex(int index)
	{
		return ((index>=0)&&(index<instance.data.Length)) ? instance.data[index] : null;
	}

	/// <summary>
	/// Values are compared via ToString, and a fieldNo outside 0 to 2 yields null, whose ToString
	/// call throws. Unlike GetIndexWithValue, this method does not skip null rows.
	/// </summary>
	public static PackageLimit GetDataWithValue(int fieldNo, object value)
	{
		foreach(PackageLimit obj in instance.data)
		{
			object val = obj.GetValueAtIndex(fieldNo);
			if(val.ToString()==value.ToString())return obj;
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		PackageLimit[] objs = instance.data;
		for(int i=0; i<objs.Length; ++i)
		{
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
	/// With no cache file the loaded rows stay; otherwise the array is replaced wholesale.
	/// </summary>
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if(!ES2.Exists(fileName))return;
		string binary = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<PackageLimit[]>(binary);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		string fileName = "PackageLimitJapan";
		return fileName;
	}
}
