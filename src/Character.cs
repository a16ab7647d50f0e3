/*
 * Runs one battle unit on a tile map: seven per-unit containers (data, assets, AI, stats, skills,
 * status effects and a state machine) sit both in typed fields and in one array, and the game,
 * camp-turn, turn, system-turn and per-frame calls loop over that array in slot order. A turn
 * flows from StartTurn (reset per-turn data, enter the Move phase, notify containers, queue the
 * start states) to EndTurn (arrival effects on the tile, AI grid release, container EndTurn,
 * event). The marking methods ask AIManager for tiles in a move or skill shape and paint
 * attributes that TileCache then displays. TakeSkill resolves one cast over its hit frames: frame
 * 0 handles immunity, dodge, damage, heals, special effects, drain and status effects; the last
 * frame handles pull and push moves and deferred immune messages. Forced moves are animated by a
 * coroutine that arcs the unit from its old tile to its new one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Vectrosity;

public class Character : MonoBehaviour
{
	/// <summary>
	/// Read through characterType; Awake sets it to None and only derived classes can change it,
	/// because the setter is protected.
	/// </summary>
	protected CharacterType	_characterType;
	/// <summary>
	/// Backing fields for the containers. Each property setter below also writes the same reference
	/// into its slot of containers, so the loops in Update, StartGame, EndTurn and the rest only
	/// see a container after it has been assigned through its property.
	/// </summary>
	private ICharDataContainer _data;
	private ICharacterAsset		_assets;	
	private ICharacterAI		_ai;	
	private StatContainer		_stats;
	private SkillContainer		_skills;
	private StatusEffectContainer _effets;
	private GameStateMachine	_states;

	/// <summary>
	/// Exposed read-only through Isolated; nothing in this class sets it, so only derived classes
	/// can change it.
	/// </summary>
	protected bool _Isolated = false;

	/// <summary>
	/// The tile the unit held at the start of its turn. InitDataStartTurn and EndTurn set it to the
	/// current tile, ClearTurn moves the unit back to it, and move marking is computed from it.
	/// </summary>
	private GameMapTile _orgPositionTile = null;
	/// <summary>
	/// Set only through SetLastPositionTile, which ignores null, so once set it keeps its last
	/// non-null tile.
	/// </summary>
	private GameMapTile _lastPositionTile = null;
	/// <summary>
	/// Set only through the SetLastActiveSkill overloads; a null skill or an id with no match
	/// leaves the previous value in place.
	/// </summary>
	private Skill	_lastActiveSkill = null;

	public SpawnContainerAdditionalData specialspawn;
	/// <summary>
	/// NonSerialized keeps Unity from saving this value with the component; it exists only at run
	/// time.
	/// </summary>
	[NonSerialized] public float spawningScale;
	
	/// <summary>
	/// Slot indices into containers. MaxNum is 7, the same length as the array literal below, so
	/// the two must change together if a container is added.
	/// </summary>
	private struct ContainerType
	{
		public const int	Data = 0;
		public const int	Assets = 1;
		public const int	AI = 2;
		public const int	Stats = 3;
		public const int	Skills = 4;
		public const int	Effects = 5;
		public const int	States = 6;
		public const int	MaxNum = 7;
	}
	/// <summary>
	/// Slots stay null until the matching property is assigned, and every loop over this array
	/// skips null slots. Slot order is call order: Data is notified first and States last.
	/// </summary>
	private IDataContainer[] containers = new IDataContainer[7];		

	/// <summary>
	/// Filled by CalculateBounds from the unit's visible meshes.
	/// </summary>
	private Vector3 _boundsSize;

	/// <summary>
	/// Only the Y part is ever set, also by CalculateBounds.
	/// </summary>
	private Vector3	_offsetOnTile;
	
	private GameTag	_gametag = new GameTag();

	/// <summary>
	/// -1 means no turn number; EndCampTurn writes -1 back through the property, which also clears
	/// it on the HUD.
	/// </summary>
	private int		_turnNo = -1;
	
	public long instanceID = -1;
	/// <summary>
	/// The field initializer runs when Unity creates the component, so GameRule.instance must
	/// already exist at that point or creation fails with a null reference.
	/// </summary>
	public readonly long localInstanceID = GameRule.instance.GenerateInstanceID();

	/// <summary>
	/// One deferred immunity popup: collected on hit frame 0 of TakeSkill and shown on the last hit
	/// frame.
	/// </summary>
	public struct ImmuneMessageData
	{
		public Character target;
		public SkillEffectType skillEffectType;
	}
	/// <summary>
	/// Cleared at the start of hit frame 0 of each TakeSkill call, so it only holds the entries of
	/// the cast in progress.
	/// </summary>
	private List<ImmuneMessageData> immuneMessageData = new List<ImmuneMessageData>();
	
	public delegate void OnStartTurnHandler();
	public delegate void OnEndTurnHandler();
	public delegate void OnDieHandler(Character diedCharacter);
	public delegate void OnDeadHandler(Character diedCharacter);
	public delegate void OnExitStateHandler(Character character, GameState exitedState);
	public delegate void OnTileTriggerEndTurnHandler(Character chr);
	public delegate void OnGuildRaidScoreUIHandler(int reduceHP);
	
	// Action Function
	//------------------------------

	public static GameMapTile backupOrgTile;
	/// <summary>
	/// Guard for RemarkAdvantageDisAdvantageTiles so map advantages are painted once per turn;
	/// InitDataStartTurn clears it.
	/// </summary>
	public bool didAdvantageSet = false;

	// Turn function
	//------------------------------
	public virtual event OnStartTurnHandler		OnStartTurnEvent;
	/// <summary>
	/// Raised at the very end of EndTurn, after every container has run its EndTurn.
	/// </summary>
	public event OnEndTurnHandler		OnEndTurnEvent;

	public event OnDieHandler			OnDieEvent;
	public event OnDeadHandler			OnDeadEvent;

	public event OnExitStateHandler		OnExitStateEvent;

	public event OnTileTriggerEndTurnHandler	OnTileTriggerEndTurnEvent;
	public event OnGuildRaidScoreUIHandler		OnGuildRaidScoreEvent;
	
	// protected variable sub function
	public CharacterType characterType
	{
		get { return	_characterType; }
		protected set	{ _characterType = value; }
	}	
	public ICharDataContainer data
	{
		get { return	_data; }
		// Unlike the other container setters this one is public, so outside code can install the
		// data container and register it in its slot.
		set	{ containers[ContainerType.Data] = _data= value; }
	}	
	public ICharacterAsset assets
	{
		get { return	_assets; }
		protected set	{ containers[ContainerType.Assets] = _assets = value; }
	}	
	public ICharacterAI ai
	{
		get { return	_ai; }
		protected set	{ containers[ContainerType.AI] = _ai = value; }
	}	
	public StatContainer stats
	{
		get { return	_stats;	 }
		protected set	{ containers[ContainerType.Stats] = _stats = value; }
	}	
	public SkillContainer skills
	{
		get { return	_skills; }
		protected set	{ containers[ContainerType.Skills] = _skills = value; }
	}	
	/// <summary>
	/// Counted once by InitSkillLenth; CollectCastableTilesBySkillCasting scans that many leading
	/// skill slots.
	/// </summary>
	public int activeSkillCount {
		get; private set;
	}
	public StatusEffectContainer effects
	{
		get { return	_effets; }
		protected set	{ containers[ContainerType.Effects] = _effets = value; }
	}
	public GameStateMachine states
	{
		get { return	_states; }
		protected set	{ containers[ContainerType.States] = _states = value; }
	}
	public bool Isolated
	{
		get { return _Isolated; }
	}
	public bool IsTutorialInProgress
	{
		get; protected set;
	}
	public int sequenceNumber {
		get; private set;
	}
	/// <summary>
	/// Set by GameOver before the containers are told.
	/// </summary>
	protected bool isContainerGameOver = false;
	private SoulGearPetAnimation _soulGearPetAnimation;
	
	public Camp	camp { get; set;  }
	public virtual Camp opponentCamp { get { return null; } }
	public ActionPhase currentAction { get; set; }
	public GameMapTile orgPositionTile { get { return _orgPositionTile; } }
	public void SetOrgPositionTile(GameMapTile iOrgPositionTile)
	{
		_orgPositionTile = iOrgPositionTile;
	}
	public GameMapTile lastPositionTile { get { return _lastPositionTile; } }
	public void SetLastPositionTile(GameMapTile iLastPositionTile)
	{
		if(iLastPositionTile == null)
		{
			return;
		}
		_lastPositionTile = iLastPositionTile;
	}
	public Skill lastActiveSkill { get { return _lastActiveSkill; } }
	/// <summary>
	/// Scans the first three skill slots. Each slot whose data carries the id is passed to the
	/// Skill overload, so if two slots share an id the later slot wins; with no match the last
	/// active skill is left unchanged.
	/// </summary>
	public void SetLastActiveSkill(int ilastActiveSkillId)
	{
		for(int i = 0; i < 3; ++i)
		{
			if(skills[i] != null && skills[i].data != null && skills[i].data.skillId == ilastActiveSkillId)
			{
				SetLastActiveSkill(skills[i]);
			}
		}
	}
	public void SetLastActiveSkill(Skill ilastActiveSkill)
	{
		if(ilastActiveSkill == null)
		{
			return;
		}
		_lastActiveSkill = ilastActiveSkill;
	}
	public GameTag gametag { get { return _gametag; } }
	public Vector3 boundsSize { get { return _boundsSize; } }
	public Vector3 offsetOnTile { get { return _offsetOnTile; } }
	
	public int turnNo {
		get { return _turnNo; }
		// Writing the turn number also pushes it to the HUD when both assets and HUD exist;
		// without them only the field changes.
		set { 
			_turnNo = value; 
			if( assets != null && assets.hud != null)
				assets.hud.SetTurnNo(_turnNo); 
		}
	}
	
	// Skill Control option
	public static float endTurnDelay{ get; set; }
	/// <summary>
	/// Both delays are static, shared by every unit. InitDataStartTurn resets them to 0 and
	/// ActionWhenArriveAtTile raises endTurnDelay to 0.2 when a tile skill or item takes effect.
	/// </summary>
	public static float completeMovingPhaseDelay{ get; set; }
	public bool isRunningAI{ get; protected set; }
	/// <summary>
	/// True once a tile skill or map item took effect on arrival this turn; cleared by
	/// InitDataStartTurn.
	/// </summary>
	protected bool _IsArrivalEffected = false;
	public bool IsArrivalEffected { get { return _IsArrivalEffected; } }
	
	public List<SkillEffectType> immuneSkillEffectList {
		get { return _immuneSkillEffectList;  }
	}
	/// <summary>
	/// Filled by InitImmuneData and checked by HasImmuneEffect and ApplySkillEffect; OnDestroy
	/// empties it.
	/// </summary>
	protected List<SkillEffectType> _immuneSkillEffectList = new List<SkillEffectType>();
	
	protected	string _creatureName = string.Empty;
	public	string creatureName		{ get { return _creatureName; } }
	
	public SoulGearPetAnimation soulGearPetAnimation { get { return _soulGearPetAnimation; } }
	
	public void SetSoulGearPetAnimation(SoulGearPetAnimation iSoulGearPetAnimation)
	{
		_soulGearPetAnimation = iSoulGearPetAnimation;
	}
	/// <summary>
	/// Set by OnDestroy. TakeSkill and the immune popups check Destroyed so they skip units that
	/// are already gone.
	/// </summary>
	private bool destroyed = false;
	public bool Destroyed { get { return destroyed; } }
	public void SetDestroyed(bool value)
	{
		destroyed = value;
	}	
	/// <summary>
	/// Reset to 0 in Start; not read anywhere in this class.
	/// </summary>
	protected int makeCreature { get; set; }
	
	// virtual function
	public virtual bool IsStartTurn()
	{
		// Only a dead unit is refused a turn here; stun or sleep does not stop the turn from
		// starting.
		if( stats.IsDead())	return false;
		return true;
	}	
	/// <summary>
	/// A unit cannot act when dead or when it holds any takable Stun, Sleep or HPRegen effect. The
	/// same three effect types also block portal use, feed CheckExhuastion and stop attack
	/// targeting in CollectCastableTilesBySkillCasting.
	/// </summary>
	public virtual bool IsActable()
	{
		if( stats.IsDead() )
		{
			return false;
		}

		if( effects.HasTakableEffect(SkillEffectType.Stun) )
		{	
			return false;
		}

		if( effects.HasTakableEffect(SkillEffectType.Sleep) )
		{	
			return false;
		}

		if( effects.HasTakableEffect(SkillEffectType.HPRegen) )
		{	
			return false;
		}
		return true;
	}
	
	public bool IsActing()
	{
		// The unit counts as acting while its state machine is in a move, attack, coop
		// preparation, coop offense or coop defense state.
		if (states.IsEqualState<MoveState>()		||
			 states.IsEqualState<AttackState>()		||
			 states.IsEqualState<CoopPreparationState>())
		{
			return true; 
		}
		if (states.IsEqualState<CoopOffenseState>())
		{
			return true; 
		}
		if (states.IsEqualState<CoopDefenseState>())
		{
			return true; 
		}
		return false;
	}
	
	public bool IsMovableState()
	{
		// Moving is allowed in the Move phase or at any phase while the AI is driving the unit.
		return (currentAction == ActionPhase.Move || isRunningAI);
	}
	
	protected int canMoveCount = 0;
	
	/// <summary>
	/// canMoveCount comes from CountMoveableTiles. A count of 0 or 1 returns false even for an
	/// actable unit, so a second entry in that buffer is needed before moving is offered.
	/// </summary>
	public bool CanMove()
	{
		if(!IsActable())
		{
			return false;			
		}
		if(canMoveCount <= 1)
		{				
			return false;
		}
		return true; 
	}
	
	public bool IsMovableTo(GameMapTile targetTile )
	{		
		// The phase check runs first, so a tile is not even queried outside the Move phase unless
		// the AI is running.
		if(!IsMovableState())
			return false;			 
		
		return targetTile.IsEnableToMove();
	}	
		
	public bool IsCastable()
	{
		// Delegates to the current skill with both flags true, so currentSkill must be set before
		// this is called.
		return skills.currentSkill.IsCastable(true, true);			
	}
	public	virtual bool IsControllable()
	{
		return false;	
	}
	/// <summary>
	/// In this base class any non-null unit counts as an ally and IsOpponent always says no;
	/// subclasses override both to give camps meaning.
	/// </summary>
	public virtual bool IsAlly( Character rhs )
	{
		if( rhs == null )	return false;

		return true;
	}
	public virtual bool IsOpponent( Character rhs )
	{
		return false;	
	}
	public bool IsRetractPortal()
	{
		if( BattleManager.instance.IsRetractPortal( assets.tile ) )
		{
			return true;
		}
		return false;
	}	
	/// <summary>
	/// True when the current tile holds a portal and the unit is not stunned, asleep or under
	/// HPRegen. With no effects container the effect checks are skipped and only the portal
	/// matters.
	/// </summary>
	public bool IsPortalTile()
	{
		if(assets.tile.portal == null)
		{
			return false;
		}
		if(this.effects != null)
		{
			if( effects.HasTakableEffect(SkillEffectType.Stun) )
			{	
				return false;
			}
			if( effects.HasTakableEffect(SkillEffectType.Sleep) )
			{	
				return false;
			}
			if( effects.HasTakableEffect(SkillEffectType.HPRegen) )
			{	
				return false;
			}
		}

		return true;
	}
	/// <summary>
	/// Beyond IsPortalTile, the link must be open, the linked portal must exist, and no unit may
	/// stand on the linked tile; items there do not block it.
	/// </summary>
	public bool IsEnablePortal()
	{
		if(!IsPortalTile())
		{
			return false;
		}
		if(assets.tile.portal.IsClosedLink)
		{
			return false;	
		}
		if(assets.tile.portal.linkedPortal == null )
		{
			return false;	
		}
		if(assets.tile.portal.linkedPortal.tile.HasCharacterIgnoreItem)
		{
			return false;	
		}
		return true;	
	}
	public bool IsExhuastion()
	{
		if( exhaustionType == Character.ExhaustionType.None ) return false;

		return true;
	}
	/// <summary>
	/// Recomputes the flags from scratch, and the else-if chain sets at most one flag, with low HP
	/// taking priority. Low HP means hp*5 &lt;= maxHp, at most a fifth of max: with maxHp 250, hp
	/// 50 gives 250 &lt;= 250 and sets LowHP, while hp 51 gives 255 and falls through to the Stun
	/// check. A maxHp of 0 skips the HP test.
	/// </summary>
	public void CheckExhuastion()
	{
		var maxHP = stats.maxHp;
		
		exhaustionType = Character.ExhaustionType.None;

		if( maxHP > 0 && stats.hp*5 <= maxHP )
		{
			exhaustionType |= Character.ExhaustionType.LowHP;
		}
		else if( effects.HasTakableEffect(SkillEffectType.Stun) )
		{	
			exhaustionType |= Character.ExhaustionType.Stun;
		}
		else if( effects.HasTakableEffect(SkillEffectType.Sleep) || effects.HasTakableEffect(SkillEffectType.HPRegen) )
		{	
			exhaustionType |= Character.ExhaustionType.Sleep;
		}
	}
	public virtual bool IsLordMapObject()
	{
		return false;	
	}
	/// <summary>
	/// Classifies one target tile for move marking, in this order: same tile is Moveable, a blocked
	/// tile is None, an occupied enemy tile is HasOtherCharacter, then distance, floor, upper tile
	/// and path length. IsIncludeBoudary lets tiles one step past movingRange through so they can
	/// be reported as boundary tiles.
	/// </summary>
	TileMoveableType IsMovableTo(GameMapTile start, GameMapTile target, byte movingRange, bool generatePathGrid, bool moveToOtherFloor, bool IsIncludeBoudary)
	{
		if(start == target)
		{
			return TileMoveableType.Moveable;	
		}
		if(!target.IsMovableTile(this, false))
		{
			return TileMoveableType.None; 		
		}
		// The switch reads the camp whose turn it is, not this unit's own camp: during Player0's
		// turn a living monster on the target blocks, and during Opponent0's turn a living player
		// blocks, but only within movingRange+1 and only when boundary tiles are included.
		switch(GameStage.instance.currentCamp.campType )
		{
			case GameCampType.Player0:
				if(target.monster && !target.monster.stats.IsDead() && IsIncludeBoudary && start.GetDistance(target, false) < (movingRange + 1))		return TileMoveableType.HasOtherCharacter;
				break;
			case GameCampType.Opponent0:
				if(target.player && !target.player.stats.IsDead() && IsIncludeBoudary && start.GetDistance(target, false) < (movingRange + 1))		return TileMoveableType.HasOtherCharacter;
				break;	
			
		}
		int distance = start.GetDistance(target, false);
		// With movingRange 3 and boundary on, distance 4 passes and distance 5 is FarWay; with
		// boundary off, distance 4 is already FarWay.
		if((distance > movingRange && !IsIncludeBoudary) || distance > (movingRange + 1))
		{
			return TileMoveableType.FarWay;
		}
		// When moving between floors is not allowed, a target on a different Y level is rejected
		// before any pathfinding.
		if(!moveToOtherFloor && start.indexY != target.indexY)
		{
			return TileMoveableType.DiffHeight;
		}
			
		if(GameStage.currentMap.HasUpperTile(target))		return TileMoveableType.HasUpperTile;
		
		bool isPlayer = this != null ? this.characterType == CharacterType.Player : false;
		// isPlayer is true only for Player units and is passed to FindPath as its player flag; a
		// null path means the tile is unreachable.
		List<PathFinderNode> bestPath = GameStage.currentMap.FindPath(start, target, isPlayer);

		if(bestPath == null)
		{
			return TileMoveableType.None;
		}

		if(IsIncludeBoudary)
		{
			CharacterType	characterType = CharacterType.None;
			switch(GameStage.instance.currentCamp.campType)
			{
				case GameCampType.Player0:
					characterType = CharacterType.Player;
					break;
				case GameCampType.Opponent0:
					characterType = CharacterType.Monster;
					break;			
			}
			// A boundary path that is too long is reported to AIManager for this camp side and
			// returned as FarWay. With movingRange 3, a 5-node path hits 3+2 <= 5 and is reported,
			// while a 4-node path falls through to the check below and is Moveable.
			if((movingRange + 2) <= (bestPath.Count))
			{
				AIManager.instance.InputBoudaryTile(characterType, target);
				return TileMoveableType.FarWay;
			}
		}
		
		// Without boundary handling, movingRange 3 accepts paths of up to 4 nodes; a longer path
		// returns None.
		if(bestPath.Count <= (movingRange + 1) )
		{
			return TileMoveableType.Moveable;
		}
		return TileMoveableType.None;
	}
	// Set Game Mark Function
	//-------------------------------------
	protected Dictionary<int, bool> CastableSkillDic = new Dictionary<int, bool>();
	
	/// <summary>
	/// Clears BattleManager's recognized targets and CastableSkillDic before anything else, so a
	/// null position leaves both empty. CastableSkillDic then maps the id of each non-passive skill
	/// with at least one castable tile from positionTile to true, and IsThereCastingTargetAtSkill
	/// treats a missing id as false.
	/// </summary>
	public virtual void	CollectCastableTilesBySkillCasting(GameMapTile positionTile)
	{
		BattleManager.instance.ClearReconizeTarget();
		if(CastableSkillDic != null)
		{
			CastableSkillDic.Clear();	
		}
		if(positionTile == null)
			return;

		for(int i = 0; i < activeSkillCount; i++)
		{
			if(skills[i] == null ||
			   skills[i].IsPassive()) {
				continue;	
			}
			
			int 	skillrange = skills[i].data.range;
			RangeType rangeType = (RangeType)skills[i].data.skillRangeType;

			GameMap		map = GameStage.currentMap;
			PathPoint	point = new PathPoint( positionTile.indexX, positionTile.indexY, positionTile.indexZ);
			// Tiles come from AIManager in the skill's own range shape and size, around the given
			// position, with no area check.
			BetterList<PathPoint> tiles = AIManager.instance.GetTypeTiles(rangeType, skillrange, point, findTileOptions.NO_AREA_CHECK);
			if(tiles == null)
				continue;
			for(int j = 0; j < tiles.size; j++)
			{
				// The map is indexed as [Y, Z, X], matching the PathPoint fields.
				GameMapTile targetTile = map[tiles[j].Y, tiles[j].Z, tiles[j].X];
				if(targetTile == null)
					continue;

				// The ContainsKey test records each skill once; Dictionary.Add would throw on the
				// second castable tile of the same skill.
				if(skills[i].IsCastableTo(this, positionTile, targetTile) && !CastableSkillDic.ContainsKey(skills[i].data.skillId))
				{
					CastableSkillDic.Add(skills[i].data.skillId, true);
				}

				// Only slot 0 goes on to register target tiles with BattleManager; every other
				// slot only records castability.
				if(i != 0)
				{
					// Skillの場合は以下処理は飛ばす
					continue;	
				}

				// Attack時の処理
				if(!targetTile.HasOnlyMoveCharacter)
					continue;
				
				// The target must be alive, this unit must not be stunned, asleep or under
				// HPRegen, and the skill must suit the target's side.
				if(targetTile.character.stats.IsDead())
					continue;

				if(effects.HasTakableEffect(SkillEffectType.Stun))
					continue;

				if(effects.HasTakableEffect(SkillEffectType.Sleep))
					continue;

				if(effects.HasTakableEffect(SkillEffectType.HPRegen))
					continue;
				
				if(!skills[i].IsProperSkillTargetType(this, targetTile.character))
					continue;
				// Ally-targeting skills mark the tile as an ally target; everything else marks it
				// as an enemy target.
				TileAttribute attackAttribute = TileAttribute.CastableTileWithEnemy;
				if(skills[i].IsTargetTypeAlly())
				{
					attackAttribute = TileAttribute.CastableTileWithAlly;
				}
				
				BattleManager.instance.AddReconizeTarget(targetTile, attackAttribute);					
				
			}
		}		
	}
	
	/// <summary>
	/// Counts movable tiles first, then collects castable tiles from the current tile, so both
	/// CanMove and IsThereCastingTargetAtSkill see fresh values.
	/// </summary>
	public void RefreshSkillInfoInTile()
	{		
		// update canMoveCount
		CountMoveableTiles();
		
		// update Attackable Tiles
		CollectCastableTilesBySkillCasting(this.assets.tile);		
	}
	
	/// <summary>
	/// canMoveCount is taken from the size of AIManager's enableTileBuffer, so it reflects whatever
	/// AIManager last placed there; nothing in this method refills that buffer.
	/// </summary>
	public void CountMoveableTiles()
	{
		GameMapTile		tile = assets.tile;
		
		canMoveCount = 0;
		
		GameMap map = GameStage.currentMap; 

		PathPoint point;
		point.X=tile.indexX;
		point.Y=tile.indexY;
		point.Z=tile.indexZ;

		canMoveCount = AIManager.instance.enableTileBuffer.size;
	}
	
	public void UsePortal()
	{
		// Runs TeleportState immediately, not queued, passing the current tile; RetractPortal does
		// the same with RetractTeleportState.
		states.ExecuteState<TeleportState>(null, new object[]{assets.tile});		
	}
	
	public void RetractPortal()
	{
		states.ExecuteState<RetractTeleportState>(null, new object[]{assets.tile});		
	}
	/// <summary>
	/// Creates only the state machine, skill and effect containers; assigning them through the
	/// properties also puts them into containers. Data, assets, AI and stats must be installed by
	/// other code. A null chardata leaves creatureName empty.
	/// </summary>
	public virtual void	Init(CreatureData chardata) {
		states = new GameStateMachine(this);		
		skills = new SkillContainer(this);		
		effects = new StatusEffectContainer(this);		
		if(chardata != null)
		{
			_creatureName		=		chardata.name;
		}
	}
	
	// Unity Callback function
	//--------------------------------------
	protected virtual void Awake() {
		// Derived classes override Awake to set their own type.
		characterType = CharacterType.None;
	}	
	
	/// <summary>
	/// InitSkillLenth reads skills and RegisterEvent subscribes to stats, so both containers must
	/// exist before Unity calls Start.
	/// </summary>
	void Start () {
		makeCreature = 0;

		InitSkillLenth();
		
		RegisterEvent();
	}
	
	void OnEnable () {}
	
	void OnDisable () {}
	
	// 破棄
	protected virtual void OnDestroy()
	{
		// Unsubscribes while stats is still set, destroys the HUD object, then clears the
		// container references. Going through the property setters also empties those slots, so
		// Update stops ticking them, and Destroyed becomes true last.
		UnregisterEvent();

		RemoveAllEvents();

    	if (assets != null && assets.hud != null) {
			GameObject.Destroy(assets.hud.gameObject);
			assets.hud = null;
		}
		
		data	= null;
		states	= null;
		assets	= null;
		ai		= null;
		stats	= null;
		skills	= null;
		
		if(immuneMessageData != null)
		{
			immuneMessageData.Clear();
		}
		
		if(immuneSkillEffectList != null)
		{
			immuneSkillEffectList.Clear();
		}

		SetDestroyed(true);
	}
	
	void Update () {		
		// Ticks every installed container once per frame, in slot order.
		for(int i = 0; i < containers.Length; i++)
		{
			if(containers[i] != null)
				containers[i].Update();
		}
		
	}
	
	/// <summary>
	/// Stores this unit's index within its camp, matched by reference; if the unit is not in the
	/// camp the previous sequence number stays.
	/// </summary>
	public void SetSpawnSequence()
	{
		for(int i = 0; i < camp.Count; i++)
		{
			if(this != camp[i])		continue;
			sequenceNumber = i; 
			break;
		}
	}

	/// <summary>
	/// The early return makes the count happen once: after a positive count, later calls change
	/// nothing. A slot counts only when it holds a skill with data that reports itself active.
	/// </summary>
	protected virtual void InitSkillLenth() {		
		if (activeSkillCount > 0)
			return;
		
		for(int i = 0; i < 3; i++)
		{
			if(skills[i]						== null)				continue;
			if(skills[i].data					== null)				continue;
			if(skills[i].IsActive() == false)							continue;
			
			activeSkillCount++; 
		}		
	}
	
	protected virtual void InitAI() {}
	
	/// <summary>
	/// Each potential is granted by the unit's own data or by its equipment. Every call appends,
	/// and HasImmuneEffect only needs one entry per type.
	/// </summary>
	protected virtual void InitImmuneData()
	{
		if(data.HasPotential(PotentialType.ImmuneStune) ||
			data.HasEquipmentPotential(PotentialType.ImmuneStune))
		{
			_immuneSkillEffectList.Add(SkillEffectType.Stun);
		}
		
		if(data.HasPotential(PotentialType.ImmuneCharmed) ||
			data.HasEquipmentPotential(PotentialType.ImmuneCharmed))
		{
			_immuneSkillEffectList.Add(SkillEffectType.Charmed);
		}
		if(data.HasPotential(PotentialType.ImmuneConfuse) ||
			data.HasEquipmentPotential(PotentialType.ImmuneConfuse))
		{
			_immuneSkillEffectList.Add(SkillEffectType.Confusion);
		}
	}
	
	/// <summary>
	/// Linear scan; true as soon as one entry matches.
	/// </summary>
	public bool HasImmuneEffect(SkillEffectType skillEffectType)
	{
		foreach(SkillEffectType type in _immuneSkillEffectList)
		{
			if(type == skillEffectType)
			{
				return true;	
			}
		}
		return false;
	}
	
	/// <summary>
	/// Starts every installed container in slot order, then runs the per-turn reset, which reads
	/// assets.tile, so the assets container must already be set.
	/// </summary>
	public virtual void	StartGame()
	{
		int containerCnt = 0;
		foreach(IDataContainer container in containers)
		{
			if(container == null)
				continue;

			container.StartGame();
			containerCnt++;
		}
		InitDataStartTurn();		
	}
	public virtual void LateStartGame()
	{
		// Passive skills are applied here, after StartGame has started every container.
		skills.ApplyPassiveSkill();   //LateStart
	}
	
	public virtual void	PostStartGame()
	{
	}
	
	/// <summary>
	/// Only in guild raid and the two defense stage types: every buff passive skill listed for the
	/// current dungeon and the given unit type is added and applied; other stage types add nothing.
	/// </summary>
	public void ApplyDungeonPassiveSkill(CharacterType characterType)
	{
		if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon ||
		    GameStage.instance.stageType == GameStageType.Defense ||
		    GameStage.instance.stageType == GameStageType.DefenseNormal)
		{
			List<int> buffList = PVPManager.instance.GetDungeonBuffPassiveSkillIdList(characterType, DungeonManager.instance.curDungeonId);
			for(int i = 0; i < buffList.Count; ++i)
			{
				skills.AddAndApplyDungeonPassiveSkill(buffList[i]);
			}
		}
	}
	
	public void GameOver()
	{
		// The flag is set before the containers are told.
		isContainerGameOver = true;
		foreach(IDataContainer container in containers)
		{
			if(container != null)
			{
				container.GameOver();
			}
		}
	}		
	
	public virtual void StartCampTurn()
	{
		foreach(IDataContainer container in containers)
		{
			if(container != null)
			{
				container.StartCampTurn();
			}
		}
	}
	
	public virtual void EndCampTurn()
	{
		foreach(IDataContainer container in containers)
		{
			if(container != null)
			{
				container.EndCampTurn();
			}
		}
		
		// Done after the containers, and through the property, so the HUD turn number is cleared
		// as well.
		turnNo = -1;
	}

	// Init data at the start of each turn.
	protected void InitDataStartTurn()
	{				
		// Per-turn reset: clears the flags and the shared delays, records the origin tile, resets
		// the active skill and stats turn data, and clears BattleManager's portal data. The last
		// position tile is seeded only when it has never been set.
		didAdvantageSet = false;
		
		_IsArrivalEffected = false;
		
		endTurnDelay = 0.0f;
		completeMovingPhaseDelay = 0.0f;
		
		SetOrgPositionTile(assets.tile);

		skills.InitActiveSkill();
		ResetMemberTurn();		
		
		BattleManager.instance.ClearPortalTileInformation();

		if(lastPositionTile == null)
		{
			SetLastPositionTile(assets.tile);
		}
	}
	
	// Init ActionPhase at the start pf each turn.
	protected virtual void InitActionPhaseStartTurn()
	{
		// Derived classes override this to start in another phase.
		currentAction = ActionPhase.Move;
	}
	
	protected void UpdateContainerStartTurn()
	{
		foreach(IDataContainer container in containers)
		{
			if(container != null)
			{
				container.StartTurn();
			}			
		}
	}
	
	/// <summary>
	/// Order matters: data reset, action phase, container StartTurn, HUD refresh, then three states
	/// queued to run one after another on the state machine.
	/// </summary>
	public virtual void	StartTurn()
	{
		InitDataStartTurn();
		
		InitActionPhaseStartTurn();
		
		UpdateContainerStartTurn();

		if(assets.hud != null)
		{
			assets.hud.UpdateHud();
		}

		states.PushToBack<StartTurnState>(null, new object[]{});
		states.PushToBack<ReadyActionState>(null, new object[]{});
		states.PushToBack<StartActionState>(null, new object[]{});
	}
	
	// Call when Load Game on PVP
	public virtual void ResumeStartTurn()
	{
	}
	
	public virtual void	ResetMemberTurn()
	{
		stats.ResetMemberTurn();
	}
	
	public virtual void	SetStartTurnCharacter()
	{
		// Turns the body collider off for the unit whose turn begins, before the stats are told.
		EnableTouch(false);
		stats.StartCharacterTurn();
	}
	
	/// <summary>
	/// Arrival effects run before the origin tile is moved to the current tile, so
	/// ActionWhenArriveAtTile still compares against where the turn began. The origin then becomes
	/// the current tile, end-of-turn invocations update, the phase drops to None, containers end
	/// their turn and OnEndTurnEvent is raised last.
	/// </summary>
	public virtual void	EndTurn()
	{
		BattleManager.instance.ClearReconizeTarget();

		JPVoiceTableManager.instance.JPVoiceRefresh();	
		
		ActionWhenArriveAtTile();

		AIManager.instance.EnableResetGrid(orgPositionTile);

		AIManager.instance.LockReleaseBoundarayTile(TileLockBuffer.UnLock);		
		
		GUIManager.instance.uiGameGUI.EndTurn();
		
		SetOrgPositionTile(assets.tile);

		effects.UpdateInvocations(UpdatingInvocationTiming.EndTurn);

		SetLastPositionTile(assets.tile);
		
		currentAction = ActionPhase.None;
		
		for(int i = 0; i < containers.Length ; i++)
		{
			if(containers[i] != null)
				containers[i].EndTurn();
		}		

		UnRegisterActionButton();

		if(OnEndTurnEvent != null) { OnEndTurnEvent(); }
	}


	/// <summary>
	/// Undoes the turn's movement without arrival effects: marks and targets are cleared, the unit
	/// returns to orgPositionTile and its local offset is zeroed so it sits on that tile's origin.
	/// </summary>
	public virtual void	ClearTurn()
	{
		UnsetGameObjectMarks(true);

		BattleManager.instance.ClearReconizeTarget();
		
		AIManager.instance.EnableResetGrid(orgPositionTile);

		AIManager.instance.LockReleaseBoundarayTile(TileLockBuffer.UnLock);

		GUIManager.instance.uiGameGUI.ClearTurn();
		
		assets.tile = orgPositionTile;
		
		transform.localPosition = Vector3.zero;
		
		currentAction = ActionPhase.None;
		
		for(int i = 0; i < containers.Length ; i++)
		{
			if(containers[i] != null)
				containers[i].ClearTurn();
		}		

		UnRegisterActionButton();
	}
	
	protected virtual void RegisterActionButton()
	{			
	}


	protected virtual void UnRegisterActionButton()
	{
	}
	
	public virtual void StartAction() {
		// This base version only refuses dead units and games that have not started; derived
		// classes add the actual action.
		if(stats.IsDead() || ! GameStage.instance.isStartGame) {
			return;
		}
	}

	public virtual void EndAction() {
	}
	
	/// <summary>
	/// Leaving any state other than Idle queues IdleState. Spawn, damage and teleport exits stop
	/// there; every other exit also schedules EndAction after actionChangingDelay.
	/// </summary>
	public virtual void OnExitState(GameState exitedState) {
		if(exitedState is IdleState)			return;
		
		states.PushToBack<IdleState>(null, new object[]{});

		if(exitedState is SpawnState ||
		   exitedState is DamageState ||
		   exitedState is TeleportState)
			return;

		StartCoroutine(WaitForEndingOfAction());
	}

	IEnumerator WaitForEndingOfAction() {
		// WaitForSeconds runs on scaled time, so the delay stretches when Time.timeScale is
		// lowered.
		yield return new WaitForSeconds(GameRule.instance.actionChangingDelay); 
		EndAction();
	}
	
	public virtual void ProcessActionNone(){ }
	public virtual void ReturnMoveAction(){ }
	public virtual void ReturnTargetOnAction(){ }
	
	public virtual void ProcessCastAction(GameMapTile target, bool isClearPrevMarks = true){ }
	
	public virtual void ShowIconInMonsterRange() { }
	protected virtual void HideIconInMonsterRange() { }
	
	public virtual bool IsThereCastingTargetAtSkill(int skillDataID)
	{
		// Reads the map built by CollectCastableTilesBySkillCasting; an id never recorded returns
		// false.
		if(!CastableSkillDic.ContainsKey(skillDataID))
		{
			return false;	
		}
		return CastableSkillDic[skillDataID];
	}
	
	public virtual void CompleteMovingPhase(bool doesCallFromEndTurnButton = false) {
		
	}
		
	/// <summary>
	/// Both the tile skill and the map item are tried, and either one sets the 0.2 delay and the
	/// arrival flag. The tile-trigger event fires only when the unit ended on a tile other than its
	/// origin.
	/// </summary>
	protected void ActionWhenArriveAtTile()
	{
		if(TakeSkillFromTile(assets.tile))
		{
			endTurnDelay = 0.2f;
			_IsArrivalEffected = true;
		}

		if(TakeItem(assets.tile.mapItem))
		{
			endTurnDelay = 0.2f;
			_IsArrivalEffected = true;
		}
		
		if(orgPositionTile.IsEqualTile(assets.tile))
		{
		}
		else
		{
			if( OnTileTriggerEndTurnEvent != null ) { OnTileTriggerEndTurnEvent(this); }
		}
	}	
	
	/// <summary>
	/// Nothing happens while GameRule reports a dying state. Otherwise EndTurnState runs now or is
	/// queued behind current states, with Idle looping animation and the unset-mark flag, and
	/// Player and PVPMonster units play their turn-end voice.
	/// </summary>
	public virtual void SkipTurn(bool immediately = true, bool unSetMark = true)
	{
		if(!GameRule.HasDyingState(this))
		{
			if(immediately)
			{
				states.ExecuteState<EndTurnState>(null,new object[]{AnimationType.Idle, WrapMode.Loop, unSetMark});	
			}
			else
			{
				states.PushToBack<EndTurnState>(null,new object[]{AnimationType.Idle, WrapMode.Loop, unSetMark});	
			}			
			if (this is Player || this is PVPMonster)
			{
				JPVoiceTableManager.instance.PlayJPVoice(data.id, JPVoiceType.TurnEnd);
			}
		}
	}
	
	public void FinishTurn()
	{
		// Same as a queued SkipTurn that always unsets marks and plays no voice.
		if(!GameRule.HasDyingState(this))
		{
			states.PushToBack<EndTurnState>(null,new object[]{AnimationType.Idle, WrapMode.Loop, true});		
		}
	}		
	
	public void StartSystemTurn()
	{
		foreach(IDataContainer container in containers)
		{
			if(container != null)
			{
				container.StartSystemTurn();
			}			
		}
	}

	public virtual void	OnNotUseSkillDefault()
	{
	}
	
	/// <summary>
	/// Mirrors StartGame, but tells each container to resume instead of start, then runs the same
	/// per-turn reset.
	/// </summary>
	public virtual void ResumeGame()
	{
		int containerCnt = 0;
		foreach(IDataContainer container in containers)
		{
			if(container == null)
				continue;

			container.ResumeGame();
			containerCnt++;
		}
		InitDataStartTurn();
	}
	
	/// <summary>
	/// Compares raw byte values: a unit type of 0 or any AI mode other than 0 means the turn is not
	/// skipped.
	/// </summary>
	public bool IsSkipTurnCharacter()
	{
		if((byte)characterType == (byte)0)
		{
			return false;	
		}
		if((byte)ai.aistatemode != (byte)0)
		{
			return false;	
		}
		return true;
	}

	public virtual CoopPlayType GetCooperativePlayType(Character coopHost, Character coopTarget) {
		return CoopPlayType.None;
	}
	public virtual bool CooperativeOffensePlayWith(Character coopHost, Character coopTarget, GameState.OnExitHandler exitHandler) {
		return false;
	}
	public virtual bool CooperativeDefensePlayWith(Character coopHost, Character coopTarget, GameState.OnExitHandler exitHandler) {
		return false;
	}
		
	public void ResetOrgPosition(GameMapTile maptile)
	{
		SetOrgPositionTile(maptile);
	}
		
	public virtual bool HandleInput(GameMapTile inputTile) {
		// Input is forwarded only while the current state is a HandleInputState; otherwise it is
		// reported as not handled.
		if (states.IsEqualState<HandleInputState>())
			if (states.state is HandleInputState) 
				return (states.state as HandleInputState).HandleInput(inputTile);		
		return false;	
	}
	
	public virtual void HandleEmptyInput() {
	}

	private void DestoryChildObject()
	{
		if(specialspawn == null)
			return;

		if(specialspawn.spawnType != SpawnType.Default)
			return;

		for(int i = 0; i < camp.Count; i++) {

			if(!camp[i].gametag.IsEqualTagName(specialspawn.parentTagName)
			   && camp[i].specialspawn == null )		continue;

			camp[i].specialspawn.createCreatureCount--;
			if(camp[i].specialspawn.createCreatureCount < 0)
				camp[i].specialspawn.createCreatureCount = 0;
		}
	}

	/// <summary>
	/// Paints tile attributes for a phase. None only paints map advantages. Move fetches a circle
	/// of movingRange+1 around positionTile, one ring past reach so boundary tiles are classified,
	/// and paints movable or blocked tiles. TargetOn paints the current skill's range as seen from
	/// castTile. Any other phase collects the skill range but paints nothing in the loop.
	/// </summary>
	public void SetGameObjectMarks(ActionPhase actionPhase, GameMapTile positionTile, GameMapTile castTile, bool isCalledAtStartTurn, bool useDelay = true)
	{
		if(positionTile == null)
			return;

		GameMap map = GameStage.currentMap;
		int range = 0;
		BetterList<PathPoint> tiles = null;
		byte movingRange = stats.movingRange;		
		
		PathPoint point;
		point.X=positionTile.indexX;
		point.Y=positionTile.indexY;
		point.Z=positionTile.indexZ;
		
		AIManager aiManager = AIManager.instance;
		
		switch(actionPhase)
		{	
			case ActionPhase.None:
			{	
				RemarkAdvantageDisAdvantageTiles();
				return;	
			}
			case ActionPhase.Move:				
			{	
				// Move marking rebuilds AIManager's tile buffer from scratch; movable tiles are
				// fed back into it by SetMoveableTile below.
				aiManager.ClearTileBuffer();
				// movingRange 3 gives a circle of radius 4.
				range = movingRange + 1;
				tiles = aiManager.GetTypeTiles(RangeType.Circle, range, point, this);
				aiManager.SetPasslessTiles();
				
				break;
			}			
			default:
			{
				range = skills.currentSkill.data.range;
				RangeType rangeType = (RangeType)skills.currentSkill.data.skillRangeType;
			
				tiles = aiManager.GetTypeTiles(rangeType, range, point, findTileOptions.NONE);
				break;
			}
		}
		
		if(tiles == null)
		{
			return;
		}
		
		// Each collected tile is looked up on this unit's own current level, not on the level of
		// the collected point.
		int currentlevel = this.assets.tile.indexY;
		
		for(int i = tiles.size - 1 ; i >= 0 ; i--)
		{			
			GameMapTile tile = map.GetMapTileOnTheMap(currentlevel, tiles[i].Z, tiles[i].X);
			
			if(tile == null)	continue;			
			TileAttribute tileAttribute = TileAttribute.None;	
			
			switch(actionPhase)
			{
				case ActionPhase.Move:
				{
					
					// Tiles that refuse prop movement are left unpainted in the Move phase.
					if(!tile.IsPropsMoving)		continue;
					
					// HasOtherCharacter becomes a blocked tile, Moveable becomes a movable tile,
					// and every other result leaves the tile untouched.
					TileMoveableType tileMoveableType = IsMovableTo(positionTile, tile, movingRange, true, true, true);
					if(tileMoveableType == TileMoveableType.HasOtherCharacter)
					{
						tileAttribute = TileAttribute.NonMovableTile;
					}
					else if(tileMoveableType == TileMoveableType.Moveable )
					{
						tileAttribute = TileAttribute.MovableTile;
					}
					else
						continue;
									
					break;
				}
				case ActionPhase.TargetOn:
				{
					Skill currentSkill			= skills.currentSkill;
			
					// Tiles outside the skill's range are skipped. Tiles in range get an ally or
					// enemy target attribute when the skill can be cast there from castTile, and
					// plain CastableTile otherwise.
					bool  isCastableRange		= currentSkill.IsCastableRange(tile);
					if(!isCastableRange)
						continue;

					bool  isCastable			= currentSkill.IsCastableTo(this, castTile, tile);
					if(isCastable)
					{
						tileAttribute = currentSkill.IsTargetTypeAlly() ? TileAttribute.CastableTileWithAlly : TileAttribute.CastableTileWithEnemy;
					}
					else if(isCastableRange)
					{
						tileAttribute = TileAttribute.CastableTile;
					}
					
					break;				
				}
				default:
					continue;
			}
			tile.SetAttribute(tileAttribute, useDelay);

			// The tiles marked movable are handed to the AI's movable list.
			if(actionPhase == ActionPhase.Move && tileAttribute == TileAttribute.MovableTile)
			{
				aiManager.SetMoveableTile(this, tile);
			}
		}
				
		// After Move marking, the unit's own tile is shown as selected and every map tile still
		// without an attribute is marked non-movable, so the whole map is covered.
		if(actionPhase == ActionPhase.Move)	
		{
			if(this.assets.tile) 		this.assets.tile.SetAttribute(TileAttribute.SelectedObject);	
			
			for(int i = 0; i < map.HasTiles.Length;i++)
			{
				PathPoint dpoint = map.HasTiles[i];
				GameMapTile dtile = map[dpoint.Y, dpoint.Z, dpoint.X];
				if(dtile.attribute == TileAttribute.None )		dtile.SetAttribute(TileAttribute.NonMovableTile, true);
			}				
		}
		
		// Attributes only become visible through TileCache, which shows them for this phase and
		// drops the touch collider.
		TileCache.DisplayTileAttribute(actionPhase);	
		TileCache.ClearTouchCollier();	
	}
	
	public void	SetCastMarks(Character castee, GameMapTile casteeTile, bool useDelay = true, bool useAddAttribute = false, Skill currentSkill = null) {
		// Without an explicit skill the current skill is used.
		if(currentSkill == null) {
			SetCastMarks(skills.currentSkill, castee, casteeTile, useDelay, useAddAttribute);
 		} else {
			SetCastMarks(currentSkill, castee, casteeTile, useDelay, useAddAttribute);
		}
	}
	
	/// <summary>
	/// Marks the effect area of castSkill around destTile, with a level check. Tiles in the
	/// affectable range get AffectedTile, upgraded to the ally or enemy affected attribute when a
	/// living, suitable unit stands there. Any null skill, castee or tile returns before painting.
	/// </summary>
	void SetCastMarks(Skill castSkill, Character castee, GameMapTile destTile, bool useDelay = true, bool useAddAttribute = false)
	{
		if(castSkill == null || castee == null || destTile == null)		return; 
		
		int				skillEffectRange		= castSkill.data.skillEffectRange;
		bool			isTargetTypeAlly 		= castSkill.IsTargetTypeAlly();		
		RangeType		skillEffectRangeType 	= (RangeType)castSkill.data.skillEffectRangeType;		

		TileAttribute	tileAttribute			= isTargetTypeAlly ? TileAttribute.AffectedTileWithAlly : TileAttribute.AffectedTileWithEnemy;
		
		AIManager		aiManager				= AIManager.instance;
			
		GameMap			map						= GameStage.currentMap;
	
		BetterList<PathPoint> tiles = null;
		
		PathPoint point;
		point = new PathPoint();
		point.X=destTile.indexX;
		point.Y=destTile.indexY;
		point.Z=destTile.indexZ;
				 
		tiles = aiManager.GetTypeTiles(skillEffectRangeType, skillEffectRange, point, findTileOptions.LEVEL_CHECK);
		
		if(tiles == null)
		{
			return;
		}

		for(int i = 0 ; i < tiles.size; i++) {
			GameMapTile tile = map[tiles[i].Y, tiles[i].Z, tiles[i].X];
			if(tile == null)		continue;
			
			// In add mode each tile starts from None and only tiles inside the area are written,
			// leaving other tiles' existing marks alone. Otherwise every tile is rewritten,
			// keeping its own attribute when it is outside the area.
			TileAttribute	calctileAttribute = useAddAttribute ? TileAttribute.None : tile.attribute;
			if(castSkill.IsAffectableRange(this, destTile, tile))
			{
				calctileAttribute = TileAttribute.AffectedTile;
				if(tile.character != null && 
					!tile.character.stats.IsDead() &&
					castSkill.IsProperSkillTargetType(this, tile.character) )
				{
					calctileAttribute = tileAttribute;
				}
			}
			if(useAddAttribute)
			{
				if(calctileAttribute != TileAttribute.None)
				{
					tile.SetAttribute(calctileAttribute, useDelay);
				}
			}
			else
			{
				tile.SetAttribute(calctileAttribute, useDelay);
			}
			
		}
		
		TileCache.DisplayTileAttribute(ActionPhase.Cast);
		// The castee's body collider is switched on so it can be touched to confirm the cast.
		castee.EnableTouch(true);
	}
	
	public void UnsetGameObjectMarks(bool useDelay = true) {
		TileCache.ClearAttributeTiles(useDelay);		
	}
	
	/// <summary>
	/// After a move, a pending cast falls back to target selection. Move and TargetOn re-mark from
	/// the origin tile with the current tile as cast point, and Cast re-marks the area around the
	/// stored cast target in stats.csi.
	/// </summary>
	public void RefreshActionMarks(bool afterMovingTile)
	{
		if(afterMovingTile && (currentAction == ActionPhase.Cast))
		{
			currentAction = ActionPhase.TargetOn;
		}
		
		if(currentAction == ActionPhase.Move || currentAction == ActionPhase.TargetOn) {
			UnsetGameObjectMarks();
			SetGameObjectMarks(currentAction, orgPositionTile, assets.tile, false);
		} else if(currentAction == ActionPhase.Cast) {                
			UnsetGameObjectMarks();
			SetCastMarks(stats.csi.targetTile.character, stats.csi.casteeTile);
		}
	}
	

	/// <summary>
	/// The dying effect and the creature reward only happen at hp 0 or below, but OnDieEvent is
	/// raised either way.
	/// </summary>
	public virtual void CallDieHandler() {
		if( stats.hp <= 0) {		
			DyingEffect();
			
			//戦利品取得
			LordUserManager.instance.dungeonClientReward.CreatureReward(camp, this);
		}

		if (OnDieEvent != null) {
			OnDieEvent(this);			
		}
	}
	
	public virtual void CallDeadHandler() {		
		// Every status effect is removed after the dead effect plays and before OnDeadEvent is
		// raised.
		DeadEffect();

		effects.RemoveAllEffects(StatusEffectContainerType.All, false);
		
		if(OnDeadEvent != null)		OnDeadEvent(this);	
		
		if(this.camp == null) return;
	}
		
	public void InstantlyDestroyEffect()
	{
		switch(characterType)
		{
			case CharacterType.Player:
				EffectManager.PlayEffect(EffectId.Teleport, gameObject);
				break;
			case CharacterType.Monster:
				EffectManager.PlayEffect(EffectId.DespawnOpponent, gameObject);
				break;			
		}
	}
	
	protected virtual void DyingEffect() {
	}
	
	protected virtual void DeadEffect() {
	}	

	public void SelectSkill(int skillIndex)
	{
		// Picking the skill that is already being targeted does nothing; otherwise the phase
		// becomes TargetOn and marks are repainted around the unit's own tile. SelectSkillWithId
		// follows the same steps by skill id.
		if(skills.IsEqualCurrentSkill(skillIndex) && currentAction == ActionPhase.TargetOn)
		{
			return;	
		}

		currentAction = ActionPhase.TargetOn;
		
		skills.SelectSkill(skillIndex);
		
		UnsetGameObjectMarks();
		
		SetGameObjectMarks(currentAction, assets.tile, assets.tile, false); // 基本自分の場所にSkillが発生する
	}

	public virtual void SelectSkillWithId(int skillId)
	{
		if(skills.IsEqualCurrentSkillWithId(skillId) && currentAction == ActionPhase.TargetOn)
		{
			return;	
		}
		currentAction = ActionPhase.TargetOn;
		
		skills.SelectSkillWithId(skillId);

		UnsetGameObjectMarks();
		
		SetGameObjectMarks(currentAction, assets.tile, assets.tile, false); // 基本自分の場所にSkillが発生する
	}

	
	public virtual void DeselectSkill(int skillIndex) {
		// Resets the active skill, clears marks without delay and repaints for whatever phase is
		// current; skillIndex is not read.
		skills.InitActiveSkill();
		
		UnsetGameObjectMarks(false);
		
		SetGameObjectMarks(currentAction, assets.tile, assets.tile, false); // 戻るときは、ActionPhase.MOVE扱いで帰ってくる
	}
	
	public bool TakeItem(MapItem item)
	{
		// A null item counts as not taken; otherwise the item's own Use decides.
		if(item == null)			return false;
		
		return item.Use(this);
	}
	
	/// <summary>
	/// Applies the skill stored on the tile. On an occupation tile, a tile already owned by the
	/// current camp does nothing; otherwise the skill's tile effects are removed from the opposing
	/// camp, applied to this unit, and the tile changes owner. The tooltip is split at '@': one
	/// part serves as both title and formatted message, while "A@B" gives title A and formats
	/// message B.
	/// </summary>
	bool TakeSkillFromTile(GameMapTile casterTile)
	{
		Skill castSkill = casterTile.castskill;
		if(casterTile.castskill == null) {
			return false;
		}
		SkillData castedSkill = castSkill.data;
		if(casterTile.forOccupation) {			
			Camp camp = GameStage.instance.currentCamp;
			if(camp == null) {
				return false;	
			}
			if(this.assets.tile.occupyType == camp.campType) {
				
				return false;	
			}
				
			RemoveSkillOpponentCamp(this.opponentCamp, castSkill);
			OccupyTileAdjustSkill(casterTile, castSkill);					
			
			assets.tile.SetOccupyType(camp.campType);
		
			string[] strings = castedSkill.tooltip.Split('@');
			if(strings.Length <= 1) {
				if (GameCampType.Opponent0 == camp.campType) {
					strings[0] = string.Format(StringTableManager.GetString(GameMessageType.OccupationByOpponent),strings[0]);
				} else if ( GameCampType.Player0 == camp.campType ) {
					strings[0] = string.Format(StringTableManager.GetString(GameMessageType.OccupationByPlayer),strings[0]);
				}
				GUIManager.instance.uiGameGUI.ShowSkillTileOccupy( strings[0], strings[0],  (this is Player), true, true);
			} else {
				if (GameCampType.Opponent0 == camp.campType) {
					strings[1] = string.Format(StringTableManager.GetString(GameMessageType.OccupationByOpponent),strings[1]);
				} else if ( GameCampType.Player0 == camp.campType ) {
					strings[1] = string.Format(StringTableManager.GetString(GameMessageType.OccupationByPlayer),strings[1]);
				}
				
				GUIManager.instance.uiGameGUI.ShowSkillTileOccupy( strings[0], strings[1], (this is Player), true, true);
			}
		}
		else
		{
			// A plain skill tile applies its effects as tile effects. A one-part tooltip shows an
			// empty title with the generic take-skill message built from the skill name.
			TakeSkillFromNobody(casterTile, castSkill, StatusEffectContainerType.ByTile);					
		
			string[] strings = castedSkill.tooltip.Split('@');
			if(strings.Length <= 1) {
				string message = string.Format(StringTableManager.GetString(BattleString.TakeSkillFromTile), castedSkill.skillName);
				GUIManager.instance.uiGameGUI.ShowSkillTileOccupy(string.Empty, message, (this is Player), true, true);
			} else {
				GUIManager.instance.uiGameGUI.ShowSkillTileOccupy( strings[0], strings[1], (this is Player), true, true);
			}				
		}		

		return true;
	}

	/// <summary>
	/// The unit casts on itself with no caster, one hit frame numbered 0 of 1, so TakeSkill runs
	/// both its first-frame and last-frame work in this single call.
	/// </summary>
	public void TakeSkillFromNobody(GameMapTile casterTile, Skill castSkill, StatusEffectContainerType containerType) {
		List<CastPowerInfo> castPowerInfos = GameRule.CalculateCastPower(this, casterTile, castSkill, this, SkillAttackType.Normal, false, false);
		this.TakeSkill(null, castSkill, casterTile, castPowerInfos, containerType, 0, 1);
	}
	

	

	/// <summary>
	/// Heals the caster by a share of the damage dealt: the share is the sum of the target's
	/// DrainByTarget effect values. With finalPower 200 and a summed rate of 0.1 the caster gets 20
	/// before its heal modifiers. A zero sum or no such effect stops early.
	/// </summary>
	void DrainByTarget(CastPowerInfo cpInfo, EffectPowerInfo epInfo, Character caster, SkillEffectTable castSkillEffect) {
		float drainRate = cpInfo.target.effects.GetSumOfAllTakableEffectValues(SkillEffectType.DrainByTarget);
		if(drainRate == 0) {
			return;
		}
		
		StatusEffect effect = cpInfo.target.effects.GetTakableEffect(SkillEffectType.DrainByTarget);
		if(effect == null) {
			return;
		}
		float recoveryHP = epInfo.finalPower * drainRate;
		caster.SetIncreaseAndDecreasedHealValue(ref recoveryHP);
		StatChangeSet.Change.Cause drainByTargetCause = StatChangeSet.CreateChangeCause(GameStage.instance.currentTurnNo, cpInfo.target, StatChangeCauseKind.StatusEffect, Mathf.FloorToInt(recoveryHP), effect.skillId, effect.statusEffectId);
		caster.stats.DrainHp(cpInfo.target, recoveryHP, drainByTargetCause, castSkillEffect.effectString);
	}
	
	/// <summary>
	/// Adjusts a heal in three steps: add the largest constant bonus (negative treated as 0),
	/// multiply by the largest up-rate, then multiply by 1 minus the largest decrease rate, floored
	/// at 0. A negative-infinity result from a lookup skips that step. Heal 100 with bonus 20,
	/// up-rate 1.5 and decrease 0.4 gives 120, then 180, then 108.
	/// </summary>
	public void SetIncreaseAndDecreasedHealValue(ref float healValue) {
		float increaseValue = effects.GetMaxOfAllTakableEffectValues(SkillEffectType.HealValueUpConst);
		healValue = healValue + Mathf.Max(increaseValue, 0);
		
		float pupRate = effects.GetMaxOfAllTakableEffectValues(SkillEffectType.HealValueUpRate);
		if(!float.IsNegativeInfinity(pupRate)) {
			healValue = healValue * Mathf.Max(pupRate, 0);
		}
		float pdownRate = effects.GetMaxOfAllTakableEffectValues(SkillEffectType.DecreaseHealRate);
		if(!float.IsNegativeInfinity(pdownRate)) {
			healValue = healValue * Mathf.Max(1.0f - pdownRate, 0);	
		}
	}
	
	/// <summary>
	/// Reflected damage is the hit's final power times the summed ReflectionDamage rate; 200 at
	/// 0.25 reflects 50. It is queued as a ReflectionDamageState on the caster, not applied at
	/// once, and zero or negative amounts are skipped.
	/// </summary>
	void ReflectionDamage(CastPowerInfo cpInfo, EffectPowerInfo epInfo, Character caster, SkillEffectTable castSkillEffect) {
		float reflectionRate = cpInfo.target.effects.GetSumOfAllTakableEffectValues(SkillEffectType.ReflectionDamage);
		if(reflectionRate == 0) {
			return;
		}
			
		StatusEffect effect = cpInfo.target.effects.GetTakableEffect(SkillEffectType.ReflectionDamage);
		if(effect == null) {
			return;
		}
		float reflection = epInfo.finalPower * reflectionRate;
		
		if(reflection <= 0) {
			return;
		}
		StatChangeSet.Change.Cause reflectionCause = StatChangeSet.CreateChangeCause(GameStage.instance.currentTurnNo, cpInfo.target, StatChangeCauseKind.StatusEffect, Mathf.FloorToInt(reflection), effect.skillId, effect.statusEffectId);
		caster.states.PushToBack<ReflectionDamageState>(null,new object[]{reflection, reflectionCause, castSkillEffect.effectString});				
	}
	
	/// <summary>
	/// For up to targetNo members found in the effect range, a free tile next to this unit is
	/// chosen and the member is moved there. A member already at or nearer than that tile stays
	/// put, and the member's old tile loses its mark.
	/// </summary>
	void RecallParty(Character caster, GameMapTile casterTile, Skill castSkill) {
		List<Character> targetMembers = AIManager.instance.FindMembersInSkillEffectRange(caster, casterTile, castSkill, this, false);
		for(int j = 0; j < castSkill.data.targetNo; j++) {
			GameMapTile destinationTile = FindNearestEmptyTile((RangeType)castSkill.data.skillEffectRangeType, castSkill.data.skillEffectRange);
			if(destinationTile == null) {
				continue;	
			}

			if(j >= targetMembers.Count)		continue;
			Character tg = targetMembers[j];
			int cdistance = assets.tile.GetDistance(tg.assets.tile, false);
			int ddistance = assets.tile.GetDistance(destinationTile, false);
			if(cdistance <= ddistance) {
				continue;
			}
			tg.UnsetGameObjectMarks();
			tg.assets.tile.SetAttribute(TileAttribute.None);		
			tg.assets.tile = destinationTile;
			tg.transform.localPosition = Vector3.zero;
			tg.assets.ResetPositionOnTile();				
		}
	}
	
	
	/// <summary>
	/// Picks the single largest direct-damage hit across all targets, after the target's damage
	/// reduction and flooring, and drains a share of it into the caster. Only runs when the caster
	/// holds a DrainHpBuff effect or the skill has a DrainHp effect.
	/// </summary>
	void DrainHPBuff(Character caster, Skill castSkill, List<CastPowerInfo> castPowerInfos, bool isCoopPlay) {
		StatusEffect effect = caster.effects.GetTakableEffect(SkillEffectType.DrainHpBuff);
		
		SkillEffectTable castSkillEffect = castSkill.GetEffect(SkillEffectType.DrainHp);
		
		float sumOfDamage = 0;
		int index = -1;
		if(effect != null || castSkillEffect != null) {			
			
			for(int i = 0; i < castPowerInfos.Count; i++) {
				CastPowerInfo cpInfo = castPowerInfos[i];
				for(int j = 0; j < cpInfo.epInfos.Count; j++) {
					EffectPowerInfo epInfo = cpInfo.epInfos[j];
					if(!cpInfo.castSkill.effectData[epInfo.index].IsDirectDamageSkill(caster, cpInfo.target)) {
						continue;
					}

					// With a reduction rate of 0.25 and finalPower 150 the hit counts as
					// floor(112.5) = 112.
					float d = 1.0f - GameRule.GetTargetReduceDamageRate(caster, castSkill, cpInfo.castSkill.effectData[epInfo.index], this, isCoopPlay);
					
					float dmg = Mathf.FloorToInt(epInfo.finalPower * d);
					if(dmg > sumOfDamage) {
						sumOfDamage = dmg;
						index = i;
					}
				}
			}
		}

		if(sumOfDamage > 0) {
			float rate = 0.0f;
			
			string drainHPString = string.Empty;

			StatChangeCauseKind drainHPCauseKind = StatChangeCauseKind.Unknown;
			int drainHPSkillId = 0;
			int drainHPSkillEffectId = 0;			
			
			if(effect != null) {
                // The buff and the skill effect add their rates together; when both apply, the
                // message and cause come from the skill effect because it is written last.
                rate += effect.finalEffectValue(SkillEffectType.DrainHpBuff);
				drainHPString = effect.GetEffectString(SkillEffectType.DrainHpBuff);
				drainHPCauseKind = StatChangeCauseKind.StatusEffect;
				drainHPSkillId = effect.skillId;
				drainHPSkillEffectId = effect.statusEffectId;
				
			} 
			
			if(castSkillEffect != null) {
                // The skill's drain only counts when a probability roll passes, using the effect's
                // own chance when it has one and the skill-wide chance otherwise.
                bool isInvoked = castSkill.HasEffectInvocationIndividualChance(castSkillEffect) ? GameRule.PassProbabilityByFSR(castSkill.effectInvocationChance(castSkillEffect)) : GameRule.PassProbabilityByFSR(castSkill.effectInvocationChance(null));				
				if(isInvoked) {
					rate += castSkill.finalEffectValue(SkillEffectType.DrainHp);
					drainHPString = castSkill.GetEffectString(SkillEffectType.DrainHp);
					drainHPCauseKind = StatChangeCauseKind.SkillCast;
					drainHPSkillId = castSkill.data.skillId;
					drainHPSkillEffectId = castSkillEffect.skillEffectId;
				}
            }

			// Largest hits of 120 and 80 with a total rate of 0.3 give 36 before heal modifiers,
			// drained from the target of the 120 hit.
			float recoveryHp = sumOfDamage * rate;
			caster.SetIncreaseAndDecreasedHealValue(ref recoveryHp);
			StatChangeSet.Change.Cause drainHPCause = StatChangeSet.CreateChangeCause(GameStage.instance.currentTurnNo, caster, drainHPCauseKind, Mathf.FloorToInt(recoveryHp), drainHPSkillId, drainHPSkillEffectId);
			caster.stats.DrainHp(castPowerInfos[index].target , recoveryHp, drainHPCause, drainHPString);
		}
		
	}
	
	

	/// <summary>
	/// Resolves one hit frame of a cast; hitFrameNo runs from 0 to hitFrameNum-1. Frame 0 does the
	/// full resolution; later frames only re-send hit direct effects. Frame 0 also applies status
	/// effects, and the last frame applies pull and push moves and immune popups, so with a single
	/// frame all of it happens in one call.
	/// </summary>
	public void TakeSkill(Character caster, Skill castSkill, GameMapTile castTargetTile, List<CastPowerInfo> castPowerInfos, StatusEffectContainerType cpContainerType, int hitFrameNo, int hitFrameNum, bool isCoopPlay = false, bool isIntimacyCoop = false) {
		if(hitFrameNo == 0) {
			immuneMessageData.Clear();
			// Keeps the caster's WarpBy move to once per cast even when several targets carry the
			// effect.
			bool done = false;
			for(int h=0; h<castPowerInfos.Count; ++h) {
				CastPowerInfo cpInfo = castPowerInfos[h];
				if(cpInfo == null || cpInfo.target == null || cpInfo.target.Destroyed || cpInfo.target.gameObject == null || cpInfo.caster == null || cpInfo.caster.Destroyed) {
                        continue;
                    }
				
				// A target hit by any effect loses Sleep unless this cast also applies Sleep or
				// HPRegen to it, and loses Sleep2 unless this cast applies Sleep2 or is a buff. A
				// missing or destroyed lead caster ends the whole call here.
				if(cpInfo.epInfos.Count > 0) {
					// 行動不能ステータスを取り除く
					if(BattleManager.instance.leadCaster == null || BattleManager.instance.leadCaster.Destroyed) { return; }
					bool save = GameRule.IsSkillEffectCastedToTarget(BattleManager.instance.leadCaster, SkillEffectType.Sleep, cpInfo.target, castPowerInfos) ||
								GameRule.IsSkillEffectCastedToTarget(BattleManager.instance.leadCaster, SkillEffectType.HPRegen, cpInfo.target, castPowerInfos);
					if(!save) {
						cpInfo.target.effects.RemoveEffectWithSkillEffectType(SkillEffectType.Sleep, StatusEffectContainerType.Debuff);
					}
					
					bool save2 = GameRule.IsSkillEffectCastedToTarget(BattleManager.instance.leadCaster, SkillEffectType.Sleep2, cpInfo.target, castPowerInfos) ||
								 castSkill.IsBuff();
					if(!save2) {
						cpInfo.target.effects.RemoveEffectWithSkillEffectType(SkillEffectType.Sleep2, StatusEffectContainerType.Debuff);
					}
				}
				
				for(int i=0; i<cpInfo.epInfos.Count; ++i) {
					EffectPowerInfo epInfo = cpInfo.epInfos[i];
					if(epInfo == null) { continue; }
					SkillEffectTable skillEffect = castSkill.effectData[epInfo.index];
                    if(skillEffect == null) { continue; }
					// Immune hits are only recorded for the popup on the last frame; ignored and
					// dodged hits notify the target's stats, and a dodge also raises the dodge
					// counters on both target and caster.
					if(epInfo.isImmune) {
						ImmuneMessageData imd = new ImmuneMessageData();
						imd.target = cpInfo.target;
						imd.skillEffectType = (SkillEffectType)skillEffect.skillEffectType;
						immuneMessageData.Add(imd);
						continue;
					} else if(epInfo.isIgnored) {
						cpInfo.target.stats.Ignore();
						continue;
					} else if(epInfo.isDodged) {
						cpInfo.target.stats.Dodge(caster, isCoopPlay);
						cpInfo.target.effects.IncreaseConditionCount(EffectConditionType.PerDodgeMySelf, 1);
						cpInfo.caster.effects.IncreaseConditionCount(EffectConditionType.PerDodgeTarget, 1);
						continue;
					}					

					if(skillEffect.IsDirectDamageSkill(caster, cpInfo.target)) {
						bool growthMissionKill = false;
						// Dark hits turn into mana loss and keep the value LoseMana returns. A
						// positive-infinity power becomes the target's current hp so the hit kills
						// exactly, and the kill is flagged for the growth mission.
						if (skillEffect.IsEqual(SkillEffectType.Dark)) {
							// スキル的に2つ壊す可能性があるのでスキルエフェクトデータ単位でカウント
							epInfo.finalPower = cpInfo.target.stats.LoseMana(epInfo.finalPower, skillEffect.effectString, epInfo.isCritical, hitFrameNum);
						} else if(float.IsPositiveInfinity(epInfo.finalPower)) { // Kill_hpに変更
							epInfo.finalPower = cpInfo.target.stats.hp;
							growthMissionKill = true;
						}
						// Drain and reflection run only against another unit that is not standing
						// in as protector.
						if(caster != null) {
							//対象別ドレイン(DrainByTarget)
							if(caster != null && cpInfo.target != caster && !cpInfo.targetIsProtector) {
								DrainByTarget(cpInfo, epInfo, caster, skillEffect);
								//反射効果(ReflectionDamage)
								ReflectionDamage(cpInfo, epInfo, caster, skillEffect);	
							}							
						}
						cpInfo.target.stats.TakeCastenSkill(caster, castSkill, skillEffect, h, SkillEffectType.Damage, epInfo.finalPower, epInfo.isCritical, hitFrameNum, skillEffect.effectString, isCoopPlay, isIntimacyCoop, growthMissionKill, epInfo.log);
						
						// Player and PVPMonster targets that survive the hit play their hit voice.
						if (cpInfo.target is Player ||
							cpInfo.target is PVPMonster) {
							if(cpInfo.target.stats.hp > 0) {
								JPVoiceTableManager.instance.PlayJPVoice(cpInfo.target.data.id, JPVoiceType.Hit);
							}
						}						
					} else if(skillEffect.IsDirectHealSkill(caster, cpInfo.target)) {
						SkillEffectType healType = SkillEffectType.Heal;
						// RecoverMana and Recover effects heal as RecoverMana; every other direct
						// heal uses Heal.
						if(skillEffect.IsEqual(SkillEffectType.RecoverMana) || skillEffect.IsEqual(SkillEffectType.Recover)) {
							healType = SkillEffectType.RecoverMana;
						}
						
						cpInfo.target.stats.TakeCastenSkill(caster, castSkill, skillEffect, h, healType, epInfo.finalPower, epInfo.isCritical, hitFrameNum, skillEffect.effectString, isCoopPlay, isIntimacyCoop);
					} else if(skillEffect.IsEqual(SkillEffectType.Recall)) {
						RecallParty(caster, caster.assets.tile, castSkill);
					} else if(skillEffect.IsEqual(SkillEffectType.Despell)) {
						// Each despell variant reports how many effects it removed, and the
						// caster's PerDoDespell counter grows by that number.
						int removedNum = cpInfo.target.effects.RemoveAllEffects(StatusEffectContainerType.BuffAndDebuff, true);
						cpInfo.caster.effects.IncreaseConditionCount(EffectConditionType.PerDoDespell, removedNum);
					} else if(skillEffect.IsEqual(SkillEffectType.DespellBenigh)) {
						int removedNum = cpInfo.target.effects.RemoveAllEffects(StatusEffectContainerType.Buff, true);
						cpInfo.caster.effects.IncreaseConditionCount(EffectConditionType.PerDoDespell, removedNum);
					} else if(skillEffect.IsEqual(SkillEffectType.DespellMalign)) {
						int removedNum = cpInfo.target.effects.RemoveAllEffects(StatusEffectContainerType.Debuff, true);
						cpInfo.caster.effects.IncreaseConditionCount(EffectConditionType.PerDoDespell, removedNum);
					} else if(skillEffect.IsEqual(SkillEffectType.PositionSwap)) {
						// A map object with a valid movable value is immune to swaps. Otherwise,
						// when the target's tile is movable for the caster, the two trade tiles,
						// the target's origin becomes the caster's old tile and both snap to their
						// new tile.
						MapObject mapObject = cpInfo.target as MapObject;
						if( mapObject != null && !Global.IsInvalidValue(mapObject.odata.movable) ) {
							mapObject.stats.Immune(SkillEffectType.PositionSwap);
						} else if(cpInfo.target.assets.tile.IsMovableTile(cpInfo.caster, false)) {
							GameMapTile destTile = cpInfo.target.assets.tile;
							cpInfo.target.ResetOrgPosition(cpInfo.caster.assets.tile);
							cpInfo.target.assets.tile = cpInfo.caster.assets.tile;					
							cpInfo.target.transform.localPosition = Vector3.zero;				
							cpInfo.target.assets.ResetPositionOnTile();					


							cpInfo.caster.assets.tile = destTile;
							cpInfo.caster.transform.localPosition = Vector3.zero;
							cpInfo.caster.assets.ResetPositionOnTile();
							
						}
					} else if(skillEffect.IsEqual(SkillEffectType.AddMission)) {
						if (!cpInfo.target.effects.HasTakableEffect(SkillEffectType.NoTreasureChest)) {
							LordUserManager.instance.AddLordGause((int)skillEffect.effectValue);
						}
					} else if(skillEffect.IsEqual(SkillEffectType.SummonObject)) {
						GameStage.instance.SummonObjectToTargetAround(caster, castSkill, castTargetTile, (int)skillEffect.effectValue);
					} else if(skillEffect.IsEqual(SkillEffectType.DespellNumBuff)) {
						// Removes up to effectValue buffs and, separately, up to effectValue
						// debuffs.
						int removedNum = cpInfo.target.effects.RemoveEffectsWithNum(StatusEffectContainerType.Buff, (int)skillEffect.effectValue);
						removedNum += cpInfo.target.effects.RemoveEffectsWithNum(StatusEffectContainerType.Debuff, (int)skillEffect.effectValue);
						cpInfo.caster.effects.IncreaseConditionCount(EffectConditionType.PerDoDespell, removedNum);
					} else if(skillEffect.IsEqual(SkillEffectType.DespellNumOfBuff)) {
						int removedNum = cpInfo.target.effects.RemoveEffectsWithNum(StatusEffectContainerType.Buff, (int)skillEffect.effectValue);
						cpInfo.caster.effects.IncreaseConditionCount(EffectConditionType.PerDoDespell, removedNum);
					} else if(skillEffect.IsEqual(SkillEffectType.DespellNumOfDebuff)) {
						int removedNum = cpInfo.target.effects.RemoveEffectsWithNum(StatusEffectContainerType.Debuff, (int)skillEffect.effectValue);
						cpInfo.caster.effects.IncreaseConditionCount(EffectConditionType.PerDoDespell, removedNum);
					} else if(skillEffect.IsEqual(SkillEffectType.WarpBy)) {
						// The caster rushes toward the cast target, up to the skill's range; no
						// move is animated when the destination equals the current tile.
						if(!done) {
							GameMapTile srcTile = cpInfo.caster.assets.tile;
							GameMapTile destTile = GameStage.instance.GetSkillMoveDestTile(cpInfo.caster, cpInfo.caster, castSkill, castTargetTile, SkillMoveType.Rush, (int)castSkill.data.range);
							if(destTile != srcTile) {
								cpInfo.caster.assets.tile = destTile;					
								cpInfo.caster.transform.localPosition = Vector3.zero;								
								cpInfo.caster.assets.ResetPositionOnTile();
								cpInfo.caster.BeginSkillMoveAction(srcTile, destTile, SkillMoveType.Rush);
							}
							done = true;
						}
					} else if(skillEffect.IsEqual(SkillEffectType.CancelWarpBy)) {
						cpInfo.caster.EndSkillMoveAction();
					}
				}
			}

			// HP吸収
			if(caster != null) {
				DrainHPBuff(caster, castSkill, castPowerInfos, isCoopPlay);
			}
		} else {
			// Later frames only re-send direct effects that hit, tagged with this frame number.
			for(int h=0; h<castPowerInfos.Count; ++h) {
				CastPowerInfo cpInfo = castPowerInfos[h];
				if(cpInfo == null || cpInfo.target == null || cpInfo.target.gameObject == null) {
					continue;
				}
				for(int i=0; i<cpInfo.epInfos.Count; ++i) {
					EffectPowerInfo epInfo = cpInfo.epInfos[i];
					if(epInfo == null) { continue; }
					SkillEffectTable skillEffect = castSkill.effectData[epInfo.index];
					if(skillEffect == null) { continue; }
					
					if(epInfo.isHited && skillEffect.IsDirectSkill()) {
						cpInfo.target.stats.TakeCastenSkill(caster, castSkill, skillEffect, hitFrameNo, isCoopPlay, isIntimacyCoop);
					}
				}
			}
		}
		
		// Critical staging plays only for a player-camp caster outside skill zoom, and only for
		// the first target entry's first critical hit; a null first entry ends the call here.
		if(hitFrameNo == 0) {
			// (決めポーズ)
			if(!GameCamera.instance.isSkillZooming && GameStage.instance.playerCamp.IsMember(caster) && castPowerInfos.Count > 0) {
				CastPowerInfo cpInfo = castPowerInfos[0];
				if(cpInfo == null) { return; }
				for(int i=0; i<cpInfo.epInfos.Count; ++i) {
					EffectPowerInfo epInfo = cpInfo.epInfos[i];
					if(epInfo == null) { continue; }
					if(epInfo.isCritical) {
						DirectionManager.instance.DirectionCritical(cpInfo, isCoopPlay);
						break;
					}
				}
			}			
			
			// Status effects and visuals are applied once per cast, on frame 0, to every live
			// target.
			for(int h=0; h<castPowerInfos.Count; ++h) {
				CastPowerInfo cpInfo = castPowerInfos[h];
				if(cpInfo == null || cpInfo.target == null || cpInfo.target.Destroyed || cpInfo.target.gameObject == null) { continue; }
				cpInfo.target.ApplySkillEffect(castSkill, cpInfo, cpContainerType);
			}
		}
		
		// On the last frame, hits on targets that dodged a direct effect are skipped. Warp pulls
		// and BlowBack pushes Player and Monster targets by effectValue tiles, with the
		// destination also becoming the target's origin tile.
		if(hitFrameNo == hitFrameNum - 1) {			
			for(int h=0; h<castPowerInfos.Count; ++h) {
				CastPowerInfo cpInfo = castPowerInfos[h];
				if(cpInfo == null || cpInfo.target == null || cpInfo.target.Destroyed || cpInfo.target.gameObject == null || cpInfo.caster == null || cpInfo.caster.Destroyed) {
					continue;
				}
				for(int i=0; i<cpInfo.epInfos.Count; ++i) {
					EffectPowerInfo epInfo = cpInfo.epInfos[i];
					if(epInfo == null) { continue; }
					SkillEffectTable skillEffect = castSkill.effectData[epInfo.index];
					if(skillEffect == null) { continue; }
					if(!epInfo.isHited) { continue; }
					if(cpInfo.isDirectSkillEffectDodged) { continue; } // 攻撃系スキルが回避されていたらスキップ
					
					if(skillEffect.IsEqual(SkillEffectType.Warp)) {
						if(cpInfo.target.characterType == CharacterType.Player || cpInfo.target.characterType == CharacterType.Monster) {
							GameMapTile srcTile = cpInfo.target.assets.tile;
							GameMapTile destTile = GameStage.instance.GetSkillMoveDestTile(cpInfo.caster, cpInfo.target, castSkill, castTargetTile, SkillMoveType.Pull, (int)skillEffect.effectValue);
							if(destTile != srcTile) {
								cpInfo.target.ResetOrgPosition(destTile);
								cpInfo.target.assets.tile = destTile;					
								cpInfo.target.transform.localPosition = Vector3.zero;								
								cpInfo.target.assets.ResetPositionOnTile();
								cpInfo.target.BeginSkillMoveAction(srcTile, destTile, SkillMoveType.Pull);
							}
						}
					} else if(skillEffect.IsEqual(SkillEffectType.BlowBack)) {
						if(cpInfo.target.characterType == CharacterType.Player || cpInfo.target.characterType == CharacterType.Monster) {
							GameMapTile srcTile = cpInfo.target.assets.tile;
							GameMapTile destTile = GameStage.instance.GetSkillMoveDestTile(cpInfo.caster, cpInfo.target, castSkill, castTargetTile, SkillMoveType.Push, (int)skillEffect.effectValue);
							if(destTile != srcTile) {
								cpInfo.target.ResetOrgPosition(destTile);
								cpInfo.target.assets.tile = destTile;					
								cpInfo.target.transform.localPosition = Vector3.zero;								
								cpInfo.target.assets.ResetPositionOnTile();
								cpInfo.target.BeginSkillMoveAction(srcTile, destTile, SkillMoveType.Push);
							}
						}
					}
				}
			}
			// Immunity popups collected on frame 0 are shown here, skipping targets destroyed
			// since then.
			foreach(ImmuneMessageData imd in immuneMessageData) {
				if(imd.target == null || imd.target.Destroyed) {
					continue;
				}
				imd.target.stats.Immune(imd.skillEffectType);
			}
		}
		
		// The strategy bonus is only scored on frame 0 when the caster is a Player and is the unit
		// whose turn it is.
		if(GameStage.instance.currentMember == null || GameStage.instance.currentMember.Destroyed) { return; }
		// プレイヤー経由のスキル失敗率加算、スキルスコア加算
		if(hitFrameNo == 0 && 
			caster is Player && 
			caster == GameStage.instance.currentMember) {
			
			// Flags are combined over all hits: a moving-type factor above 0 adds terrain, a
			// direction or job factor above 1 adds direction or affinity, and a coop camp adds
			// cooperation.
			ScoreType str = ScoreType.None;
			
			foreach(CastPowerInfo cpInfo in castPowerInfos) {
				if(cpInfo == null) { continue; }
				for(int i=0; i<cpInfo.epInfos.Count; ++i) {
					EffectPowerInfo epInfo = cpInfo.epInfos[i];
					if(epInfo == null) { continue; }
					SkillEffectTable skillEffect = castSkill.effectData[epInfo.index];
					if(skillEffect == null) { continue; }
					
					if(epInfo.isHited && skillEffect.IsDirectDamageSkill(caster, cpInfo.target)) {
						if(epInfo.movingTypeFactor > 0) {
							str |= ScoreType.Topography;
						}
						if(epInfo.directionFactor > 1.0f) {
							str |= ScoreType.Direction;
						}
						if(epInfo.jobFactor > 1.0f) {
							str |= ScoreType.Synastry;
						}
					}
				}
			}
			if(caster.camp.IsCoopPlay) {
				str |= ScoreType.Cooperation;
			}
			ScoreManager.instance.AddStrategyBonus(str);
		}
	}

	/// <summary>
	/// True if any target whose stats exist reports it is about to die; units without stats are
	/// passed over.
	/// </summary>
	public bool IsThereGonnaDyingCreatureByTakenSkill(List<CastPowerInfo> castPowerInfos) {
		foreach(CastPowerInfo cpInfo in castPowerInfos) {
			if(cpInfo.target.stats == null) { continue; }
			
			if(cpInfo.target.stats.IsGonnaDie()) {
				return true;
			}
		}		
		return false;
	}

	GameMapTile FindNearestEmptyTile(RangeType rangeType, byte range) {
		GameMapTile tile = assets.tile; 

		// Only the four orthogonal neighbours on level 0 are tried, in the order +X, -X, +Z, -Z,
		// and the first one with no unit on it is returned; items do not block it. Neither
		// parameter is read.
		GameMapTile[] tiles = new GameMapTile[] {
			GameStage.currentMap[0, tile.indexZ, tile.indexX+1],
			GameStage.currentMap[0, tile.indexZ, tile.indexX-1],
			GameStage.currentMap[0, tile.indexZ+1, tile.indexX],
			GameStage.currentMap[0, tile.indexZ-1, tile.indexX]
		};
		
		foreach(GameMapTile taretTile in tiles) {
			if(taretTile != null && !taretTile.HasCharacterIgnoreItem) {
				return taretTile;	
			}
		}
		
		return null;
	}

	public void RemarkCurrentPosition() {
		// Repaints move marks from the origin tile with no cast tile.
		SetGameObjectMarks(ActionPhase.Move, orgPositionTile, null, false);
	}

	protected void RemarkAdvantageDisAdvantageTiles() {		
		// Once per turn, every map tile is marked advantage when this unit's stats include that
		// tile's moving type, and disadvantage otherwise.
		if(!didAdvantageSet)
		{	
			didAdvantageSet = true;
			
			GameMap map = GameStage.currentMap;
			for(int i = 0; i < map.HasTiles.Length; i++) {
				PathPoint point = map.HasTiles[i];
				GameMapTile dtile = map[point.Y, point.Z, point.X];
				
				if(this.stats.HasMovingType(dtile.movingType))
				{
					dtile.SetMovingTypeAdvantage(BattleAdvantageType.Advantage);
				}
				else
				{
					dtile.SetMovingTypeAdvantage(BattleAdvantageType.Disadvantage);
				}			
			}
		}
	}

	/// <summary>
	/// Applies every effect that did not fail, was not blocked and is not in this unit's immunity
	/// list. Status effects go into a container, with BuffAndDebuff split per effect; other effects
	/// only attach visuals and HUD titles. A fully dodged direct effect applies nothing.
	/// </summary>
	public void ApplySkillEffect(Skill takenSkill, CastPowerInfo cpInfo, StatusEffectContainerType cpContainerType) {
		if(takenSkill == null || cpInfo == null || cpInfo.isDirectSkillEffectDodged) {
			return;	
		}
		
		for(int i=0; i<cpInfo.epInfos.Count; ++i) {
			if(cpInfo.epInfos[i].isFailed ||
				cpInfo.epInfos[i].isImmune) {
				continue;
			}
			
			int index = cpInfo.epInfos[i].index;
			SkillEffectTable skillEffect = takenSkill.effectData[index];
			if(HasImmuneEffect((SkillEffectType)skillEffect.skillEffectType)) {
				continue;	
			}

			if(skillEffect.IsStatusEffect()) {
				StatusEffectContainerType containerType = cpContainerType;
				
				if(containerType == StatusEffectContainerType.BuffAndDebuff) {
					containerType = skillEffect.IsBuff() ? StatusEffectContainerType.Buff : StatusEffectContainerType.Debuff;	
				}
				
				effects.PushEffect(containerType, takenSkill, index, cpInfo.epInfos[i].finalPower);
				
				// When the skill's owner is cursed and not immune, each debuff it lands is copied
				// onto the owner too, unless the owner already holds that exact effect id.
				if(containerType == StatusEffectContainerType.Debuff) {
					Character opponent = takenSkill.owner;
					StatusEffectContainer opponenteffect = takenSkill.owner.effects;
					bool isCursed = opponenteffect.IsCursed;
					if(isCursed && !opponent.HasImmuneEffect((SkillEffectType)skillEffect.skillEffectType)) {
						bool hasSkillEffect = opponenteffect.HasTakableEffectWithSkillEffectId((SkillEffectType)skillEffect.skillEffectType, skillEffect.skillEffectId, containerType);
						if(!hasSkillEffect) {
							opponenteffect.PushEffect(containerType, takenSkill, index, cpInfo.epInfos[i].finalPower);
							opponent.assets.UpdateAllVFXs();
						}
					}
				}
				
				// マークカウント
				if(skillEffect.skillEffectType == (byte)SkillEffectType.Stigma &&
					takenSkill.owner != null ) {
					takenSkill.owner.effects.SetStigmaCount(skillEffect);
				}
			} else {
				AddSkillEffectVFX(skillEffect.effectFxPrefab);
				// panelType 0 shows no title; 1 passes true to AddBuffTitle and any other value
				// passes false.
				if (skillEffect.panelType != 0) {
						GUIManager.instance.uiGameGUI.AddBuffTitle(skillEffect.panelType == 1, skillEffect.effectString, skillEffect.skillEffectId, null);
				}
				AddSkillEffectVFX(cpInfo.epInfos[i].vfxName);
				if(cpInfo.epInfos[i].panelType != 0) {
					GUIManager.instance.uiGameGUI.AddBuffTitle(cpInfo.epInfos[i].panelType == 1,cpInfo.epInfos[i].hudText, cpInfo.epInfos[i].skillEffectId, null);
				}
			}
		}
		
		// Visuals are refreshed once after all effects; a missing assets container is logged
		// instead of thrown.
		if(assets == null) {
			Debug.LogError(string.Format("{0}'s assets is null", creatureName));
		} else {
			assets.UpdateAllVFXs();		
		}
	}

	/// <summary>
	/// A VFX already registered on the assets is reused. Otherwise the prefab is loaded,
	/// instantiated, its shaders restored and parented under the unit at local zero with the
	/// prefab's rotation. An invalid name, missing prefab or failed instantiate adds nothing.
	/// </summary>
	public void AddSkillEffectVFX(string vfxName) {
		if(Global.IsInvalidValue(vfxName)) {			
			return;	
		}
		
		AttachedVFX attachedVFX = assets.GetRegisteredVFX(vfxName);
		if(attachedVFX == null) {
			GameObject prefab = EffectManager.LoadEffect(vfxName);
			
			if(prefab == null) {
				return;	
			}
			var vfxObject = GameObject.Instantiate(prefab) as GameObject;
			
			if(vfxObject == null) {
				return;	
			}
			ResourceManager.RestoreShader(vfxObject);
			
			bool isheadVFX = IsSkillEffectVFXAttachToHead(prefab);
			Transform vfxTransform = vfxObject.transform;
			vfxObject.name =  string.Format("VFX - {0} - ({1})", vfxName, (isheadVFX ? "Head" : "Bottom" ));
			vfxTransform.parent = transform;
			vfxTransform.localPosition = Vector3.zero;
			vfxTransform.localRotation = prefab.transform.localRotation;
			
			attachedVFX = new AttachedVFX(vfxObject, isheadVFX);
		}
		assets.RegisterVFX(attachedVFX);
	}
	
	public void RemoveSkillEffectVFX(string effectFxPrefab) {
		if(Global.IsInvalidValue(effectFxPrefab)) {
			return;	
		}
		
		assets.UnregisterVFX(effectFxPrefab);
	}
	
	bool IsSkillEffectVFXAttachToHead(GameObject vfxPrefab) {
		// Prefabs placed at world height 2.0 or above are treated as head effects, lower ones as
		// bottom effects.
		return vfxPrefab.transform.position.y >= 2.0f;
	}
	
	/// <summary>
	/// The first takable start-of-turn cast effect names its skill as a hexadecimal id in
	/// effectFxPrefab, so "1A" loads skill 26; a non-hex string makes int.Parse throw. If castable
	/// at the unit on this tile, a passive attack and then Idle are queued and true is returned.
	/// </summary>
	public virtual bool CastStartTurnTimingSkill()
	{
		GameMapTile tile = assets.tile;
		StatusEffect castEffect = effects.GetTakableCastOtherSkillEffect(CastOtherSkillTiming.StartTurn);
		if(castEffect != null)
		{
			SkillData skillData = SkillDataOverlappedManager.GetData(int.Parse(castEffect.statusEffectData.effectFxPrefab, System.Globalization.NumberStyles.HexNumber), instanceID);
			if(skillData != null)
			{
				Skill castSkill = new Skill(this, skillData, castEffect.triggerSkillId, SkillFromType.Character);
				if(GameRule.IsCastableSkillToTarget(this, castSkill, tile.character, false, true, false))
				{
					BattleManager.instance.RegisterPassiveAttacker(this);
					states.PushToBack<PassiveAttackState>(new GameState.OnExitHandler(BattleManager.instance.OnPassiveAttackStateExit), new object[]{tile, castSkill, SkillAttackType.Passive});
					states.PushToBack<IdleState>(null, new object[]{});
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Like the start-turn version but with the before-death check and no Idle queued. When nothing
	/// was queued, every BeforeDeathNoAni effect is resolved at once through CastOtherTimingSkill,
	/// and the method still returns false.
	/// </summary>
	public virtual bool CastBeforeDeathTimingSkill()
	{
		GameMapTile tile = assets.tile;
		StatusEffect castEffect = effects.GetTakableCastOtherSkillEffect(CastOtherSkillTiming.BeforeDeath);
		if(castEffect != null)
		{
			SkillData skillData = SkillDataOverlappedManager.GetData(int.Parse(castEffect.statusEffectData.effectFxPrefab, System.Globalization.NumberStyles.HexNumber), instanceID);
			if(skillData != null)
			{
				Skill castSkill = new Skill(this, skillData, castEffect.triggerSkillId, SkillFromType.Character);
				if(GameRule.IsCastableSkillToTarget(this, castSkill, tile.character, false, true, true))
				{
					BattleManager.instance.RegisterPassiveAttacker(this);
					states.PushToBack<PassiveAttackState>(new GameState.OnExitHandler(BattleManager.instance.OnPassiveAttackStateExit), new object[]{tile, castSkill, SkillAttackType.Passive});
					return true;
				}
			}
		}
		CastOtherTimingSkill(tile, CastOtherSkillTiming.BeforeDeathNoAni);
		return false;
	}
	
	/// <summary>
	/// Resolves every takable cast effect of the given timing at once as a single-frame passive
	/// cast, targeting the unit on castTargetTile or on this unit's own tile when none is given.
	/// ReadyAction and AllyIsKilled use the looser castability check. True if at least one skill
	/// was cast.
	/// </summary>
	public virtual bool CastOtherTimingSkill(GameMapTile castTargetTile, CastOtherSkillTiming castTiming)
	{
		if(castTargetTile == null)
		{
			castTargetTile = assets.tile;
		}
		bool isCasted = false;
		List<StatusEffect> castEffects = effects.GetTakableCastOtherSkillEffects(castTiming);
		foreach(StatusEffect castEffect in castEffects)
		{
			SkillData skillData = SkillDataOverlappedManager.GetData(int.Parse(castEffect.statusEffectData.effectFxPrefab, System.Globalization.NumberStyles.HexNumber), instanceID);
			if(skillData == null)
				continue;
			
			Skill castSkill = new Skill(this, skillData, castEffect.triggerSkillId, SkillFromType.Character);
			bool isStrictCheck = castTiming != CastOtherSkillTiming.ReadyAction && castTiming != CastOtherSkillTiming.AllyIsKilled;
			if(!GameRule.IsCastableSkillToTarget(this, castSkill, castTargetTile.character, false, isStrictCheck, false))
				continue;
			
			List<CastPowerInfo> castPowerInfos = GameRule.CalculateCastPower(this, assets.tile, castSkill, castTargetTile.character, SkillAttackType.Passive, false, false);
			TakeSkill(this, castSkill, castTargetTile, castPowerInfos, StatusEffectContainerType.BuffAndDebuff, 0, 1);
			isCasted = true;
		}
		return isCasted;
	}
	
	public virtual bool CastCounterAttackSkill(GameMapTile castTargetTile)
	{
		// A counter needs another, non-ally, living target and a charm-free unit, then a passed
		// counter-attack roll from the stats, then a castable slot-0 skill; CounterAttackState
		// runs immediately, not queued.
		if(castTargetTile == null || castTargetTile.character == this)
		{
			return false;
		}
		if(IsAlly(castTargetTile.character) || effects.IsCharmed)
		{
			return false;
		}
		if(GameRule.IsDeadCharacter(castTargetTile.character))
		{
			return false;
		}
		if(!GameRule.PassProbabilityByFSR(stats.CalculateCAR(null)))
		{
			return false;
		}
		Skill counterSkill = skills[0];
		if(counterSkill == null || !GameRule.IsCastableSkillToTarget(this, counterSkill, castTargetTile.character, false, true, false))
		{
			return false;
		}
		BattleManager.instance.RegisterPassiveAttacker(this);
		states.ExecuteState<CounterAttackState>(null, new object[]{castTargetTile, counterSkill});
		return true;
	}
	
	public virtual bool ProcessRevive()
	{
		// The revive effect plays only when the stats accepted the revive.
		if(!stats.ProcessRevive())
		{
			return false;
		}
		EffectManager.PlayEffect(EffectId.Revive, gameObject);
		return true;
	}
	
	/// <summary>
	/// Looked up or added lazily on the body mesh by EnableTouch, then reused.
	/// </summary>
	private CapsuleCollider meshCollider;
	
	/// <summary>
	/// The shared touch collider in TileCache is cleared first, then this unit's body collider is
	/// switched and registered. Without a skinned mesh nothing is registered.
	/// </summary>
	private void EnableTouch(bool isEnabled)
	{
		if(meshCollider == null)
		{
			SkinnedMeshRenderer bodyRenderer = FindBodyMeshRenderer();
			if(bodyRenderer != null)
			{
				meshCollider = bodyRenderer.gameObject.GetComponent<CapsuleCollider>();
				if(meshCollider == null)
				{
					meshCollider = bodyRenderer.gameObject.AddComponent<CapsuleCollider>();
				}
			}
		}
		TileCache.ClearTouchCollier();
		if(meshCollider != null)
		{
			meshCollider.enabled = isEnabled;
			TileCache.SetTouchCollier(meshCollider);
		}
	}
	
	private SkinnedMeshRenderer FindBodyMeshRenderer()
	{
		SkinnedMeshRenderer[] renderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		if(renderers == null || renderers.Length <= 0)
		{
			return null;
		}
		foreach(SkinnedMeshRenderer renderer in renderers)
		{
			string objectName = renderer.gameObject.name;
			// Matches only "body" or "Body" in the object name; without a match the first skinned
			// renderer is used.
			if(objectName.Contains("body") || objectName.Contains("Body"))
			{
				return renderer;
			}
		}
		return renderers[0];
	}
	
	protected void OccupyTileAdjustSkill(GameMapTile occupiedTile, Skill castSkill) {
		if(occupiedTile == null || castSkill == null) {
			return;	
		}
		TakeSkillFromNobody(occupiedTile, castSkill, StatusEffectContainerType.ByTile);
	}
	
	protected void RemoveSkillOpponentCamp(Camp targetCamp, Skill castSkill) {
		foreach(Character character in targetCamp) {		
			character.effects.RemoveEffectWithSkillDataId(castSkill.data.skillId, StatusEffectContainerType.ByTile);
		}
	}
	
	/// <summary>
	/// Merges the bounds of mesh and skinned renderers whose names contain none of Weapon, Shadow,
	/// AutoEye or VFX, ignoring case. The first renderer with non-empty bounds seeds the box and
	/// later ones are encapsulated.
	/// </summary>
	public void CalculateBounds()
	{
		Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
		Renderer[] renderers = this.GetComponentsInChildren<Renderer>();
		foreach(var r in renderers) {
			if(r is MeshRenderer || r is SkinnedMeshRenderer) {
				if( r.name.IndexOf("Weapon", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
					r.name.IndexOf("Shadow", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
					r.name.IndexOf("AutoEye", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
					r.name.IndexOf("VFX", System.StringComparison.OrdinalIgnoreCase) >= 0) {
					continue;	
				}
				if(bounds.size == Vector3.zero) {
					bounds = new Bounds(r.bounds.center, r.bounds.size);
				} else {
					bounds.Encapsulate(r.bounds);
				}
			}
		}
		
		_boundsSize = bounds.size;
		// With x = (depth/2)^2 and y = sqrt(height^2 + x), the offset is (y - x/y)/4. Height 4 and
		// depth 6 give x 9, y 5 and an offset of (5 - 1.8)*0.25 = 0.8. A zero y uses the fixed
		// value 21 instead.
		float x = Mathf.Pow(_boundsSize.z * 0.5f, 2.0f);
		float y = Mathf.Sqrt(Mathf.Pow(_boundsSize.y, 2.0f) + x);
		if(UtilFunc.IsEqualFloat(y, 0)) {
			_offsetOnTile.Set(0, 21, 0);
		} else {
			_offsetOnTile.Set(0, (y - (x / y)) * 0.25f, 0);						
		}
	}
	
	/// <summary>
	/// Swaps the looping idle and CC animations only when the other one is playing, so attacks or
	/// moves in progress are not cut off; the pet is told to follow in every case once the game is
	/// running with a template.
	/// </summary>
	void DecideAnimationChanging() {
		if(!GameStage.instance.isStartGame) {
			return;	
		}
		if(assets.template == null) {
			return;
		}
		if(IsExhuastion()) {
			if(GameStateWithAsset.IsPlaying(gameObject, assets.template.GetAnimationName(AnimationType.Idle))) {
				float time;
				AnimationState animstate;
				GameStateWithAsset.PlayAnimation(gameObject, assets.template.GetAnimationName(AnimationType.CC), WrapMode.Loop, 0, true, 0, 0, out time, out animstate);
			}
			CheckSoulGearPetAnimation(AnimationType.CC, WrapMode.Loop);
		} else {
			if(GameStateWithAsset.IsPlaying(gameObject, assets.template.GetAnimationName(AnimationType.CC))) {
				float time;
				AnimationState animstate;
				GameStateWithAsset.PlayAnimation(gameObject, assets.template.GetAnimationName(AnimationType.Idle), WrapMode.Loop, 0, true, 0, 0, out time, out animstate);
			}
			CheckSoulGearPetAnimation(AnimationType.Idle, WrapMode.Loop);
		}
	}
	
	void CheckSoulGearPetAnimation(AnimationType animationType, WrapMode warpMode) {
		if(soulGearPetAnimation == null) { return; }
		soulGearPetAnimation.PlayAnimation(animationType, warpMode, false);
	}
	
	public virtual bool IsLimitActionBySubMission(MISSIONTYPE missiontype, int skillIndex = -1, int messageIdx = -1)
	{
		return false; 	
	}
	
	public void PlayDodge(Character caster) {
		transform.localPosition = Vector3.zero;
		assets.ResetPositionOnTile();
		Vector3 back = transform.position - caster.transform.position;
		Vector3 orgPos = transform.localPosition;
		transform.localPosition = orgPos + back.normalized * 40;
		HOTween.To(transform, GameRule.instance.movingTimePerTile * 2f, new TweenParms().Prop("localPosition", orgPos).Ease(EaseType.EaseInCubic).Delay(0.2f));
	}
	
	private SkillMoveData _curSkillMoveData = null;
	/// <summary>
	/// Ends any move still running, then stores positions relative to the destination tile. The
	/// start is the world offset from destination to start; both Z values are then set to -45 times
	/// indexX+indexZ of their tile, using 0.2 when that sum is 0. Grid distance from (1,1) to (4,5)
	/// is sqrt(9+16) = 5.
	/// </summary>
	public void BeginSkillMoveAction(GameMapTile startTile, GameMapTile destTile, SkillMoveType skillMoveType) {
		EndSkillMoveAction();
		
		_curSkillMoveData = new SkillMoveData();
		
		_curSkillMoveData.type = skillMoveType;
		
		int startLength = startTile.indexX + startTile.indexZ;
		_curSkillMoveData.startPos = startTile.transform.position - destTile.transform.position;
		_curSkillMoveData.startPos.z = -45f * (startLength > 0 ? startLength : 0.2f);
		
		int destLength = destTile.indexX + destTile.indexZ;
		_curSkillMoveData.destPos = new Vector3(0, 0, -45f * (destLength > 0 ? destLength : 0.2f));
		
		_curSkillMoveData.tileDistance = Mathf.Sqrt(Mathf.Pow(destTile.indexZ - startTile.indexZ, 2.0f) + Mathf.Pow(destTile.indexX - startTile.indexX, 2.0f));
		
		// Started by name so EndSkillMoveAction can stop it by the same name.
		StartCoroutine("CoSkillMoveAction");
	}
	
	/// <summary>
	/// Does nothing when no move is active. Otherwise the unit snaps onto its tile and the stage
	/// re-evaluates passive effects and standing-on-tile preconditions for its camp. The coroutine
	/// passes false so it does not stop itself.
	/// </summary>
	public void EndSkillMoveAction(bool isStopCoroutine = true) {
		if(_curSkillMoveData != null) {
			if(isStopCoroutine) {
				StopCoroutine("CoSkillMoveAction");
			}
			transform.localPosition = Vector3.zero;
			assets.ResetPositionOnTile();
			_curSkillMoveData = null;
			
			GameStage.instance.UpdatePassiveEffectInvocations(UpdatingInvocationTiming.EnvironmentChanged);
			GameStage.instance.UpdatePerAllyStandOnTilePrecondition(camp);
		}
	}
	
	IEnumerator CoSkillMoveAction() {
		float distance = Vector3.Distance(_curSkillMoveData.startPos, _curSkillMoveData.destPos);
		// Arc height is 30 per tile capped at 210 and duration is 0.07 s per tile capped at 0.49,
		// so 5 tiles give height 150 over 0.35 s.
		float height = Mathf.Min(30f * _curSkillMoveData.tileDistance, 210f);
		float elapsedTime = 0;
		float nonscaledElapsedTime = 0;
		float nonscaledDuration = Mathf.Min(0.07f * _curSkillMoveData.tileDistance, 0.49f);
		float easeDistance = 0;
		Vector3 easeHeight = Vector3.zero;
		
		SkillMoveActionFunc moveFunc = LinearMoveFunc;
		SkillMoveActionFunc heightFunc = LinearMoveFunc;
		// Rush eases in with no arc, Pull eases in with an arc, Push eases out with an arc; any
		// other type moves linearly with an arc.
		switch(_curSkillMoveData.type) {
		case SkillMoveType.Rush:
			moveFunc = EaseInMoveFunc;
			heightFunc = NoneMoveFunc;
			break;
		case SkillMoveType.Pull:
			moveFunc = EaseInMoveFunc;
			heightFunc = LinearMoveFunc;
			break;
		case SkillMoveType.Push:
			moveFunc = EaseOutMoveFunc;
			heightFunc = LinearMoveFunc;
			break;
		}
		
		transform.localPosition = _curSkillMoveData.startPos;
		
		// The loop yields before each step, so the first move happens next frame, and stops once
		// unscaled time reaches the duration.
		do {
			yield return null;
			elapsedTime += Time.deltaTime;
			// Dividing by timeScale measures real time, so slowing the game does not slow the
			// move.
			nonscaledElapsedTime += Time.deltaTime / Time.timeScale;
			easeDistance = moveFunc(0, distance, nonscaledElapsedTime, nonscaledDuration);
			
			easeHeight.y = heightFunc(0, height, easeDistance, distance);
			// Folding with height minus itself makes the arc rise and fall: at the midpoint a
			// linear height of 75 out of 150 stays 75, and at the end 150 folds back to 0.
			easeHeight.y = Mathf.Min(easeHeight.y, height - easeHeight.y);
			
			transform.localPosition = Vector3.MoveTowards(_curSkillMoveData.startPos, _curSkillMoveData.destPos, easeDistance) + easeHeight;
		} while(nonscaledElapsedTime < nonscaledDuration);
		
		EndSkillMoveAction(false);
	}
	
	float EaseInMoveFunc(float start, float distance, float elapsedTime, float duration) {
		// Quintic ease-in on normalized time: at half the duration only 0.5^5 = 3.1% of the
		// distance is covered.
		elapsedTime = elapsedTime > duration ? 1f : (elapsedTime / duration);
		return distance * elapsedTime * elapsedTime * elapsedTime * elapsedTime * elapsedTime + start;
	}
	
	float EaseOutMoveFunc(float start, float distance, float elapsedTime, float duration) {
		elapsedTime = elapsedTime > duration ? 1f : (elapsedTime / duration);
		// Quintic ease-out: at half the duration 1 - 0.5^5 = 96.9% of the distance is covered.
		--elapsedTime;
		return distance * (elapsedTime * elapsedTime * elapsedTime * elapsedTime * elapsedTime + 1) + start;
	}
	
	float LinearMoveFunc(float start, float distance, float elapsedTime, float duration) {
		// Time is clamped to the duration so the result never exceeds start plus distance.
		if(elapsedTime > duration) {
			elapsedTime = duration;
		}
		return distance * (elapsedTime / duration) + start;
	}
	
	float NoneMoveFunc(float start, float distance, float elapsedTime, float duration) {
		return start;
	}
	
	void RegisterEvent() {
		// Every RegisterEvent needs a matching UnregisterEvent, done in OnDestroy and TagOut;
		// registering twice would call the handlers twice.
		stats.OnUpdateStat += OnUpdateStat;
		EventGenerator.instance.OnStatusEffectUpdate += OnStatusEffectUpdate;
	}
	
	void UnregisterEvent() {
		if(stats != null) {
			stats.OnUpdateStat -= OnUpdateStat;
		}
		EventGenerator.instance.OnStatusEffectUpdate -= OnStatusEffectUpdate;
	}
	
	void OnUpdateStat(StatUpdateFlag flag, Character owner) {
		// Reacts only to HP changes of this unit, so the CC and idle animations follow low HP.
		if(this != owner) { return; }
		
		if(!UtilFunc.HasFlag<StatUpdateFlag>(StatUpdateFlag.HP, flag)) { return; }
		
		DecideAnimationChanging();		
	}
	
	void OnStatusEffectUpdate(StatusEffectEventType statusEffectEventType, Character owner, SkillEffectType skillEffectType) {
		if(this != owner) { return; }
		
		DecideAnimationChanging();
	}
	
	/// <summary>
	/// Returns 0 to 180 degrees between the unit's facing and the direction to the given grid cell;
	/// the unit's own cell returns 0. Z is flipped against mapLength before the angle is taken.
	/// </summary>
	public int GetAngleFromTileCoord(int indexZ, int indexX) {
		GameMapTile tile = assets.tile;
		int angle = (int)assets.angle;
		int maplength = GameStage.currentMap.mapLength;
		if(Mathf.Abs(tile.indexX - indexX) == 0 && Mathf.Abs(tile.indexZ - indexZ) == 0) { return 0; }
		int dir = (int)(UtilFunc.GetAngle(new Vector2(tile.indexX, maplength - tile.indexZ), new Vector2(indexX, maplength - indexZ)));
		// Turns the map-space angle into the facing convention (offset by 225 degrees), then makes
		// it relative to the character's own angle. Both steps stay in 0..359 by adding 360 after
		// the modulo and wrapping again.
		dir = ((360 - dir - 225) % 360 + 360) % 360;
		dir = ((dir - angle) % 360 + 360) % 360;
		// Folds the 0..359 difference to the shorter side: 270 becomes 90, so turning either way
		// gives the same value.
		dir = dir > 180 ? 360 - dir : dir;
		return Mathf.Abs(dir);
	}
	
	/// <summary>
	/// Flags read by IsExhuastion and written by CheckExhuastion; None is 0, so any set flag means
	/// exhausted.
	/// </summary>
	[Flags]
	private enum ExhaustionType {
		LowHP = 1 << 0,
		Stun = 1 << 1,
		Sleep = 1 << 2,
		None = 0
	}
	
	private	Character.ExhaustionType exhaustionType = Character.ExhaustionType.None;
	
	public void TagOut() {
		// Event handlers are removed before the object goes inactive so a benched unit does not
		// react to stat or effect updates; TagIn reverses both and, except for the mercenary tag,
		// removes tag-in passive skills.
		UnregisterEvent();
		gameObject.SetActive(false);
	}
	
	public void TagIn() {
		RegisterEvent();
		gameObject.SetActive(true);
		if (!gametag.IsEqualTagName("MercenaryTag")) {
			skills.RemovePassiveSkillsOfTagIn();
		}
	}
	
	public void DamageScoreEvent(int reduceHP) {
		if(OnGuildRaidScoreEvent!=null)	OnGuildRaidScoreEvent(reduceHP);
	}
	
	protected virtual void RemoveAllEvents()
	{
		// Removing a delegate's own invocation list from itself leaves null, dropping every
		// subscriber to each event.
		OnStartTurnEvent	= (OnStartTurnHandler)Delegate.RemoveAll(OnStartTurnEvent, OnStartTurnEvent);
		OnEndTurnEvent		= (OnEndTurnHandler)Delegate.RemoveAll(OnEndTurnEvent, OnEndTurnEvent);

		OnDieEvent			= (OnDieHandler)Delegate.RemoveAll(OnDieEvent, OnDieEvent);
		OnDeadEvent			= (OnDeadHandler)Delegate.RemoveAll(OnDeadEvent, OnDeadEvent);


		OnExitStateEvent	= (OnExitStateHandler)Delegate.RemoveAll(OnExitStateEvent, OnExitStateEvent);


		OnTileTriggerEndTurnEvent	= (OnTileTriggerEndTurnHandler)Delegate.RemoveAll(OnTileTriggerEndTurnEvent, OnTileTriggerEndTurnEvent);

		OnGuildRaidScoreEvent		= (OnGuildRaidScoreUIHandler)Delegate.RemoveAll(OnGuildRaidScoreEvent, OnGuildRaidScoreEvent);
	}
	
}
