/// <summary>
/// Five AI phases each carry out one order given to a character in semi-automatic play: attack in
/// place with one skill, support in place with one skill, support an appointed character, attack an
/// appointed character, or support through the usual target gathering. Execute stores the AI and
/// fills owner and orgCharacterTile through InitData. It then selects the skill on the owner and
/// runs the base class's usability check. Only then does it run the base search, setting IsActed
/// only when that search reports a target. The two appointed-target phases narrow the search by
/// overwriting AIManager's shared target lists with just that character. Those lists are shared
/// state, so any other gathering replaces them. Most remaining overrides pass straight through to
/// the base class.
/// </summary>
public class AIStatePhaseSemiAutoSkillAttackInPlace : AIStatePhaseFindAttackInPlace
{
	/// <summary>
	/// Tile the search starts from; when null, AttackFindTarget uses the owner's original tile if
	/// it matches the current one, otherwise the current tile.
	/// </summary>
	GameMapTile			curMapTile;

	/// <summary>
	/// The same skill index goes into both of the first two base arguments; Execute returns early
	/// unless firstDepth equals lastDepth.
	/// </summary>
	public AIStatePhaseSemiAutoSkillAttackInPlace ( int skillIdx, int agroval, GameMapTile mapTile, Camp OpponentCamp )
		: base( skillIdx, skillIdx, agroval, OpponentCamp )
	{
		curMapTile			= mapTile;
	}


	#region AIStatePhaseController
	public override void InitController ( AIStatePhaseController ctrl )
	{
		base.InitController( ctrl );
	}
	/// <summary>
	/// Left empty, so a state handed in here is ignored.
	/// </summary>
	public override void SetState ( AIStatePhaseInterface state ){}
	#endregion


	public override bool IsExecuted ()
	{
		return base.IsExecuted ();
	}


	private void InitData ()
	{
		owner					= ai.owner;
		// Keeps the stored orgPositionTile object when it matches the current tile, and otherwise
		// takes the current tile.
		orgCharacterTile		= owner.orgPositionTile.IsEqualTile( owner.assets.tile ) ?
									owner.orgPositionTile : owner.assets.tile;
	}

	public override void Execute ( CharactersAI getAi )
	{
		// Cleared first so an early return below leaves this phase marked as not acted, rather
		// than keeping the last run's result.
		IsActed					= false;

		ai						= getAi;

		InitData ();


		// Only a single skill index is handled; with a range the phase does nothing.
		if( firstDepth != lastDepth )
			return;


		GameMap gmap			= GameStage.currentMap;

		skillIdx				= firstDepth;
		owner.skills.SelectSkill( skillIdx );
		executeSkill			= owner.skills.currentSkill;

		// If the selected skill can't be used, no targets are gathered or searched.
		if( ! IsEnableAttackSkill () )
			return;

		if( AttackFindTarget( targetCamp ) )
			IsActed				= true;
	}


	protected override bool AttackFindTarget ( Camp opponentteam )
	{
		int y					= owner.assets.tile.indexY;

		GameMapTile casterTile	= null;
		if( curMapTile == null )
		{
			casterTile			= owner.orgPositionTile.IsEqualTile( owner.assets.tile ) ?
									owner.orgPositionTile : owner.assets.tile;
		}
		else
		{
			casterTile			= curMapTile;
		}

		// The three target lists are filled from the opponent camp relative to casterTile before
		// any skill is tried.
		SetGatherTargetsInCamp( opponentteam, casterTile );


		// 스킬을 사용할 수 있는 타겟을 찾습니다
		ai.BackUpAssetTile ();
		// Runs from firstDepth down to lastDepth between BackUpAssetTile and RollBackAssetTile;
		// keep that pairing if exits are added inside the loop.
		for( int i = firstDepth; i >= lastDepth; --i )
		{
			// skillIdx and executeSkill are updated for each index so the base search sees the
			// skill being tried.
			skillIdx			= i;
			owner.skills.SelectSkill( i );
			executeSkill		= owner.skills.currentSkill;

			// 타겟을 찾을 수 없으면 다음에 스킬로
			if( EnableMovAttFindTile( casterTile, false ) == false )
				continue;
		}
		ai.RollBackAssetTile ();



		// Results are taken in fixed priority: aggro target first, then nearest, then lowest HP.
		// The first with lockOnCount above zero hands its tile, target and skill index to
		// SetMoveTileSkillAIState.
		if( agroTargetData.lockOnCount > 0 )
		{
			ai.SetMoveTileSkillAIState( agroTargetData.toTile, agroTargetData.target, agroTargetData.useSkillIdx );
			return true;
		}

		if( nearTargetData.lockOnCount > 0 )
		{
			ai.SetMoveTileSkillAIState( nearTargetData.toTile, nearTargetData.target, nearTargetData.useSkillIdx );
			return true;
		}

		if( lowHpTargetData.lockOnCount > 0 )
		{
			ai.SetMoveTileSkillAIState( lowHpTargetData.toTile, lowHpTargetData.target, lowHpTargetData.useSkillIdx );
			return true;
		}

		// Reached when no list locked on; Execute then leaves IsActed false.
		return false;
	}

	protected override void SetGatherTargetsInCamp ( Camp opponentCamp, GameMapTile currentTile )
	{
		base.SetGatherTargetsInCamp( opponentCamp, currentTile );
	}
	protected override bool EnableMovAttFindTile ( GameMapTile casterTile, bool IsUsePortal )
	{
		return base.EnableMovAttFindTile( casterTile, IsUsePortal );
	}
	protected override bool FindTargetInCamp ( BetterList<Character> camplist, GameMapTile casterTile, bool IsUsePortal, bool IsFindNearTile, AttackPrioritySelect attackPriority )
	{
		return base.FindTargetInCamp( camplist, casterTile, IsUsePortal, IsFindNearTile, attackPriority );
	}
	protected override bool FindEnableTargetInCampAttSkills ( Character target, GameMapTile casterTile, int maxMoveRange, bool isEqualTeam, AttackPrioritySelect attackPriority )
	{
		return base.FindEnableTargetInCampAttSkills( target, casterTile, maxMoveRange, isEqualTeam, attackPriority );
	}
}


/// <summary>
/// Support counterpart of the in-place attack: one support skill, used from a fixed tile, with
/// every target accepted by the state check.
/// </summary>
public class AIStatePhaseSemiAutoSkillSupportInPlace : AIStatePhaseFindSupportInPlace
{
	/// <summary>
	/// When null, it is replaced on the first Execute with the owner's tile, and that tile is kept
	/// for later runs.
	/// </summary>
	GameMapTile					curTile;

	public AIStatePhaseSemiAutoSkillSupportInPlace ( int skillIdx, GameMapTile mapTile, Camp ourcamp )
		: base( skillIdx, skillIdx, ourcamp )
	{
		curTile					= mapTile;
		// Stored here because Execute selects this index on each run.
		supportskillIdx			= skillIdx;
	}


	#region AIStatePhaseController
	public override void InitController ( AIStatePhaseController ctrl )
	{
		base.InitController( ctrl );
	}

	public override void SetState ( AIStatePhaseInterface state )
	{
	}
	#endregion


	public override bool IsExecuted ()
	{
		return base.IsExecuted ();
	}


	private void InitData ()
	{
		owner					= ai.owner;
		// Only this phase fills campType in InitData.
		campType				= owner.camp.campType;
		orgCharacterTile		= owner.orgPositionTile.IsEqualTile( owner.assets.tile ) ?
									owner.orgPositionTile : owner.assets.tile;
	}

	public override void Execute ( CharactersAI getAi )
	{
		ai						= getAi;

		InitData();


		// 타일 정보가 없으면 현재 타일로한다
		if( curTile == null )
			curTile				= owner.assets.tile;


		owner.skills.SelectSkill( supportskillIdx );
		executeSkill			= owner.skills.currentSkill;

		if( ! IsEnableSupportSkill () )
			return;

		if( SupportFindTarget( curTile, ourCamp ) )
			IsActed				= true;
	}


	protected override bool SupportFindTarget ( GameMapTile casterTile, Camp ourteam )
	{
		return base.SupportFindTarget ( casterTile, ourteam );
	}

	protected override bool FindTargetInCamp ( BetterList<Character> camp, Skill ownerskill, GameMapTile casterTile, SupportPrioritySelect supportPriority )
	{
		return base.FindTargetInCamp( camp, ownerskill, casterTile, supportPriority );
	}

	/// <summary>
	/// Returning true lets every candidate pass the skill-state check, whatever its current state.
	/// </summary>
	protected override bool IsUseSupportSkillState ( Character tergetmember, Skill ownerSkill )
	{
		return true;
	}
}


/// <summary>
/// Support phase restricted to one appointed character.
/// </summary>
public class AIStatePhaseSemiAutoTakeAtTargetSupport : AIStatePhaseFindSupport
{
	Character			appointedTarget;
	GameMapTile			appointedTile;

	public AIStatePhaseSemiAutoTakeAtTargetSupport ( int skillidx, Camp ourCamp, Character targetcharacter, bool useportal )
		: base( skillidx, useportal )
	{
		appointedTarget	= targetcharacter;
		// The tile is captured at construction, so later moves by the target do not change
		// appointedTile.
		appointedTile	= targetcharacter.assets.tile;
	}


	#region AIStatePhaseController
	public override void InitController ( AIStatePhaseController ctrl )
	{
		base.InitController( ctrl );
	}

	public override void SetState ( AIStatePhaseInterface state )
	{
	}
	#endregion


	public override bool IsExecuted ()
	{
		return base.IsExecuted ();
	}


	private void InitData ()
	{
		IsActed = false;

		owner					= ai.owner;
		orgCharacterTile		= owner.orgPositionTile.IsEqualTile( owner.assets.tile ) ?
			owner.orgPositionTile : owner.assets.tile;
	}

	public override void Execute ( CharactersAI getAi )
	{
		// A missing target or a map item ends the run with no action.
		if( appointedTarget == null )
			return;

		if( appointedTarget.characterType == CharacterType.MapItem )
			return;

		ai						= getAi;

		InitData();


		Camp ourCamp			= owner.camp;
		GameMap map				= GameStage.currentMap;
		// The shared enableTileBuffer from AIManager is what the base search reads candidate tiles
		// from.
		BetterList<TilePoint> tilelist = AIManager.instance.enableTileBuffer;

		owner.skills.SelectSkill( supportskillIdx );
		executeSkill			= owner.skills.currentSkill;

		if( ! IsEnableSupportSkill () )
			return;

		if( SupportFindTarget( ourCamp, map, tilelist ) )
			IsActed				= true;

	}


	/// <summary>
	/// Instead of gathering from the camp, the three shared lists are cleared and only the
	/// appointed target is put in the aggro list. The base search can then only pick that
	/// character.
	/// </summary>
	protected override void SetGatherTargetsInCamp ( Camp ourCamp, GameMapTile currentTile )
	{
		AIManager manager		= AIManager.instance;
		BetterList<Character> sharedAgro		= manager.targetAgroMembers;
		BetterList<Character> sharedHpLow		= manager.targetLowHpMembers;
		BetterList<Character> sharedHpFull		= manager.targetNearDisMembers;

		sharedAgro.Clear();
		sharedHpLow.Clear();
		sharedHpFull.Clear();

		sharedAgro.Add( appointedTarget );
	}


	protected override bool EnableMovSupportFindTile ( GameMapTile casterTile )
	{
		return base.EnableMovSupportFindTile( casterTile );
	}

	protected override bool IsEnableToUseSupportSkill ()
	{
		return base.IsEnableToUseSupportSkill ();
	}

	protected override bool FindTargetInCamp ( BetterList<Character> camp, GameMapTile casterTile, SupportPrioritySelect supportPriority )
	{
		return base.FindTargetInCamp( camp, casterTile, supportPriority );
	}
}


/// <summary>
/// Attack phase restricted to one appointed character, moving as needed.
/// </summary>
public class AIStatePhaseSemiAutoTakeAttack : AIStatePhaseFindAttackPlayer
{
	Character		appointedTarget;
	GameMapTile		appointedTile;

	public AIStatePhaseSemiAutoTakeAttack ( int skillid, int agroval, Camp OpponentCamp, Character targetcharacter, bool usePortal )
		: base( skillid, agroval, OpponentCamp, usePortal )
	{
		appointedTarget	= targetcharacter;
		appointedTile	= targetcharacter.assets.tile;
	}


	#region AIStatePhaseController
	public override void InitController ( AIStatePhaseController ctrl )
	{
		base.InitController( ctrl );
	}

	public override void SetState ( AIStatePhaseInterface state )
	{
	}
	#endregion


	public override bool IsExecuted ()
	{
		return base.IsExecuted ();
	}


	private void InitData ()
	{
		owner				= ai.owner;
		// The skill from the constructor is selected here, so Execute's usability check tests it.
		owner.skills.SelectSkill( skillIdx );
		executeSkill		= owner.skills.currentSkill;
		orgCharacterTile	= owner.orgPositionTile.IsEqualTile( owner.assets.tile ) ?
								owner.orgPositionTile : owner.assets.tile;
	}

	public override void Execute ( CharactersAI getAi )
	{
		if( appointedTarget == null )
			return;

		if( appointedTarget.characterType == CharacterType.MapItem )
			return;

		// Assigned through an as-cast to PlayerAI, so this phase expects a PlayerAI.
		ai					= getAi as PlayerAI;

		InitData();


		GameMap map			= GameStage.currentMap;
		BetterList<TilePoint> tilelist = AIManager.instance.enableTileBuffer;

		if( ! IsEnableAttackSkill () )
			return;

		if( AttackFindTarget( targetCamp, map, tilelist ) )
			IsActed				= true;

	}


	protected override bool AttackFindTarget ( Camp opponentteam, GameMap map, BetterList<TilePoint> tilelist	)
	{
		return base.AttackFindTarget ( opponentteam, map, tilelist );
	}

	/// <summary>
	/// Same narrowing as the support variant: all shared lists are emptied and the appointed target
	/// is the only aggro entry.
	/// </summary>
	protected override void SetGatherTargetsInCamp ( Camp opponentCamp, GameMapTile currentTile )
	{
		BetterList<Character> sharedAgro		= AIManager.instance.targetAgroMembers;
		BetterList<Character> sharedHpLow		= AIManager.instance.targetLowHpMembers;
		BetterList<Character> sharedHpFull		= AIManager.instance.targetNearDisMembers;

		sharedAgro.Clear();
		sharedHpLow.Clear();
		sharedHpFull.Clear();

		sharedAgro.Add( appointedTarget );
	}

	protected override bool FindEnableTargetInCampAtSkills ( Character target, GameMapTile casterTile,
		int maxMoveRange, AttackPrioritySelect findTargetType )
	{
		return base.FindEnableTargetInCampAtSkills( target, casterTile, maxMoveRange, findTargetType );
	}

	protected override bool EnableMovAttFindTile ( GameMapTile casterTile )
	{
		return base.EnableMovAttFindTile ( casterTile );
	}
}


/// <summary>
/// Support phase that keeps the base class's normal target gathering but accepts every target's
/// state.
/// </summary>
public class AIStatePhaseSemiAutoTakeSupport : AIStatePhaseFindSupport
{
	public AIStatePhaseSemiAutoTakeSupport ( int skillidx, bool useportal )
		: base( skillidx, useportal )
	{
	}


	#region AIStatePhaseController
	public override void InitController ( AIStatePhaseController ctrl )
	{
		base.InitController( ctrl );
	}

	public override void SetState ( AIStatePhaseInterface state )
	{
	}
	#endregion


	public override bool IsExecuted ()
	{
		return base.IsExecuted ();
	}


	private void InitData ()
	{
		IsActed = false;

		owner					= ai.owner;
		orgCharacterTile		= owner.orgPositionTile.IsEqualTile( owner.assets.tile ) ?
			owner.orgPositionTile : owner.assets.tile;
	}

	public override void Execute ( CharactersAI getAi )
	{
		ai						= getAi;

		InitData();


		Camp ourCamp			= owner.camp;
		GameMap map				= GameStage.currentMap;
		BetterList<TilePoint> tilelist = AIManager.instance.enableTileBuffer;

		owner.skills.SelectSkill( supportskillIdx );
		executeSkill			= owner.skills.currentSkill;

		if( ! IsEnableSupportSkill () )
			return;

		if( SupportFindTarget( ourCamp, map, tilelist ) )
			IsActed				= true;

	}


	protected override void SetGatherTargetsInCamp ( Camp ourCamp, GameMapTile currentTile )
	{
		base.SetGatherTargetsInCamp( ourCamp, currentTile );
	}


	protected override bool EnableMovSupportFindTile ( GameMapTile casterTile )
	{
		return base.EnableMovSupportFindTile ( casterTile );
	}

	protected override bool IsEnableToUseSupportSkill ()
	{
		return base.IsEnableToUseSupportSkill ();
	}

	protected override bool FindTargetInCamp ( BetterList<Character> camp, GameMapTile casterTile, SupportPrioritySelect supportPriority )
	{
		return base.FindTargetInCamp( camp, casterTile, supportPriority );
	}

	/// <summary>
	/// Returning true skips any per-target state filtering for the support skill.
	/// </summary>
	protected override bool IsUseSupportSkillState ( Character tergetmember, Skill ownerSkill )
	{
		return true;
	}
}
