/*
 * Builds the lord's mastery entries from the mastery table and turns their levels into bonus
 * values that other code reads. LordMasteryPower.Create makes one LordMastery per non-null table
 * row, choosing a subclass by mastery id, linking it to the owning LordData and copying the row
 * through Init. Server state then arrives through UpdateActiveMastery, which finds the entry and
 * calls SetActiveMasteryInfo; that sets the level and runs ApplyLordPassiveSkill, whose overrides
 * write level times factor into a field of the linked LordData's lordMasteryPower. Active-skill
 * subclasses compute a value only when ApplyLordActiveSkill is handed a LordActiveSkill. Create
 * must run before any lookup, or every lookup returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One mastery node: table values copied by Init, plus the server-side level and DB index. The base
/// class computes nothing; subclasses override the passive or active hook.
/// </summary>
public class LordMastery
{
	protected byte _lordUsepoint;
	protected string _systemName;
	protected byte _MaxMasteryCount;
	protected byte _column;
	protected float _masteryfactor;

	/// <summary>
	/// Must be set before Initialize or SetActiveMasteryInfo on a passive subclass, because those
	/// overrides reach lordData.lordMasteryPower and would throw on null. LordMasteryPower.Create
	/// sets it before Init.
	/// </summary>
	private LordData _lordData;

    /// <summary>
    /// Kept alongside the copied fields because GetMastery, ResetMastery and PostInflunceMastery
    /// read masteryData.lmasteryId and masteryData.category, not the copies.
    /// </summary>
    public MasteryData masteryData;

	public LordMastery() { }

	public int		lmasteryId{ get; set; }
	public int		DBIndex{ get; set; }
	public int		masteryLevel{ get; set; }
	public int		masteryidRequire{ get; set; }
	public byte		lordpointUse { get { return _lordUsepoint; } set { _lordUsepoint = value; } }
	public string 	name { get { return _systemName; } set { _systemName = value; } }
	public byte		maxNo { get { return _MaxMasteryCount; } set { _MaxMasteryCount = value; } }
	public byte 	columnNo { get { return _column; } set { _column = value; } }
	public byte		rowNo{ get; set; }
	public float 	masteryFactor { get { return _masteryfactor; } set { _masteryfactor = value; } }
	
	public string	iconString { get { return masteryData.iconString; } }
	public LordData lordData { get { return _lordData; } set { _lordData = value; } }

	/// <summary>
	/// Copies the table row into this node's properties. It leaves masteryLevel and DBIndex
	/// untouched and applies no bonus; that only happens through SetActiveMasteryInfo or
	/// Initialize.
	/// </summary>
	public void Init(MasteryData data)
	{
		masteryData			= data;
		lmasteryId			= data.lmasteryId;
		masteryFactor		= data.masteryFactor;
		masteryidRequire	= data.masteryidRequire;
		lordpointUse		= data.lordpointUse;
		name				= data.name;
		maxNo				= data.maxNo;
		columnNo			= data.columnNo;
		rowNo				= data.rowNo;
	}

	/// <summary>
	/// Takes the server record: mastery_idx becomes DBIndex, mastery_code is converted through
	/// DataFunc.ConvertHexU32 and overwrites lmasteryId, and now_grade_cnt becomes the level. The
	/// passive hook then runs at once, so the matching bonus field reflects the new level.
	/// </summary>
	public void SetActiveMasteryInfo(MasteryInfo masteryInfo)
	{
		DBIndex = (int)masteryInfo.mastery_idx;
		lmasteryId = DataFunc.ConvertHexU32(masteryInfo.mastery_code);
		masteryLevel = masteryInfo.now_grade_cnt;

		ApplyLordPassiveSkill();
	}

	/// <summary>
	/// Drops the node back to level 0 and reapplies the passive hook, so a level-times-factor
	/// override writes 0 into its bonus field. Example: factor 0.05, level 4 gave 0.2; after this
	/// call it is 0.
	/// </summary>
	public void Initialize()
	{
		masteryLevel = 0;
		DBIndex = 0;

		ApplyLordPassiveSkill();
	}

	public virtual void PostInflunce(LordMastery lordMastery) { }    //롱클릭(액티브) 스킬은 사용하지 않음.

	public virtual void ApplyLordActiveSkill(LordActiveSkill lordActiveSkill) { }

	protected virtual void ApplyLordPassiveSkill() { }

	/// <summary>
	/// Only reports: if value is 0 or at most 0.1 it opens an OK message box showing value, level
	/// and factor. The caller still uses the value afterwards. Example: level 10, factor -0.09
	/// gives 1 + (-0.9) = 0.1, which triggers the box.
	/// </summary>
	protected void ErrorCheckValue(float value, int level, float factor)
	{
		if (UtilFunc.IsEqualFloat(value, 0) || value <= 0.1f)
		{
			string isErrorText = string.Format("Error - LordSkill data\n result = {0}  materyLevel = {1} factor = {2}", value, level, factor);
			MessageBoxData msg = new MessageBoxData();
			msg.SetMessageBoxData(isErrorText, null, MessageBoxShowType.OK);
			MessageBoxManager.instance.RequestOpen(ref msg);
		}
	}
}

/// <summary>
/// Owns the list of mastery nodes for one LordData and the bonus totals the passive subclasses
/// write into. Each bonus field holds the latest value of a single mastery rather than a running
/// sum, so reapplying a mastery replaces its earlier effect.
/// </summary>
public class LordMasteryPower
{
	private LordData	            _lordData;
	/// <summary>
	/// Filled only by Create and emptied by Clear; lookups scan it in order.
	/// </summary>
	private List<LordMastery>       _masteryContainer = new List<LordMastery>();

	private float _lordBounsAP;		//장수간직기가 가지고 있는 공격력 보너스 데이터	공격력 +10%
	private float _lordBonusDF;		//장수간직기가 가지고 있는 방어력 보너스 데이터   방어력 +10%

	#region ====Special(적용값)
	private float _apMasteryBonus;		// 공격력 상승
	private float _drMasteryBonus;		// 방어력 상승
	private float _hpMasteryBonus;		// 체력 상승
	private float _crMasteryBonus;		// 치명타 확률 상승
	private float _coOpGradeAttackLordBonus; // 로드 병종 '동료'효과
	private float _scissorBonus;		// 검(가위)종 공격력 상승
	private float _rockBonus;			// 도(주먹)종 공격력 상승
	private float _paperBonus;			// 궁(보)종 공격력 상승
	private float _rewardGoldRate;		// 전투 종료 후 보상 골드 상승 
	private float _rewardCreatureEXPRate; // 전투 종료 후 보상 크리쳐 EXP 상승
	private float _rewardLordEXPRate;		// 전투 종료 후 보상 로드 EXP 상승
	private float _needGoldReduceRateInComposeCreature;	// 합성 시 필요한 골드 감소  골드 감소
	private float _successRateUpgradeEquipment;	// 장착 아이템 강화 확률 상승 성공확률 증가
	private float _reduceTimeStaminaRecoveray;	//전투 체력 회복 속도 감소 체력 회복 속도 증가
	private float _reduceExpeditionTime;	//임무 시간 단축 임무 시간 단축
	private float _expeditionRewardRateUp;	//임무 보상 확률 상승 보상 추가획득 확률 상승
	private int _mercenaryExportBonusCount;

	public float lordBonusAP { get { return _lordBounsAP; } set { _lordBounsAP = value; } }
	public float lordBonusDR { get { return _lordBonusDF; } set { _lordBonusDF = value; } }
	public float apMasteryBonus { get { return _apMasteryBonus; } set { _apMasteryBonus = value; } }
	public float drMasteryBonus { get { return _drMasteryBonus; } set { _drMasteryBonus = value; } }
	public float hpMasteryBonus { get { return _hpMasteryBonus; } set { _hpMasteryBonus = value; } }
	public float crMasteryBonus	{ get { return _crMasteryBonus; } set { _crMasteryBonus = value; } }
	public float coOpGradeAttackLordBonus { get { return _coOpGradeAttackLordBonus; } set { _coOpGradeAttackLordBonus = value; } }
	public float scissorBonus { get { return _scissorBonus; } set { _scissorBonus = value; } }
	public float rockBonus { get { return _rockBonus; } set { _rockBonus = value; } }
	public float paperBonus { get { return _paperBonus; } set { _paperBonus = value; } }
	public float rewardGoldRate { get { return _rewardGoldRate; } set { _rewardGoldRate = value; } }
	public float rewardCreatureEXPRate { get { return _rewardCreatureEXPRate; } set { _rewardCreatureEXPRate = value; } }
	public float rewardLordEXPRate { get { return _rewardLordEXPRate; } set { _rewardLordEXPRate = value; } }
	public float needGoldReduceRateInComposeCreature { get { return _needGoldReduceRateInComposeCreature; } set { _needGoldReduceRateInComposeCreature = value; } }
	public float successRateUpgradeEquipment { get { return _successRateUpgradeEquipment; } set { _successRateUpgradeEquipment = value; } }
	public float reduceTimeStaminaRecoveray { get { return _reduceTimeStaminaRecoveray; } set { _reduceTimeStaminaRecoveray = value; } }
	public float reduceExpeditionTime { get { return _reduceExpeditionTime; } set { _reduceExpeditionTime = value; } }
	public float expeditionRewardRateUp { get { return _expeditionRewardRateUp; } set { _expeditionRewardRateUp = value; } }
	public int mercenaryExportBonusCount { get { return _mercenaryExportBonusCount; } set { _mercenaryExportBonusCount = value; } }
	#endregion

	/// <summary>
	/// Hidden so every instance is tied to a LordData, which Create hands on to each node.
	/// </summary>
	private LordMasteryPower() { }   //생성자 숨김

	public LordMasteryPower(LordData lordData)
	{
		_lordData = lordData;
	}

	public List<LordMastery> masteryContainer { get { return _masteryContainer; } }
	public LordData lordData { get { return _lordData; } }

    /// <summary>
    /// Rebuilds the list from MasteryDataManager.instance.data in table order. Clearing first means
    /// calling it twice yields no duplicate nodes. Levels start at their default of 0 and no bonus
    /// is applied here.
    /// </summary>
    public void Create ()
    {
        _masteryContainer.Clear ();
        for (int index = 0; index < MasteryDataManager.instance.data.Length; ++index)
        {
            MasteryData masteryData = MasteryDataManager.instance.data [index];
            // Null table slots are skipped, so each node in the list has a non-null masteryData
            // for the lookups below.
            if (masteryData == null)
                continue;
            // lordData is assigned before Init so the node is fully linked before any later
            // passive application.
            LordMastery lordMastery = CreateLordMastery (masteryData.lmasteryId);
            lordMastery.lordData = _lordData;
            lordMastery.Init (masteryData);
            _masteryContainer.Add (lordMastery);
        }
    }

    /// <summary>
    /// Empties the node list and zeroes every bonus field. LordData.Clear calls this, and after it
    /// GetMastery returns null until Create runs again.
    /// </summary>
    public void Clear ()
    {
        _masteryContainer.Clear ();
        _lordBounsAP = 0;
        _lordBonusDF = 0;
        _apMasteryBonus = 0;
        _drMasteryBonus = 0;
        _hpMasteryBonus = 0;
        _crMasteryBonus = 0;
        _coOpGradeAttackLordBonus = 0;
        _scissorBonus = 0;
        _rockBonus = 0;
        _paperBonus = 0;
        _rewardGoldRate = 0;
        _rewardCreatureEXPRate = 0;
        _rewardLordEXPRate = 0;
        _needGoldReduceRateInComposeCreature = 0;
        _successRateUpgradeEquipment = 0;
        _reduceTimeStaminaRecoveray = 0;
        _reduceExpeditionTime = 0;
        _expeditionRewardRateUp = 0;
        _mercenaryExportBonusCount = 0;
    }

    /// <summary>
    /// Maps a table id to its subclass. Any id not listed gets a plain LordMastery, whose hooks do
    /// nothing, so its level never changes a bonus or skill value.
    /// </summary>
    private LordMastery CreateLordMastery (int masteryID)
    {
        switch (masteryID)
        {
            case 65793: return new LordMasteryMeteo ();
            case 65794: return new LordMasteryHeal ();
            case 66049: return new LordMasteryRaiseMorale ();
            case 66050: return new LordMasteryBlessing ();
            case 66305: return new LordMasteryRiseOffenceRate ();
            case 66306: return new LordMasteryRiseDeffenceRate ();
            case 66307: return new LordMasteryRiseHPRate ();
            case 66561: return new LordMasteryRiseCriticalRate ();
            case 66562: return new LordMasteryComradeShip ();
            case 66817: return new LordMasterySpecializationScissor ();
            case 66818: return new LordMasterySpecializationRock ();
            case 66819: return new LordMasterySpecializationPaper ();
            case 131329: return new LordMasteryGreed ();
            case 131330: return new LordMasteryLeaderShip ();
            case 131331: return new LordMasteryWisdom ();
            case 131585: return new LordMasteryExpertEquipment ();
            case 131586: return new LordMasteryForcedMarch ();
            case 131587: return new LordMasteryResearchPotential ();
            case 131841: return new LordMasterySpecialEquipment ();
            case 131842: return new LordMasteryExpeditionExpert ();
            case 131843: return new LordMasteryExpertSoldier ();
            case 132098: return new LordMasteryInsight ();
            case 132099: return new LordMasterySavingEnerge ();
            case 132355: return new LordMasterySavingGold ();
        }
        return new LordMastery ();
    }

    /// <summary>
    /// Returns null without touching anything when no node matches the converted code, for example
    /// when Create has not run or the server sends an id absent from the table. Otherwise it
    /// returns the updated node.
    /// </summary>
    public LordMastery UpdateActiveMastery (MasteryInfo masteryInfo)
    {
        int masteryIndex = DataFunc.ConvertHexU32 (masteryInfo.mastery_code);
        LordMastery lordMastery = GetMastery (masteryIndex);
        if (lordMastery == null)
        {
            return null;
        }
        lordMastery.SetActiveMasteryInfo (masteryInfo);
        return lordMastery;
    }

	/// <summary>
	/// Linear search on masteryData.lmasteryId, the table id, not on the lmasteryId property that
	/// SetActiveMasteryInfo overwrites. With duplicate ids the first node in table order wins.
	/// </summary>
	public LordMastery GetMastery(int masteryID)
	{
		for (int index = 0; index < _masteryContainer.Count; ++index)
		{
			if (masteryID == _masteryContainer [index].masteryData.lmasteryId)
			{
				return _masteryContainer [index];
			}
		}
		return null;
	}

	/// <summary>
	/// Resets only nodes whose table category equals the given type, each through Initialize, so
	/// their bonus fields drop to the level-0 value.
	/// </summary>
	public void ResetMastery(LordMasteryType skillCategory)
	{
		for( int idx = 0; idx < _masteryContainer.Count; idx++ )
		{
			if( (int)skillCategory == _masteryContainer[idx].masteryData.category )
            {
                _masteryContainer [idx].Initialize();
            }
		}
	}

	/// <summary>
	/// Notifies passive nodes with a level above 0 that actionMastery was used. Nodes at level 0 or
	/// of other categories are skipped. The base PostInflunce does nothing and no class here
	/// overrides it.
	/// </summary>
	public void PostInflunceMastery(LordMastery actionMastery)
	{
        for (int index = 0; index < _masteryContainer.Count; ++index)
        {
            LordMastery mastery = _masteryContainer [index];
            if (mastery.masteryData.category != (int)LordMasteryType.PASSIVE)
                continue;
            if( 0 >= mastery.masteryLevel )
                continue;
            mastery.PostInflunce (actionMastery);
        }
	}

}

/// <summary>
/// Active skill whose result starts at 1 and grows with level, then passes through ErrorCheckValue
/// before being stored on the LordActiveSkill.
/// </summary>
public class LordMasteryMeteo : LordMastery
{
	public LordMasteryMeteo() : base() { }

	public override void ApplyLordActiveSkill(LordActiveSkill lordActiveSkill)
	{
		base.ApplyLordActiveSkill(lordActiveSkill);
		// Example: level 3, factor 0.2 gives 1 + 0.6 = 1.6. At level 0 the result is 1, which
		// passes the check.
		float result = 1 + masteryLevel * masteryFactor;
		ErrorCheckValue(result, masteryLevel, masteryFactor);
		lordActiveSkill.resultSkillValue = result;
	}
}

/// <summary>
/// Same formula and check as LordMasteryMeteo: 1 + level × factor.
/// </summary>
public class LordMasteryHeal : LordMastery
{
	public LordMasteryHeal() : base() { }

	public override void ApplyLordActiveSkill(LordActiveSkill lordActiveSkill)
	{
		base.ApplyLordActiveSkill(lordActiveSkill);
		float result = 1 + masteryLevel * masteryFactor;
		ErrorCheckValue(result, masteryLevel, masteryFactor);
		lordActiveSkill.resultSkillValue = result;
	}
}

/// <summary>
/// Active skill with no base of 1 and no error check, so level 0 stores 0. Example: level 5, factor
/// 0.04 gives 0.2.
/// </summary>
public class LordMasteryRaiseMorale : LordMastery
{
	public LordMasteryRaiseMorale() : base() { }

	public override void ApplyLordActiveSkill(LordActiveSkill lordActiveSkill)
	{
		base.ApplyLordActiveSkill(lordActiveSkill);
		lordActiveSkill.resultSkillValue = masteryLevel * masteryFactor;
	}
}

/// <summary>
/// Same as LordMasteryRaiseMorale: level × factor with no check.
/// </summary>
public class LordMasteryBlessing : LordMastery
{
	public LordMasteryBlessing() : base() { }

	public override void ApplyLordActiveSkill(LordActiveSkill lordActiveSkill)
	{
		base.ApplyLordActiveSkill(lordActiveSkill);
		lordActiveSkill.resultSkillValue = masteryLevel * masteryFactor;
	}
}

/// <summary>
/// Passive: sets apMasteryBonus to level × factor, replacing the earlier value. Example: level 2,
/// factor 0.03 gives 0.06.
/// </summary>
public class LordMasteryRiseOffenceRate : LordMastery
{
	public LordMasteryRiseOffenceRate() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.apMasteryBonus = masteryLevel * masteryFactor;
	}
}
public class LordMasteryRiseDeffenceRate : LordMastery
{
	public LordMasteryRiseDeffenceRate() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.drMasteryBonus = masteryLevel * masteryFactor;
	}
}
public class LordMasteryRiseHPRate : LordMastery
{
	public LordMasteryRiseHPRate() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.hpMasteryBonus = masteryLevel * masteryFactor;
	}
}
public class LordMasteryRiseCriticalRate : LordMastery
{
	public LordMasteryRiseCriticalRate() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.crMasteryBonus = masteryLevel * masteryFactor;
	}
}
public class LordMasteryComradeShip : LordMastery
{
	public LordMasteryComradeShip() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.coOpGradeAttackLordBonus = masteryLevel * masteryFactor;
	}
}
public class LordMasterySpecializationScissor : LordMastery
{
	public LordMasterySpecializationScissor() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.scissorBonus = masteryLevel * masteryFactor;
	}
}
public class LordMasterySpecializationRock : LordMastery
{
	public LordMasterySpecializationRock() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.rockBonus = masteryLevel * masteryFactor;
	}
}
public class LordMasterySpecializationPaper : LordMastery
{
	public LordMasterySpecializationPaper() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.paperBonus = masteryLevel * masteryFactor;
	}
}
/// <summary>
/// Passive feeding rewardGoldRate with level × factor; the following classes up to
/// LordMasterySavingEnerge follow the same pattern, each into its own field.
/// </summary>
public class LordMasteryGreed : LordMastery
{
	public LordMasteryGreed() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.rewardGoldRate = masteryLevel * masteryFactor;
	}
}

public class LordMasteryLeaderShip : LordMastery
{
	public LordMasteryLeaderShip() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.rewardCreatureEXPRate = masteryLevel * masteryFactor;
	}
}
public class LordMasteryWisdom : LordMastery
{
	public LordMasteryWisdom() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.rewardLordEXPRate = masteryLevel * masteryFactor;
	}
}
public class LordMasteryExpertEquipment : LordMastery
{
	public LordMasteryExpertEquipment() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.successRateUpgradeEquipment = masteryLevel * masteryFactor;
	}
}
public class LordMasterySavingGold : LordMastery
{
	public LordMasterySavingGold() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.needGoldReduceRateInComposeCreature = masteryLevel * masteryFactor;
	}
}
public class LordMasterySavingEnerge : LordMastery
{
	public LordMasterySavingEnerge() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.reduceTimeStaminaRecoveray = masteryLevel * masteryFactor;
	}
}
/// <summary>
/// Its passive hook is empty, so its level changes no bonus field.
/// </summary>
public class LordMasterySpecialEquipment : LordMastery
{
	public LordMasterySpecialEquipment() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
	}
}
public class LordMasteryResearchPotential : LordMastery
{
	public LordMasteryResearchPotential() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
	}
}
/// <summary>
/// Passive feeding the integer mercenaryExportBonusCount.
/// </summary>
public class LordMasteryExpertSoldier : LordMastery
{
	public LordMasteryExpertSoldier() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		// The factor is cast to int before multiplying, so its fraction is dropped. Example:
		// factor 1.9, level 3 gives 1 × 3 = 3, not 5.7.
		lordData.lordMasteryPower.mercenaryExportBonusCount = masteryLevel * (int)masteryFactor;
	}
}
public class LordMasteryExpeditionExpert : LordMastery
{
	public LordMasteryExpeditionExpert() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
	}
}
/// <summary>
/// Passive feeding reduceExpeditionTime.
/// </summary>
public class LordMasteryForcedMarch : LordMastery
{
	public LordMasteryForcedMarch() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		// Scaled by 60 after level × factor. Example: level 2, factor 1.5 gives 3 × 60 = 180.
		lordData.lordMasteryPower.reduceExpeditionTime = masteryLevel * masteryFactor * 60;
	}
}
public class LordMasteryInsight : LordMastery
{
	public LordMasteryInsight() : base() { }

	protected override void ApplyLordPassiveSkill()
	{
		lordData.lordMasteryPower.expeditionRewardRateUp = masteryLevel * masteryFactor;
	}
}

/// <summary>
/// Pairs a mastery node with a separate reservedLevel and an isOpen flag. Nothing in this code
/// changes the node's own level from these values.
/// </summary>
public class LordMasteryUpgrade
{
    private LordMastery _originalMastery;
    private int _reservedLevel;
    private bool _isOpen;

    public LordMastery originalMastery { get { return _originalMastery; } set { _originalMastery = value; } }
    public int reservedLevel { get { return _reservedLevel; } set { _reservedLevel = value; } }
    public bool isOpen { get { return _isOpen; } set { _isOpen = value; } }

    public LordMasteryUpgrade() { }
}
