using UnityEngine;

#region StatusEffect
public class StatusEffect : SkillBase
{
	/// <summary>
	/// SkillEffect 인덱스.
	/// </summary>
	public int effectIndex;

	private int _lastConditionCount;
	private int _conditionCount;				// precondition 으로 걸린 조건들에 대한 발동 가능 횟수.
	private int _turnNo;						// 발동 turn번호(신규 발동이 0부터 시작).

	protected int _turnCorrection;				// SelfTurn 일때와 OpponentTurn 일때. (_turnNo에 추가 보정값)

	public float statusEffectPower = -1.0f;


	public StatusEffect(Character owner, SkillBase skill, int effectIndex, float effectPower)
		: base(owner, skill.data, skill.rootSkillId, skill.skillFromType)
	{
		statusEffectData = skill.effectData[effectIndex];

		statusEffectValue = skill.effectValue(effectIndex);

		statusEffectPower = effectPower;
		this.effectIndex = effectIndex;

		caster = skill.owner;

		isInvoked = false;

		conditionCount = 0;

		_turnNo = 0;
		// An effect placed on its own caster starts one turn behind, so the first EndTurn brings
		// turnNo back to 0. Effects on others start at 0 directly.
		_turnCorrection = (owner == caster) ? -1 : 0;		// 본인의 버프 및 디버프가, OpponentTurn일때 생성되는 경우.
	    
	    SetSkillEffect(caster, skill.data);
	}

	public StatusEffect(Character owner, SkillBase skill, int effectIndex, float effectPower, byte turnNo, bool isInvoked, int conditionCount, SkillFromType skillFromType)
		: base(owner, skill.data, skill.rootSkillId, skillFromType)
	{
		statusEffectData = skill.effectData[effectIndex];

		statusEffectValue = skill.effectValue(effectIndex);

		statusEffectPower = effectPower;
		this.effectIndex = effectIndex;

		caster = skill.owner;

		this.isInvoked = isInvoked;

		this.conditionCount = conditionCount;

		_turnNo = turnNo;
		_turnCorrection = (owner == caster) ? -1 : 0;		// 본인의 버프 및 디버프가, OpponentTurn일때 생성되는 경우.
	    
	    SetSkillEffect(caster, skill.data);
	}


	public override byte level
	{
		get
		{
			if (caster != null)
			{
				return caster.data.skillLevel(triggerSkillId);
			}

			return 1;
		}
	}

    /// <summary>
    /// 스킬 내 값(mode_base, hp_base)에 대한 수식 적용이 한번 들어간 값. 
    /// </summary>
    /// <remarks>
    /// data.skill 기준인. 캐릭터 및 스킬레벨 <see cref="SkillBase.finalEffectValue"/> 까지 적용된 최종값은 실시간으로 변경 되서, StatusEffect가 따로 들고 있음.
    /// </remarks>
	public SkillEffectTable statusEffectData { get; private set; }
	public int statusEffectId
	{
		get { return (statusEffectData != null) ? statusEffectData.skillEffectId : -1; }
	}
    /// <summary>
    /// <see cref="statusEffectData"/> data.skill 에 대한 레벨 계산이 들어간 최종 값.
    /// 최초 생성 시 한번 계산해서 가지고 있게 되는 값. effects.Add 단계에서 최종 산출값.
    /// </summary>
    public float statusEffectValue { get; private set; }
	public int skillId
	{
		get { return (data != null) ? data.skillId : -1; }
	}
	public Character caster { get; protected set; }
	public bool isInvoked { get; set; }
	public bool IsSealed
	{
		get
		{
			// Seal suppresses only buffs other than Seal itself, and never equipment skills.
			if (statusEffectData.skillEffectType != (byte)SkillEffectType.Seal && statusEffectData.IsBuff())
			{
				if (!IsEquipmentSkill && owner.effects.IsSealed)
					return true;
			}

			return false;
		}
	}

	public int conditionCount
	{
		get { return _conditionCount; }

		set
		{
			// Every assignment shifts the old count into _lastConditionCount.
			// CheckUpdateStatBySkill compares the two to detect a change since its last refresh.
			_lastConditionCount = _conditionCount;
			_conditionCount = value;
		}
	}

	public byte turnNo
	{
		// turnNo is the raw counter plus the correction, clamped to 0..255, so a fresh self-cast
		// effect reads 0 rather than -1.
		get { return (byte)UtilFunc.MinMax(0, _turnNo + _turnCorrection, byte.MaxValue); }
	}

    /// <summary>
    /// <see cref="SkillData.turnStart"/> skill 쪽 정보를 사용하다 보니, skill이 종료되는 시점 까지만 확인 처리되서,
    /// 빈 값이 되기 때문에, statusEffectData 쪽에서 가져가도록 virtual로 처리.
    /// </summary>
	public virtual byte turnStart
	{
		get { return data.turnStart; }
	}
    /// <summary>
    /// <see cref="turnStart"/>
    /// </summary>
    public virtual byte turnEnd
	{
		get { return data.turnEnd; }
	}


	/// <summary>
	/// 공유하는 StatusEffext에서 사용.
	/// </summary>
	public byte turnNoWithoutCorrection
	{
		// Raw counter without the self-cast correction, which fits the byte parameter of the
		// second constructor when an effect is rebuilt.
		get { return (byte)_turnNo; }
	}

	/// <summary>
	/// 틱 형태가 아닌, duration으로 남은 Turn 값.
	/// </summary>
	public byte remainTurnNum
	{
		// Counts the current turn as remaining: turnEnd 2 at turnNo 0 gives 3, and past turnEnd
		// gives 0.
		get { return (byte)(turnNo <= turnEnd ? Mathf.Min((turnEnd + 1) - turnNo, byte.MaxValue) : 0); }
	}

    public string effectName
    {
        get { return statusEffectData.effectName; }
    }

    public string effectString
    {
        get { return statusEffectData.effectString; }
    }

    public string iconName
    {
        get { return statusEffectData.effectIcon; }
    }

	public string vfxName
	{
        get { return statusEffectData.effectFxPrefab; }
	}


	public override float finalEffectValue(int effectIndex)
	{
		float newSkillValue = base.finalEffectValue(effectIndex) * finalEffectValueRatio();		// statusEffectData, no statusEffectValue
		return LimitFinalEffectValue(newSkillValue);
	}

	public float finalStatusEffectValue()
	{
		float newSkillValue = base.finalEffectValue((SkillEffectType)statusEffectData.skillEffectType, statusEffectData.skillEffectId) * finalEffectValueRatio();
		return LimitFinalEffectValue(newSkillValue);
	}

	/// <summary>
	/// 주어진 수식을 계산해서 반영.
	/// </summary>
	/// <remarks>
	/// <see cref="StatChange.OnPostEffectProcessWithoutButtle"/> 에서 실제 값을 구하는 함수.
	/// <see cref="BattleTooltipManager"/>
	/// </remarks>
	public override float finalEffectValue(SkillEffectType effectType, int skilleffectId = -1)
	{
		float newSkillValue = base.finalEffectValue(effectType, skilleffectId) * finalEffectValueRatio();
		return LimitFinalEffectValue(newSkillValue);
	}

	// - 음수값일 경우 값이 음수가 유지되도록 처리. (반대값으로 제한될 경우, sign 뒤바뀜)
	public float LimitFinalEffectValue(float feValue)
	{
		float effectMax = statusEffectData.maxParameterValue;
		// An invalid maxParameterValue means no cap, and the value passes through unchanged.
		if (Global.IsInvalidValue(effectMax))
		{
			return feValue;
		}

		// The cap is applied against the sign of the input, so a negative value is clamped between
		// effectMax and 0 and stays negative. E.g. effectMax 50 turns -80 into 0, while effectMax
		// -50 turns -80 into -50.
		float MinValue = ((feValue >= 0) ? 0.0f : effectMax);
		float MaxValue = ((feValue >= 0) ? effectMax : 0.0f);

		return UtilFunc.MinMax(MinValue, feValue, MaxValue);
	}

	private float finalEffectValueRatio()
	{
		EffectConditionType conditionType = (EffectConditionType)statusEffectData.precondition;

		bool isPerCondition = (((conditionType >= EffectConditionType.PerCriticalHit && conditionType <= EffectConditionType.PerDoDespell) ||
								(conditionType >= EffectConditionType.PerBlocked && conditionType <= EffectConditionType.PerDead) ||
								 conditionType == EffectConditionType.PerEndTurn ||
								 conditionType == EffectConditionType.PerDoDespell ||
								 conditionType == EffectConditionType.PerEndTurn2) ||
								 conditionType == EffectConditionType.PerDodgeMySelf ||
								 conditionType == EffectConditionType.PerDodgeTarget ||
								(conditionType >= EffectConditionType.PerExistRandomKindBuff && conditionType <= EffectConditionType.IfNotAtk) ||
								 conditionType == EffectConditionType.StigmaCount ||
                                 conditionType == EffectConditionType.PerLossHP ||
                                 conditionType == EffectConditionType.IsEqualRegionType2);

		// Without a valid preconValue the divisor falls back to 1, so the ratio equals the raw
		// trigger count.
		int checkCondValue = Global.IsValidValue(statusEffectData.preconValue) ? (int)statusEffectData.preconValue : 1;

		if (isPerCondition)
		{
			// SkillCategory == Passive, StatusEffect의 발동 횟수에 따른 값이 적용. 
			// ex.적의 버프를 (n)번 발동시킬 때마다 (value)증가.
			float ratio = (conditionCount / checkCondValue);
			if (conditionType == EffectConditionType.PerEndTurn || conditionType == EffectConditionType.PerEndTurn2) // 오의 소진 스킬 적용.
			{
				if (Global.IsValidValue(statusEffectData.preconValue2))
					ratio = Mathf.Min(ratio, statusEffectData.preconValue2);
			}
            else if(conditionType == EffectConditionType.IsEqualRegionType2)
            {
                // For this condition the ratio ignores conditionCount entirely: it is preconValue2
                // in the matching region, otherwise 1.
                if (DungeonManager.instance.curRegion.regionType == statusEffectData.preconValue && Global.IsValidValue(statusEffectData.preconValue2))
                    ratio = statusEffectData.preconValue2;
                else
                    ratio = 1;
            }

            // PerEndTurn2 adds 1 after any cap, so with preconValue2 = 3 the ratio can reach 4,
            // and with zero triggers it is still 1.
            if (conditionType == EffectConditionType.PerEndTurn2)
            {
                ratio += 1.0f;
            }

			return ratio;
		}

		return 1.0f;
	}

	public bool IsTakable(SkillEffectType effectType)
	{
		if (statusEffectData == null)
			return false;
		
		if (!isInvoked)
			return false;

		// turnStart, turnEnd가 지정 되어있는 경우는 현재 턴이 범위 안에 있을때만 적용 우선
		// 조건을 만족하는지는 나중문제
		if ((Global.IsValidValue(turnStart) && turnNo < turnStart) || (Global.IsValidValue(turnEnd) && turnNo > turnEnd))
			return false;

		if (!statusEffectData.IsEqual(effectType))
			return false;

		if (IsSealed)
			return false;
		
		return true;
	}

	public bool IsNeedToApplyWhenStartTurn()
	{
		if (statusEffectData == null)
			return false;

		return (statusEffectData.IsDot() || statusEffectData.IsHot() || statusEffectData.IsMot() || statusEffectData.IsEqual(SkillEffectType.HotHealDependsOnMaxHp));
	}

	/// <summary>
	/// turnNo이 turnEnd 을 넘어서는 경우,
	/// 만료되어 삭제되어야 하는 조건. <see cref="SkillBase.IsExpired"/>
	/// </summary>
	/// <returns></returns>
	public bool IsOverProgressTurn()
	{
		// Expiry compares with turnEnd only. turnStart does not matter here.
		return turnNo > turnEnd;
	}

	public void IncreaseProgressTurn(bool isValid)
	{
		if (isValid)
		{
			_turnNo++;
		}
	}

	public void IncreaseConditionCount(EffectConditionType conditionType, int increaseValue)
	{
		// NOTE :: StatusEffect 발동 조건 타입이나 발동 타이밍 Type에 따라 체크해야할 Condition Count에 대한 처리는 여기에서 한다.

		if (statusEffectData.precondition == (byte)conditionType)
		{
			conditionCount += increaseValue;

			UpdateInvocation(UpdatingInvocationTiming.ConditionCount);
		}
	}

	public void SetConditionCount(EffectConditionType conditionType, int setValue)
	{
		// NOTE :: StatusEffect 발동 조건 타입이나 발동 타이밍 Type에 따라 체크해야할 Condition Count에 대한 처리는 여기에서 한다.

		if (statusEffectData.precondition == (byte)conditionType)
		{
			conditionCount = setValue;

			UpdateInvocation(UpdatingInvocationTiming.ConditionCount);
		}
	}

	/// <summary>
	/// 적용 조건을 충족하는가.
	/// </summary>
	public bool IsConditionCountEnoughOf(EffectConditionType statisticType, int conditionValue)
	{
		if (statusEffectData.precondition == (byte)statisticType)
		{
			return conditionCount >= conditionValue;
		}

		return false;
	}

	// 해제 가능
	public bool IsDispelPossible()
	{
		// An effect can be dispelled only when dispelAllow is not a valid value.
		return !Global.IsValidValue(statusEffectData.dispelAllow);
	}

	/// <summary>
	/// 일부 평타 계산 용도에서 사용에 예외처리.
	/// </summary>
	public bool IsEqualPreconValue2ForSkillEffectID(int preconValue2)
	{
		if (this.statusEffectData == null)
			return false;

		return this.statusEffectData.preconValue2 == preconValue2;
	}

	/// <summary>
	/// 게임시작 또는 GameStart를 상속받는 Skill이 시전.
	/// </summary>
	public override void StartGame()
	{
		base.StartGame();
	}

	/// <summary>
	/// 게임 종료됨.
	/// </summary>
	public override void GameOver()
	{
		base.GameOver();
	}


	public override void StartTurn()
	{
		base.StartTurn();
	}

	public override void EndTurn()
	{
		base.EndTurn();

		// DoT, HoT and MoT effects skip the advance here, so at EndTurn only effects that do not
		// tick on turn start count progress turns.
		IncreaseProgressTurn(!IsNeedToApplyWhenStartTurn());
	}

	public override void StartSystemTurn()
	{
		base.StartSystemTurn();
	}

	public override void Update()
	{
		base.Update();
	}

	/// <summary>
	/// 즉시 효과가 적용.
	/// </summary>
	public void TakeEffect(bool isCalledWhenCastTiming = false)
	{
		if (statusEffectData == null)
			return;

		// Invocation is updated before the isInvoked check, so state changes happen even when no
		// effect fires this time.
		if (isCalledWhenCastTiming)
			UpdateInvocation(UpdatingInvocationTiming.Cast);


		// NOTE :: UpdateInvocations 문 위치는 이동하면 안됨.
		// NOTE :: 상태 변경을 타이밍 성공 여부 로그와 상관 없이 계속해서 실행되어야 한다.

		if (!isInvoked)
			return;

		if (IsSealed)
			return;


		/*
			순서가 중요한 건 아니지만, 이 코드의 구조적으로다가는 아래 부분을 수정하지 않으면 
			조건 스킬에서 조건 업 타이밍이 아닌 곳에서도 효과가 적용돼요.

			짧게 설명하자면 조건 업 이면서 스킬 강제발동역시 조건 업일 경우 사용 턴 외에서도 효과가 발생하게 돼요.
		*/
		if (IsActive())
		{
			// Outside its turn window an active skill does nothing, even when invoked.
			if (turnNo < turnStart || turnNo > turnEnd)
				return;
		}
		// Passive effects apply at cast timing only on their first turn. This keeps conditional
		// passives from firing again outside their use turn.
		if (IsPassive() && turnNo > 0 && isCalledWhenCastTiming)
		{
			return;
		}


        // Per-turn ticks (DoT, HoT, MoT, max-HP heal) run only when this is not called at cast
        // timing. Cast timing only refreshes the Seal limits.
        if (!isCalledWhenCastTiming)
        {
			GameLogObject gameLog = new GameLogObject();


            if (statusEffectData.IsDot())
            {
				gameLog.Log("===== [{0}:{1}:{2}] => [{3}] =====",
					caster ? caster.name : "None", data.skillName, statusEffectData.effectName, owner.name);

                owner.stats.DotDamaged(this, gameLog);
            }
            else if (statusEffectData.IsHot())
            {
				gameLog.Log("===== [{0}:{1}:{2}] => [{3}] =====",
					caster ? caster.name : "None", data.skillName, statusEffectData.effectName, owner.name);

				// HoT heals by the power fixed at creation, after the owner's heal modifiers. The
				// amount is rounded down only in the cause record.
				float finalCastDamage = statusEffectPower;

				// 치유량 증감 적용(토템).
				owner.SetIncreaseAndDecreasedHealValue(ref finalCastDamage);

				gameLog.Log("[FinalCastDamage] {0}(SkillEffect:HotHeal) = {1}(finalCastDamage)",
					finalCastDamage, finalCastDamage);

				StatChangeSet.Change.Cause cause = StatChangeSet.CreateChangeCause(
					GameStage.instance.currentTurnNo, caster, StatChangeCauseKind.StatusEffect, Mathf.FloorToInt(finalCastDamage), skillId, statusEffectId);

				owner.stats.Healed(finalCastDamage, cause, statusEffectData.effectString);
            }
            else if (statusEffectData.IsMot())
            {
				gameLog.Log("===== [{0}:{1}:{2}] => [{3}] =====",
					caster ? caster.name : "None", data.skillName, statusEffectData.effectName, owner.name);

				gameLog.Log("[FinalCastDamage] {0}(SkillEffect:MotRecover|MotRecoverByRate) = {1}(finalCastDamage)",
					statusEffectPower, statusEffectPower);

				// StatusEffectPower 가 외부 mana 회복량 증감 함수로 인해 갑작스레 튜닝 되는 것이 방지.
				// 튜닝된 값에 대해서는 조건 범위 내에서 처리.
				owner.stats.RecoverMana(statusEffectPower, statusEffectData.effectString);
            }
            else if (statusEffectData.IsEqual(SkillEffectType.HotHealDependsOnMaxHp))
            {
				gameLog.Log("===== [{0}:{1}:{2}] => [{3}] =====",
					caster ? caster.name : "None", data.skillName, statusEffectData.effectName, owner.name);

				float finalEffectVal = statusEffectData.finalEffectValue(level);
				// The heal scales with the owner's current max HP, e.g. 2000 max HP at 0.05 heals
				// 100 before modifiers.
				float finalCastDamage = owner.stats.maxHp * finalEffectVal;				// 주인공의 최대 Hp를 기준으로 값을 구하면, 파워업하면서 항상 회복량이 동일해 지는 현상 발생.

				// 치유량 증감 적용(토템).
				owner.SetIncreaseAndDecreasedHealValue(ref finalCastDamage);

				gameLog.Log("[FinalCastDamage] {0}(SkillEffect:HotHealDependsOnMaxHp) * {1}(finalEffectValue) = {2}(finalCastDamage)",
					owner.stats.maxHp, finalEffectVal, finalCastDamage);

				StatChangeSet.Change.Cause cause = StatChangeSet.CreateChangeCause(
					GameStage.instance.currentTurnNo, caster, StatChangeCauseKind.StatusEffect, Mathf.FloorToInt(finalCastDamage), skillId, statusEffectId);

				owner.stats.Healed(finalCastDamage, cause, statusEffectData.effectString);
            }
		}
		else if (statusEffectData.IsEqual(SkillEffectType.Seal))
		{
			owner.stats.RefreshMaxHpBySeal(this);
			owner.stats.RefreshMaxMpBySeal(this);
		}
	}

	public void UntakeEffect()
	{
		if (statusEffectData == null)
			return;

		RemoveStatusEffectVfxs();

		// Refreshes the max-HP/MP or seal limits as the effect is removed, so the bonuses are
		// recalculated.
		if (statusEffectData.IsEqual(SkillEffectType.IncreaseMaxHPPercentage) || statusEffectData.IsEqual(SkillEffectType.IncreaseHPInvincible) || statusEffectData.IsEqual(SkillEffectType.IncreaseMaxHPInvincible))
		{
			owner.stats.RefreshMaxHpBySkill(this);
		}
		else if (statusEffectData.IsEqual(SkillEffectType.IncreaseMaxMPPercentage) || statusEffectData.IsEqual(SkillEffectType.IncreaseMaxMPPercentageInvincible))
		{
			owner.stats.RefreshMaxMpBySkill(this);
		}
		else if (statusEffectData.IsEqual(SkillEffectType.Seal))
		{
			owner.stats.RefreshMaxHpBySeal(this);
			owner.stats.RefreshMaxMpBySeal(this);
		}
	}

	public virtual void UpdateInvocation(UpdatingInvocationTiming callingTimeType, params object[] parameters)
	{
		// A dead owner leaves the invocation state frozen, except for ReviveInBattle, which must
		// still be able to trigger.
		if (owner.stats.IsDead() && !statusEffectData.IsEqual(SkillEffectType.ReviveInBattle))
			return;

		bool prevInvoked = isInvoked;
		
		// Active skills are always invoked. Otherwise the precondition is evaluated only at its
		// proper check timing, and at any other timing the previous state is kept.
		isInvoked = IsActive()? true : (GameRule.IsRightPreconditionCheckTiming(this, callingTimeType)										// Check 타이밍 체크.
										? GameRule.IsPreconditionPassedWhenApply(caster, this, owner, parameters)		// SkillEffect 단위 Precondition Check.
										: prevInvoked);

        // Stat refresh runs before the VFX update, and on every call, so max HP or MP also follow
        // a change in conditionCount while the invocation state stays the same.
        CheckUpdateStatBySkill(prevInvoked);

		if (isInvoked != prevInvoked)				// 발동상태에 변화가 있으면 
		{
			ApplyInvocation();
		}
	}

    /// <summary>
    /// 스킬에 대한 MaxHp, MaxMana 처리. <see cref="StatusEffect.UpdateInvocation"/> 에서 호출.
    /// </summary>
    /// <remarks>
    /// 현재 구조 개선이 필요 함.
    /// 캐스팅 순서가 <see cref="Character.StartTurn"/>
    /// <see cref="StatusEffect.UpdateInvocation"/>
    /// <see cref="StatusEffect.IncreaseConditionCount"/>
    /// <see cref="StatChange.OnPostEffectProcessWithoutButtle.ChangeStatusEffectValue"/>
    /// <see cref="StatChange.OnPostEffectProcessWithoutButtle.ChangeStatusEffectValue"/> 발동 및 상태 값 존재 여부 확인 로직의 혼재로 인해 stat 갱신 시점 확인이 필요함.
    /// 현재 발동 순서에 대해서 stat 갱신이 계속 이루어지지 않아, 최종 갱신값에 대한 오류 가능성.
    /// </remarks>
    protected void CheckUpdateStatBySkill(bool isPrevInvoked)
    {
        if (isInvoked != isPrevInvoked)
        {
            // HP 증가.
            if (statusEffectData.IsEqual(SkillEffectType.IncreaseMaxHPPercentage) || statusEffectData.IsEqual(SkillEffectType.IncreaseHPInvincible) || statusEffectData.IsEqual(SkillEffectType.IncreaseMaxHPInvincible))
            {
                owner.stats.RefreshMaxHpBySkill(this);
            }
            // MP 증가.
            else if (statusEffectData.IsEqual(SkillEffectType.IncreaseMaxMPPercentage) || statusEffectData.IsEqual(SkillEffectType.IncreaseMaxMPPercentageInvincible))
            {
                owner.stats.RefreshMaxMpBySkill(this);
            }
            // 밀봉.
            else if (statusEffectData.IsEqual(SkillEffectType.Seal))
            {
                owner.stats.RefreshMaxHpBySeal(this);
                owner.stats.RefreshMaxMpBySeal(this);
            }
        }
        else if (isInvoked && conditionCount != _lastConditionCount)
        {
            _lastConditionCount = conditionCount;
            // HP 증가.
            if (statusEffectData.IsEqual(SkillEffectType.IncreaseMaxHPPercentage) || statusEffectData.IsEqual(SkillEffectType.IncreaseHPInvincible) || statusEffectData.IsEqual(SkillEffectType.IncreaseMaxHPInvincible))
            {
                owner.stats.RefreshMaxHpBySkill(this);
            }
            // MP 증가.
            else if (statusEffectData.IsEqual(SkillEffectType.IncreaseMaxMPPercentage) || statusEffectData.IsEqual(SkillEffectType.IncreaseMaxMPPercentageInvincible))
            {
                owner.stats.RefreshMaxMpBySkill(this);
            }
        }
    }

	public void ApplyInvocation()
	{
		if (isInvoked)
			AddStatusEffectVfxs();
		else
			RemoveStatusEffectVfxs();
	}


	private void AddStatusEffectVfxs()
	{
		// Steal is skipped because the caster adds this VFX itself.
		if (statusEffectData.skillEffectType != (byte)SkillEffectType.Steal)	// 약탈일 경우는 caster도 AddSkillEffectVFX 진행하기 때문에 넘김.
			owner.AddSkillEffectVFX(statusEffectData.effectFxPrefab);	// SkillEffectData::EffectFX 테이블 참조.

		// 방패 바쉬
		if (skillId == 8388609)
		{
			owner.assets.hud.SetBattleStance(BattleStanceType.Defense);
		}

		GUIManager.instance.uibattleInfo.UpdateBuffDebuffIcon();
		owner.assets.hud.UpdateStatusEffect();
	}

	private void RemoveStatusEffectVfxs()
	{
		// Removal can run after the owner is gone or destroyed, so these guards come before any
		// owner access.
		if (owner == null)
			return;

		if (owner.Destroyed)
			return;

		if (statusEffectData == null)
			return;

		owner.RemoveSkillEffectVFX(statusEffectData.effectFxPrefab);

		// 방패 바쉬							
		if (skillId == 8388609 && !owner.stats.IsDead())
		{
			owner.assets.hud.SetBattleStance(BattleStanceType.Normal);
		}

		GUIManager.instance.uibattleInfo.UpdateBuffDebuffIcon();
		owner.assets.hud.UpdateStatusEffect();
	}
}
#endregion StatusEffect

/// <summary>
/// SpellWeaver 에서 특수 효과 처리를 위한 BuffCopy를 위해 사용하는 StatusEffect.
/// </summary>
/// <remarks>
/// SpellWeaver가 버프 카피한 skill의 turn을 참조해서 작동하도록 처리.
/// <see cref="StatusEffect.UpdateInvocation"/>
/// </remarks>
public class StatusEffectCopied : StatusEffect
{
	public StatusEffectCopied(Character owner, Skill iCopyBuffSkill, StatusEffect statusEffectOrigin)
		: base(owner, new Skill(statusEffectOrigin.caster, statusEffectOrigin.data, -1, SkillFromType.Character), statusEffectOrigin.effectIndex, statusEffectOrigin.statusEffectPower)
	{
		copyBuffSkillData = iCopyBuffSkill.data;
		copyBuffSkillCaster = iCopyBuffSkill.owner;
		// For the copy, the self-cast correction applies only to effects that do not tick on turn
		// start, matching how EndTurn advances them.
		_turnCorrection = (owner == copyBuffSkillCaster && !IsNeedToApplyWhenStartTurn()) ? -1 : 0;
	}
	public StatusEffectCopied(Character owner, SkillBase skill, int effectIndex, float effectPower, byte turnNo, bool isInvoked, int conditionCount, SkillFromType skillFromType,
							  SkillData buffCopySkillData, Character copyBuffSkillOwner)
		: base(owner, skill, effectIndex, effectPower, turnNo, isInvoked, conditionCount, skillFromType)
	{
		copyBuffSkillData = buffCopySkillData;
		copyBuffSkillCaster = copyBuffSkillOwner;
		_turnCorrection = (owner == copyBuffSkillCaster && !IsNeedToApplyWhenStartTurn()) ? -1 : 0;
	}

	public SkillData copyBuffSkillData { get; private set; }
	public Character copyBuffSkillCaster { get; protected set; }

	public override byte turnStart
	{
		// Turn window is taken from the copying skill, not from the copied skill's data.
		get { return copyBuffSkillData.turnStart; }
	}

	public override byte turnEnd
	{
		get { return copyBuffSkillData.turnEnd; }
	}

	public override void UpdateInvocation(UpdatingInvocationTiming callingTimeType, params object[] parameters)
	{
		bool prevInvoked = isInvoked;

		// A copied effect is always invoked. Preconditions and the dead-owner check are skipped,
		// so only the first call changes state and triggers VFX.
		isInvoked = true;

		CheckUpdateStatBySkill(prevInvoked);

		if (isInvoked != prevInvoked)				// 발동상태에 변화가 있으면 
		{
			ApplyInvocation();
		}
	}
}
