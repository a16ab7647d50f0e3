/*
 * Holds one character's status effects in four lists, one per container type, plus a separate list
 * of copied buffs, and answers queries, adds, removes and advances them through the game's turn
 * phases. Queries walk the lists chosen by IsMatchContainerType and test each effect with
 * IsTakable, HasEffect or an id. Both PushEffect overloads trim same-id stacks and full containers
 * before appending, then apply the new effect and refresh passive invocations. Every removal goes
 * through RemoveEffectAt, which undoes the effect, raises events, keeps copiedEffectLists in step
 * and refreshes passive invocations. Turn callbacks forward to each effect and drop those whose
 * progress turns have run out.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


//! 캐릭터 상태이상 관리/업데이트 객체.
public class StatusEffectContainer : IBasicDataContainer
{
	//! 컨테이너 타입별 상태이상 리스트.
	private List<StatusEffect>[] effectLists = new List<StatusEffect>[MaxStatusEffectContainerNum];
	/// <summary>
	/// Copied buffs in insertion order, oldest at index 0. Each entry is also held in the Buff
	/// list, and RemoveEffectAt deletes it here when it leaves that list, so PushEffect can evict
	/// the oldest copy once the copy limit is reached.
	/// </summary>
	private List<StatusEffectCopied> copiedEffectLists = new List<StatusEffectCopied>();

	/// <summary>
	/// Character whose effects these are; it is passed into every StatusEffect this container
	/// builds in PushEffect and RestoreEffect.
	/// </summary>
	public Character owner { get; private set; }
	
	/// <summary>
	/// Fills every slot of effectLists with an empty list, so all later code can index a container
	/// list without a null check on the list itself.
	/// </summary>
	public StatusEffectContainer(Character owner)
	{
		this.owner = owner;
		for (int i = 0; i < effectLists.Length; ++i)
		{
			effectLists[i] = new List<StatusEffect>();
		}
	}
	
	/// <summary>
	/// True when any effect in any container is takable as Charmed, Confusion or Provoked; equals
	/// IsCharmed || IsConfusion || IsProvoked, done in one pass that stops at the first hit.
	/// </summary>
	public bool IsAbnormalState{ get {
		for (int i = 0; i < effectLists.Length; ++i) 
		{
			foreach (StatusEffect eff in effectLists[i]) {
				if (eff.IsTakable(SkillEffectType.Charmed)
				    || eff.IsTakable(SkillEffectType.Confusion)
				    || eff.IsTakable(SkillEffectType.Provoked))
					return true;
			}
		}
		return false;
	}}
		
	/// <summary>
	/// This and the Is... properties below scan all four containers and return true at the first
	/// effect whose IsTakable accepts the one type, so an effect that is held but not takable does
	/// not count.
	/// </summary>
	public bool IsCharmed{ get {
		for (int i = 0; i < effectLists.Length; ++i) 
		{
			foreach (StatusEffect eff in effectLists[i]) {
				if (eff.IsTakable(SkillEffectType.Charmed))
					return true;
			}
		}
		return false;
	}}

	public bool IsConfusion { get {
		for (int i = 0; i < effectLists.Length; ++i) 
		{
			foreach (StatusEffect eff in effectLists[i]) {
				if (eff.IsTakable(SkillEffectType.Confusion))
					return true;
			}
		}
		return false;
	}}

	public bool IsProvoked { get {
		for (int i = 0; i < effectLists.Length; ++i) 
		{
			foreach (StatusEffect eff in effectLists[i]) {
				if (eff.IsTakable(SkillEffectType.Provoked))
					return true;
			}
		}
		return false;
	}}
	
	public bool IsNoAttack { get {
		for (int i = 0; i < effectLists.Length; ++i) 
		{
			foreach (StatusEffect eff in effectLists[i]) {
				if (eff.IsTakable(SkillEffectType.NoAttack))
					return true;
			}
		}
		return false;
	}}

	public bool IsSealed { get {
		for (int i = 0; i < effectLists.Length; ++i) 
		{
			foreach (StatusEffect eff in effectLists[i]) {
				if (eff.IsTakable(SkillEffectType.Seal))
					return true;
			}
		}
		return false;
	}}
	
	public bool IsCursed { get {
		for (int i = 0; i < effectLists.Length; ++i) 
		{
			foreach (StatusEffect eff in effectLists[i]) {
				if (eff.IsTakable(SkillEffectType.Curse))
					return true;
			}
		}
		return false;
	}}

	/// <summary>
	/// Number of containers; it sizes effectLists and bounds every loop over it, while the Buff,
	/// Debuff, Passive and ByTile values cast to int are used as indexes into it.
	/// </summary>
	public const int MaxStatusEffectContainerNum = 4;
	/// <summary>
	/// Per-container cap, indexed by the cast container type. Two containers stop at 20 and the
	/// other two use int.MaxValue, which a list does not reach in practice, so only the capped ones
	/// trigger the evict-oldest step in PushEffect.
	/// </summary>
	public static readonly int[] MaxStatusEffectNum = { 20, 20, int.MaxValue, int.MaxValue };

	private int GetMaxStatusEffectNum(StatusEffectContainerType containerType)
	{
		return MaxStatusEffectNum[(int)containerType];
	}
	
	/// <summary>
	/// True once the list has reached its cap. PushEffect then removes index 0, the oldest entry,
	/// before appending. Example: Buff holds 20, a push removes one to 19, then adds one back to
	/// 20.
	/// </summary>
	private bool IsContainerFull(StatusEffectContainerType containerType)
	{
		return effectLists[(int)containerType].Count >= MaxStatusEffectNum[(int)containerType];
	}

	//! 해당 containerType이 index에 해당하는 EnfeebleContainer에 포함되는지를 판단하는 함수.
	/*!
	 @param containerIndex key값 정수, effectLists 컨테이너의 index에 대한 정수로 사용된다.
	 @param containerType 판단을 원하는 containerType.
	 @return containerIndex에 해당하는 EnfeebleContainer가 containerType을 포함할 수 있으면 true.
	 */
	private bool IsMatchContainerType(int containerIndex, StatusEffectContainerType containerType)
	{
		// All matches every index; BuffAndDebuff matches the Buff and Debuff indexes; any other
		// type matches only its own index.
		if (containerType == StatusEffectContainerType.All)
			return true;
		// Example: with containerType BuffAndDebuff, the Passive index casts to Passive, which is
		// neither equal nor Buff or Debuff, so the result is false.
		StatusEffectContainerType key = (StatusEffectContainerType)containerIndex;
		return (key == containerType) || 
			(((key == StatusEffectContainerType.Buff) || 
			  (key == StatusEffectContainerType.Debuff )) &&
			 (containerType == StatusEffectContainerType.BuffAndDebuff));
	}

	/// <summary>
	/// Returns the first effect, in container index then list order, for which IsEqual(skill)
	/// holds, or null when none does.
	/// </summary>
	public StatusEffect GetEffect(Skill skill, StatusEffectContainerType containerType)
	{
		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;
			foreach (StatusEffect eff in effectLists[i]) {
				if (eff.IsEqual(skill)) {
					return eff;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same walk as above, matching with HasEffect(effectType); null when nothing in the matching
	/// containers has it.
	/// </summary>
	public StatusEffect GetEffect(SkillEffectType effectType, StatusEffectContainerType containerType)
	{
		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;
			foreach (StatusEffect eff in effectLists[i]) {
				if (eff.HasEffect(effectType)) {
					return eff;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Returns one list, never a merge: the first index that matches. For Buff, Debuff, Passive or
	/// ByTile that is the list itself; for All or BuffAndDebuff it is the matching list with the
	/// lowest index. The list returned is the field's own list, so adding to it skips the caps and
	/// events of PushEffect.
	/// </summary>
	public List<StatusEffect> GetEffectContainer(StatusEffectContainerType containerType)
	{
		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;
			return effectLists[i];
		}
		return null;
	}

	//! 카피 및 마력복제 타겟으로 선택 가능한 버프&패시브 리스트 얻기.
	public List<StatusEffect> GetStatusEffectListCanCopy()
	{
		// Pools the Buff and Passive lists; the result is a new list, so callers may change it
		// without touching the containers.
		List<StatusEffect> effectContainerBuff = GetEffectContainer(StatusEffectContainerType.Buff);
		List<StatusEffect> effectContainerPassive = GetEffectContainer(StatusEffectContainerType.Passive);

		List<StatusEffect>[] temporaryEffectLists = new List<StatusEffect>[]
		{
			effectContainerBuff, effectContainerPassive	
		};

		List<StatusEffect> allSkillEffectsCanShowIconInBuffInfo = new List<StatusEffect>();
		foreach (var effectList in temporaryEffectLists)
		{
			foreach (var effect in effectList)
			{
				// Only invoked effects with a valid icon name containing "SkillIcon" that count as
				// buffs qualify; Copy effects, StatusEffectCopied instances, sealed effects and
				// effects whose skillFromType is not None are skipped, so a copy cannot itself be
				// copied.
				if (!effect.isInvoked)
					continue;
				if (Global.IsInvalidValue(effect.iconName))
					continue;
				if (!(effect.iconName.Contains("SkillIcon")))
					continue;
				if (!effect.IsBuff())
					continue;
				//자기복제
				if (effect.statusEffectData.IsEqual(SkillEffectType.Copy))
					continue;
				//설치형, 카피 제외 패시브 버프.
				if ((effect is StatusEffectCopied))
					continue;
				if (effect.IsSealed)
					continue;
				if (effect.skillFromType != SkillFromType.None)
					continue;
				allSkillEffectsCanShowIconInBuffInfo.Add (effect);
			}
		}

		return allSkillEffectsCanShowIconInBuffInfo;
	}

	/// <summary>
	/// Same walk as GetStatusEffectListCanCopy but over all four containers and with only the
	/// invoked, icon and seal checks, so debuffs, copied effects and effects with any skillFromType
	/// are also listed.
	/// </summary>
	public List<StatusEffect> GetEffectContinerCanShowBuffIcon()
	{
		List<StatusEffect> effectContainerBuff = GetEffectContainer(StatusEffectContainerType.Buff);
		List<StatusEffect> effectContainerDebuff = GetEffectContainer(StatusEffectContainerType.Debuff);
		List<StatusEffect> effectContainerPassive = GetEffectContainer(StatusEffectContainerType.Passive);
		List<StatusEffect> effectContainerByTile = GetEffectContainer(StatusEffectContainerType.ByTile);

		List<StatusEffect>[] temporaryEffectLists = new List<StatusEffect>[]
		{
			effectContainerBuff, effectContainerDebuff, effectContainerPassive, effectContainerByTile
		};

		List<StatusEffect> allSkillEffectsCanShowIconInBuffInfo = new List<StatusEffect>();
		foreach (var effectList in temporaryEffectLists)
		{
			foreach (var effect in effectList)
			{
				if (!effect.isInvoked)
					continue;
				if (Global.IsInvalidValue(effect.iconName))
					continue;
				if (!(effect.iconName.Contains("SkillIcon")))
					continue;

				if (effect.IsSealed)
					continue;

				allSkillEffectsCanShowIconInBuffInfo.Add (effect);
			}
		}

		return allSkillEffectsCanShowIconInBuffInfo;
	}

	public bool HasEffect(SkillEffectType effectType, StatusEffectContainerType containerType)
	{
		return GetEffect(effectType, containerType) != null;
	}

	public bool HasEffect(Skill skill, StatusEffectContainerType containerType)
	{
		return GetEffect(skill, containerType) != null;
	}

	/// <summary>
	/// First takable effect of the type, in container index order; searches every container by
	/// default and returns null when none is found.
	/// </summary>
	public StatusEffect GetTakableEffect(SkillEffectType effectType, StatusEffectContainerType containerType = StatusEffectContainerType.All)
	{
		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;
			foreach (StatusEffect eff in effectLists[i]) {
				if (eff.IsTakable(effectType)) {
					return eff;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Collects every takable match instead of stopping at the first; the result is an empty list,
	/// not null, when nothing matches.
	/// </summary>
	public List<StatusEffect> GetAllTakableEffects(SkillEffectType effectType, StatusEffectContainerType containerType = StatusEffectContainerType.All)
	{
		List<StatusEffect> preConditionEffectLists = new List<StatusEffect>();

		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;
			foreach (StatusEffect eff in effectLists[i]) {
				if (eff.IsTakable(effectType)) {
					preConditionEffectLists.Add(eff);
				}
			}
		}

		return preConditionEffectLists;
	}

	/// <summary>
	/// Adds an exact float equality test on statusEffectValue, so a value produced by arithmetic
	/// only matches an effect whose stored value is bit-for-bit the same.
	/// </summary>
	public StatusEffect GetTakableEffect(SkillEffectType effectType, float effectValue, StatusEffectContainerType containerType = StatusEffectContainerType.All)
	{
		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;
			foreach (StatusEffect eff in effectLists[i]) {
				if (eff.IsTakable(effectType) && eff.statusEffectValue == effectValue) {
					return eff;
				}
			}
		}
		return null;
	}
	
	public bool HasTakableEffect(SkillEffectType effectType, StatusEffectContainerType containerType = StatusEffectContainerType.All)
	{
		return GetTakableEffect(effectType, containerType) != null;
	}

	public bool HasTakableEffect(SkillEffectType effectType, float effectValue, StatusEffectContainerType containerType = StatusEffectContainerType.All)
	{
		return GetTakableEffect(effectType, effectValue, containerType) != null;
	}

	/// <summary>
	/// Counts takable effects of the type in the matching containers; 0 when there are none.
	/// </summary>
	public int GetTakableEffectCount(SkillEffectType effectType, StatusEffectContainerType containerType)
	{
		int count = 0;
		for (int i = 0; i < effectLists.Length; ++i)
		{ 
			if (!IsMatchContainerType(i, containerType))
				continue;
			for (int j = 0; j < effectLists[i].Count; ++j)
			{
				StatusEffect eff = effectLists[i][j];
				if (!eff.IsTakable(effectType))
					continue;
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Counts only takable effects of the type whose statusEffectId equals skillEffectId. Example:
	/// takable effects with ids 5, 5 and 7 and skillEffectId 5 give 2.
	/// </summary>
	public int GetTakableEffectCountWithSkillEffectId(SkillEffectType effectType, int skillEffectId, StatusEffectContainerType containerType)
	{
		int count = 0;
		for (int i = 0; i < effectLists.Length; ++i)
		{ 
			if (!IsMatchContainerType(i, containerType))
				continue;
			for (int j = 0; j < effectLists[i].Count; ++j)
			{
				StatusEffect eff = effectLists[i][j];
				if (!eff.IsTakable(effectType))
					continue;
				if (eff.statusEffectId == skillEffectId)
					count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Short-circuit form of the count above: returns true at the first match instead of counting.
	/// </summary>
	public bool HasTakableEffectWithSkillEffectId(SkillEffectType effectType, int skillEffectId, StatusEffectContainerType containerType)
	{
		for (int i = 0; i < effectLists.Length; ++i)
		{ 
			if (!IsMatchContainerType(i, containerType))
				continue;
			for (int j = 0; j < effectLists[i].Count; ++j)
			{
				StatusEffect eff = effectLists[i][j];
				if (!eff.IsTakable(effectType))
					continue;
				if (eff.statusEffectId == skillEffectId)
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Adds finalEffectValue for each takable effect, passing that effect's own skillEffectId; 0
	/// when none match. Example: two takable entries worth 10 and 15 give 25.
	/// </summary>
	public float GetSumOfAllTakableEffectValues(SkillEffectType effectType, StatusEffectContainerType containerType = StatusEffectContainerType.All)
	{
		float sum = 0f;
		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;
			for (int j = 0; j < effectLists[i].Count; ++j)
			{
				StatusEffect eff = effectLists[i][j];
				if (!eff.IsTakable(effectType))
					continue;
				sum += eff.finalEffectValue(effectType, eff.statusEffectData.skillEffectId);
			}
		}
		return sum;
	}

	/// <summary>
	/// Starts at positive infinity, so with no takable match the result is float.PositiveInfinity,
	/// not 0; callers must check for it before using it as a value.
	/// </summary>
	public float GetMinOfAllTakableEffectValues(SkillEffectType effectType, StatusEffectContainerType containerType)
	{
		float min = float.PositiveInfinity;
		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;
			for (int j = 0; j < effectLists[i].Count; ++j)
			{
				StatusEffect eff = effectLists[i][j];
				if (!eff.IsTakable(effectType))
					continue;
				min = Mathf.Min(eff.finalEffectValue(effectType), min);
				
			}
		}
		return min;
	}

	/// <summary>
	/// Mirror of the minimum: starts at negative infinity, and that value is returned when nothing
	/// matches.
	/// </summary>
	public float GetMaxOfAllTakableEffectValues(SkillEffectType effectType, StatusEffectContainerType containerType = StatusEffectContainerType.All)
	{
		float max = float.NegativeInfinity;
		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;
			for (int j = 0; j < effectLists[i].Count; ++j)
			{
				StatusEffect eff = effectLists[i][j];
				if (!eff.IsTakable(effectType))
					continue;
				max = Mathf.Max(eff.finalEffectValue(effectType), max);

			}
		}
		return max;
	}

	/// <summary>
	/// Returns the effect, not the value. The first takable match is always taken; later ones
	/// replace it only when strictly larger, so ties keep the earliest. Example: values 3, 5, 5 in
	/// scan order return the effect with the first 5. Null when nothing matches.
	/// </summary>
	public StatusEffect GetMaxEffectOfAllTakableEffectValues(SkillEffectType effectType, StatusEffectContainerType containerType = StatusEffectContainerType.All)
	{
		StatusEffect returnValue = null;
		float max = float.NegativeInfinity;
		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;
			for (int j = 0; j < effectLists[i].Count; ++j)
			{
				StatusEffect eff = effectLists[i][j];
				if (!eff.IsTakable(effectType))
					continue;

				float value = eff.finalEffectValue(effectType, eff.statusEffectData.skillEffectId);
				if ((returnValue != null) && (value <= max))
					continue;
				max = value;
				returnValue = eff;
			}
		}
		return returnValue;
	}

	/// <summary>
	/// Sums damageRate(skillTargetNum) over every takable DamageUpWithTargetNumBuff effect in all
	/// containers, 0 when there are none; the All check always passes here.
	/// </summary>
	public float damageRate(int skillTargetNum)
	{
		float rate = 0f;

		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, StatusEffectContainerType.All))
				continue;
			foreach (StatusEffect eff in effectLists[i]) {
				if (!eff.IsTakable(SkillEffectType.DamageUpWithTargetNumBuff))
					continue;

				rate += eff.damageRate(skillTargetNum);
			}
		}
		return rate;
	}

	/// <summary>
	/// Only Passive effects receive condition counts here; each non-null one gets the increase for
	/// the given condition type.
	/// </summary>
	public void IncreaseConditionCount(EffectConditionType conditionType, int increaseValue = 1)
	{
		//패시브 적용
		List<StatusEffect> container2 = effectLists[(int)StatusEffectContainerType.Passive];
		for (int i = 0; i < container2.Count; ++i)
		{
			if (container2[i] != null)
				container2[i].IncreaseConditionCount(conditionType, increaseValue);
		}
	}
	
	public void SetConditionCount(EffectConditionType conditionType, int setValue)
	{
		//패시브 적용
		List<StatusEffect> container2 = effectLists[(int)StatusEffectContainerType.Passive];
		for (int i = 0; i < container2.Count; ++i)
		{
			if (container2[i] != null)
				container2[i].SetConditionCount(conditionType, setValue);
		}
	}

	/// <summary>
	/// Acts only for RemoveStigma data. Each Passive effect whose precondition is MySkillTargetType
	/// and whose preconValue2 equals the data's skillEffectId has its StigmaCount set to the count
	/// GameStage reports for that effect's caster.
	/// </summary>
	public void SetStigmaCount(SkillEffectTable seData)
	{
		//해탈
		if ((SkillEffectType)seData.skillEffectType != SkillEffectType.RemoveStigma)
			return;

		List<StatusEffect> container2 = effectLists[(int)StatusEffectContainerType.Passive];
		for (int i = 0; i < container2.Count; ++i)
		{
			if (container2[i] == null)
				continue;
			if(container2[i].statusEffectData.precondition != (int)ExecuteCondition.MySkillTargetType)
				continue;
			if(container2[i].statusEffectData.preconValue2 != seData.skillEffectId)
				continue;

			int count = GameStage.instance.GetCountOfStigma (container2[i].caster, container2[i].statusEffectData.preconValue2);
			container2[i].SetConditionCount(EffectConditionType.StigmaCount, count);
		}
	}

	/// <summary>
	/// True if any single non-null Passive effect reports enough; counts are not summed across
	/// effects.
	/// </summary>
	public bool IsConditionCountEnoughOf(EffectConditionType statisticType, int conditionValue)
	{

		List<StatusEffect> container2 = effectLists[(int)StatusEffectContainerType.Passive];
		for (int i = 0; i < container2.Count; ++i)
		{
			if (container2[i] != null && container2[i].IsConditionCountEnoughOf(statisticType, conditionValue))
				return true;
		}

		return false;
	}

	/// <summary>
	/// Adds a copied buff. The order matters: trim same-id stacks, enforce the copy limit, enforce
	/// the container cap, and only then append, so the new effect is never the one evicted.
	/// </summary>
	public void PushEffect(SkillEffectTable buffCopySkillEffect, StatusEffectCopied copiedEffect)
	{
		// Copies always go into Buff. RemoveEffectWithEffectDataId keeps at most effectOverlap - 1
		// existing entries with this id, the newest, so Buff holds effectOverlap of them after the
		// append. Example: effectOverlap 3 with four held removes the two oldest, and
		// removedEffectCount is 2.
		StatusEffectContainerType conTainerType = StatusEffectContainerType.Buff;

		//중첩상태 초기화
		int removedEffectCount = RemoveEffectWithEffectDataId(copiedEffect.statusEffectData.skillEffectId, 
		                                                      copiedEffect.statusEffectData.effectOverlap - 1, conTainerType);
		
		//최대 갯수가 있다면.
		if (Global.IsValidValue(buffCopySkillEffect.maxParameterValue) && copiedEffectLists.Count > 0)
		{
			//최대개수 초과하면 먼저 넣은걸 빼버림
			if(copiedEffectLists.Count >= buffCopySkillEffect.maxParameterValue)
			{
				// Evicts one copy only, the oldest, once the count has reached maxParameterValue;
				// with a limit of 2 and two copies held, copy 0 goes and the new one brings the
				// count back to 2. RemoveEffectAt also drops it from copiedEffectLists.
				StatusEffectCopied removeCopyEffect = copiedEffectLists[0];
				RemoveEffectWithEffectInstance(removeCopyEffect);
			}
		}

		//컨테이너는? 최대갯수를 초과하면 첫번째 버프를 취소해줌 => 버프 리스트는 최대 20개 제한임.
		if (IsContainerFull(conTainerType))
		{
			// Buff is capped at 20, so a full list loses its oldest entry, which may be any buff,
			// not only a copy.
			RemoveEffectAt(0, conTainerType);
		}

		// Registered in both lists: copiedEffectLists for the copy limit, and the Buff list for
		// every query and turn callback.
		copiedEffectLists.Add(copiedEffect);
		
		effectLists[(int)conTainerType].Add(copiedEffect);
		copiedEffect.TakeEffect(true);
		UpdateInvocations(UpdatingInvocationTiming.Update);
		// The popup is shown only when no stacked entry was replaced; otherwise the count goes to
		// the error log instead.
		if (removedEffectCount == 0)
		{
			ShowEffectString(copiedEffect, copiedEffect.statusEffectData);
		}
		else
		{
			Debug.LogError("중첩상태 초과이므로 팝업을 표시하지 않음. removedEffectCount: " + removedEffectCount);
		}
		
		// One Affect event per non-null effect data entry, each carrying that entry's effect type,
		// with CheckExhuastion run before each event.
		for (int i = 0; i < copiedEffect.effectData.Length; ++i)
		{
			var e = copiedEffect.effectData[i];
			if (e == null)
				continue;
			copiedEffect.owner.CheckExhuastion(); // 버프/디버프에 따라사라지는 발자국이 다름

			EventGenerator.instance.UpdateStatusEffectUpdate(StatusEffectEventType.Affect, copiedEffect.owner, (SkillEffectType)copiedEffect.effectData[i].skillEffectType);
		}
	}

	/// <summary>
	/// Same order as the copied overload without the copy limit: trim same-id stacks in the target
	/// container, evict the oldest if that container is full, then build, append, apply and refresh
	/// passive invocations.
	/// </summary>
	public void PushEffect(StatusEffectContainerType containerType, Skill pushedSkill, int effectIndex, float effectPower)
	{
		//중첩상태 초기화
		int removedEffectCount = RemoveEffectWithEffectDataId(pushedSkill.effectData[effectIndex].skillEffectId, 
		                                                      pushedSkill.effectData[effectIndex].effectOverlap - 1, containerType);

		if (IsContainerFull(containerType))
		{
			RemoveEffectAt(0, containerType);
		}
		//아이템 집어넣기.
		StatusEffect effect = new StatusEffect(owner, pushedSkill, effectIndex, effectPower);
		effectLists[(int)containerType].Add(effect);
		effect.TakeEffect(true);
		UpdateInvocations(UpdatingInvocationTiming.Update);
		if (removedEffectCount == 0)
		{
			// The popup uses the data entry at effectIndex; when stacks were replaced no popup
			// appears and, unlike the copied overload, nothing is logged.
			ShowEffectString(effect, effect.effectData[effectIndex]);
		}

		for (int i = 0; i < effect.effectData.Length; ++i)
		{
			var e = effect.effectData[i];
			if (e == null)
				continue;
			effect.owner.CheckExhuastion(); // 버프/디버프에 따라사라지는 발자국이 다름

			EventGenerator.instance.UpdateStatusEffectUpdate(StatusEffectEventType.Affect, effect.owner, (SkillEffectType)effect.effectData[i].skillEffectType);
		}
	}

	/// <summary>
	/// Shows the buff title only for non-passive effects whose target type name does not contain
	/// "Tile" and whose panelType is not None; panelType equal to Buff marks it a buff, any other
	/// value marks it not a buff.
	/// </summary>
	void ShowEffectString(StatusEffect statusEffect, SkillEffectTable effectTable)
	{
		if (statusEffect.IsPassive())
			return;
		
		EffectTargetType type = (EffectTargetType)effectTable.effectTarget;
		string targetTypeString = UtilFunc.GetEnumName(typeof(EffectTargetType), effectTable.effectTarget);
		if (targetTypeString.Contains("Tile"))
			return;
		if (effectTable.panelType == (int)BuffLevelType.None)
			return;
		
		GUIManager.instance.uiGameGUI.AddBuffTitle(effectTable.panelType == (int)BuffLevelType.Buff, statusEffect.effectString, effectTable.skillEffectId, owner);
	}
	
	/// <summary>
	/// Removal loops run j from the end so that RemoveEffectAt shifting later entries down never
	/// skips an entry not yet visited. Removes every effect with the given skill data id and
	/// returns how many went.
	/// </summary>
	public int RemoveEffectWithSkillDataId(int skillDataId, StatusEffectContainerType containerType)
	{
		int removedCount = 0;
		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;
			for (int j = effectLists[i].Count-1; j >= 0; --j)
			{
				if (effectLists[i][j].data.skillId != skillDataId)
					continue;
				RemoveEffectAt(j, (StatusEffectContainerType)i);
				removedCount++;
			}
		}
		return removedCount;
	}
	
	/// <summary>
	/// Matches on statusEffectData.skillEffectType only, compared as a byte, and returns the number
	/// removed.
	/// </summary>
	public int RemoveEffectWithSkillEffectType(SkillEffectType skillEffectType, StatusEffectContainerType containerType)
	{
		int removedCount = 0;
		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;
			for (int j = effectLists[i].Count-1; j >= 0; --j)
			{
				if (effectLists[i][j].statusEffectData.skillEffectType != (byte)skillEffectType)
					continue;
				RemoveEffectAt(j, (StatusEffectContainerType)i);
				removedCount++;
			}
		}
		return removedCount;
	}
	
	/// <summary>
	/// Scans newest to oldest and spares the first permittedOverLapCount matches; the rest go, and
	/// a count of 0 or less removes every match. Example: permitted 1 with matches at positions 0,
	/// 3 and 6 keeps 6 and removes 3 and 0, returning 2. The count runs across containers in
	/// ascending index, so entries in the lower-index list are spared first.
	/// </summary>
	private int RemoveEffectWithEffectDataId(int effectDataId, int permittedOverLapCount, StatusEffectContainerType containerType)
	{
		int removedCount = 0;
		int count = 0;
		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;
			for (int j = effectLists[i].Count-1; j >= 0; --j)
			{
				if (effectLists[i][j].statusEffectId != effectDataId)
					continue;
				if (++count <= permittedOverLapCount)
				{
					continue;
				}
				RemoveEffectAt(j, (StatusEffectContainerType)i);
				removedCount++;
			}
		}
		return removedCount;
	}

	/// <summary>
	/// Matches by reference in every container, whatever its type.
	/// </summary>
	public int RemoveEffectWithEffectInstance(StatusEffect removeEffect)
	{
		int removedCount = 0;
		for (int i = 0; i < effectLists.Length; ++i)
		{
			for (int j = effectLists[i].Count-1; j >= 0; --j)
			{
				if (effectLists[i][j] != removeEffect)
					continue;
				RemoveEffectAt(j, (StatusEffectContainerType)i);
				removedCount++;
			}
		}
		return removedCount;
	}

	/// <summary>
	/// Out-of-range indexes are ignored. Steps: take the effect out, undo it, raise a Remove event
	/// per non-null data entry, refresh the caster's stigma counts for a RemoveStigma effect, drop
	/// it from copiedEffectLists if it is a copy, and last refresh passive invocations so passives
	/// see the list without it.
	/// </summary>
	private void RemoveEffectAt(int index, StatusEffectContainerType containerType)
	{

		if (index < 0 || index >= effectLists[(int)containerType].Count) {
			return;
		}
		StatusEffect selectedEffect = effectLists[(int)containerType][index];

		effectLists[(int)containerType].Remove(selectedEffect);
		selectedEffect.UntakeEffect();

		for (int i = 0; i < selectedEffect.effectData.Length; ++i)
		{
			var e = selectedEffect.effectData[i];
			if (e == null)
				continue;
			selectedEffect.owner.CheckExhuastion(); // 버프/디버프에 따라사라지는 발자국이 다름
			EventGenerator.instance.UpdateStatusEffectUpdate(StatusEffectEventType.Remove, selectedEffect.owner, (SkillEffectType)selectedEffect.effectData[i].skillEffectType);
		}

		// 해탈 효과가 해제되면 시전자의 낙인 카운트를 갱신.
		if (selectedEffect.statusEffectData.skillEffectType == (int)SkillEffectType.RemoveStigma)
		{
			// The caster's container is updated, not this one, because SetStigmaCount recounts
			// stigma on the passives that watch this effect id.
			selectedEffect.caster.effects.SetStigmaCount(selectedEffect.statusEffectData);
		}

		StatusEffectCopied copiedEffect = selectedEffect as StatusEffectCopied;
		if (copiedEffect != null)
		{
			copiedEffectLists.Remove(copiedEffect);
		}

		UpdateInvocations(UpdatingInvocationTiming.Update);
	}

	/// <summary>
	/// With useForDispel, effects whose IsDispelPossible is false stay; otherwise everything in the
	/// matching containers goes. Returns the number removed.
	/// </summary>
	public int RemoveAllEffects(StatusEffectContainerType containerType = StatusEffectContainerType.All, bool useForDispel = false)
	{
		int removedCount = 0;
		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;
			for (int j = effectLists[i].Count-1; j >= 0; --j)
			{
				if (useForDispel && !effectLists[i][j].IsDispelPossible())
					continue;

				RemoveEffectAt(j, (StatusEffectContainerType)i);
				removedCount++;
			}
		}
		return removedCount;
	}

	//! 해제 불가능한 상태이상을 제외하고(useForDispel일 때) 최대 removeNum개의 상태이상을 해제한다.
	public int RemoveEffectsWithNum(StatusEffectContainerType containerType, int removeNum, bool useForDispel = false)
	{
		// Removes newest first within each container, containers in index order, and returns once
		// removedCount reaches removeNum. The check follows each removal, so removeNum of 0 or
		// less still removes one effect when any is eligible. Example: removeNum 2 with Buff
		// holding A, B, C removes C and B.
		int removedCount = 0;
		for (int i = 0; i < effectLists.Length; ++i)
		{
			if (!IsMatchContainerType(i, containerType))
				continue;

			for (int j = effectLists[i].Count-1; j >= 0; --j)
			{
				if (useForDispel && !effectLists[i][j].IsDispelPossible())
					continue;

				RemoveEffectAt(j, (StatusEffectContainerType)i);
				removedCount++;
				if (removedCount >= removeNum)
					return removedCount;
			}
		}
		return removedCount;
	}


	/// <summary>
	/// Applies each effect, advances its progress turn (passing whether it applies at turn start)
	/// and drops it once over its turn limit; iterating backward means a removal only shifts
	/// entries already visited.
	/// </summary>
	public void TakeEffects()
	{
		for (int i = 0; i < effectLists.Length; ++i)
		{
			for (int j = effectLists[i].Count-1; j >= 0; --j)
			{
				if (effectLists[i][j] == null)
					continue;
				effectLists[i][j].TakeEffect();
				effectLists[i][j].IncreaseProgressTurn(effectLists[i][j].IsNeedToApplyWhenStartTurn());
				if (effectLists[i][j].IsOverProgressTurn())
				{
					RemoveEffectAt(j, (StatusEffectContainerType)i);
				}
			}
		}
	}

	/// <summary>
	/// Only Passive effects react to invocation timings, and the parameters are handed through
	/// unchanged. PushEffect, RemoveEffectAt and Update all call this with Update timing.
	/// </summary>
	public void UpdateInvocations(UpdatingInvocationTiming callingTimeType, params object[] parameters)
	{
		//패시브 적용
		List<StatusEffect> container2 = effectLists[(int)StatusEffectContainerType.Passive];
		for (int i = 0; i < container2.Count; ++i)
		{
			if (container2[i] != null)
				container2[i].UpdateInvocation(callingTimeType, parameters);
		}
	}

	/// <summary>
	/// CastOtherSkillWhenTimingPassive effects keep their timing as integer text in effectIcon;
	/// int.Parse throws if that text is not an integer. Returns the first passive whose timing
	/// equals castTiming, or null.
	/// </summary>
	public StatusEffect GetTakableCastOtherSkillEffect(CastOtherSkillTiming castTiming)
	{
		//패시브 적용
		List<StatusEffect> container2 = effectLists[(int)StatusEffectContainerType.Passive];
		foreach (var eff in container2)
		{
			if (eff == null) continue;
			if (eff.IsTakable(SkillEffectType.CastOtherSkillWhenTimingPassive))
			{
				CastOtherSkillTiming selectedTiming = (CastOtherSkillTiming)(int.Parse(eff.statusEffectData.effectIcon));
				if (selectedTiming == castTiming)
				{
					return eff;
				}
			}
		}

		return null;
	}
	
	/// <summary>
	/// Same test, collecting every match; an empty list when none.
	/// </summary>
	public List<StatusEffect> GetTakableCastOtherSkillEffects(CastOtherSkillTiming castTiming)
	{
		List<StatusEffect> returnList = new List<StatusEffect>();

		//패시브 적용
		List<StatusEffect> container2 = effectLists[(int)StatusEffectContainerType.Passive];
		foreach (var eff in container2)
		{
			if (eff == null) continue;
			if (eff.IsTakable(SkillEffectType.CastOtherSkillWhenTimingPassive))
			{
				CastOtherSkillTiming selectedTiming = (CastOtherSkillTiming)(int.Parse(eff.statusEffectData.effectIcon));
				if (selectedTiming == castTiming)
				{
					returnList.Add (eff);
				}
			}
		}
		
		return returnList;
	}

	/// <summary>
	/// StartGame, GameOver, StartCampTurn, EndCampTurn, ClearTurn and ResumeGame each forward the
	/// call to every non-null effect and remove nothing.
	/// </summary>
	public void StartGame()
	{
		foreach (List<StatusEffect> menuList in effectLists)
		{
			foreach (StatusEffect eff in menuList)
			{
				if (eff == null)
					continue;
				eff.StartGame();
			}
		}
	}

	public void GameOver()
	{
		foreach (List<StatusEffect> menuList in effectLists)
		{
			foreach (StatusEffect eff in menuList)
			{
				if (eff == null)
					continue;
				eff.GameOver();
			}
		}
	}

	public void StartCampTurn()
	{
		foreach (List<StatusEffect> menuList in effectLists)
		{
			foreach (StatusEffect eff in menuList)
			{
				if (eff == null)
					continue;
				eff.StartCampTurn();
			}
		}
	}

	public void EndCampTurn()
	{
		foreach (List<StatusEffect> menuList in effectLists)
		{
			foreach (StatusEffect eff in menuList)
			{
				if (eff == null)
					continue;
				eff.EndCampTurn();
			}
		}
	}

	/// <summary>
	/// Runs StartTurn on each effect, then removes two cases: a CallSummonedSkill effect whose
	/// caster is null or dead, and a LuniaAssistConqer effect with one turn left. The continue
	/// after the first removal keeps the second check from reading the index just removed.
	/// </summary>
	public void StartTurn()
	{
		for (int i = 0; i < effectLists.Length; ++i)
		{
			for (int j = effectLists[i].Count-1; j >= 0; --j)
			{
				if (effectLists[i][j] == null)
					continue;
				effectLists[i][j].StartTurn();
				StatusEffect effect = effectLists[i][j];
				//도펠갱어 커스텀 응용 스킬 commandType을 이용해서 의존성 있는 스킬을 날림
				if (effect.statusEffectData.IsEqual(SkillEffectType.CallSummonedSkill))
				{
					Character caster = effect.caster;

					if (caster == null || caster.stats.IsDead())
					{
						RemoveEffectAt(j, (StatusEffectContainerType)i);
						continue;
					}
				}
				//남은 턴이 1이면 제거
				if(effectLists[i][j].skillId == SkillId.LuniaAssistConqer && effectLists[i][j].remainTurnNum == 1)
				{
					RemoveEffectAt(j, (StatusEffectContainerType)i);
				}
			}
		}
	}

	public void ClearTurn()
	{
		foreach (List<StatusEffect> menuList in effectLists)
		{
			foreach (StatusEffect eff in menuList)
			{
				if (eff == null)
					continue;
				eff.ClearTurn();
			}
		}

	}

	/// <summary>
	/// Runs EndTurn on each effect and drops those over their turn limit, then raises both
	/// end-of-turn counters by one on the Passive effects; this happens after expiry, so a passive
	/// removed here does not receive them.
	/// </summary>
	public void EndTurn()
	{
		for (int i = 0; i < effectLists.Length; ++i)
		{
			for (int j = effectLists[i].Count-1; j >= 0; --j)
			{
				if (effectLists[i][j] == null)
					continue;

				effectLists[i][j].EndTurn();

				if (effectLists[i][j].IsOverProgressTurn())
				{
					RemoveEffectAt(j, (StatusEffectContainerType)i);
				}
			}
		}

		//상태이상들 중에서 턴이 흘러야 되는 것들... 
		IncreaseConditionCount(EffectConditionType.PerEndTurn, 1);
		IncreaseConditionCount(EffectConditionType.PerEndTurn2, 1);

	}
	/// <summary>
	/// A forward loop works here because nothing is removed.
	/// </summary>
	public void StartSystemTurn()
	{
		for (int i = 0; i < effectLists.Length; ++i)
		{
			for (int j = 0; j < effectLists[i].Count; ++j)
			{
				if (effectLists[i][j] == null)
					continue;
				effectLists[i][j].StartSystemTurn();
			}
		}
	}



	/// <summary>
	/// Passive invocations refresh before each effect's own Update.
	/// </summary>
	public void Update()
	{
		UpdateInvocations(UpdatingInvocationTiming.Update);

		foreach (List<StatusEffect> menuList in effectLists)
		{
			foreach (StatusEffect eff in menuList)
			{
				if (eff == null)
					continue;
				eff.Update();
			}
		}
	}
	
	public void ResumeGame()
	{
		foreach (List<StatusEffect> menuList in effectLists)
		{
			foreach (StatusEffect eff in menuList)
			{
				if (eff == null)
					continue;
				eff.ResumeGame();
			}
		}
	}

	#region Save/Load

	/// <summary>
	/// Rebuilds a saved effect. Unlike PushEffect it skips stack trimming, caps, TakeEffect, the
	/// popup and events, calling only ApplyInvocation. A null skill, or a copy whose overlapped
	/// skill data for copyBuffSkillId and the owner's instanceID is not found, restores nothing.
	/// </summary>
	public void RestoreEffect(StatusEffectContainerType containerType, Skill pushedSkill, int effectIndex, float effectPower, 
	                          byte turnNo, bool isInvoked, int conditionCount, SkillFromType skillFromType, bool isCopiedEffect, int copyBuffSkillId, Character copyBuffSkillOwner)
	{
		if (pushedSkill == null)
			return;

		//아이템 집어넣기.
		StatusEffect effect = null;
		if (isCopiedEffect)
		{
			SkillData copyDetaDataOverlapped = SkillDataOverlappedManager.GetData(copyBuffSkillId, owner.instanceID);
			if (copyDetaDataOverlapped != null)
			{
				effect = new StatusEffectCopied(owner, pushedSkill, effectIndex, effectPower, turnNo, 
				                                    isInvoked, conditionCount, skillFromType, copyDetaDataOverlapped, copyBuffSkillOwner);
				// Restored copies also go into copiedEffectLists so the copy limit in PushEffect
				// and the bookkeeping in RemoveEffectAt see them.
				copiedEffectLists.Add(effect as StatusEffectCopied);
			}
		}
		else
		{
			effect = new StatusEffect(owner, pushedSkill, effectIndex, effectPower, turnNo, isInvoked, conditionCount, skillFromType);
		}

		if (effect == null)
			return;

		effectLists[(int)containerType].Add(effect);
		effect.ApplyInvocation();

	}
	
	/// <summary>
	/// True if any held effect, in any container, has the same statusEffectId as any non-null
	/// effect data entry of the skill.
	/// </summary>
	public bool HasEqualBuffEffectId(Skill takenSkill)
	{
		for (int i = 0; i < effectLists.Length; ++i)
		{
			foreach (StatusEffect v in effectLists[i])
			{
				foreach (SkillEffectTable effectData in takenSkill.effectData)
				{
					if (effectData == null)
						continue;
					if (v.statusEffectId == effectData.skillEffectId)
						return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Only Buff and Debuff are handled; any other StatusEffectType returns false.
	/// </summary>
	public bool HasStatusEffect (StatusEffectType effectType)
	{
		for (int i = 0; i < effectLists.Length; ++i)
		{
			for (int j = 0; j < effectLists[i].Count; ++j )
			{
				switch (effectType)
				{
				case StatusEffectType.Buff:
					if (effectLists[i][j].IsBuff())
						return true;
					break;
				case StatusEffectType.Debuff:
					if (effectLists[i][j].IsDebuff())
						return true;
					break;
				}
			}
		}
		return false;
	}

	//! skillEffectId를 가진 더미 이펙트의 합법적 소유 여부.
	public bool HasTakableDummyFx(int skillEffectId)
	{
		// Only the first takable RemoveStigma effect in Buff or Debuff is checked; a later one
		// with a matching preconValue2 is not considered.
		StatusEffect takableEffect = GetTakableEffect(SkillEffectType.RemoveStigma, StatusEffectContainerType.BuffAndDebuff);
		if (takableEffect == null)
			return false;
		return takableEffect.IsEqualPreconValue2ForSkillEffectID(skillEffectId);
	}
	#endregion
}
