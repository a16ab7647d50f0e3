/*
 * Holds one owned or hired creature's state, filled from a server CreatureInfo by CopyData and
 * written back out by ConvertCreatureData. Level, experience, skill levels and potentials come
 * from that info. Costume, soul gear and equipment are attached through the Set/Unset methods,
 * which also keep InventoryEquipmentManager and the soul gear overlap data in step. Most changes
 * end in UpdateDynamicData, which recomputes the potential-driven stat conversions and skill bonus
 * levels from the current equipment. The isNotUpdateDynamicData flags let a caller skip that step
 * while making several changes and run it once at the end.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class InventoryCreatureData : CreatureDataContainer, InventoryDataBase
{
	private long _instanceId;

	private int _exp = 0;
	private int _needExp = 0;
	private int _maxExp = 0;

	private float _master = 0.0f;

	private int _originalMaxHP = 0;

	private int _originalMaxMP = 0;

	private float _originalDR = 0f;

	private float _originalCR = 0f;

	private float _originalHR = 0f;

	private float _originalCAR = 0f;

	private bool _isActiveSoulGearSetEffect = false;

	/// <summary>
	/// -1 means no dimension stat is set; ResetDimensionStat restores both values to -1.
	/// </summary>
	private int _dimensionHp = -1;
	private int _dimensionMp = -1;

	/// <summary>
	/// Parameterless construction is private, so outside code always builds an instance from a
	/// CreatureInfo.
	/// </summary>
	private InventoryCreatureData() : base(null, LordType.Use)
	{

	}

	/// <summary>
	/// The instance id comes from crs_idx and is fixed for the object's life; everything else is
	/// loaded by CopyData.
	/// </summary>
	public InventoryCreatureData(CreatureInfo creatureInfo, LordType lordBelongType) : base(null, lordBelongType)
	{
		_instanceId = creatureInfo.crs_idx;

		CopyData(creatureInfo);
	}

	public long instanceId
	{
		get
		{
			return _instanceId;
		}
	}

	public int dataId
	{
		get { return data.creatureId; }
	}

	public string iconName
	{
		get
		{
			// The equipped costume's icon replaces the creature's own icon.
			if (costume != null)
			{
				return costume.iconName;
			}

			return data.creatureIcon;
		}
	}

	public string title
	{
		get
		{
			return data.title;
		}
	}

	public string name
	{
		get { return data.name; }
	}

	public bool isEqual(InventoryDataBase item)
	{
		// Equality is by instance id alone, so any two items sharing an id compare equal whatever
		// their kind.
		return (instanceId == item.instanceId);
	}

	public override int level
	{
		get
		{
			return _level;
		}
		set
		{
			_level = value;
			// Setting the level also fetches the max and needed experience for that level, growth
			// type and rebirth count from LevelTableManager, so data must be loaded before level
			// is assigned.
			_maxExp = LevelTableManager.GetMaxExpAtLevel(rebirthCount, _level, (GrowthType)data.levelType, out _needExp);
		}
	}

	public int exp
	{
		get { return _exp; }
		set { _exp = value; }
	}

	public int needExp
	{
		get { return _needExp; }
	}

	public int maxExp
	{
		get { return _maxExp; }
		set { _maxExp = value; }
	}

	public float master
	{
		get { return _master; }
		set { _master = value; }
	}

	public int originalMaxHP
	{
		get { return _originalMaxHP; }
		private set { _originalMaxHP = value; }
	}

	public int originalMaxMP
	{
		get { return _originalMaxMP; }
		private set { _originalMaxMP = value; }
	}

	public float originalDR
	{
		get { return _originalDR; }
		private set { _originalDR = value; }
	}
	public float originalCR
	{
		get { return _originalCR; }
		private set { _originalCR = value; }
	}
	public float originalHR
	{
		get { return _originalHR; }
		private set { _originalHR = value; }
	}
	public float originalCAR
	{
		get { return _originalCAR; }
		private set { _originalCAR = value; }
	}

	public float potential
	{
		// Always 0.
		get { return 0.0f; }
	}

	public string illustName
	{
		get
		{
			// A fixed value of 1 is used here, not the creature's own rebirth count.
			int rebirthCount = 1;

			return GameRule.GetCreatureIllustSpriteName(data.creatureIcon, rebirthCount);
		}
	}

	public bool isActiveSoulGearSetEffect
	{
		get
		{
			return _isActiveSoulGearSetEffect;
		}
	}

	public int dimensionHp
	{
		get { return _dimensionHp; }
	}

	public int dimensionMp
	{
		get { return _dimensionMp; }
	}

	public bool isSameKindCreature(InventoryCreatureData item)
	{
		// Compares GetKind values, so creatures that differ only in the last digit of dataId's hex
		// form, or in digits above the lowest four, count as the same kind.
		return (GetKind() == item.GetKind());
	}

	public void SetCostome(long costumeInstanceID)
	{
		// Looks the costume up in InventoryCostumeManager's active list; an unknown id yields
		// null, which removes the costume.
		InventoryCostumeData costumeData = InventoryCostumeManager.instance.GetItem(costumeInstanceID);
		SetCostome(costumeData);
	}

	public void SetCostome(InventoryCostumeData costumeData, bool isNotUpdateDynamicData = false)
	{
		costume = costumeData;

		if (isNotUpdateDynamicData == true)
		{
			return;
		}

		UpdateDynamicData();
	}

	public void SetSoulGear(InventorySoulGearData soulGearData, bool isNotUpdateDynamicData = false)
	{
		if (soulGearData == null)
		{
			return;
		}

		// partsType is 1-based, so part 1 goes to slot 0; a new gear replaces whatever was in its
		// slot.
		soulGear[soulGearData.data.partsType - 1] = soulGearData;
		_isActiveSoulGearSetEffect = DecideActiveSoulGear();
		SkillDataOverlappedManager.SetOverlapData(instanceId, soulGearData);

		if (isNotUpdateDynamicData == true)
		{
			return;
		}

		UpdateDynamicData();
	}

	public void UnsetSoulGear(long instanceID, bool isNotUpdateDynamicData = false)
	{
		InventorySoulGearData unsetSoulGearData = null;
		// Clears only the first slot holding that instance id. If no slot matches, the set flag is
		// still recomputed and the overlap manager is passed null.
		for (int idx = 0; idx < soulGear.Length; idx++)
		{
			if (soulGear[idx] == null)
				continue;

			if (soulGear[idx].instanceId != instanceID)
				continue;
			unsetSoulGearData = soulGear[idx];

			soulGear[idx] = null;
			break;
		}

		_isActiveSoulGearSetEffect = DecideActiveSoulGear();
		SkillDataOverlappedManager.UnSetOverlapData(instanceId, unsetSoulGearData);

		if (isNotUpdateDynamicData == true)
		{
			return;
		}

		UpdateDynamicData();
	}

	/// <summary>
	/// True only when every slot is filled and all slots share slot 0's setgroupid. For example,
	/// groups 7 and 7 give true, while 7 and 8 or any empty slot give false.
	/// </summary>
	private bool DecideActiveSoulGear()
	{
		int setGroupId = -1;
		for (int idx = 0; idx < soulGear.Length; idx++)
		{
			if (soulGear[idx] == null)
			{
				return false;
			}

			if (idx == 0)
			{
				setGroupId = soulGear[idx].data.setgroupid;
			}
			else
			{
				if (setGroupId != soulGear[idx].data.setgroupid)
				{
					return false;
				}
			}
		}

		return true;
	}

	public void SetEquipment(long equipmentInstanceID, bool isNotUpdateDynamicData = false)
	{
		InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem(equipmentInstanceID);

		if (equipData == null)
			return;
		SetEquipment(equipData);
	}

	public void SetEquipment(InventoryEquipmentData equipData, bool isNotUpdateDynamicData = false)
	{
		if (equipData.data == null)
		{
			return;
		}

		// The slot index is derived from the equipment's category and grade.
		int index = EnumFunctions.instance.GetIndex((EquipCategory)(byte)equipData.data.equipCategory, (byte)equipData.data.equipGrade);

		// The manager records the link, the slot is filled, and the item's creatureInstanceID
		// points back to this creature, so all three agree on who wears it.
		InventoryEquipmentManager.instance.SetEquipItem(instanceId, equipData.instanceId);
		equipment[index] = equipData;

		equipData.creatureInstanceID = instanceId;

		if (isNotUpdateDynamicData == true)
		{
			return;
		}

		UpdateDynamicData();
	}

	public void SetEquipmentWithoutInventory(InventoryEquipmentData equipData)
	{
		// Works like SetEquipment but does not register with InventoryEquipmentManager, and it
		// always recomputes dynamic data.
		if (equipData == null)
			return;

		int index = EnumFunctions.instance.GetIndex((EquipCategory)(byte)equipData.data.equipCategory, (byte)equipData.data.equipGrade);

		equipment[index] = equipData;

		equipData.creatureInstanceID = instanceId;

		UpdateDynamicData();
	}

	public void UnSetEquipment(long instanceID)
	{
		InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem(instanceID);

		if (equipData == null)
			return;

		bool isUpdateDynamicData = false;

		int index = EnumFunctions.instance.GetIndex((EquipCategory)(byte)equipData.data.equipCategory, (byte)equipData.data.equipGrade);

		// The slot is cleared only if it actually holds this instance, but the manager is told to
		// unset the item either way; dynamic data is recomputed only when a slot changed.
		if (equipment[index] != null && equipment[index].instanceId == instanceID)
		{
			equipment[index] = null;

			isUpdateDynamicData = true;
		}
		InventoryEquipmentManager.instance.UnSetEquipItem(instanceID);

		if (isUpdateDynamicData == true)
		{
			UpdateDynamicData();
		}
	}

	public void UnSetAllEquipments()
	{
		for (int ix = 0; ix < equipment.Length; ++ix)
		{
			if (equipment[ix] != null)
			{
				InventoryEquipmentManager.instance.UnSetEquipItem(equipment[ix].instanceId);
				equipment[ix] = null;
			}
		}

		UpdateDynamicData();
	}

	public int GetSetEquipmentSameGroup(int groupID)
	{
		// Counts worn equipment whose setgroupid equals groupID.
		int count = 0;

		for (int idx = 0; idx < equipment.Length; idx++)
		{
			if (equipment[idx] != null)
			{
				if (equipment[idx].data.setgroupid == groupID)
				{
					count++;
				}
			}
		}

		return count;
	}
	
	public void UpdateModel()
	{
		// Rebuilds the displayed model from worn equipment, costume and active soul gear; returns
		// early if GUIManager has no model for this instance.
		GameObject model = GUIManager.instance.GetMemberModel(instanceId);

		if (model == null)
		{
			return;
		}
		
		bool isAniChange = false;

		
		List<InventoryEquipmentData> invenEqupList = new List<InventoryEquipmentData>();
		foreach (InventoryEquipmentData invenEqup in GetAllEquipment())
		{
			if (invenEqup == null)
			{
				continue;
			}

			invenEqupList.Add(invenEqup);
		}

		var options = CreatureOptionManager.instance.GetCreatureOption(this.dataId);
		var costumeTable = this.costume == null ? null : this.costume.data;
		var soulGears = new SoulGearTable[2];
		// Index i holds the active soul gear of part i + 1, and it stays null when that part has
		// none.
		for (int i = 0; i < soulGears.Length; i++)
		{
			var activeSoulGear = this.GetActiveSoulGear((SoulGearParts)(i + 1));
			if (activeSoulGear != null)
			{
				soulGears[i] = activeSoulGear.data;
			}
		}
					
		ResourceManager.SetEquipment(model, data, costumeTable, soulGears, this, invenEqupList, options.isShowSoulGear, out isAniChange);
	}
	
	public void CopyData(CreatureInfo info)
	{
		// crs_code is a hex string and is converted to the numeric table id before data is
		// created, which has to happen before level is set below.
		var creatureCode = DataFunc.ConvertHexU32(info.crs_code);
		CreateData(creatureCode);

		grade = info.grade;
		level = (int)info.crs_level;
		exp = info.experience;
		master = info.mastery;
		skillBaseLevel[0] = info.skill_level_01;
		skillBaseLevel[1] = info.skill_level_02;
		skillBaseLevel[2] = info.skill_level_03;
		skillBaseLevel[3] = info.skill_level_04;
		// 0, 1, 2, 3는 일반스킬
		for (int skillIndex = 0; skillIndex < skillBaseLevel.Length; ++skillIndex)
		{
			// 4은 어빌리티. 어빌리티는 다른 오브젝트에 들어 있다
			if (skillIndex == 4)
			{
				break;
			}

			var skillID = skillId(skillIndex);
			// 따로 확인하지 않는 경우: 스킬이 없는 경우
			if (Global.IsInvalidValue(skillID))
			{
				// Skills with no id are skipped, so their stored level is not checked.
				continue;
			}

			// 게스트 계정이 일반 계정으로 전환되는 버그로 인해, 클라이언트에서 스킬 테이블 값이 이상한 경우를 체크하여 게임 오작동 방지 목적으로 코드 넣음
			if (skillBaseLevel[skillIndex] < 1)
			{
				// A level below 1 is logged and raised to 1. A level above the table's maxLevel is
				// logged and lowered to it, so with a max of 10 a level of 12 becomes 10. A
				// missing level table is only logged, and the value is kept.
				Debug.LogError(string.Format("Too small number of skill level of skillID {0} of creatureCode {1}",
					skillID.ToString("X"), info.crs_code));
				skillBaseLevel[skillIndex] = 1;
			}
			else
			{
				var skillLevelData = SkillLevelTableManager.GetData(skillID);
				if (skillLevelData == null)
				{
					Debug.LogError(string.Format("Not exist skill level table of skillID {0} of creatureCode {1}",
						skillID.ToString("X"), info.crs_code));
				}
				else if (skillBaseLevel[skillIndex] > skillLevelData.maxLevel)
				{
					Debug.LogError(string.Format("Too big number of skill level of skillID {0} of creatureCode {1}",
						skillID.ToString("X"), info.crs_code));
					skillBaseLevel[skillIndex] = (int)skillLevelData.maxLevel;
				}
			}
		}

		// All five potentials are reset and only the listed ones refilled, but only when the info
		// carries a list; a null list leaves the existing potentials as they were.
		if (info.potentials != null)
		{
			// 모든 potential을 일단 Init해야한다.
			for (int potentialIndex = 0; potentialIndex < 5; ++potentialIndex)
			{
				potentials[potentialIndex].Init();
			}

			foreach (var potential in info.potentials)
			{
				CopyPotential(potential);
			}
		}

		// Hired creatures also carry costume and soul gear codes, which are turned into new
		// inventory objects here instead of being looked up in the inventories.
		HiredInfo hiredInfo = info as HiredInfo;
		if (hiredInfo != null)
		{
			if (Global.IsValidValue(hiredInfo.costume_code))
			{
				var costumeInfo = new CostumeInfo();
				// costume instance id는 렌탈 영웅이 아닌 경우에만 의미가 있다
				costumeInfo.costume_idx = -1;
				costumeInfo.crs_idx = this.instanceId;
				costumeInfo.costume_code = hiredInfo.costume_code;
				this.SetCostome(new InventoryCostumeData(costumeInfo));
			}

			if (hiredInfo.soulgear_codes != null)
			{
				for (int i = 0; i < hiredInfo.soulgear_codes.Count; i++)
				{
					var soulGearInfo = new SoulGearInfo();
					// Each soul gear gets a newly generated instance id because the hired data
					// carries only codes.
					soulGearInfo.sg_idx = GameRule.instance.GenerateInstanceID();
					soulGearInfo.crs_idx = this.instanceId;
					soulGearInfo.sg_code = hiredInfo.soulgear_codes[i];
					this.SetSoulGear(new InventorySoulGearData(soulGearInfo));
				}
			}
		}

		// Runs after any costume or soul gear was set, so the stats reflect the whole loaded
		// state.
		UpdateDynamicData();
	}

	
	public void UpdatePotential(PotentialInfo potential)
	{
		CopyPotential(potential);
		UpdateDynamicData();
	}

	private void CopyPotential(PotentialInfo potential)
	{
		// pt_no is 1-based: pt_no 1 fills slot 0.
		var index = potential.pt_no - 1;
		potentials[index].CopyPotential(potential);
	}

	public HiredInfo ConvertCreatureData()
	{
		var returnValue = new HiredInfo();

		returnValue.crs_idx = this.instanceId;
		// crs_code is written as hex, matching the hex parse in CopyData; the costume code below
		// is written in decimal, and the soul gear codes in hex.
		returnValue.crs_code = this.dataId.ToString("X");
		returnValue.crs_level = (byte)this.level;
		returnValue.experience = this.exp;
		returnValue.grade = (byte)this.grade;
		returnValue.passive_level = 1;
		returnValue.mastery = this.master;
		returnValue.skill_level_01 = (int)this.skillBaseLevel[0];
		returnValue.skill_level_02 = (int)this.skillBaseLevel[1];
		returnValue.skill_level_03 = (int)this.skillBaseLevel[2];
		returnValue.skill_level_04 = (int)this.skillBaseLevel[3];
		returnValue.potentials = new List<PotentialInfo>();
		
		for (int potentialIdx = 0; potentialIdx < 5; ++potentialIdx)
		{
			// Slots whose instance id is invalid are not exported, and pt_no is rebuilt as index +
			// 1.
			if (Global.IsInvalidValue(potentials[potentialIdx].instanceID))
			{
				continue;
			}

			PotentialInfo potentialInfo = new PotentialInfo();
			potentialInfo.idx = potentials[potentialIdx].instanceID;
			potentialInfo.pt_no = potentialIdx + 1;
			potentialInfo.pt_code = potentials[potentialIdx].dataID;
			potentialInfo.pt_phase = potentials[potentialIdx].potentialPhase;
			potentialInfo.pt_level = potentials[potentialIdx].potentialLevel;
			returnValue.potentials.Add(potentialInfo);
		}
		
		if (this.costume != null)
		{
			returnValue.costume_code = this.costume.dataId.ToString();
		}
		else
		{
			returnValue.costume_code = null;
		}
		
		for (int idx = 0; idx < 2; idx++)
		{
			InventorySoulGearData soulGearData = GetActiveSoulGear((SoulGearParts)((byte)idx+1));
			if (soulGearData == null)
			{
				continue;
			}
			// soulgear_codes stays null when no soul gear is active.
			if (returnValue.soulgear_codes == null)
			{
				returnValue.soulgear_codes = new List<string>();
			}
			returnValue.soulgear_codes.Add(soulGearData.dataId.ToString("X"));
		}

		return returnValue;
	}

	/// <summary> 스킬 레벨보너스 업데이트 </summary>
	public void UpdateDynamicData()
	{
		// Potential data is recomputed before skill bonus levels, then EventPostGenerator is
		// notified.
		UpdateDynamicPotentialData();
		UpdateSkillBonusLevel();
		EventPostGenerator.instance.UpdateDimensionBreakMatchingPP();
	}

	/// <summary>
	/// 보너스 스킬 레벨을 업데이트
	/// </summary>
	private void UpdateSkillBonusLevel()
	{
		// Both recomputations are skipped while InventoryCreatureManager's
		// updateDynamicPotentialData is false, which leaves the previous values in place.
		if (InventoryCreatureManager.instance.updateDynamicPotentialData == false)
		{
			return;
		}

		for (int skillIndex = 0; skillIndex < 5; ++skillIndex)
		{
			var skillId = this.skillId(skillIndex);
			// Each bonus is summed from zero on every call. Across the 15 equipment slots, each
			// item whose random special option maps to this skill adds that option's level, so
			// options of level 2 and 1 on two items give 3.
			this.skillBonusLevel[skillIndex] = 0;

			if (Global.IsInvalidValue(skillId))
			{
				continue;
			}

			for (int ix = 0; ix < 15; ++ix)
			{
				if (equipment[ix] == null)
				{
					continue;
				}

				SpecialOptionTable specialOption = SpecialOptionTableManager.GetDataWithValue(0, equipment[ix].randomSpecialOption);

				if (specialOption == null)
				{
					continue;
				}

				if (skillId != specialOption.skillId)
				{
					continue;
				}

				this.skillBonusLevel[skillIndex] += specialOption.level;
			}
		}
	}

	private void UpdateDynamicPotentialData()
	{
		if (InventoryCreatureManager.instance.updateDynamicPotentialData == false)
		{
			return;
		}

		//장비 잠재옵션에 대한 초기화
		mpConstUpFromHP = 0;
		apConstUpFromHP = 0;
		hpConstUpFromMP = 0;
		apConstUpFromMP = 0;
		crConstUpFromDR = 0;
		dgrConstUpFromDR = 0;
		hrConstUpFromCR = 0;
		carConstUpFromHR = 0;
		cadrConstUpFromCAR = 0;

		 // Equipment potentials are reset before the base stats are calculated and updated against
		 // this creature afterwards.
		 for(int i = 0; i < 15; i++)
		{
			if(equipment[i] == null)
			{
				continue;
			}

			equipment[i].InitDynamicPotentialData();
		}
		 
		// Each conversion bonus was zeroed above and is set below only when its potential value is
		// positive, so a removed potential leaves no bonus. Each bonus is a fraction of a base
		// stat captured here: with originalMaxHP 1000 and a value of 0.05, mpConstUpFromHP becomes
		// 50. Results added to HP or MP are floored, and all others keep their fraction.
		originalMaxHP = StatContainer.CalculateMaxHp(this);
		originalMaxMP = StatContainer.CalculateMaxMp(this);

		originalDR = StatContainer.CalculateDR(this);
		originalCR = StatContainer.CalculateCR(this);
		originalHR = StatContainer.CalculateHR(this);
		originalCAR = StatContainer.CalculateCAR(this);
		
		float value = GetPotentialValue(PotentialType.MPConstUpFromHP);
		if (value > 0.0f)
		{
			mpConstUpFromHP = Mathf.FloorToInt(originalMaxHP * value);
		}

		value = GetPotentialValue(PotentialType.APConstUpFromHP);
		if (value > 0.0f)
		{
			apConstUpFromHP = originalMaxHP * value;
		}

		value = GetPotentialValue(PotentialType.HPConstUpFromMP);
		if (value > 0.0f)
		{
			hpConstUpFromMP = Mathf.FloorToInt(originalMaxMP * value);
		}

		value = GetPotentialValue(PotentialType.APConstUpFromMP);
		if (value > 0.0f)
		{
			apConstUpFromMP = originalMaxMP * value;
		}
		
		value = GetPotentialValue(PotentialType.CRConstUpFromDR);
		if (value > 0.0f)
		{
			crConstUpFromDR = originalDR * value;
		}
		value = GetPotentialValue(PotentialType.DGRConstUpFromDR);
		if (value > 0.0f)
		{
			dgrConstUpFromDR = originalDR * value;
		}
		value = GetPotentialValue(PotentialType.HRConstUpFromCR);
		if (value > 0.0f)
		{
			hrConstUpFromCR = originalCR * value;
		}
		value = GetPotentialValue(PotentialType.CARConstUpFromHR);
		if (value > 0.0f)
		{
			carConstUpFromHR = originalHR * value;
		}
		value = GetPotentialValue(PotentialType.CADRConstUpFromCAR);
		if (value > 0.0f)
		{
			cadrConstUpFromCAR = originalCAR * value;
		}

		for (int i = 0; i < 15; i++)
		{
			if (equipment[i] == null)
			{	
				continue;
			}
			equipment[i].UpdateDynamicPotentialData(this);
		}
	}

	public int GetKind()
	{
		// Writes dataId in hex, reads those digits as a decimal number, drops the last digit and
		// keeps the next three. For example, dataId 0x123456 gives 123456, then 12345, then 345.
		// int.Parse throws a FormatException if the hex form contains a letter A-F.
		int value = int.Parse(dataId.ToString("X")) / 10;
		return value % 1000;
	}

	/// <summary>
	/// 원정팀 소속인지 확인한다.
	/// </summary>
	public bool IsExpeditionTeam()
	{
		return ExpeditionManager.instance.HaveMemberInExpedition(this.instanceId);
	}

	/// <summary>
	/// 공격팀 소속인지 확인.
	/// </summary>
	public bool IsAttackTeam()
	{
		return AttackTeamManager.instance.HaveMemberAnyTeam(this.instanceId);
	}

	/// <summary>
	/// SlotView에서 슬롯 오픈이 가능한지 확인한다.
	/// </summary>
	public bool IsEnableEquipmentSlot(int equipmentGrade)
	{
		// Allowed when the creature's grade is at least the slot's equipment grade.
		if(this.grade >= equipmentGrade)
		{
			return true;
		}
		return false;
	}

	public void SetDimensionStat(HeroesInfo rawStatInfo)
	{
		_dimensionHp = rawStatInfo.hp;
		_dimensionMp = rawStatInfo.mp;
	}

	public void SetDimensionStat(int hp, int mp)
	{
		_dimensionHp = hp;
		_dimensionMp = mp;
	}

	public void ResetDimensionStat()
	{
		_dimensionHp = -1;
		_dimensionMp = -1;
	}
}
