using UnityEngine;

/// <summary>
/// The battle stats of one character: hp and mp with their maximums, level, moving range and
/// aggro, and what happened to it this turn (taken skills and damages, cast state). It takes the
/// results of skills (damage, heal, mana loss or gain, drain, dodge, immunity) and raises
/// OnUpdateStat when hp, mp or level change.
/// The static Calculate / GetBase functions give the stats of a hero's data at its level: the
/// base value grows by its factor per level above 1, and the calculated value adds the bonuses of
/// equipment and potentials.
/// </summary>
public class StatContainer : IDataContainer
{
	public delegate void OnUpdateStatHandler(StatUpdateFlag flag, Character owner);

	public event OnUpdateStatHandler OnUpdateStat;

	#region Variable_Member

	protected Character owner;

	private int _hp = 0;
	private int _mp = 0;
	private int _maxHp = 0;
	private int _maxMp = 0;
	private int _baseMaxHp = 0;
	private int _baseMaxMp = 0;
	private int _level = 1;
	private byte _movingRange = 0;
	private int _movedRangeNum = 0;
	private float _aggro = 0f;
	private float _castPointRate = 1f;
	private bool _isReviveReserved = false;
	private SkillEffectType _lastImmune = SkillEffectType.None;
	private int _dodgeCount = 0;

	private CastSkillInfos _csi = new CastSkillInfos();
	private TakenSkillInfos _tsi = new TakenSkillInfos();
	private TakenDamagesInfo _tdi;
	private StatChangeSet _hpChangeSet = new StatChangeSet();

	#endregion // Variable_Member

	#region Constructor

	public StatContainer(Character owner)
	{
		this.owner = owner;
		_tdi = new TakenDamagesInfo(owner);
		_csi.cpInfos = new System.Collections.Generic.List<CastPowerInfo>();

		if (owner != null && owner.data != null)
		{
			ICharDataContainer data = owner.data;
			_level = CheckLevelErrorAndGetFixedValue(data);
			_baseMaxHp = Mathf.Max(1, CalculateMaxHp(data));
			_baseMaxMp = Mathf.Max(0, CalculateMaxMp(data));
			_maxHp = _baseMaxHp;
			_maxMp = _baseMaxMp;
			_hp = _maxHp;
			_mp = 0;
			_movingRange = data.movingRange;
		}
		// The starting hp is the first change the stat trace holds.
		_hpChangeSet.SetInitValue(_hp);
		_hpChangeSet.SetLastChangeCause(0, owner, StatChangeCauseKind.StartGame, _hp);
		_hpChangeSet.Commit(owner, HeroStatType.HP, 0, _hp);
	}

	#endregion // Constructor

	#region Property

	public int hp
	{
		get { return _hp; }
		set { SetHp(value); }
	}

	public int mp
	{
		get { return _mp; }
		set { SetMp(value); }
	}

	public int maxHp
	{
		get { return _maxHp; }
		set { _maxHp = Mathf.Max(1, value); _hp = Mathf.Min(_hp, _maxHp); }
	}

	public int maxMp
	{
		get { return _maxMp; }
		set { _maxMp = Mathf.Max(0, value); _mp = Mathf.Min(_mp, _maxMp); }
	}

	public int level
	{
		get { return _level; }
		set { _level = value; Notify(StatUpdateFlag.Level); }
	}

	public byte movingRange
	{
		get { return _movingRange; }
		set { _movingRange = value; }
	}

	/// <summary>
	/// Tiles already walked this turn.
	/// </summary>
	public int movedRangeNum
	{
		get { return _movedRangeNum; }
		set { _movedRangeNum = value; }
	}

	/// <summary>
	/// How strongly the character draws the enemies' attention.
	/// </summary>
	public float aggro
	{
		get { return _aggro; }
		set { _aggro = value; }
	}

	/// <summary>
	/// Path cost of one tile when the casting range is searched.
	/// </summary>
	public float castPointRate
	{
		get { return _castPointRate; }
		set { _castPointRate = value; }
	}

	public CastSkillInfos csi
	{
		get { return _csi; }
	}

	public TakenSkillInfos tsi
	{
		get { return _tsi; }
	}

	public TakenDamagesInfo tdi
	{
		get { return _tdi; }
	}

	public StatChangeSet hpChangeSet
	{
		get { return _hpChangeSet; }
	}

	/// <summary>
	/// Hp is at half or below.
	/// </summary>
	public bool isHpHalfless
	{
		get { return _maxHp > 0 && _hp * 2 <= _maxHp; }
	}

	/// <summary>
	/// Maximum hp and mp at the start of the battle.
	/// </summary>
	public int maxStartHP
	{
		get { return _baseMaxHp; }
	}

	public int maxStartMP
	{
		get { return _baseMaxMp; }
	}

	public SkillEffectType lastImmune
	{
		get { return _lastImmune; }
	}

	public int dodgeCount
	{
		get { return _dodgeCount; }
	}

	#endregion // Property

	#region Hp Mp

	private void Notify(StatUpdateFlag flag)
	{
		if (OnUpdateStat != null)
		{
			OnUpdateStat(flag, owner);
		}
	}

	private void SetHp(int value)
	{
		int prev = _hp;
		_hp = Mathf.Clamp(value, 0, _maxHp);
		if (prev != _hp)
		{
			_hpChangeSet.Commit(owner, HeroStatType.HP, prev, _hp);
			Notify(StatUpdateFlag.HP);
		}
	}

	private void SetMp(int value)
	{
		int prev = _mp;
		_mp = Mathf.Clamp(value, 0, _maxMp);
		if (prev != _mp)
		{
			Notify(StatUpdateFlag.MP);
		}
	}

	public bool IsDead()
	{
		return _hp <= 0;
	}

	/// <summary>
	/// Dead, or will die from the damage that is already on its way this turn.
	/// </summary>
	public bool IsGonnaDie()
	{
		if (IsDead())
		{
			return true;
		}
		return _tsi != null && _tsi.remainCastingPower >= _hp;
	}

	/// <summary>
	/// Takes damage. Damage at or above the remaining hp (or isInstantlyDie) kills.
	/// </summary>
	protected virtual void Damaged(float damage, DamageType damageType, StatChangeSet.Change.Cause damagedCause,
		string effectString, bool isCritical = false, int frameNo = 0, bool isLastEffectFrame = true,
		bool isCoopPlay = false, bool isIntimacyCoop = false, bool isLordSkill = false, bool displayHUDText = true, Character caster = null,
		bool isInstantlyDie = false)
	{
		int amount = isInstantlyDie ? _hp : Mathf.Max(0, Mathf.RoundToInt(damage));
		if (damagedCause != null)
		{
			_hpChangeSet.SetLastChangeCause(damagedCause);
		}
		if (caster != null && amount > 0)
		{
			_tdi.AddDamage(caster, amount);
		}
		// The hp lost counts for the guild raid score.
		owner.DamageScoreEvent(Mathf.Min(amount, _hp));
		SetHp(_hp - amount);
	}

	/// <summary>
	/// Damage of the terrain: the tile's moving type hurts characters not made for it.
	/// </summary>
	public void DamagedWithMovingType(MovingType movingType, float damage)
	{
		if (HasMovingType(movingType))
		{
			return;
		}
		Damaged(damage, default(DamageType), null, string.Empty);
	}

	/// <summary>
	/// Damage of a lasting effect (poison, burn…) at the start of a turn.
	/// </summary>
	public void DotDamaged(StatusEffect effect, GameLogObject gameLog)
	{
		if (effect == null)
		{
			return;
		}
		float damage = effect.finalStatusEffectValue();
		GameLogObject.Log(gameLog, "DotDamaged {0}", damage);
		Damaged(damage, default(DamageType), null, string.Empty);
	}

	public void Healed(float value, StatChangeSet.Change.Cause cause, string effectString)
	{
		if (IsDead() || value <= 0f)
		{
			return;
		}
		if (cause != null)
		{
			_hpChangeSet.SetLastChangeCause(cause);
		}
		SetHp(_hp + Mathf.RoundToInt(value));
	}

	/// <summary>
	/// The caster heals itself by part of what it took from target.
	/// </summary>
	public void DrainHp(Character target, float amount, StatChangeSet.Change.Cause cause, string effectString)
	{
		Healed(amount, cause, effectString);
	}

	/// <summary>
	/// Loses mana; returns how much was really lost.
	/// </summary>
	public float LoseMana(float power, string effectString, bool isCritical = false, int frameNo = 0)
	{
		int lost = Mathf.Min(_mp, Mathf.Max(0, Mathf.RoundToInt(power)));
		SetMp(_mp - lost);
		return lost;
	}

	public void RecoverMana(float value, string effectString = null)
	{
		if (IsDead() || value <= 0f)
		{
			return;
		}
		SetMp(_mp + Mathf.RoundToInt(value));
	}

	/// <summary>
	/// Damage of a lord or guild skill effect.
	/// </summary>
	public void DamagedByLord(int effectId, float damage, string effectString)
	{
		StatChangeSet.Change.Cause cause = StatChangeSet.CreateChangeCause(GameStage.instance != null ? GameStage.instance.currentTurnNo : (byte)0, null, StatChangeCauseKind.TakeLordSkill, Mathf.RoundToInt(damage), effectId);
		Damaged(damage, default(DamageType), cause, effectString, false, 0, true, false, false, true);
	}

	/// <summary>
	/// Damage reflected back on the attacker.
	/// </summary>
	public void DamagedByReflection(Character caster, float damage, StatChangeSet.Change.Cause cause, string effectString)
	{
		Damaged(damage, default(DamageType), cause, effectString, false, 0, true, false, false, false, true, caster);
	}

	/// <summary>
	/// Forgets what the character took during the action that just ended.
	/// </summary>
	public void ClearHistory()
	{
		_csi.Clear();
		_dodgeCount = 0;
		_lastImmune = SkillEffectType.None;
	}

	public void Dodge(Character caster, bool isCoopPlay)
	{
		_dodgeCount++;
	}

	public void Ignore()
	{
	}

	public void Immune(SkillEffectType effectType)
	{
		_lastImmune = effectType;
	}

	/// <summary>
	/// A revive that was granted (e.g. by a skill) brings the character back with full hp.
	/// False when there is none.
	/// </summary>
	public bool ProcessRevive()
	{
		if (_isReviveReserved == false)
		{
			return false;
		}
		_isReviveReserved = false;
		SetHp(_maxHp);
		return true;
	}

	#endregion // Hp Mp

	#region Skill

	/// <summary>
	/// The result of a skill hit on this character: damage for Damage, a heal for Recover and
	/// Heal kinds, mana for RecoverMana.
	/// </summary>
	public void TakeCastenSkill(Character caster, Skill castSkill, SkillEffectTable skillEffect, int castNo, SkillEffectType effectType,
		float power, bool isCritical = false, int frameNo = 0, string effectString = null, bool isCoopPlay = false, bool isIntimacyCoop = false,
		bool growthMissionKill = false, GameLogObject log = null)
	{
		switch (effectType)
		{
		case SkillEffectType.None:
		case SkillEffectType.Damage:
			StatChangeSet.Change.Cause cause = StatChangeSet.CreateChangeCause(GameStage.instance != null ? (byte)GameStage.instance.currentTurnNo : (byte)0, caster, StatChangeCauseKind.TakeCastenSkill, Mathf.RoundToInt(power));
			Damaged(power, default(DamageType), cause, effectString, isCritical, frameNo, true, isCoopPlay, isIntimacyCoop, false, true, caster);
			break;
		case SkillEffectType.RecoverMana:
			RecoverMana(power, effectString);
			break;
		default:
			Healed(power, null, effectString);
			break;
		}
	}

	/// <summary>
	/// A hit that only marks the character as struck (no amount).
	/// </summary>
	public void TakeCastenSkill(Character caster, Skill castSkill, SkillEffectTable skillEffect, int frameNo, bool isCoopPlay, bool isIntimacyCoop)
	{
	}

	public bool HasMovingType(MovingType movingType)
	{
		if (owner == null || owner.data == null)
		{
			return false;
		}
		for (int i = 0; i < 3; ++i)
		{
			if (owner.data.movingType(i) == movingType)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Damage bonus on a tile whose terrain suits the character.
	/// </summary>
	public float GetDamageRateBonusWithMovingType()
	{
		if (owner == null || owner.assets == null || owner.assets.tile == null)
		{
			return 0f;
		}
		return HasMovingType(owner.assets.tile.movingType) ? 0.1f : 0f;
	}

	public float CalculateCADR(GameLogObject log)
	{
		return owner != null && owner.data != null ? owner.data.counterAttackDamageRate : 1f;
	}

	public float CalculateCDR(GameLogObject log)
	{
		return 1f;
	}

	/// <summary>
	/// Attack power in battle: the data's attack plus a constant bonus, raised by a rate bonus.
	/// </summary>
	public float CalculateAP(float constBonus, float rateBonus, GameLogObject log)
	{
		float ap = owner != null && owner.data != null ? CalculateAP(owner.data) : 0f;
		return (ap + constBonus) * (1f + rateBonus);
	}

	public float CalculateHR(GameLogObject log)
	{
		return owner != null && owner.data != null ? CalculateHR(owner.data) : 0f;
	}

	public float CalculateCR(GameLogObject log)
	{
		return owner != null && owner.data != null ? CalculateCR(owner.data) : 0f;
	}

	public float CalculateMastery(GameLogObject log)
	{
		return owner != null && owner.data != null ? CalculateMastery(owner.data) : 0f;
	}

	/// <summary>
	/// Defence rate in battle, lowered by the part of it that the attack ignores (0 to 1).
	/// </summary>
	public float CalculateDR(float defenceIgnoringRate, GameLogObject log)
	{
		float dr = owner != null && owner.data != null ? CalculateDR(owner.data) : 0f;
		return dr * (1f - Mathf.Clamp01(defenceIgnoringRate));
	}

	public float CalculateCAR(GameLogObject log)
	{
		return owner != null && owner.data != null ? CalculateCAR(owner.data) : 0f;
	}

	public float CalculateDGR(GameLogObject log)
	{
		return owner != null && owner.data != null ? CalculateDGR(owner.data) : 0f;
	}

	#endregion // Skill

	#region Refresh

	public void RefreshMaxHpBySkill(StatusEffect effect)
	{
		RefreshMaxHp();
	}

	public void RefreshMaxHpBySeal(StatusEffect effect)
	{
		RefreshMaxHp();
	}

	public void RefreshMaxMpBySkill(StatusEffect effect)
	{
		RefreshMaxMp();
	}

	public void RefreshMaxMpBySeal(StatusEffect effect)
	{
		RefreshMaxMp();
	}

	private void RefreshMaxHp()
	{
		float rate = (owner != null && owner.data != null) ? 1f + owner.data.GetPotentialValue(PotentialType.HPRateUp) : 1f;
		maxHp = Mathf.RoundToInt(_baseMaxHp * rate);
	}

	private void RefreshMaxMp()
	{
		maxMp = _baseMaxMp;
	}

	#endregion // Refresh

	#region IDataContainer

	public void StartGame()
	{
		_movedRangeNum = 0;
		_csi.Clear();
	}

	public void GameOver()
	{
	}

	public void StartCampTurn()
	{
	}

	public void EndCampTurn()
	{
	}

	public void StartTurn()
	{
		_tdi.StartTurn();
	}

	public void ClearTurn()
	{
		_csi.Clear();
	}

	public void EndTurn()
	{
		_csi.EndTurn();
		_movedRangeNum = 0;
	}

	public void StartSystemTurn()
	{
	}

	public void Update()
	{
	}

	public void ResumeGame()
	{
	}

	/// <summary>
	/// The member's turn comes again: nothing walked yet.
	/// </summary>
	public void ResetMemberTurn()
	{
		_movedRangeNum = 0;
	}

	public void StartCharacterTurn()
	{
		_movedRangeNum = 0;
		_csi.StartTurn();
		_tdi.StartTurn();
	}

	#endregion // IDataContainer

	#region Static

	/// <summary>
	/// The level of the data kept in 1..99.
	/// </summary>
	public static int CheckLevelErrorAndGetFixedValue(ICharDataContainer data)
	{
		if (data == null)
		{
			return 1;
		}
		return Mathf.Clamp(data.level, 1, 99);
	}

	private static int LevelStep(ICharDataContainer data)
	{
		return CheckLevelErrorAndGetFixedValue(data) - 1;
	}

	public static float GetBaseMaxHPAtLevel(ICharDataContainer data, Character owner = null)
	{
		return data == null ? 0f : data.baseHp + data.hpf * LevelStep(data) + data.hpGradeBonus;
	}

	public static float GetBaseMaxMPAtLevel(ICharDataContainer data, Character owner = null)
	{
		return data == null ? 0f : data.baseMp + data.mpf * LevelStep(data) + data.mpGradeBonus;
	}

	public static float GetBaseMPRAtLevel(ICharDataContainer data, Character owner = null)
	{
		return data == null ? 0f : data.baseRegenMp + data.mprf * LevelStep(data);
	}

	public static float GetBaseAPAtLevel(ICharDataContainer data, Character owner = null)
	{
		return data == null ? 0f : data.attackPoint + data.apf * LevelStep(data) + data.apGradeBonus;
	}

	public static float GetBaseDRAtLevel(ICharDataContainer data, Character owner = null)
	{
		return data == null ? 0f : data.defenceRate + data.drf * LevelStep(data);
	}

	public static float GetBaseDGRAtLevel(ICharDataContainer data, Character owner = null)
	{
		return data == null ? 0f : data.dodgeRate + data.dgrf * LevelStep(data);
	}

	public static float GetBaseHRAtLevel(ICharDataContainer data, Character owner = null)
	{
		return data == null ? 0f : data.hitRate + data.hrf * LevelStep(data);
	}

	public static float GetBaseCRAtLevel(ICharDataContainer data, Character owner = null)
	{
		return data == null ? 0f : data.criticalRate + data.crf * LevelStep(data);
	}

	public static float GetBaseCARAtLevel(ICharDataContainer data, Character owner = null)
	{
		return data == null ? 0f : data.counterAttackRate + data.carf * LevelStep(data);
	}

	public static float GetBaseCADRAtLevel(ICharDataContainer data, Character owner = null)
	{
		return data == null ? 0f : data.counterAttackDamageRate + data.cadrf * LevelStep(data);
	}

	public static float GetBaseMastery(ICharDataContainer data, Character owner = null)
	{
		return data == null ? 0f : data.mastery;
	}

	public static float GetBaseMovingRange(ICharDataContainer data, Character owner = null)
	{
		return data == null ? 0f : data.movingRange;
	}

	public static int CalculateMaxHp(ICharDataContainer data)
	{
		return data == null ? 0 : Mathf.RoundToInt(GetBaseMaxHPAtLevel(data) + data.hpConstUpFromMP);
	}

	public static int CalculateMaxMp(ICharDataContainer data)
	{
		return data == null ? 0 : Mathf.RoundToInt(GetBaseMaxMPAtLevel(data) + data.mpConstUpFromHP);
	}

	public static float CalculateAP(ICharDataContainer data)
	{
		return data == null ? 0f : GetBaseAPAtLevel(data) + data.apConstUpFromHP + data.apConstUpFromMP;
	}

	public static float CalculateDR(ICharDataContainer data)
	{
		return GetBaseDRAtLevel(data);
	}

	public static float CalculateDGR(ICharDataContainer data)
	{
		return data == null ? 0f : GetBaseDGRAtLevel(data) + data.dgrConstUpFromDR;
	}

	public static float CalculateHR(ICharDataContainer data)
	{
		return data == null ? 0f : GetBaseHRAtLevel(data) + data.hrConstUpFromCR;
	}

	public static float CalculateCR(ICharDataContainer data)
	{
		return data == null ? 0f : GetBaseCRAtLevel(data) + data.crConstUpFromDR;
	}

	public static float CalculateCAR(ICharDataContainer data)
	{
		return data == null ? 0f : GetBaseCARAtLevel(data) + data.carConstUpFromHR;
	}

	public static float CalculateCADR(ICharDataContainer data)
	{
		return data == null ? 0f : GetBaseCADRAtLevel(data) + data.cadrConstUpFromCAR;
	}

	public static float CalculateMastery(ICharDataContainer data)
	{
		return GetBaseMastery(data);
	}

	#endregion // Static
}
