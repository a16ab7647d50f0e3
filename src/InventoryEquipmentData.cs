/*
 * Turns server equipment records into owned pieces with their final stats and options.
 * `EquipmentBaseStat` computes nine stat bonuses from an equipment table row plus the enchant row
 * for its kind, grade and enchant count. `InventoryEquipmentData.CopyData` looks up the table row
 * and builds those base bonuses. It then adds any transcend bonus, resolves the special option's
 * display names, and fills up to four random option slots. `UpdateDynamicPotentialData` derives
 * conversion bonuses from a wearer's original stats and should run after the slots are filled. The
 * remaining predicates apply the enchant, smelt, lock and transcend rules to the copied counts and
 * table data.
 */
using UnityEngine;


/// <summary>
/// Nine stat bonuses of one piece at a given enchant count, in the order `GetValueAtIndex` uses:
/// hp, ap, mastery, cr, dr, dgr, hr, car, cadr.
/// </summary>
public class EquipmentBaseStat
{
    public float hpEquipBonus = 0;
    public float apEquipBonus = 0;
    public float masteryEquipBonus = 0;
    public float crEquipBonus = 0;
    public float drEquipBonus = 0;
    public float dgrEquipBonus = 0;
    public float hrEquipBonus = 0;
    public float carEquipBonus = 0;
    public float cadrEquipBonus = 0;

    public EquipmentBaseStat()
    {
    }


    /// <summary>
    /// Reads the enchant row for the piece's kind, enchant count and grade; when none exists it
    /// returns with all nine fields unchanged, which for a new object means zero.
    /// </summary>
    public void BuildBaseStat( EquipTable equipTable, int enchantCount)
    {
        EnchantData enchant = EnchantDataManager.GetDataAsKind( equipTable.equipKind, enchantCount, equipTable.equipGrade);
        if ( enchant == null)
        {
            string errorMessage = string.Format( "Not exist EnchantData table(equipKind({0}), enchaneCount({1}), equipGrade({2})) from equipTable : {3}", equipTable.equipKind.ToString(), enchantCount.ToString(), equipTable.equipGrade.ToString(), equipTable.equipId.ToString( "X"));
            
            return;
        }

        // Each bonus is the table base plus the enchant value clamped at zero, so `baseHp` 100
        // with enchant hp 20 gives 120, and with enchant hp -5 gives 100.
        hpEquipBonus  = (float)equipTable.baseHp + Mathf.Max( 0, enchant.hp);
        apEquipBonus  = (float)equipTable.baseAp + Mathf.Max( 0, enchant.ap);
        masteryEquipBonus = (float)equipTable.baseMastery + Mathf.Max( 0, enchant.mastery);
        crEquipBonus  = (float)equipTable.baseCr + Mathf.Max( 0, enchant.cr);
        drEquipBonus  = (float)equipTable.baseDr + Mathf.Max( 0, enchant.dr);
        dgrEquipBonus = (float)equipTable.baseDgr + Mathf.Max( 0, enchant.dgr);
        hrEquipBonus  = (float)equipTable.baseHr + Mathf.Max( 0, enchant.hr);
        carEquipBonus = (float)equipTable.baseCar + Mathf.Max( 0, enchant.car);
        cadrEquipBonus = (float)equipTable.baseCadr + Mathf.Max( 0, enchant.cadr);
    }


    /// <summary>
    /// Indexes 0 to 8 follow the field order above; any other index gives 0.
    /// </summary>
    public float GetValueAtIndex( int statIndex)
    {
        switch ( statIndex)
        {
            case 0 : return hpEquipBonus;
            case 1 : return apEquipBonus;
            case 2 : return masteryEquipBonus;
            case 3 : return crEquipBonus;
            case 4 : return drEquipBonus;
            case 5 : return dgrEquipBonus;
            case 6 : return hrEquipBonus;
            case 7 : return carEquipBonus;
            case 8 : return cadrEquipBonus;
        }


        return 0f;
    }
}

public class InventoryEquipmentData : InventoryDataBase
{
    /// <summary>
    /// Four random option slots, allocated by both constructors so lookups can read a slot's type
    /// without a null check.
    /// </summary>
    public PotentialData[] potentials = new PotentialData[ 4];
    /// <summary>
    /// Parallel to `potentials`: the option row that filled each slot, or null for a slot left
    /// empty by `CopyData`.
    /// </summary>
    private RandOptionTable[] _randOptionTable = new RandOptionTable[4];

    long _instanceId;
    string _name;

    /// <summary>
    /// Id of the hero wearing this piece; `Global.INVALID_VALUE64` means none, as `isWeared`
    /// checks.
    /// </summary>
    public long creatureInstanceID;

    public EquipTable data;

	// Base Stat
	public float hpEquipBonus = 0;
    /// <summary>
    /// These bonuses are copied from an `EquipmentBaseStat` by `CopyData`, then raised by any
    /// transcend enchant row.
    /// </summary>
    public float apEquipBonus = 0;
    public float masteryEquipBonus = 0;
    public float crEquipBonus = 0;
    public float drEquipBonus = 0;
    public float dgrEquipBonus = 0;
    public float hrEquipBonus = 0;
    public float carEquipBonus = 0;
    public float cadrEquipBonus = 0;



    public int maxEnchantCount = 0;     // 인첸트 될 수 있는 최대 수치.
    public int enchantCount = 0;        // 현재 인첸트 수치.
    public int unSetCount = 0;          // 무장해제한 회수
    bool _isDisAssemblyLock = false;    // 분해 잠금.

    /// special option random id
	public int randomSpecialOption = 0;

    /// 평가의 눈 아이템으로 활성화가 되면 출력될 스킬 이름
    public string specialOptionSkillName;

    // 평가의, 눈을 활성화시킨뒤 출력될 크리처의 이름
    public string specialOptionSkillCreautureName;


    /// HP의 일정 비율만큼 유닛의 MP를 상승
    public int mpConstUpFromHP = 0;
    /// <summary>
    /// Dynamic bonuses set only by `UpdateDynamicPotentialData` from a wearer's original stats; MP
    /// and HP conversions are whole numbers, the rest fractional.
    /// </summary>
    public float apConstUpFromHP = 0;
    /// MP의 일정 비율만큼 유닛의 HP를 상승
    public int hpConstUpFromMP = 0;
    public float apConstUpFromMP = 0;
    /// DR의 일정 비율로 증가
    public float crConstUpFromDR = 0;
    /// DR의 일정 비율로 증가
    public float dgrConstUpFromDR = 0;
    /// CR의 일정 비율로 증가
    public float hrConstUpFromCR = 0;
    /// HR의 일정 비율로 증가
    public float carConstUpFromHR = 0;
    public float cadrConstUpFromCAR = 0;

    public bool isImpossible = false;


    public InventoryEquipmentData()
    {
        for ( int i = 0; i < 4; i++)
        {
            this.potentials[ i] = new PotentialData();
        }

        isImpossible = false;
    }


	public InventoryEquipmentData( EquipmentInfo equip)
    {
		// `instanceId` is set before `CopyData` so that the logged error for a missing option row
		// names the right equip_idx.
		_instanceId = equip.equip_idx;
        isImpossible = false;

        for ( int i = 0; i < 4; i++)
        {
            this.potentials[ i] = new PotentialData();
        }

		CopyData( equip);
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
		get
		{
			return data.equipId;
		}
	}


	public string iconName
	{
		get
		{
			return data.itemImage;
		}
	}


	public string name
	{
		get
		{
			if ( data == null)
				return string.Empty;


			return data.equipName;
		}
	}


    // Member Func
	public bool isEqual( InventoryDataBase item)
	{
        // Pieces are equal when their instance ids match, whatever their table data.
        return this.instanceId == item.instanceId;
	}


	public bool isDisAssemblyLock
	{
		// Write-only; `IsDisAssemblyLock` reads the flag.
		set
		{
			_isDisAssemblyLock = value;
		}
	}


	public PotentialData GetPotential( PotentialType type)
	{
		// Returns the first slot of that type; `GetPotentialValue` sums every slot of it instead.
		for ( int index = 0; index < 4; index++)
		{
			if ( potentials[ index].type == type)
				return potentials[ index];
		}


		return null;
	}


    public PotentialData GetPotential(int index)
    {
        // Valid indexes are 0 to 3.
        return potentials[index];
    }


    public RandOptionTable GetRandOptionTable(int index)
    {
        return _randOptionTable[ index];
    }


	public float GetPotentialValue( PotentialType type)
	{
		PotentialData potential = null;
		float potential_value = 0f;
		// Example: two slots of this type with values 0.05 and 0.03 add up to 0.08; no matching
		// slot gives 0.
		for( int i = 0; i < 4; i ++)
		{
			// 타입이 필요한 타입이면 합산 처리를 해준다. 
			potential = potentials[ i];
			if( potential.type == type)
			{
				potential_value = potential_value + potential.value;
			}
		}

		return potential_value;
	}

	public float GetEquipmentPotentialValue( PotentialType type)
	{
        return 0.0f;
	}

    // 무기에 해당되는 능력치
	public string GetStatStringAtIndex( int index)
	{
        // Indexes at or past `MaxStatIndex` and stats of zero or less give an empty string, so
        // only positive stats get a line; negative indexes read 0 and end the same way.
        if (index >= (int)GameRule.BaseStatIndex.MaxStatIndex)
            return string.Empty;

	    float value = GetValueAtIndex( index);
        if ( value <= 0)
            return string.Empty;


	    string text = string.Format( "{0} : {1}", StringTableManager.GetEquipStatName( index), DataFunc.ConvertEquipStatToString( index, value));
	    return text;
	}


    public string GetStatStringAtIndex( EquipmentBaseStat statData, int index)
    {
        // Same as the overload above, but reads the given `EquipmentBaseStat` instead of this
        // piece's own fields.
        if ( index >= ( int)GameRule.BaseStatIndex.MaxStatIndex)
            return string.Empty;


        float value = statData.GetValueAtIndex( index);
        if ( value <= 0)
            return string.Empty;


        string text = string.Format( "{0} : {1}", StringTableManager.GetEquipStatName( index), DataFunc.ConvertEquipStatToString( index, value));
        return text;
    }


    public string GetPotentialStringAtIndex( int index)
    {
        // Slots past the fourth give an empty string.
        if ( index >= 4)
            return string.Empty;


        return StringTableManager.GetPotentialString( potentials[ index]);
    }
    

	public string GetSpecialOptionString()
	{
		if ( isSpecialOption() == false)
			return string.Empty;

        // Joins the skill name, a text-table label and the last word of the creature name in
        // brackets; pieces without a special option got an empty string above.
        string text = string.Format( "{0} {1} ({2})", specialOptionSkillName, StringTableManager.GetString( UIText.EquipSpecialGradeUP), specialOptionSkillCreautureName);

		return text;
	}



    protected bool CreateData( string dataCode, int id)
    {
        // Looks the table row up by its numeric id; `dataCode` is used only in the message text.
        data = EquipTableManager.GetData( id);
        if ( data == null)
        {
            string errorMessage = string.Format( "Not exist equipTable({0}) of equip_idx : ({1})", dataCode, _instanceId.ToString());
            return false;
        }


        return true;
    }


	public void CopyData( EquipmentInfo info)
	{
		// `equip_code` is hex text parsed to the numeric table id; when no row exists the method
		// returns and every other field keeps its earlier value.
		int id = DataFunc.ConvertHexU32( info.equip_code);
        if ( ! CreateData( info.equip_code, id))
            return;


		// Base Stat
        EquipmentBaseStat statData = new EquipmentBaseStat();
        // Base bonuses are built first so the transcend values below are added on top of them, not
        // replaced.
        statData.BuildBaseStat( data, info.enchant_cnt);


        creatureInstanceID  = info.crs_idx;
        hpEquipBonus        = statData.hpEquipBonus;
        apEquipBonus        = statData.apEquipBonus;
        masteryEquipBonus   = statData.masteryEquipBonus;
        crEquipBonus        = statData.crEquipBonus;
        drEquipBonus        = statData.drEquipBonus;
        dgrEquipBonus       = statData.dgrEquipBonus;
        hrEquipBonus        = statData.hrEquipBonus;
        carEquipBonus       = statData.carEquipBonus;
        cadrEquipBonus      = statData.cadrEquipBonus;

        maxEnchantCount     = info.max_enchant_cnt;
        enchantCount        = info.enchant_cnt;
        unSetCount          = info.belong_count;
		_isDisAssemblyLock  = info.is_lock > 0 ? true : false;


		// 슬롯을 채우기 위한 기본 스탯 정보 획득
		TranscendEnchant te = TranscendEnchantManager.instance.GetEnchant( data, enchantCount );
		// With no transcend row for this table row and enchant count, the base bonuses stay as
		// built.
		if ( te != null )
		{
			hpEquipBonus += te.hp;
			apEquipBonus += te.ap;
			masteryEquipBonus += te.mastery;
			crEquipBonus += te.cr;
			drEquipBonus += te.dr;
			dgrEquipBonus += te.dgr;
			hrEquipBonus += te.hr;
			carEquipBonus += te.car;
			cadrEquipBonus += te.cadr;
		}


        // random option
        randomSpecialOption = data.specialoptionId;
        MakeSpecialName();

        // Slots are reset only when options is present; a null options list leaves the previous
        // potentials and rows untouched.
        if ( info.options != null)
        {            
            for ( int i = 0; i < 4; i++)
            {
                potentials[ i].Init();
                _randOptionTable[ i] = null;
            }

            int index = -1;
            foreach ( string key in info.options)
            {
                // The index advances before any check, so a null or unknown key still uses up its
                // slot position; keys past the fourth are skipped.
                ++index;

                if ( index >= 4)
                {
                    string message = string.Format( "Invalid random option index({0}) of equip_idx : ({1})", index.ToString(), instanceId.ToString());
                    continue;
                }


                if ( key == null)
                    continue;

                // This local `data` shadows the field, which is why the quality below is read
                // through `this.data`.
                RandOptionTable data = RandOptionTableManager.GetData( int.Parse( key));
                if ( data == null)
                {
                    Debug.LogError( "Not exist randOptionTable of : " + key + " of equip_idx : " + instanceId.ToString());
                    continue;
                }


                potentials[ index].instanceID = GameRule.instance.GenerateInstanceID();
                // `number` is 1-based: the first slot is 1.
                potentials[ index].number = index + 1;
                potentials[ index].type = ( PotentialType)data.randoptiontype;
                potentials[ index].statDisplayType = ( StatDisplayType)data.valueType;
                potentials[ index].grade = data.potentialgrade;
                // The power column follows the piece's quality: None or Normal uses the first,
                // Rare the second, Epic the third, Unique the fourth, anything else the fifth.
                potentials[ index].value = InventoryEquipmentManager.GetRendomOptionValue( data, ( EquipQuality)this.data.quality);

                _randOptionTable[ index] = data;
            }
        }
	}


    /// <summary>
    /// Fills the two names shown by `GetSpecialOptionString`; an invalid option id or a missing
    /// option row leaves them unchanged, while a missing skill sets both to empty.
    /// </summary>
    void MakeSpecialName()
    {
		// 유효한 값이 아니면 바로 리턴
		if ( Global.IsInvalidValue( randomSpecialOption))
			return;

        SpecialOptionTable specialOem = SpecialOptionTableManager.GetData( randomSpecialOption);
        if ( specialOem == null)
        {
            string message  = string.Format( "Not exist specialOptionTable({0}) of equip_idx : ({1})", randomSpecialOption.ToString(), instanceId.ToString());
            return;
        }


        SkillData skillData = SkillDataManager.GetData(specialOem.skillId);
        if (skillData == null)
        {
            specialOptionSkillName = string.Empty;
            specialOptionSkillCreautureName = string.Empty;
            return;
        }

        // Only the last space-separated word of the creature name is kept, so "A B C" gives "C".
        string[] targetCreature = skillData.creatureName.Split( ' ');

        specialOptionSkillName = skillData.skillName;
        specialOptionSkillCreautureName = targetCreature[targetCreature.Length - 1];
    }


    public void InitDynamicPotentialData()
    {
        mpConstUpFromHP = 0;
        apConstUpFromHP = 0;
        hpConstUpFromMP = 0;
        apConstUpFromMP = 0; 
        crConstUpFromDR = 0;
        dgrConstUpFromDR = 0;
        hrConstUpFromCR = 0;
        carConstUpFromHR = 0;
        cadrConstUpFromCAR = 0;
    }


	public void UpdateItem( EquipmentInfo equipmentInfo)
	{
		CopyData( equipmentInfo);
	}


    public void UpdateDynamicPotentialData(InventoryCreatureData InventoryCreature)
    {
        // Call after `CopyData` so the slots hold their types; every value is reset first, and for
        // each type only the first matching slot counts.
        InitDynamicPotentialData();

        PotentialData potential = GetPotential( PotentialType.MPConstUpFromHP);
        if ( potential != null)
        {
            // MP and HP conversions are floored: original max HP 1234 with value 0.05 gives 61.7,
            // stored as 61.
            mpConstUpFromHP = Mathf.FloorToInt( InventoryCreature.originalMaxHP * potential.value);
        }

        potential = GetPotential( PotentialType.APConstUpFromHP);
        if ( potential != null)
        {
            apConstUpFromHP = InventoryCreature.originalMaxHP * potential.value;
        }

        potential = GetPotential( PotentialType.HPConstUpFromMP);
        if ( potential != null)
        {
            hpConstUpFromMP = Mathf.FloorToInt( InventoryCreature.originalMaxMP * potential.value);
        }

        potential = GetPotential( PotentialType.APConstUpFromMP);
        if ( potential != null)
        {
            apConstUpFromMP = InventoryCreature.originalMaxMP * potential.value;
        }

        potential = GetPotential( PotentialType.CRConstUpFromDR);
        if ( potential != null)
        {
            crConstUpFromDR = InventoryCreature.originalDR * potential.value;
        }

        potential = GetPotential( PotentialType.DGRConstUpFromDR);
        if ( potential != null)
        {
            dgrConstUpFromDR = InventoryCreature.originalDR * potential.value;
        }

        potential = GetPotential( PotentialType.HRConstUpFromCR);
        if ( potential != null)
        {
            hrConstUpFromCR = InventoryCreature.originalCR * potential.value;
        }

        potential = GetPotential( PotentialType.CARConstUpFromHR);
        if ( potential != null)
        {
            carConstUpFromHR = InventoryCreature.originalHR * potential.value;
        }

        potential = GetPotential( PotentialType.CADRConstUpFromCAR);
        if ( potential != null)
        {
            cadrConstUpFromCAR = InventoryCreature.originalCAR * potential.value;
        }
    }

	public float GetValueAtIndex( int statIndex)
	{
		switch ( statIndex)
		{
            case 0 : return hpEquipBonus;
            case 1 : return apEquipBonus;
            case 2 : return masteryEquipBonus;
            case 3 : return crEquipBonus;
            case 4 : return drEquipBonus;
            case 5 : return dgrEquipBonus;
            case 6 : return hrEquipBonus;
            case 7 : return carEquipBonus;
            case 8 : return cadrEquipBonus;
		}


		return 0f;
	}


	// 장착한 캐릭터가 있는 지 확인
	public bool isWeared()
	{
        // Worn means any `crs_idx` other than `Global.INVALID_VALUE64`.
        if (creatureInstanceID != Global.INVALID_VALUE64)
			return true;

		return false;
	}


	// 특수옵션이 있는 지 확인
	public bool isSpecialOption()
	{
		if ( randomSpecialOption == Global.INVALID_VALUE)
			return false;

		return true;
	}


	// 강화 할 수 있는 지 확인
	public bool isGradeUP()
	{
		// 매직장비는 false
		if ( isMagicEquip())
			return false;

		// 최대강화회수와 강화회수가 같으면 강화 할수 없음
		if ( enchantCount >= maxEnchantCount)
			return false;

		// Example: enchant count 7 of a maximum 10 on a non-magic piece can still be raised; 10 of
		// 10 cannot.
		return true;
	}


	// 제련 할 수 있는 지 확인
	public bool isSmeltUP()
	{
		// 최대강화회수와 강화회수가 다르면 제련 할수 없음
		if ( enchantCount != maxEnchantCount)
			return false;

		// 장비 등급이 5성 이상이면 false
		if( data.quality >= 5)
			return false;

		// Smelting needs a fully enchanted piece below quality 5, for example 10 of 10 at quality
		// 4.
		return true;
	}


	// 옵션 변경 여부 확인
	public bool isOptionChange()
	{
		// Counts slots with a valid `instanceID`, which `CopyData` assigns only to slots filled
		// from a found option row; any one such slot makes options changeable.
		int potMax = 0;
		foreach ( PotentialData item in potentials)
		{
			if ( item != null && Global.IsValidValue( item.instanceID))
				potMax += 1;
		}
		if ( potMax > 0)
			return true;

		return false;
	}


	// 무장 해제를 할 수 있는 지 확인
	public bool isBelong()
	{
		// 초기 상태(자기자신을 장착했을 때의 상태, 무장해제를 할 수 없는 상태)이면 false
		if ( data.belong != 0)
			return true;

		return false;
	}


	// 매직장비인지 확인
	public bool isMagicEquip()
	{
        return GameRule.isMagicEquip( data);
	}


	// 세트장비인지 확인
	public bool isSetEquip()
	{
		return data.equipType == (int)EquipType.Set;
	}


	// 백금장비인지 확인
	public bool isPlatinumEquip()
	{
		return data.equipType == (int)EquipType.Platinum;
	}


	// 세트 또는 백금세트 장비인지 확인
	public bool isHaveSetPower()
	{
		// Set and Platinum give true; Normal and any type not listed give false.
		switch( (EquipType)data.equipType)
		{
		case EquipType.Normal:
			return false;

		case EquipType.Set:
		case EquipType.Platinum:
			return true;
		}


		return false;
	}


	public bool IsDisAssemblyLock()
	{
		return _isDisAssemblyLock;
	}
    
    public bool IsEnchantWithTrasncedMax()
    {
        // 등급별 초월 가능 횟수
        int transcendCount = TranscendTableManager.instance.GetTranscendMax( ( EquipType)data.equipType, data.secretegrade);

        // With a transcend maximum of 3 this is true only at enchant count 13; the 10 matches the
        // level past which `IsTranscend` counts a piece as transcended.
        return ( transcendCount + 10) == enchantCount;
    }


    public bool IsTranscend()
    {
        return enchantCount > 10;
    }


    public int GetMaxEncahntWithTrancend()
    {
        // Example: a transcend maximum of 3 gives 13.
        return 10 + TranscendTableManager.instance.GetTranscendMax( ( EquipType)data.equipType, data.secretegrade);
    }


    //////아이템 초월 관련
    public bool CanTranscend()
    {
        // Needs quality 5, a type and grade with a nonzero transcend limit, an enchant count equal
        // to the current maximum, and a maximum still below 10 plus that limit.
        if ( data.quality != 5)
            return false;

        // 등급별 초월 가능 횟수
        int transcendCount = TranscendTableManager.instance.GetTranscendMax( ( EquipType)data.equipType, data.secretegrade);
        if ( transcendCount == 0 )
            return false;

        if ( enchantCount != maxEnchantCount) // 강화 회수가 최대 강화수치와 일치해야 한다. 즉, 강화 가능한 장비여야 한다.
            return false;

        // Example with a limit of 3: a maximum of 12 reached at 12 passes, a maximum of 13 fails.
        if ( maxEnchantCount >= 10 + transcendCount) // 강화 최대치가 아직 성취되지 않아야 한다.
            return false;

        return true;
    }
}
