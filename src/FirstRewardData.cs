/*
 * Holds one CSV row of five columns: a dgId, a resource type byte, an id, a resource count and a
 * specialeffect byte. ReadData reads them by column position, GetValueAtIndex returns them by the
 * same position, and CopyTo moves all five to another instance.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class FirstRewardData
{
	public const byte     iDgId = 0;
	public const byte      iResourceType = 1;
	public const byte      iId = 2;
	public const byte      iResourceCount = 3;
	public const byte      iSpecialeffect = 4;
	
	[SerializeField]
	private int _dgId;
	
	[SerializeField]
	private byte _resourceType;
	
	[SerializeField]
	private int _id;
	
	[SerializeField]
	private int _resourceCount;
	
	[SerializeField]
	private byte _specialeffect;
	
	public int dgId
	{
		get { return _dgId; }
		set { _dgId = value; }
	}
	
	public byte resourceType
	{
		get { return _resourceType; }
		set { _resourceType = value; }
	}
	
	public int id
	{
		get { return _id; }
		set { _id = value; }
	}
	
	public int resourceCount
	{
		get { return _resourceCount; }
		set { _resourceCount = value; }
	}
	
	public byte specialeffect
	{
		get { return _specialeffect; }
		set { _specialeffect = value; }
	}
	
	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record leaves the fields as they were.
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}
		
		// Both id columns are fetched as raw text and converted by DataFunc.ConvertHexU32 rather
		// than by a typed read.
		dgId = DataFunc.ConvertHexU32(reader.GetField(iDgId));
		// Byte columns accept only whole numbers from 0 to 255.
		resourceType = reader.GetField<byte>(iResourceType);
		id = DataFunc.ConvertHexU32(reader.GetField(iId));
		resourceCount = reader.GetField<int>(iResourceCount);
		specialeffect = reader.GetField<byte>(iSpecialeffect);
	}
	
	/// <summary>
	/// Returns null for any position other than 0 to 4.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index) {
			case iDgId: return dgId;
			case iResourceType: return resourceType;
			case iId: return id;
			case iResourceCount: return resourceCount;
			case iSpecialeffect: return specialeffect;
			default: return null;
		}
	}
	
	public void CopyTo(FirstRewardData other)
	{
		other.dgId = dgId;
		other.resourceType = resourceType;
		other.id = id;
		other.resourceCount = resourceCount;
		other.specialeffect = specialeffect;
	}
}
