/*
 * Holds scene-wide battle tuning values (timing delays, camera zoom and shake settings,
 * critical-hit zoom parameters) on a MonoBehaviour reached through the lazily found instance, and
 * computes what each skill effect does to each target. CalculateCastPower is the main path: it
 * gathers the targets in the skill's range, rolls invocation, immunity, resistance, dodge, sudden
 * death and critical outcomes per effect, and returns one CastPowerInfo per target with an
 * EffectPowerInfo per applied effect. AddAdditionalDamage stacks HP-based and passive bonuses onto
 * a computed power. Small static helpers compare rock-paper-scissors job types and report
 * advantage kinds, and static fields keep a seeded System.Random shared by all callers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public partial class GameRule : MonoBehaviour
{
	/// <summary>
	/// Seconds per map tile when a character moves; exposed read-only through movingTimePerTile.
	/// </summary>
	[SerializeField] float		_movingTimePerTile		= 0.07f;		// 캐릭터 타일당 이동 시간
	[SerializeField] float		_actionChangingDelay;					// Action 간의 공백 타임
	[SerializeField] float		_turnChangingDelay;						// Turn 간의 공백 타임
	[SerializeField] float		_campChangingDelay;						// Camp 간의 공백 타임
	[SerializeField] float		_roundChangingDelay;					// Round 간의 공백 타임
	/// <summary>
	/// Extra time added on top of _actualTurnChangingDelay whenever actualTurnChangingDelay is
	/// read; it has no serialized default, so it starts at 0 until its public setter is used.
	/// </summary>
	float						_coocooBoxTurnChangingAdditionalTime;
	/// <summary>
	/// Holds only the base part of the real turn delay; readers get it plus
	/// _coocooBoxTurnChangingAdditionalTime through actualTurnChangingDelay.
	/// </summary>
	float						_actualTurnChangingDelay;				// Turn 간의 실재 공백 타임

	/// <summary>
	/// -1 marks a level not looked up yet; the expedtionLevelFor... properties fill both fields
	/// from the expedition level table on first read.
	/// </summary>
	int							_expedtionLevelForSecondOpenSlot= -1;	// 두번째 슬롯이 열리는 원정대 레벨
	int							_expedtionLevelForThirdOpenSlot	= -1;	// 세번째 슬롯이 열리는 원정대 레벨

	/// <summary>
	/// Bounds used by the viewSizeOfGameCamera setter; both start at -1 until set in the Inspector
	/// or through their setters.
	/// </summary>
	[SerializeField] float							_maxZoomInCommonSize		= -1f;
	[SerializeField] float							_maxZoomOutCommonSize		= -1f;
	[SerializeField] float							_viewSizeOfGameCamera		= 1.4f;

	[SerializeField] List<CameraZoomInfo>			_cameraTagZoom;											// 태그시 카메라 줌 설정값
	[SerializeField] List<CameraZoomInfo>			_cameraCounterAttackZoom;
	/// <summary>
	/// Shake extents and the _cameraShakeTime durations below are parallel arrays: the same index
	/// picks the amount and the time for one shake case, so both must keep the same length and
	/// order.
	/// </summary>
	[SerializeField] Vector3[]						_cameraShakeAmount			= {
																					new Vector3 ( 12f,  10f, 0f ),	// 태그시 카메라 쉐이크 범위
																					new Vector3 ( 40f,  35f, 0f ),	// 어드밴티지일 때 카메라 쉐이크 범위
																					new Vector3 ( 20f,  15f, 0f ),	// 컨터어택시 카메라 쉐이크 범위
																					new Vector3 ( 40f,  35f, 0f )	// 데미지 타일에 적중됬을 때 카메라 쉐이크 범위
																				};	
	[SerializeField] float[]						_cameraShakeTime			= {	0.09f,							// 태그시 카메라 쉐이크 시간
																					0.15f,							// 어드밴티지일 때 카메라 쉐이크 시간
																					0.10f,							// 컨터어택시 카메라 쉐이크 시간
																					0.30f							// 데미지 타일에 적중됬을 때 카메라 쉐이크 시간
																				};	
	[SerializeField] List<SkillCameraZoomInfo>		_cameraSkillZoom;

	/// <summary>
	/// Public tuning values for the critical-hit zoom, time scale and hold time, plus a distance
	/// threshold; as plain fields they can be changed by any caller at runtime.
	/// </summary>
	public float criticalZoonInTime				= 0.05f;
	public float criticalZoonOutTime			= 0.1f;
	public float criticalZoonInMultiple			= 3f;
	public float criticalTimeScale				= 0.01f;
	public float criticalTimeKeepTime			= 0.005f;
	public int   criticalLongDistance			= 3;

	[SerializeField] Vector3						_deathShakeAmount			= new Vector3( 10.0f, 0.0f, 0.0f );

	long localInstanceID						= -9223372036854775808;

	public int[] MaxFrameRate							= { 15, 30, 60 };
	public int MaxParticlForNormalGraphicsLevel			= 10;
	public float GuildRaidSpawnAlramBoxOpenTime			= 2f;

	public const float revertSleepTime		= 30f;
	Coroutine revertToSystemSetting			= null;


	// 외부사용
	public float											actionChangingDelay					{ get { return _actionChangingDelay; } }
	public float											turnChangingDelay					{ get { return _turnChangingDelay; } }
	public float											campChangingDelay					{ get { return _campChangingDelay; } }
	public float											roundChangingDelay					{ get { return _roundChangingDelay; } }
	public float											coocooBoxTurnChangingAdditionalTime	{ get { return _coocooBoxTurnChangingAdditionalTime; } set { _coocooBoxTurnChangingAdditionalTime = value; } }

	public float											movingTimePerTile					{ get { return _movingTimePerTile; } }
	/// <summary>
	/// The getter adds the coocoo box extra time but the setter writes only the base, so reading
	/// after a set returns more than was written. Example: base set to 0.5 with extra 0.3 reads
	/// back as 0.8.
	/// </summary>
	public float											actualTurnChangingDelay				{ get { return _actualTurnChangingDelay + coocooBoxTurnChangingAdditionalTime; } set { _actualTurnChangingDelay = value; } }

	bool													_showDevelopeMenu = false;
	public bool												showDevelopeMenu					{ get { return _showDevelopeMenu; } set { _showDevelopeMenu = value; } }

	/// <summary>
	/// Lazily resolves the level at which the second slot opens; while Global.IsInvalidValue
	/// rejects the cached value, each read rescans the table.
	/// </summary>
	public int												expedtionLevelForSecondOpenSlot
	{
		get 
		{
			if( Global.IsInvalidValue( _expedtionLevelForSecondOpenSlot ) )
			{
				// 슬롯의 수가 늘어날 경우 ExpeditionLevel.xml의 slot 값에 따라 다음 두 수를 찾습니다.
				BuildExpeditionSlotLevel();
			}
			
			return _expedtionLevelForSecondOpenSlot;
		}
	}
	/// <summary>
	/// Same lazy lookup for the third slot; one BuildExpeditionSlotLevel call fills whichever of
	/// the two fields is still unset, so reading either property may cache both.
	/// </summary>
	public int												expedtionLevelForThirdOpenSlot
	{
		get 
		{
			if( Global.IsInvalidValue( _expedtionLevelForThirdOpenSlot ) )
			{
				// 슬롯의 수가 늘어날 경우 ExpeditionLevel.xml의 slot 값에 따라 다음 두 수를 찾습니다.
				BuildExpeditionSlotLevel();
			}

			return _expedtionLevelForThirdOpenSlot;
		}
	}

	static double _totalSecond							= 0;
	public static double totalSecond
	{
		get { return _totalSecond; }
	}

	static int _fixedSeed								= 0;
	/// <summary>
	/// Setting the seed also replaces _fixedSeedRandom with a new System.Random built from it, so
	/// assigning the same seed again restarts the same number sequence.
	/// </summary>
	public static int fixedSeed
	{
		get { return _fixedSeed; }
		set
		{
			_fixedSeed = value;
			_fixedSeedRandom = new System.Random( _fixedSeed );
		}
	}

	public static double startSecond					= 0;

	static System.Random _fixedSeedRandom				= null;
	/// <summary>
	/// Creates the generator on first use by assigning fixedSeed from Environment.TickCount, which
	/// goes through the setter and also records that seed in _fixedSeed; later reads return the
	/// same instance until fixedSeed is set again.
	/// </summary>
	public static System.Random fixedSeedRandom
	{
		get
		{
			if( _fixedSeedRandom == null )
			{
				fixedSeed									= Environment.TickCount;
			}
			return _fixedSeedRandom;
		}
	}

	/// <summary>
	/// Scans ExpeditionLevelTableManager.instance.data in order and takes the expeditionLevel of
	/// the first row with slot 2 and the first with slot 3. The &lt;= 0 checks keep a field once it
	/// holds a positive level, and continue stops one row from filling both. Example: rows (level
	/// 1, slot 1), (level 5, slot 2), (level 9, slot 2), (level 12, slot 3) give 5 and 12.
	/// </summary>
	void BuildExpeditionSlotLevel()
	{
		foreach( ExpeditionLevelTable expeditionLevelTable in ExpeditionLevelTableManager.instance.data )
		{
			if( _expedtionLevelForSecondOpenSlot <= 0 && expeditionLevelTable.slot == 2 )
			{
				// 아직 셋팅이 안된 경우
				_expedtionLevelForSecondOpenSlot		= expeditionLevelTable.expeditionLevel;
				continue;
			}
			if( _expedtionLevelForThirdOpenSlot <= 0 && expeditionLevelTable.slot == 3 )
			{
				// 아직 셋팅이 안된 경우
				_expedtionLevelForThirdOpenSlot			= expeditionLevelTable.expeditionLevel;
				continue;
			}
		}
	}

	public float											maxZoomInCommonSize
	{
		get { return _maxZoomInCommonSize; }
		set { _maxZoomInCommonSize = value; }
	}
	/// <summary>
	/// Static shortcut through instance, so it needs a GameRule in the scene; with none, instance
	/// is null and this read throws.
	/// </summary>
	public static float										MaxZoomInCommonSize
	{
		get { return instance._maxZoomInCommonSize; }
	}
	public float											maxZoomOutCommonSize
	{
		get { return _maxZoomOutCommonSize; }
		set { _maxZoomOutCommonSize = value; }
	}
	public static float										MaxZoomOutCommonSize
	{
		get { return instance._maxZoomOutCommonSize; }
	}
	public float											viewSizeOfGameCamera
	{ 
		get { return _viewSizeOfGameCamera; } 
		// Passes the new size through UtilFunc.MinMax with maxZoomOutCommonSize and
		// maxZoomInCommonSize as bounds before storing; the 1.4 default on the field itself is not
		// clamped.
		set { _viewSizeOfGameCamera = UtilFunc.MinMax <float> ( maxZoomOutCommonSize, value, maxZoomInCommonSize ); }
	}

	public Vector3[]										cameraShakeAmount
	{ 
		get { return _cameraShakeAmount; } 
		set { _cameraShakeAmount = value; } 
	}

	public float[]											cameraShakeTime
	{ 
		get { return _cameraShakeTime; } 
		set { _cameraShakeTime = value; } 
	}
	/// <summary>
	/// Static access through instance, with the same need for a GameRule in the scene as the zoom
	/// shortcuts above.
	/// </summary>
	public static Vector3									deathShakeAmount
	{ 
		get { return instance._deathShakeAmount; } 
	}

	public List <CameraZoomInfo> 							cameraTagZoom								{ get { return _cameraTagZoom; } }
	public List <CameraZoomInfo> 							cameraCounterAttackZoom						{ get { return _cameraCounterAttackZoom; } }
	public List <SkillCameraZoomInfo>						cameraSkillZoom								{ get { return _cameraSkillZoom; } }

	static GameRule											_instance = null;
	/// <summary>
	/// Finds the scene's GameRule with FindObjectOfType on first access and caches it; if none
	/// exists null is returned and the search repeats on the next access. After the cached object
	/// is destroyed, Unity's overloaded == makes the null check true and a new search runs.
	/// </summary>
	public static GameRule									instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = FindObjectOfType( typeof ( GameRule ) ) as GameRule;
			}
			return _instance;
		}
	}

	/// <summary>
	/// 해당 스킬과 스킬이벤트가 직접 데미지를 입히는 스킬 인가
	/// DOT는 포함되기 때문에 auto형 데이터라면 기록되지 않음
	/// </summary>
	/// <param name="castSkill"></param>
	/// <param name="castSkillEvent"></param>
	/// <returns></returns>
	static bool IsDamageSkill( Character caster, Skill castSkill, SkillEffectTable castSkillEffect, Character castTarget )
	{
		// True when the effect deals direct damage to castTarget or is a DoT; castSkill is not
		// consulted.
		return ( castSkillEffect.IsDirectDamageSkill( caster, castTarget ) || castSkillEffect.IsDot() );
	}

	/// <summary>
	/// 해당 캐릭터와 타겟캐릭터 사이의 우열관계를 반환
	/// caster -> castTarget
	/// </summary>
	/// <param name="caster"></param>
	/// <param name="castTarget"></param>
	/// <returns></returns>
	public static BattleAdvantageType CompareJobAdvantage( Character caster, Character castTarget)
	{
		// Only wins are checked: Rock beats Scissors, Scissors beats Paper, and any other caster
		// job beats Rock. A losing matchup is reported as Normal, not as a disadvantage. Example:
		// Scissors against Rock gives Normal, Paper against Rock gives Advantage.
		if( caster.data.jobType == JobType.Rock )
		{
			return ( castTarget.data.jobType == JobType.Scissors ? BattleAdvantageType.Advantage : BattleAdvantageType.Normal );
		}
		else if( caster.data.jobType == JobType.Scissors )
		{
			return ( castTarget.data.jobType == JobType.Paper ? BattleAdvantageType.Advantage : BattleAdvantageType.Normal );
		}
		else
		{
			return ( castTarget.data.jobType == JobType.Rock ? BattleAdvantageType.Advantage : BattleAdvantageType.Normal );
		}
	}

	/// <summary>
	/// 해당 캐릭터의 이동 방식이 haste/ rut / normal 인지 반환
	/// </summary>
	/// <param name="caster"></param>
	/// <returns></returns>
	public static BattleAdvantageType CompareMovingTypeAdvantage( Character caster )
	{
		// A null caster or a caster without a map tile counts as Normal; otherwise
		// CanMovingTypeForDamageRateBonus decides between Advantage and Normal.
		if ( caster == null )
		{
			return BattleAdvantageType.Normal;
		}

		GameMapTile casterTile		= caster.assets.tile;
		if( casterTile == null )
		{
			return BattleAdvantageType.Normal;
		}
		else
		{
			bool	isMovingTypeForDamageRateBonus	= CanMovingTypeForDamageRateBonus( caster );

			return ( isMovingTypeForDamageRateBonus ? BattleAdvantageType.Advantage : BattleAdvantageType.Normal );
		}
	}

	public static BattleAdvantageType CompareAttackDirectionAdvantage( Character caster, Character castTarget )
	{
		// Advantage only when the direction factor is strictly above 1.0; a factor of exactly 1.0
		// stays Normal.
		return ( CalculateDirectionFactor( caster, castTarget ) > 1.0f ? BattleAdvantageType.Advantage : BattleAdvantageType.Normal );
	}

	public static BattleAdvantageType CompareCoopPlayAdvantage( Character caster, Character castTarget )
	{
		// A null caster is Normal; otherwise the caster's camp decides whether this caster and
		// target allow a coop play.
		if( caster == null )
		{
			return BattleAdvantageType.Normal;
		}

		return ( caster.camp.CanCoopPlayInCamp( caster, castTarget ) ? BattleAdvantageType.Advantage : BattleAdvantageType.Normal );
	}

	public bool IsCastableSkillWithCoopPlay( Skill skill )
	{
		// A null skill counts as castable; a skill carrying any one of the three listed effect
		// types is not.
		if( skill != null )
		{
			if(	skill.HasEffect ( SkillEffectType.CoopCastImpossible )
				|| skill.HasEffect ( SkillEffectType.caused_by_team_up )
				|| skill.HasEffect ( SkillEffectType.CounterAttackOrFlank )
				)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// 해당 캐릭터와 타겟캐릭터 사이의 우열관계를 반환
	/// 스킬의 타입이 다를 경우 [ 주먹:1, 손바닥:2, 가위:3 ]
	/// 주먹 -> 손바닥 -> 가위 -> 주먹
	/// </summary>
	/// <param name="caster"></param>
	/// <param name="castTarget"></param>
	/// <returns></returns>
	public static CompareJobType ComparePropertyType( Character owner, Character target)
	{
		// Win and Lose are each listed as three explicit pairs; any other pairing, including the
		// same job on both sides or a job outside Rock, Paper and Scissors, falls through to
		// Equal. Example: Paper vs Rock is Win, Rock vs Paper is Lose, Rock vs Rock is Equal.
		JobType ownerJobType  = owner.data.jobType;
		JobType targetJobType = target.data.jobType;
		
		if( ( ownerJobType == JobType.Paper    && targetJobType == JobType.Rock ) 
			|| ( ownerJobType == JobType.Scissors && targetJobType == JobType.Paper )
			|| ( ownerJobType == JobType.Rock     && targetJobType == JobType.Scissors ) )
		{
			return CompareJobType.Win;
		}
		else if( ( ownerJobType == JobType.Paper    && targetJobType == JobType.Scissors ) 
		        || ( ownerJobType == JobType.Scissors && targetJobType == JobType.Rock )
		        || ( ownerJobType == JobType.Rock     && targetJobType == JobType.Paper ) )
		{
			return CompareJobType.Lose;
		}
		return CompareJobType.Equal;
	}

	/// <summary>
	/// 스킬의 타입이 다를 경우 [ 주먹:1, 손바닥:2, 가위:3 ]
	/// 주먹 -> 손바닥 -> 가위 -> 주먹
	/// </summary>
	/// <param name="lhsType"></param>
	/// <param name="rhsType"></param>
	/// <returns></returns>
	public static CompareJobType CompareSuperiorType(JobType lhsType, JobType rhsType)
	{
		// Same table as ComparePropertyType but on raw JobType values, so callers without
		// Character objects get the same result.
		if( (lhsType == JobType.Paper    && rhsType == JobType.Rock) 
		   || ( lhsType == JobType.Scissors && rhsType == JobType.Paper )
		   || ( lhsType == JobType.Rock     && rhsType == JobType.Scissors ) )
		{
			return CompareJobType.Win;
		}
		else if( ( lhsType == JobType.Paper    && rhsType == JobType.Scissors ) 
		        || ( lhsType == JobType.Scissors && rhsType == JobType.Rock )
		        || ( lhsType == JobType.Rock     && rhsType == JobType.Paper ) )
		{
			return CompareJobType.Lose;
		}
		return CompareJobType.Equal;
	}

	/// <summary>
	/// Builds one CastPowerInfo per affected target, each holding an EffectPowerInfo for every
	/// skill effect that applies to it. Per target it sets the target-count condition, rolls the
	/// shared invocation chance, enables the caster's ActiveSkillCastToTarget invocations, walks
	/// castSkill.effectData, then disables the invocations and resets the condition to 0. The
	/// damage helpers run while the invocations and condition are set, so that order must be kept.
	/// </summary>
	public static List <CastPowerInfo> CalculateCastPower
	(
		Character				caster,
		GameMapTile				casterTile,
		Skill					castSkill,
		Character				castTarget,
		SkillAttackType			attackType						= SkillAttackType.Normal,
		bool					isIntimacyCoop					= false,
		bool					ignoreDeadTarget				= false
	)
	{
		List <CastPowerInfo>	returnCpInfoList				= new List <CastPowerInfo>();
		// Effect range is evaluated from casterTile, which callers pass separately from the
		// caster.
		List <Character>		affectedTargets					= AIManager.instance.FindMembersInSkillEffectRange( caster, casterTile, castSkill, castTarget );

		// 승리조건의 첫 대사 올즈 스킬(161)이 캐스터가 자신에게 캐스팅하는 스킬일 경우에 
		// 캐스터가 Target 자신이 affectedTargets에 없기 때문에 Target의 실드를 늘릴 수 없었음. 
		// 특수 스킬 효과이므로 캐스터가  Target인 예외를 만들었음.
		if( castSkill.CouldCasterBeAffectableTargetByEffect( caster ) && !affectedTargets.Contains( caster ) )
		{
			// Adds the caster only when the skill says it can be affected and the range search
			// left it out, so it never appears twice.
			affectedTargets.Add( caster );
		}

		// 스킬에 영향을 받는 target 리스트에서 필요없는 타겟 제거
		if( ignoreDeadTarget )
		{
			// Walks backward so removing an entry does not shift the indices still to be visited;
			// this pass runs only when ignoreDeadTarget is set.
			for( int ii = affectedTargets.Count - 1; ii >= 0; ii-- )
			{
				Character affectedTarget				= affectedTargets[ ii ];
				if( IsDeadCharacter( affectedTarget ) )
				{
					affectedTargets.Remove( affectedTarget );
				}
			}
		}

		// 인카운터가 시작하면 죽은 캐릭터는 Destroy되지만 1초 이내에 캐스팅한 스킬에는 데미지가 들어가기 때문에 조건 확인.
		for( int ii = affectedTargets.Count -1; ii >= 0; ii-- )
		{
			Character affectedTarget				= affectedTargets[ ii ];
			// This removal runs on every call regardless of ignoreDeadTarget: any target
			// BattleManager marks as destroyed for the current action is dropped.
			if( BattleManager.instance.IsDestroyForAction( affectedTarget ) )
			{
				affectedTargets.Remove( affectedTarget );
			}
		}

		bool isAppliedDoubleAttack						= false;
		float doubleAttackRate							= -1f;
		float maxDoubleAttackRate						= -1f;

		// Double attack is read only for Active casts, taking the largest DoubleAttack value the
		// caster has; for other attack types it stays -1 and no target starts with double attack
		// armed.
		if( attackType == SkillAttackType.Active )
		{
			maxDoubleAttackRate							= caster.effects.GetMaxOfAllTakableEffectValues( SkillEffectType.DoubleAttack );
		}

		// for each target
		for ( int atIndex = 0; atIndex < affectedTargets.Count; ++atIndex )
		{
			// doubleAttack!

			if( 0 < maxDoubleAttackRate )
			{
				// Re-armed for every target, so each target can get its own double-attack repeat;
				// a DoubleAttackVfx effect earlier in the list can also arm it and raise the rate
				// for the effects after it.
				isAppliedDoubleAttack = true;
				doubleAttackRate							= maxDoubleAttackRate;
			}
			else
			{
				isAppliedDoubleAttack = false;
				doubleAttackRate = -1f;
			}

			// for each skillEvent
			Character						affectedTarget						= affectedTargets [ atIndex ];
			// Records how many targets the cast hits so conditional effects on this target can
			// test it during the calculation; it is cleared back to 0 once this target is done.
			affectedTarget.effects.SetConditionCount( EffectConditionType.AttackedWithCastingTargetCountIsGTE, affectedTargets.Count );

			// epinfo
			CastPowerInfo					cpInfo								= new CastPowerInfo( caster, castSkill, affectedTarget );
			// applyMinTotalDamage and tryTargetDodge are per-target caches shared by all effects
			// of the skill: the first multi-attack effect fixes the total to divide, and the first
			// dodge roll fixes the outcome for later damage effects on this target.
			float							applyMinTotalDamage					= -1;
			int								tryTargetDodge						= -1;
			// One invocation roll per target, reused by every effect that has no individual
			// chance.
			bool							isInvocationPassed					= PassProbabilityByFSR( castSkill.effectInvocationChance() );	// 위치마다 계산하는게 아니라서

			// 기타 발동 조건 완료(맵에 있어야 하는지 등)로 데이터가 갱신된(Invocations) 상태로 데미지 계산을 한다
			caster.effects.UpdateInvocations( UpdatingInvocationTiming.ActiveSkillCastToTarget, affectedTarget, true );

			// skillEvent로 갱신
			int								copyThenProceedAttack				= 1;

			// The step is normally 1; a double attack sets copyThenProceedAttack to 0, so the same
			// effect index is processed once more with isAppliedDoubleAttack already cleared,
			// giving exactly one extra pass.
			for ( int ii = 0; ii < castSkill.effectData.Length; ii += copyThenProceedAttack )
			{
				copyThenProceedAttack				= 1;

				SkillEffectTable			skillEffect							= castSkill.effectData[ ii ];

				if ( skillEffect == null )
				{
					continue;
				}

				if ( !skillEffect.IsProperSkillEffectTargetType( caster, castSkill, castTarget, affectedTarget ) )
				{
					// 이 효과의 대상이 되지 않음.
					continue;
				}

				bool					isDamageSkill						= skillEffect.IsDirectDamageSkill( caster, affectedTarget );
										
				// Coop and counter casts keep only direct-damage effects, and even then drop
				// DamageDependsOnValuesOfTargetEffect.
				if ( ( attackType == SkillAttackType.CoOperative || attackType == SkillAttackType.Counter ) && ( !isDamageSkill || skillEffect.IsEqual ( SkillEffectType.DamageDependsOnValuesOfTargetEffect ) ) )
				{
					// 합공시 다른 effect는 사용안됨.
					// 카운터 시 Damage가 아닌 Effect나 10032라는 특수 이펙트는 사용되지 않으며, 10032 이펙트 스킬의 tooltip은 태그시 어떤 이펙트 스킬이 반격기로 등뢱될지 명시해 주기 때문.
					continue;
				}

				if( affectedTarget.characterType == CharacterType.MapObject && ( !isDamageSkill && !skillEffect.IsUtility() ) )	// 오브젝트는 유틸리티성 능력만 적용됨. 아이템도 포함.
				{
					continue;
				}

				// Indexed by ii, the effect's position in effectData, so a double-attack repeat
				// creates a second EffectPowerInfo with the same index.
				EffectPowerInfo			epInfo								= new EffectPowerInfo ( ii );
				
				epInfo.Log ( "===== [{0}:{1}:{2}] => [{3}] =====", caster ? caster.name : "None", castSkill.data.skillName, skillEffect.effectName, affectedTarget.name );

				// Effect Chance 가 있는 스킬 들은 개별적으로 가지고 있기 때문
				bool					isIndiInvPassed						= ( castSkill.HasEffectInvocationIndividualChance ( skillEffect ) )
																			? PassProbabilityByFSR ( castSkill.effectInvocationChance ( skillEffect ) )
																			: isInvocationPassed;

				// 발동 조건 확인
				bool					isPreconditionPassed				= IsPreconditionPassedWhenCast ( caster, castSkill, skillEffect, affectedTarget, affectedTargets, isIndiInvPassed, castTarget );

				// A failed precondition adds nothing for this effect to cpInfo; the loop just
				// moves to the next effect.
				epInfo.Log( "[EffectPrecondition] {0} - [{1:x}:{2}]", ( isPreconditionPassed ? "Passed" : "Failed" ), skillEffect.skillEffectId, skillEffect.effectName );

				if ( isPreconditionPassed )
				{
					// 캐릭터의 스킬 운에 따른 파워
					float				finalEffectValue					= 0f;
					// Counter casts with a CADR damage type take their base value from the
					// caster's stats instead of the skill level.
					if ( attackType == SkillAttackType.Counter && skillEffect.IsDamageTypeForCADR() )
					{
						finalEffectValue								= caster.stats.CalculateCADR ( epInfo.log );

						epInfo.Log ( string.Format ( "[FinalEffectValue] {0}(resultCADR) = {1}(finalEffectValue)", finalEffectValue, finalEffectValue ) );
					}
					else
					{
						// Example from the logged formula: effectValue 0.5, level 3 and
						// effectValueFactor 0.1 give 0.5 + (3 - 1) * 0.1 = 0.7.
						finalEffectValue								= skillEffect.finalEffectValue ( castSkill.level );
						epInfo.Log ( "[FinalEffectValue] {0}(SkillEffect:effectValue) + (({1}(Skill:level) - 1) * {2}(SkillEffect:effectValueFactor)) = {3}(finalEffectValue)", skillEffect.effectValue, castSkill.level, skillEffect.effectValueFactor, finalEffectValue );
					}

					// Reset here so immune, resisted or skipped effects are recorded with zero
					// power.
					epInfo.finalPower								= 0f;

					// Immunity and debuff resistance are tested only when this effect's invocation
					// roll passed; with a failed roll they are skipped and the effect still goes
					// on to the power calculation below.
					if ( isIndiInvPassed )
					{
						// 면역 체크
						if ( affectedTarget.HasImmuneEffect ( (SkillEffectType)skillEffect.skillEffectType ) )
						{
							epInfo.isImmune								= true;
							epInfo.Log ( "[Immune] Target has '{0}' immune.", (SkillEffectType)skillEffect.skillEffectType );
						}

						// extra <-> normal 저항 효과 체크
						if ( !epInfo.isImmune && skillEffect.IsDebuff() )
						{
							// Sums every RegistDebuff value on the target; float.NegativeInfinity
							// is taken as having none, so no roll is made, and a passing roll
							// marks the effect as immune.
							float		registerFinalProbability			= affectedTarget.effects.GetSumOfAllTakableEffectValues ( SkillEffectType.RegistDebuff );

							if ( registerFinalProbability != float.NegativeInfinity )
							{
								epInfo.isImmune							= PassProbabilityByFSR ( registerFinalProbability );

								epInfo.Log ( "[Register] {0}(Probability:{1})", epInfo.isImmune ? "Succeed" : "Failed", registerFinalProbability );
							}
						}
					}

					if ( !epInfo.isImmune && !epInfo.isIgnored )
					{
						// Only direct, DoT, HoT and MoT effects get a power value here; each of
						// them ends in cpInfo.Add and continue, and every other effect falls to
						// the type checks after this block.
						if ( skillEffect.IsDirectSkill() || skillEffect.IsDot() || skillEffect.IsHot() || skillEffect.IsMot() )
						{
							// Floor for the final clamp: a landed effect keeps at least 1 power,
							// while a dodge or Invincible drops the floor to 0.
							float		lastPower							= 1f;	// 데미지에 대해 최소한은 지키게.

							// hits starts true only when an earlier effect on this target already
							// stored a passing roll in tryTargetDodge.
							bool		hits								= tryTargetDodge == 1;	// 캐스팅할 타겟들에 한명만 진행하도록

							if ( Global.IsInvalidValue ( tryTargetDodge ) )
							{
								// The roll is made only for damage effects that do not affect the
								// caster itself, and only when the target is not in MoribundState.
								if ( isDamageSkill && !skillEffect.IsSelfAffectable ( caster ) && !affectedTarget.states.HasState <MoribundState> () )
								{
									float	probability							= CalculateHitRate ( epInfo, caster, castSkill, skillEffect, affectedTarget, cpInfo );
									// A passing roll here is treated as a dodge: hits becomes
									// true, tryTargetDodge stores 1, and the branch below zeroes
									// the power and sets isDodged.
									hits										= PassProbabilityByFSR ( probability, epInfo );

									epInfo.Log ( "[Hits] {0}", ( !hits ? "Succeed" : "Missed(Target has Dodged)" ) );

									tryTargetDodge								= hits ? 1 : 0;
								}
							}

							if ( hits )
							{
								epInfo.finalPower							= lastPower = 0f;	// 스킵되는 것 최대한 줄이기
								epInfo.isDodged								= true;
								epInfo.Log ( "[FinalCastDamage] 0(Hit:Missed) = 0(finalCastDamage)" );
							}
							else if ( isDamageSkill && affectedTarget.effects.HasTakableEffect ( SkillEffectType.Invincible ) )
							{
								// Invincible zeroes only damage effects; heals and other effects
								// on an invincible target still go on to the calculations below.
								epInfo.finalPower							= lastPower = 0f;	// 스킵되는 것 최대한 줄이기
								epInfo.Log ( "[FinalCastDamage] 0(SkillEffect:Invincible) = 0(finalCastDamage)" );
							}
							else
							{
								// 하이드로 변환되는 데미지의 경우 고려하기 위해 이벤트 타입에 따라 0으로 초기화 하지 않음.
								if ( skillEffect.IsEqual ( SkillEffectType.DamageDependsOnMaxHp ) )
								{
									// Percent-of-max-HP damage. Example: maxHp 2000 and value 0.1
									// give 200, before CheckProtection adjusts it.
									epInfo.finalPower				= affectedTarget.stats.maxHp * finalEffectValue;
									epInfo.Log ( "[FinalCastDamage] {0}(SkillEffect:DamageDependsOnMaxHp) * {1}(finalEffectValue) = {2}(finalCastDamage)", affectedTarget.stats.maxHp, finalEffectValue, epInfo.finalPower );

									// The HP-based and fixed damage branches skip critical,
									// mastery and double-attack handling and go straight to
									// protection and then AddAdditionalDamage.
									CheckProtection ( caster, casterTile, castSkill, skillEffect, affectedTargets, affectedTarget, attackType, epInfo, isIntimacyCoop, returnCpInfoList );
								}
								else if ( skillEffect.IsEqual ( SkillEffectType.DamageDependsOnCurHp ) )
								{
									epInfo.finalPower				= affectedTarget.stats.hp * finalEffectValue;
									epInfo.Log ( "[FinalCastDamage] {0}(SkillEffect:DamageDependsOnCurHp) * {1}(finalEffectValue) = {2}(finalCastDamage)", affectedTarget.stats.hp, finalEffectValue, epInfo.finalPower );

									CheckProtection ( caster, casterTile, castSkill, skillEffect, affectedTargets, affectedTarget, attackType, epInfo, isIntimacyCoop, returnCpInfoList );
								}
								else if ( skillEffect.IsEqual ( SkillEffectType.FixedDamage ) )
								{
									epInfo.finalPower				= finalEffectValue;
									epInfo.Log ( "[FinalCastDamage] {0}(SkillEffect:FixedDamage) = {1}(finalCastDamage)", finalEffectValue, epInfo.finalPower );

									CheckProtection ( caster, casterTile, castSkill, skillEffect, affectedTargets, affectedTarget, attackType, epInfo, isIntimacyCoop, returnCpInfoList );
								}
								else if ( skillEffect.IsEqual ( SkillEffectType.HealDependsOnMaxHp ) )
								{
									// Heals and regen scale with the target's max HP and, unlike
									// damage, skip CheckProtection.
									epInfo.finalPower				= affectedTarget.stats.maxHp * finalEffectValue;
									epInfo.Log ( "[FinalCastDamage] {0}(SkillEffect:HealDependsOnMaxHp) * {1}(finalEffectValue) = {2}(finalCastDamage)", affectedTarget.stats.maxHp, finalEffectValue, epInfo.finalPower );
								}
								else if ( skillEffect.IsEqual ( SkillEffectType.HPRegen ) )
								{
									epInfo.finalPower				= affectedTarget.stats.maxHp * finalEffectValue;
									epInfo.Log ( "[FinalCastDamage] {0}(SkillEffect:HPRegen) * {1}(finalEffectValue) = {2}(finalCastDamage)", affectedTarget.stats.maxHp, finalEffectValue, epInfo.finalPower );
								}
								else if ( skillEffect.IsEqual ( SkillEffectType.FixedRecoverMana ) || skillEffect.IsEqual ( SkillEffectType.MPRegen ) || skillEffect.IsEqual ( SkillEffectType.MPReduce ) )
								{
									// These mana effects use the raw value; the ByRate variants
									// below multiply by the target's maxMp instead.
									epInfo.finalPower				= finalEffectValue;
									epInfo.Log ( "[FinalCastDamage] {0}(finalEffectValue<EffectType:RecoverMana|MotRecover|BurnMana>) = {1}(finalCastDamage)", finalEffectValue, epInfo.finalPower );
								}
								else if ( skillEffect.IsEqual ( SkillEffectType.RecoverManaByRate ) || skillEffect.IsEqual ( SkillEffectType.MotRecoverByRate ) )
								{
									epInfo.finalPower				= affectedTarget.stats.maxMp * finalEffectValue;
									epInfo.Log ( "[FinalCastDamage] {0}(SkillEffect:RecoverManaByRate|MotRecoverByRate) * {1}(finalEffectValue) = {2}(finalCastDamage)", affectedTarget.stats.maxMp, finalEffectValue, epInfo.finalPower );
								}
								else
								{
									// Sudden Death
									float sdProbability				= 0;

									// Sudden death chance exists only for Active casts: the
									// caster's SuddenDeathBuff total plus the skill's own
									// SuddenDeath value, each skipped when the target is immune to
									// that type. Example: 0.05 from buffs and 0.1 from the skill
									// give a 0.15 chance.
									if( attackType == SkillAttackType.Active )
									{
										if( !affectedTarget.HasImmuneEffect( SkillEffectType.SuddenDeathBuff ) )
										{
											sdProbability			+= caster ? caster.effects.GetSumOfAllTakableEffectValues ( SkillEffectType.SuddenDeathBuff ) : 0;
										}

										if( !affectedTarget.HasImmuneEffect( SkillEffectType.SuddenDeath ) )
										{
											sdProbability			+= castSkill.finalEffectValue ( SkillEffectType.SuddenDeath );
										}
									}

									// With a zero chance no roll is made and the effect is handled
									// as multi-attack or normal damage.
									if ( sdProbability != 0 )
									{
										if ( PassProbabilityByFSR ( sdProbability ) )
										{
											// Infinite power marks an instant kill; this path adds
											// epInfo and continues, so the floor clamp, critical,
											// double attack, protection and AddAdditionalDamage
											// are all skipped.
											epInfo.finalPower		= float.PositiveInfinity;
											epInfo.Log ( "[FinalCastDamage] {0}(SkillEffect:SuddenDeath) = {1}(finalCastDamage)", float.PositiveInfinity, epInfo.finalPower );

											// 주의!! 여기 있어야 함!! 덮어쓰기 문제!!
											SkillEffectTable suddenDeathEffect			= castSkill.GetEffect( SkillEffectType.SuddenDeath );
											// When the skill has no SuddenDeath effect, the
											// display data is taken from the caster's
											// SuddenDeathForbiddenBuff status, if it has one.
											if( suddenDeathEffect == null )
											{
												StatusEffect statusEffect				= caster.effects.GetEffect( SkillEffectType.SuddenDeathForbiddenBuff, StatusEffectContainerType.All );
												if( statusEffect != null )
												{
													suddenDeathEffect					= statusEffect.statusEffectData;
												}
											}

											if( suddenDeathEffect != null )
											{
												epInfo.vfxName		= suddenDeathEffect.effectFxPrefab;
												epInfo.hudText		= suddenDeathEffect.effectString;
												epInfo.panelType	= suddenDeathEffect.panelType;
												epInfo.skillEffectId = suddenDeathEffect.skillEffectId;
											}

											// 주의!! 여기 있어야 함!! 데미지가 들어가는 정보여야 한다
											cpInfo.Add ( epInfo );
											continue;
										}
										else
										{
											// 실패한 경우에도 별도의 계산식(예 승리조건의 첫 대사 스킬 발동)없이 
											// 원래의 데미지 계산식(발동)을 사용한다고 함.
											epInfo							= CalculateFinalAP( epInfo, caster, castSkill, skillEffect, finalEffectValue, attackType, cpInfo );
											// A failed roll falls back to CalculateFinalAP and
											// then runs the critical and bonus steps below like
											// any other damage.
											epInfo.Log( "[FinalCastDamage] Failed. Calculate Damage as the Normal Attack." );
										}
									}
									else if ( skillEffect.IsEqual( SkillEffectType.MultiAttack) || skillEffect.IsEqual ( SkillEffectType.DamageDividingByMultiAttack ) )
									{
										// The first multi-attack effect on this target computes
										// the total once; later ones reuse it, and
										// CalculateDamageDividing also gets this target's index
										// and the target count.
										if ( Global.IsInvalidValue ( applyMinTotalDamage ) )
										{
											epInfo					= CalculateFinalAP ( epInfo, caster, castSkill, skillEffect, finalEffectValue, attackType, cpInfo );

											applyMinTotalDamage		= epInfo.finalPower;
										}
										
										epInfo						= CalculateDamageDividing ( epInfo, caster, castSkill, skillEffect, affectedTarget, atIndex, affectedTargets.Count, applyMinTotalDamage );
									}
									else
									{
										epInfo						= CalculateFinalAP ( epInfo, caster, castSkill, skillEffect, finalEffectValue, attackType, cpInfo );
									}
								
									epInfo.Log ( "CalculateCriticalRate!" );

									// Starts as the non-critical power and is replaced by power
									// times the critical damage rate when CalculateCriticalRate
									// set isCritical. Example: 100 with a rate of 1.5 becomes 150.
									float			decisiveBlowFinalAP										= epInfo.finalPower;
									CalculateCriticalRate ( epInfo, caster, castSkill, skillEffect, cpInfo );

									if( epInfo.isCritical )
									{
										float			criticalDamageRate										= CalculateCriticalDamageRate ( epInfo, caster, castSkill, cpInfo );

										decisiveBlowFinalAP													= epInfo.finalPower * criticalDamageRate;

										epInfo.Log ( "[FinalAP] {0}(finalAP) * {1}(criticalDamageRate) = {2}(finalAP)", epInfo.finalPower, criticalDamageRate, decisiveBlowFinalAP );
									}
									
									float			epInfoDamageMultipyRate									= CalculateDamageRate ( epInfo, caster, castSkill, skillEffect, castTarget, affectedTargets.Count, epInfo.log );
									float			epInfoMastery											= CalculateMastery ( epInfo, caster );
									// Mastery widens the range: one end is power times the damage
									// rate, the other is that times mastery, and RandomRangeByFSR
									// picks between them. Example: 150 * 1.2 = 180 and 180 * 1.1 =
									// 198, so the roll lies between 180 and 198.
									float			epInfoMastery_MinCastDamage								= decisiveBlowFinalAP * epInfoDamageMultipyRate;
									float			epInfoMastery_MaxCastDamage								= epInfoMastery_MinCastDamage * epInfoMastery;
									float			epInfo_RandomCastDamage									= RandomRangeByFSR ( epInfoMastery_MaxCastDamage, epInfoMastery_MinCastDamage );

									// Flat bonuses are added before the rate is applied. Example:
									// a roll of 190 with +10 flat and +0.2 rate gives (190 + 10) *
									// 1.2 = 240.
									float			damageUpAndDown											= GetFinalEffectValue ( epInfo, castSkill, SkillEffectType.FinalDamageUp, cpInfo ) + caster.effects.GetSumOfAllTakableEffectValues ( SkillEffectType.FinalDamageUpBuff );
									float			damageUpAndDownRate										= 1.0f + GetFinalEffectValue ( epInfo, castSkill, SkillEffectType.FinalDamageUpByRate, cpInfo ) + caster.effects.GetSumOfAllTakableEffectValues ( SkillEffectType.FinalDamageUpByRateBuff );
								
									epInfo.finalPower													= ( epInfo_RandomCastDamage + damageUpAndDown ) * damageUpAndDownRate;

									epInfo.Log ( String.Format ( "[MinCastDamage] {0}(finalAP) * {1}(epInfoDMR) * {2}(epInfoMastery) = {3}(minCastDamage)", decisiveBlowFinalAP, epInfoDamageMultipyRate, epInfoMastery, epInfoMastery_MaxCastDamage ) );
									epInfo.Log ( String.Format ( "[MaxCastDamage] {0}(finalAP) * {1}(epInfoDMR) = {2}(maxCastDamage)", decisiveBlowFinalAP, epInfoDamageMultipyRate, epInfoMastery_MinCastDamage ) );
									epInfo.Log ( String.Format ( "[RandomCastDamage] Random({0}(minCastDamage), {1}(maxCastDamage)) = {2}(randomCastDamage)", epInfoMastery_MaxCastDamage, epInfoMastery_MinCastDamage, epInfo_RandomCastDamage ) );
									epInfo.Log ( String.Format ( "[FinalCastDamage] ({0}(randomCastDamage) + {1}(CDBC)) * {2}(CDBR) = {3}(finalCastDamage)", epInfo_RandomCastDamage, damageUpAndDown, damageUpAndDownRate, epInfo.finalPower ) );

									// Double Attack
									if ( isAppliedDoubleAttack && Global.IsValidValue( doubleAttackRate ) && isDamageSkill) // 대미지 계산
									{
										// Requires double attack armed with a valid rate and a
										// damage effect; this pass is scaled by the rate, the flag
										// is cleared, and the step of 0 replays the same effect
										// once more. Example: 240 with rate 0.5 becomes 120 on
										// this pass.
										copyThenProceedAttack	= 0;

										float	lastFinalPower	= epInfo.finalPower;

										epInfo.finalPower		= epInfo.finalPower * doubleAttackRate;

										epInfo.Log( "=================================================================================================" );
										epInfo.Log( "This attack is Double Attack" );
										epInfo.Log( "[FinalAP] {0}(lastFinalPower) * {1}(doubleAttackValue) = {2}(finalAP)", lastFinalPower, doubleAttackRate, epInfo.finalPower );
										epInfo.Log( "=================================================================================================" );

										epInfo.isDoubleAttack = true;

										isAppliedDoubleAttack	= false;
									}

									// Protection runs after double-attack scaling and before
									// CalculateCastPowerForOne, which takes and returns the final
									// epInfo.
									CheckProtection ( caster, casterTile, castSkill, skillEffect, affectedTargets, affectedTarget, attackType, epInfo, isIntimacyCoop, returnCpInfoList );

									epInfo								= CalculateCastPowerForOne ( epInfo, caster, casterTile, castSkill, skillEffect, affectedTarget, affectedTargets.Count, attackType, isIntimacyCoop, cpInfo );
								}

								// Runs for every effect that was neither dodged nor blocked by
								// Invincible, heals and mana effects included, except a successful
								// sudden death, and adds its bonuses to whatever power those
								// branches produced.
								AddAdditionalDamage ( cpInfo, caster, epInfo, castSkill, attackType, affectedTarget, skillEffect );
							}
							
							// Clamped with lastPower as the lower bound, so a landed effect never
							// drops below 1 while a dodge or Invincible stays at 0, then the
							// effect is recorded.
							epInfo.finalPower						= UtilFunc.MinMax <float> ( lastPower, epInfo.finalPower, float.MaxValue );
							cpInfo.Add( epInfo );
							continue;
						}
					}
					
					// Reached by immune effects and by effect types outside the power block above;
					// a SuddenDeath effect is recorded here only when the target was immune to it.
					if ( skillEffect.IsEqual ( SkillEffectType.SuddenDeath ) )
					{
						if( epInfo.isImmune )
						{
							cpInfo.Add( epInfo );
						}
					}
					else if ( skillEffect.IsEqual ( SkillEffectType.CopyRelativeStatus ) )
					{
						// CopyRelativeStatus copies buffs and adds no entry; if its roll failed
						// nothing is recorded either.
						if ( isIndiInvPassed )
						{
							CopyBuff ( caster, castSkill, skillEffect, affectedTarget, affectedTargets );

							continue;
						}
					}
					else if ( skillEffect.IsEqual( SkillEffectType.DoubleAttackVfx ) )
					{
						// DoubleAttackVfx adds no entry of its own but arms double attack for
						// later effects on this target, keeping the larger of the current rate and
						// its value.
						isAppliedDoubleAttack = true;
						float doubleAttackEffectValue = skillEffect.finalEffectValue( castSkill.level );
						if( doubleAttackRate < doubleAttackEffectValue )
						{
							doubleAttackRate = doubleAttackEffectValue;
						}
					}
					else
					{
						// 데미지 이벤트가 아닌 경우 cpinfo의 log에 기록하지 않는다
						cpInfo.Add( epInfo );
					}
				}
			}

			// 해제한다
			caster.effects.UpdateInvocations( UpdatingInvocationTiming.ActiveSkillCastToTarget, affectedTarget, false );
			
			// Each target's CastPowerInfo is added even when no effect applied to it, after its
			// invocations were switched off.
			returnCpInfoList.Add( cpInfo );
			
			// 정보 입력이 끝났다
			affectedTarget.effects.SetConditionCount( EffectConditionType.AttackedWithCastingTargetCountIsGTE, 0 );
		}
		
		// One entry per remaining target in affectedTargets order; the list is empty when no
		// target remains.
		return returnCpInfoList;
	}
	
	/// <summary>
	/// Adds bonuses to epInfo.finalPower in a fixed order: utility bonuses for Active and Passive
	/// casts, then the caster's HP-based passives when the effect targets enemies, then a
	/// percentage from CalculateDamageTakenBonusRate on the running total. Each bonus is skipped
	/// when its value is 0 and, for the utility ones, when the target is immune to that type.
	/// </summary>
	static void AddAdditionalDamage( CastPowerInfo cpinfo, Character caster, EffectPowerInfo epInfo, Skill castSkill, SkillAttackType attackType, Character affectedTarget, SkillEffectTable castSkillEffect )
	{
		// affectedTarget에게 추가 데미지를 갖도록 유틸 성능이 부여된 경우
		if ( attackType == SkillAttackType.Active || attackType == SkillAttackType.Passive )
		{
			if( !affectedTarget.HasImmuneEffect( SkillEffectType.DamageDependsOnMaxHpUtility ) )
			{
				float	maxHpPower		= GetFinalEffectValue ( epInfo, castSkill, SkillEffectType.DamageDependsOnMaxHpUtility, cpinfo );

				if( maxHpPower != 0 )
				{
					// Example: target maxHp 1000 and power 0.05 give 50; if the effect's
					// maxParameterValue is 30 the bonus becomes 30.
					float finalValue	= affectedTarget.stats.maxHp * maxHpPower;
					
					if( Global.IsValidValue( castSkillEffect.maxParameterValue ))
					{
						finalValue		= Mathf.Min( finalValue, castSkillEffect.maxParameterValue );
					}

					epInfo.finalPower	+= finalValue;

					epInfo.Log ( string.Format( "[FinalCastDamage] {0}(finalCastDamage) + ({1}(targetMaxHP) * {2}(SkillEffect:DamageDependsOnMaxHpUtility)) = {3}(finalCastDamage)", epInfo.prevPower, affectedTarget.stats.maxHp, maxHpPower, epInfo.finalPower ) );
				}
			}

			if( !affectedTarget.HasImmuneEffect( SkillEffectType.DamageDependsOnCurHpUtility ) )
			{
				float	curHpPower		= GetFinalEffectValue ( epInfo, castSkill, SkillEffectType.DamageDependsOnCurHpUtility, cpinfo );

				if( curHpPower != 0 )
				{
					// Unlike the max-HP bonus, the current-HP bonus has no cap.
					epInfo.finalPower	+= affectedTarget.stats.hp * curHpPower;

					epInfo.Log ( string.Format( "[FinalCastDamage] {0}(finalCastDamage) + ({1}(targetCurHP) * {2}(SkillEffect:DamageDependsOnCurHpUtility)) = {3}(finalCastDamage)", epInfo.prevPower, affectedTarget.stats.hp, curHpPower, epInfo.finalPower ) );

				}
			}

			if( !affectedTarget.HasImmuneEffect( SkillEffectType.DamageHPLoss ) )
			{
				float	lossHpPower		= GetFinalEffectValue ( epInfo, castSkill, SkillEffectType.DamageHPLoss, cpinfo );

				if( lossHpPower != 0 )
				{
					// Uses the caster's missing HP, not the target's. Example: caster maxHp 800
					// and hp 500 with power 0.1 add 30.
					int lossHp			= caster.stats.maxHp - caster.stats.hp;
					epInfo.finalPower	+= ( lossHp ) * lossHpPower;
					
					epInfo.Log ( string.Format( "[FinalCastDamage] {0}(finalCastDamage) + ({1}(lossHp) * {2}(SkillEffect:DamageHPLoss)) = {3}(finalCastDamage)", epInfo.prevPower, lossHp, lossHpPower, epInfo.finalPower ) );
				}
			}
		}

		// Passive bonuses apply only when the effect's affected type is Enemy, for any attack
		// type; each matching caster status adds its own share, limited by LimitFinalEffectValue.
		if( (SkillAffectedType)castSkillEffect.skillAffectedType == SkillAffectedType.Enemy )
		{
			float bonusRate;

			List<StatusEffect> maxHpPassives = caster.effects.GetAllTakableEffects( SkillEffectType.DamageDependsOnMaxHpPassive );
			foreach( StatusEffect maxHpPassive in maxHpPassives )
			{
				bonusRate		= maxHpPassive.finalEffectValue( SkillEffectType.BonusDamageRateForMaxHpPassive );
				if( bonusRate != 0 )
				{
					float finalValue	= affectedTarget.stats.maxHp * bonusRate;
			
					finalValue			= maxHpPassive.LimitFinalEffectValue( finalValue );
			
					epInfo.finalPower	+= finalValue;

					epInfo.Log( string.Format( "[FinalCastDamage] {0}(finalCastDamage) + ({1}(targetMaxHP) * {2}(SkillEffect:DamageDependsOnMaxHpPassive)) = {3}(finalCastDamage)", epInfo.prevPower, affectedTarget.stats.maxHp, bonusRate, epInfo.finalPower ) );
				}
			}

			List<StatusEffect> curHpPassives = caster.effects.GetAllTakableEffects( SkillEffectType.DamageDependsOnCurrentHpPassive );
			foreach( StatusEffect curHpPassive in curHpPassives )
			{
				bonusRate		= curHpPassive.finalEffectValue( SkillEffectType.BonusDamageRateForCurHpPassive );
				if( bonusRate != 0 )
				{
					float finalValue	= affectedTarget.stats.hp * bonusRate;

					finalValue			= curHpPassive.LimitFinalEffectValue( finalValue );
			
					epInfo.finalPower	+= finalValue;

					epInfo.Log( string.Format( "[FinalCastDamage] {0}(finalCastDamage) + ({1}(targetHP) * {2}(SkillEffect:DamageDependsOnCurrentHpPassive)) = {3}(finalCastDamage)", epInfo.prevPower, affectedTarget.stats.hp, bonusRate, epInfo.finalPower ) );
				}
			}
		}

		// 추가 데미지
		float extraBonusRate	= CalculateDamageTakenBonusRate( caster, castSkill, castSkillEffect, affectedTarget, epInfo.isCritical, epInfo.log );
		// Applied last so it scales the sum of all bonuses above. Example: 200 with a rate of 0.25
		// becomes 250.
		if( extraBonusRate != 0.0f )
		{
			epInfo.finalPower	+= epInfo.finalPower * extraBonusRate;

			epInfo.Log( string.Format( "[FinalCastDamage] {0}(finalCastDamage) + ({1}(finalCastDamage) * {2}(SkillEffect:DamageTakenBonusRate)) = {3}(finalCastDamage)", epInfo.prevPower, epInfo.prevPower, extraBonusRate, epInfo.finalPower ) );
		}
	}
}
