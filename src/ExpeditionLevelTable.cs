/*
 * Holds one row of the expedition level table. ReadData fills it from a CSV record by column
 * position, GetValueAtIndex exposes it by column number, and CopyTo copies it into another
 * instance. The i-constants, ReadData and GetValueAtIndex share one column order, so a column
 * change has to be made in all three.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class ExpeditionLevelTable
{
	[SerializeField] private int _id;
	/// <summary>
	/// expeditionLevel and slot are bytes, so these columns hold only 0 to 255.
	/// </summary>
	[SerializeField] private byte _expeditionLevel;
	[SerializeField] private byte _slot;
	[SerializeField] private float _normalReward;
	[SerializeField] private float _plusReward;
	[SerializeField] private float _completeCost;
	[SerializeField] private float _artifact;
	
	public const byte iId = 0;
	public const byte iExpeditionLevel = 1;
	public const byte iSlot = 2;
	public const byte iNormalReward = 3;
	public const byte iPlusReward = 4;
	public const byte iCompleteCost = 5;
	public const byte iArtifact = 6;
	
	public int id { get { return _id; } set { _id = value; } }
	public byte expeditionLevel { get { return _expeditionLevel; } set { _expeditionLevel = value; } }
	public byte slot { get { return _slot; } set { _slot = value; } }
	public float normalReward { get { return _normalReward; } set { _normalReward = value; } }
	public float plusReward { get { return _plusReward; } set { _plusReward = value; } }
	public float completeCost { get { return _completeCost; } set { _completeCost = value; } }
	public float artifact { get { return _artifact; } set { _artifact = value; } }
	
	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record leaves all fields unchanged.
		if(reader == null || reader.IsRecordEmpty())
			return;
		
		// id is read as raw text and converted by DataFunc.ConvertHexU32; the other columns use
		// GetField with their field's type.
		id = DataFunc.ConvertHexU32(reader.GetField(0));
		expeditionLevel = reader.GetField<byte>(1);
		slot = reader.GetField<byte>(2);
		normalReward = reader.GetField<float>(3);
		plusReward = reader.GetField<float>(4);
		completeCost = reader.GetField<float>(5);
		artifact = reader.GetField<float>(6);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return id;
		case 1:
			return expeditionLevel;
		case 2:
			return slot;
		case 3:
			return normalReward;
		case 4:
			return plusReward;
		case 5:
			return completeCost;
		case 6:
			return artifact;
		}
		
		// Indices outside 0 to 6 give null.
		return null;
	}
	
	public void CopyTo(ExpeditionLevelTable other)
	{
		other.id = id;
		other.expeditionLevel = expeditionLevel;
		other.slot = slot;
		other.normalReward = normalReward;
		other.plusReward = plusReward;
		other.completeCost = completeCost;
		other.artifact = artifact;
	}
}
