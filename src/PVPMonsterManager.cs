/*
 * Turns another lord's raw team record into inventory-style creature, equipment and costume data
 * that stat and combat-power code can read. SetData replaces the Data object and rebuilds the
 * LordData with its masteries. It then recreates creatures, equipment and costumes with
 * client-side indexes. Finally it attaches gear and recomputes creature stats in
 * ProcessCreatureEquipsAndUpdatePotentials. The Get methods read only the built creature list, and
 * PVPManager fills one such object per matching candidate and one for the chosen opponent.
 */
using System;
using System.Collections.Generic;

public class PVPMonsterManager
{
	/// <summary>
	/// Raw server fields for one team. SetData keeps this object by reference and writes into it,
	/// so callers see the filled-in equipment indexes and retention costume list.
	/// </summary>
	public class Data
	{
		public long userId;
		public string nickName;
		public int lordLevel;
		public int honourPoint;
		public bool isClear;
		public List<CreatureInfo> creatureInfos;
		public List<EquipmentInfo_forFriend> creatureEquipmentInfos;
		public List<CostumeInfo_forFriend> creatureCostumeInfos;
		public List<CostumeInfo_forFriend> creatureRetentionCostumeInfos;
		public List<MasteryInfo> lordMasteryInfos;
		public List<SoulGearInfo> soulGears;
		public List<SoulGearInfo> retentionSoulGears;
		public int grade;
	}

	private Data _internalData = new Data();
	protected LordData _lordData = new LordData();
	protected List<InventoryCreatureData> _creatureDatas = new List<InventoryCreatureData>();
	protected List<InventoryEquipmentData> _creatureEquipmentDatas = new List<InventoryEquipmentData>();
	protected List<InventoryCostumeData> _creatureCostumeDatas = new List<InventoryCostumeData>();

	public Data			internalData	{ get { return _internalData; } }
	public long			userId			{ get { return _internalData.userId; } }
	public string		nickName		{ get { return _internalData.nickName; } }
	public int			lordLevel		{ get { return _internalData.lordLevel; } }
	public int			honourPoint		{ get { return _internalData.honourPoint; } }
	public bool			isClear			{ get { return _internalData.isClear; } }
	/// <summary>
	/// True only when exactly four creatures were built from the record.
	/// </summary>
	public bool			isValidTeamComposition	{ get { return this.GetMemberCount() == 4; } }
	public int			grade			{ get { return _internalData.grade; } }
	public LordData		lordData		{ get { return _lordData; } }
#region PUBLIC
	/// <summary>
	/// Masteries are applied even without creatures, but the three lists are rebuilt only when
	/// creatureInfos is non-null; with null creature info, the lists are cleared and the team ends
	/// up empty.
	/// </summary>
	public void SetData(Data data)
	{
		_internalData = data;
		_lordData = new LordData();
		_lordData.lordMasteryPower.Create();

		if (null != _internalData.lordMasteryInfos)
		{
			foreach (MasteryInfo info in _internalData.lordMasteryInfos)
			{
				this._lordData.lordMasteryPower.UpdateActiveMastery(info);
			}
		}

		_creatureDatas.Clear();
		_creatureEquipmentDatas.Clear();
		_creatureCostumeDatas.Clear();

		if (null != _internalData.creatureInfos)
		{
			InventoryCreatureManager.instance.updateDynamicPotentialData = false;
			foreach (CreatureInfo info in _internalData.creatureInfos)
			{
				AddCreatureData(info);
			}

			if (null != _internalData.creatureEquipmentInfos)
			{
				// Equipment gets indexes 1, 2, 3 in list order. Each item is linked to the
				// instance id of the first creature whose code matches, or to -1 when none does.
				long equipIndex = 1;

				foreach (EquipmentInfo_forFriend info in _internalData.creatureEquipmentInfos)
				{
					info.equip_idx = equipIndex++; // dummy index
					info.crs_idx = GetCreatureIdByCreatureCode(DataFunc.ConvertHexU32(info.crs_code));
					AddEquipmentData(info);
				}
			}

			// Without a separate owned list, the worn costumes double as the owned list.
			if (null == _internalData.creatureRetentionCostumeInfos && null != _internalData.creatureCostumeInfos) 
			{
				this._internalData.creatureRetentionCostumeInfos = new List<CostumeInfo_forFriend> ();
				this._internalData.creatureRetentionCostumeInfos.AddRange(this._internalData.creatureCostumeInfos);
			}

			if (null != _internalData.creatureRetentionCostumeInfos)
			{
				long costumeIndex = 1;
				foreach (CostumeInfo_forFriend info in _internalData.creatureRetentionCostumeInfos)
				{
					CostumeInfo_forFriend specifiedInfo = info;

					// int.Parse reads the code as a decimal number and throws on text that is not
					// one. Costumes unknown to CostumeDataManager are skipped without using up an
					// index.
					int CostumeCode = int.Parse(specifiedInfo.costume_code);
					CostumeData costumeData = CostumeDataManager.GetDataWithValue(0, CostumeCode);
					if(null == costumeData)
						continue;

					specifiedInfo.costume_idx = costumeIndex++; // dummy index
					// A costume that is also in the worn list is linked to its creature's instance
					// id, or to 0 if that creature is absent; an owned but unworn costume gets -1.
					if (null != this._internalData.creatureCostumeInfos && this._internalData.creatureCostumeInfos.Exists( e2 => e2.costume_code == specifiedInfo.costume_code) )
					{
						InventoryCreatureData creatureData = _creatureDatas.Find( e2 => GameRule.IsSameCreature(e2.id, costumeData.creatureId ));
						specifiedInfo.crs_idx = (null != creatureData) ? creatureData.instanceId : 0L;
					}
					else
					{
						specifiedInfo.crs_idx = -1;
					}
					AddCostumeData(specifiedInfo);
				}
			}

			ProcessCreatureEquipsAndUpdatePotentials();
		}
	}
#endregion

#region VIRTUAL METHODS
	/// <summary>
	/// Virtual so a subclass can change how each raw item becomes inventory data; each method skips
	/// null input.
	/// </summary>
	protected virtual void AddCreatureData(CreatureInfo creatureInfo)
	{
		if (creatureInfo == null)
			return;

		InventoryCreatureData creatureData = new InventoryCreatureData(creatureInfo, LordType.LordFriend);
		if (creatureData == null)
			return;

		_creatureDatas.Add(creatureData);
	}

	protected virtual void AddEquipmentData(EquipmentInfo_forFriend equipmentInfo)
	{
		if (equipmentInfo == null)
			return;

		InventoryEquipmentData equipmentData = new InventoryEquipmentData(equipmentInfo);
		if (equipmentData == null)
			return;

		_creatureEquipmentDatas.Add(equipmentData);
	}

	protected virtual void AddCostumeData(CostumeInfo_forFriend costumeInfo)
	{
		if(costumeInfo == null)
			return;

		InventoryCostumeData costumeData = new InventoryCostumeData(costumeInfo);
		if(costumeData == null)
			return;

		_creatureCostumeDatas.Add(costumeData);
	}
#endregion

#region PRIVATE (help methods)
	/// <summary>
	/// Returns the instance id of the first creature matching the code, or -1 when none matches; it
	/// is called only after all creatures are added.
	/// </summary>
	private long GetCreatureIdByCreatureCode(int creatureCode)
	{
		foreach (var inventoryCreatureData in _creatureDatas)
		{
			if (GameRule.IsSameCreature(inventoryCreatureData.id, creatureCode))
				return inventoryCreatureData.instanceId;
		}

		return -1L;
	}

	/// <summary>
	/// Runs after creatures, equipment and costumes are built. Equipment marked -1, or pointing at
	/// a missing creature, is skipped. Each costume is added to its creature's owned set. Lord
	/// costumes go to LordData and are worn when IsValidValue accepts their instance id.
	/// </summary>
	private void ProcessCreatureEquipsAndUpdatePotentials()
	{
		InventoryCreatureManager.instance.updateDynamicPotentialData = false;
		foreach (InventoryEquipmentData equipmentData in this._creatureEquipmentDatas)
		{
			if (equipmentData.creatureInstanceID == -1L)
				continue;

			InventoryCreatureData creatureData = this._creatureDatas.Find( e2 => e2.instanceId == equipmentData.creatureInstanceID);
			
			if (creatureData == null)
				continue;

			creatureData.SetEquipmentWithoutInventory(equipmentData);
		}

		foreach (InventoryCostumeData costumeData in this._creatureCostumeDatas)
		{
			InventoryCreatureData creatureData = this._creatureDatas.Find( e2 => GameRule.IsSameCreature(e2.id, costumeData.data.creatureId));
			
			if (null != creatureData)
			{
				creatureData.AddRetentionCostumes(costumeData);
			}


			if (GameRule.instance.IsLordTableID(costumeData.data.creatureId))
			{
				this._lordData.AddRetentionCostumes(costumeData.data);

				if(Global.IsValidValue(costumeData.creatureInstanceID))
				{
					this._lordData.SetCostume(costumeData.data);
				}
			}
			else if (costumeData.creatureInstanceID != -1L) 
			{
				creatureData = this._creatureDatas.Find( e2 => e2.instanceId == costumeData.creatureInstanceID);
				if (null == creatureData)
					continue;
				
				creatureData.SetCostome(costumeData, false);
			} 
		}

		// Soul Gear
		if( null != _internalData.retentionSoulGears )
		{
			for( int i=0; i<_internalData.retentionSoulGears.Count; ++i )
			{
				SoulGearInfo soulGearInfo = _internalData.retentionSoulGears[i];
				
				// Every owned soul gear gets a new client instance id, including gears skipped
				// below.
				soulGearInfo.sg_idx = GameRule.instance.GenerateInstanceID();
				
				bool isCheckBossSoulGear = false;
				int findIndex = DataFunc.ConvertHexU32( soulGearInfo.sg_code );
				SoulGearTable soulGearTable = SoulGearTableManager.GetData( findIndex );
				if( null == soulGearTable )
				{
					continue;
				}
				
				// Equip creature
				InventoryCreatureData creatureData = _creatureDatas.Find( e2 => GameRule.IsSameCreature(e2.id, soulGearTable.creatureId) );
				
				if( null == creatureData  )
					continue;
				
				GameRule.CreatureNumberingInfo equipCreatureInfo = GameRule.GetCreatureNumbering( creatureData.dataId );
				// Besides the IsSameCreature match, the creature numbering must also agree, or the
				// gear is skipped.
				if( false == equipCreatureInfo.IsSameCreature(GameRule.GetCreatureNumbering(soulGearTable.creatureId)) )
					continue;
				
				// A gear whose code also appears in soulGears is tied to the creature and equipped
				// after being added to its owned set; other gears are only owned.
				if( null != _internalData.soulGears )
				{
					for( int j=0; j<_internalData.soulGears.Count; ++j )
					{
						if( 0 == _internalData.soulGears[j].sg_code.CompareTo(soulGearInfo.sg_code) )
						{
							soulGearInfo.crs_idx = creatureData.instanceId;
							isCheckBossSoulGear = true;
							break;
						}
					}
				}
				
				InventorySoulGearData soulGearData =new InventorySoulGearData(soulGearInfo, true);
				
				creatureData.AddRetentionSoulGear( soulGearData );
				if( isCheckBossSoulGear )
				{
					creatureData.SetSoulGear(soulGearData, true);
				}
			}
		}
		
		// The flag stays false while gear is attached and is set true just before each creature's
		// UpdateDynamicData call.
		InventoryCreatureManager.instance.updateDynamicPotentialData = true;
		foreach (InventoryCreatureData creatureData in this._creatureDatas)
			creatureData.UpdateDynamicData();
	}
#endregion

	public int GetMemberCount()
	{
		return _creatureDatas.Count;
	}

	/// <summary>
	/// Out-of-range indexes return null rather than throwing.
	/// </summary>
	public InventoryCreatureData GetCreatureDataAt(int memberIndex)
	{
		if (memberIndex < 0 || memberIndex >= _creatureDatas.Count)
			return null;

		return _creatureDatas[memberIndex];
	}

	public InventoryCreatureData GetCreatureDataByCreatureId(long creatureId)
	{
		return _creatureDatas.Find (e => e.instanceId == creatureId);
	}

	/// <summary>
	/// Sums GameRule.GetCombatPower over all built creatures, so an empty team gives 0; PVPManager
	/// sorts matching candidates by this value.
	/// </summary>
	public int GetTeamCP()
	{
		int cp = 0;
		foreach (InventoryCreatureData creatureData in _creatureDatas)
		{
			cp += GameRule.GetCombatPower (creatureData);
		}

		return cp;
	}

	/// <summary>
	/// Sums max HP over the team; an empty team gives 0, and GetTeamAP does the same for AP.
	/// </summary>
	public float GetTeamHP()
	{
		float hp = 0;
		foreach (InventoryCreatureData creatureData in _creatureDatas)
		{
			hp += StatContainer.CalculateMaxHp (creatureData);
		}
		
		return hp;
	}

	public float GetTeamAP()
	{
		float ap = 0;
		foreach (InventoryCreatureData creatureData in _creatureDatas)
		{
			ap += StatContainer.CalculateAP (creatureData);
		}
		
		return ap;
	}
}
