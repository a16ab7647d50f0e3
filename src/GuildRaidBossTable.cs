/*
 * Describes one row of a guild raid boss table: spawn group and spawn number, monster and skill
 * ids, spawn count, clear score, spawn scale, a string id and camera scale. ReadData fills the row
 * from one CSV record by column position, GetValueAtIndex returns the same columns by number as
 * boxed values for field-based searches, and CopyTo overwrites another row with this one.
 */
using UnityEngine;
using System;
using System.Security.Cryptography; 
using CsvHelper;

[Serializable]
public class GuildRaidBossTable
{
	/// <summary>
	/// Column indexes 0 through 8 into each CSV record; GetValueAtIndex's cases use the same
	/// numbers, so a change in column order has to be made in both places.
	/// </summary>
	public const Byte iSpawnGroupId										= 0;
	public const Byte iSpawnNum											= 1;
	public const Byte iMonsterId										= 2;
	public const Byte iSkillId											= 3;
	public const Byte iSpawnCount										= 4;
	public const Byte iClearScore										= 5;
	public const Byte iSpawnScale										= 6;
	public const Byte iStringId											= 7;
	public const Byte iCamaraScale										= 8;
	
	/// <summary>
	/// SerializeField lets Unity serialize these private fields, while the public properties give
	/// plain read and write access to them.
	/// </summary>
	[SerializeField] private Byte _spawnGroupId;
	[SerializeField] private Byte _spawnNum;
	[SerializeField] private Int32 _monsterId;
	[SerializeField] private Int32 _skillId;
	[SerializeField] private Byte _spawnCount;
	[SerializeField] private Single _clearScore;
	[SerializeField] private Single _spawnScale;
	[SerializeField] private Int32 _stringId;
	[SerializeField] private Single _camaraScale;
	
	public Byte               spawnGroupId	          {get {	return _spawnGroupId;} 	        set {		_spawnGroupId = value;}}
	public Byte               spawnNum	              {get {	return _spawnNum;} 	            set {		_spawnNum = value;}}
	public Int32              monsterId	              {get {	return _monsterId;} 	        set {		_monsterId = value;}}
	public Int32              skillId	              {get {	return _skillId;} 	            set {		_skillId = value;}}
	public Byte               spawnCount	          {get {	return _spawnCount;} 	        set {		_spawnCount = value;}}
	public Single             clearScore	          {get {	return _clearScore;} 	        set {		_clearScore = value;}}
	public Single             spawnScale	          {get {	return _spawnScale;} 	        set {		_spawnScale = value;}}
	public Int32              stringId	              {get {	return _stringId;} 	            set {		_stringId = value;}}
	public Single             camaraScale	          {get {	return _camaraScale;} 	        set {		_camaraScale = value;}}
	
	public void ReadData   (CsvReader reader)
	{
		// Nothing is read when there is no reader or the current record is empty, so the row keeps
		// whatever values it already had.
		if (reader == null || reader.IsRecordEmpty())
			return ;
		
		// Byte columns go through CsvReader's typed conversion, so a cell that is not a number
		// from 0 to 255 makes the read fail.
		spawnGroupId       = reader.GetField<Byte>                              (iSpawnGroupId);
		spawnNum           = reader.GetField<Byte>                              (iSpawnNum);
		// The three id columns are taken as raw text and passed to DataFunc.ConvertHexU32 instead
		// of a typed GetField.
		monsterId          = DataFunc.ConvertHexU32                             (reader.GetField                          (iMonsterId));
		skillId            = DataFunc.ConvertHexU32                             (reader.GetField                          (iSkillId));
		spawnCount         = reader.GetField<Byte>                              (iSpawnCount);
		// Score and scale columns are read as Single by CsvReader's converter.
		clearScore         = reader.GetField<Single>                            (iClearScore);
		spawnScale         = reader.GetField<Single>                            (iSpawnScale);
		stringId           = DataFunc.ConvertHexU32                             (reader.GetField                          (iStringId));
		camaraScale        = reader.GetField<Single>                            (iCamaraScale);
	}
	
	/// <summary>
	/// Returns the field for column number index, boxed; 5 gives clearScore as a Single, and any
	/// number outside 0..8 gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:						        return spawnGroupId;
		case 1:						        return spawnNum;
		case 2:						        return monsterId;
		case 3:						        return skillId;
		case 4:						        return spawnCount;
		case 5:						        return clearScore;
		case 6:						        return spawnScale;
		case 7:						        return stringId;
		case 8:						        return camaraScale;
		}
		
		return null;
	}
	/// <summary>
	/// Copies all nine fields onto other, replacing its values; other must not be null.
	/// </summary>
	public void CopyTo(GuildRaidBossTable other)
	{
		other.spawnGroupId        =              spawnGroupId;
		other.spawnNum            =              spawnNum;
		other.monsterId           =              monsterId;
		other.skillId             =              skillId;
		other.spawnCount          =              spawnCount;
		other.clearScore          =              clearScore;
		other.spawnScale          =              spawnScale;
		other.stringId            =              stringId;
		other.camaraScale         =              camaraScale;
	}
}
