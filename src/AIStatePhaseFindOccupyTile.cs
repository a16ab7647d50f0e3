/// <summary>
/// Moves a character toward an occupation tile its camp does not hold. Execute stores the AI and
/// owner, then FindNearestOccupyTileMoveRange returns early for characters under restrict-action,
/// mad or mind-control effects, or when the owner's layer has no occupy tiles. It picks a goal
/// occupy tile with SearchNearestOccupyTile, or with the infinity variant under
/// OccupySkillTilesForInfinity, and then scans AIManager's reachable-tile buffer. A reachable
/// foreign occupy tile is chosen first, otherwise the reachable tile nearest the goal, set as a
/// move with no target and skill -1. IsActed then mirrors whether ownerAi.moveableTile is set.
/// </summary>
public class AIStatePhaseFindOccupyTile : AIStatePhaseState {

	private Character owner;
	private CharactersAI ownerAi;
	private int reserveSkillIdx;

	public AIStatePhaseFindOccupyTile() {}
	public override void InitController (AIStatePhaseController ctrl) {
		base.InitController (ctrl);
	}

	public override void SetState (AIStatePhaseInterface state) {}

	public override void Execute( CharactersAI ai ) 
	{
		ownerAi = ai;
		owner = ai.owner;
		FindNearestOccupyTileMoveRange (owner);

		if (ownerAi.moveableTile != null) 
		{
			IsActed = true;
		} 
		else 
		{
			IsActed = false;
		}
	}

	public override bool IsExecuted () {
		return base.IsExecuted ();
	}

	private void FindNearestOccupyTileMoveRange( Character finder )
	{
		if (finder == null)
		{
			return;
		}

		GameMapTile finderTile = finder.assets.tile;
		int findYPos = finderTile.indexY;
		if( finder.effects.HasTakableEffect (SkillEffectType._43_Summon_Restrict_Action	, StatusEffectContainerType.All) ||
		   finder.effects.HasTakableEffect (SkillEffectType.Mad_102, StatusEffectContainerType.All) ||
		   finder.effects.HasTakableEffect (SkillEffectType._143_Mind_Control, StatusEffectContainerType.All) )
		{
			return;
		}

		// occupyTiles is indexed by layer; an empty list on the finder's layer means no move is
		// set.
		if( GameStage.currentMap.occupyTiles[findYPos].Count <= 0 )
		{
			return;
		}
			
		BetterList<TilePoint> moveableTilePoints = AIManager.instance.enableTileBuffer;
		GameMap map = GameStage.currentMap;
		GameMapTile tile = null;
		GameMapTile findTargetTile = null;

		if( ownerAi.IsInifinityCondition(SpawnMoveType.OccupySkillTilesForInfinity) )
		{
			findTargetTile = SearchNearestOccupyTileForInfinity (finder);
		}
		else
		{
			findTargetTile = SearchNearestOccupyTile(finder);
		}

		if (findTargetTile == null)
			return;

		GameMapTile orgTile = null;
		int orgDistance = int.MaxValue;
		int cmpDistance = int.MaxValue;
		bool IsSameTeamTile = false;
		int cmpTargetDistance = int.MaxValue;
		GameMapTile targetTile = null;

		for (int i = moveableTilePoints.size - 1; i >= 0; --i) 
		{
			TilePoint cord = moveableTilePoints [i];
			tile = GameStage.currentMap.GetMapTileOnTheMap (findYPos, cord.ptA, cord.ptB);

			if( tile.IsEnableToMove () == false )
				continue;

			if (tile.movingType == MovingType.SuddenDeath)
				continue;

			// Every reachable occupy tile not held by the finder's camp replaces targetTile;
			// cmpTargetDistance is never lowered, so the one met last in the backward walk is
			// kept.
			if (tile.forOccupation) 
			{
				if (tile.occupyType == finder.camp.campType)
					continue;

				int fromMyTileDis = finderTile.GetDistance (tile);

				if (cmpTargetDistance > fromMyTileDis)
				{
					IsSameTeamTile = true;
					targetTile = tile;
				}
			}

			if (findTargetTile != null)
			{
				cmpDistance = findTargetTile.GetDistance (tile);

				// Tracks the reachable tile closest to the goal; because of <=, a later tile wins
				// a tie. Example: distances 3, 2, 2 in walk order keep the second tile at 2.
				if (cmpDistance <= orgDistance)
				{
					orgDistance = cmpDistance;
					orgTile = tile;
				}
			}
		}

		// A reachable foreign occupy tile is taken over merely approaching the goal.
		if (IsSameTeamTile) 
		{
			ownerAi.SetMoveTileSkillAIState (targetTile, null, -1);
			ownerAi.SetActionPhase (AIActionPhase.EnableToMoveWithAttack);
		}
		else if( orgTile != null )
		{
			ownerAi.SetMoveTileSkillAIState (orgTile, null, -1);
			ownerAi.SetActionPhase (AIActionPhase.EnableToMoveWithAttack);
		}
	}

	private bool FindTargetNoCoditionWithSkill( Character finder, Character opponent, GameMapTile casterTile )
	{
		Skill findSkill = null;
		
		for (int skillIdx = finder.activeSkillCount-1; skillIdx >= 0; skillIdx--)
		{
			reserveSkillIdx = skillIdx;
			finder.skills.SelectSkill( reserveSkillIdx );
			findSkill = finder.skills.currentSkill;

			if (findSkill.IsActive() == false)
			{
				continue;
			}

			if( findSkill.IsCastableTo (finder, casterTile, opponent.assets.tile) == true )
			{
				ownerAi.SetMoveTileSkillAIState (casterTile, opponent, reserveSkillIdx);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Searches the foreign, movable occupy tiles on the finder's layer. For each tile it finds the
	/// closest living member of the finder's own camp, other than the finder, whose turnNo is not
	/// below the finder's, and skips the tile if that member is strictly closer than the finder.
	/// With no such member the minimum stays int.MaxValue and the tile passes. Of the rest, the
	/// smallest finder distance wins, later tiles winning ties. Example: a tile 4 away with such a
	/// member 3 away is skipped; a tile 2 away with none closer is kept.
	/// </summary>
	private GameMapTile SearchNearestOccupyTile( Character finder )
	{
		int cmpDisEnemyAndTile = 0;
		
		int minDisTileAndFinder = 0;
		
		int nTileIndex = 0;
		int minDisTileAndEnemy = int.MaxValue;

		int minDisEnemyAndTile = int.MaxValue;
		int findYPos = finder.assets.tile.indexY;
		int turnCount = finder.turnNo;

		GameMap map = GameStage.currentMap;
		Camp meTeam = finder.camp;
		GameCampType findType = meTeam.campType;
		GameMapTile nearestTile = null;
		GameMapTile compareTile = null;

		for (nTileIndex = 0; nTileIndex < map.occupyTiles[findYPos].Count; ++nTileIndex) 
		{
			compareTile = map.occupyTiles[findYPos][nTileIndex];

			if( compareTile.occupyType == findType )
				continue;

			if (!compareTile.IsEnableToMove ())
				continue;

			cmpDisEnemyAndTile = 0;
			minDisEnemyAndTile = int.MaxValue;
			foreach( Character enemy in meTeam )
			{
				if( finder == enemy )
				{
					continue;
				}

				if( enemy.stats.IsDead() == true )
				{
					continue;
				}

				if( turnCount > enemy.turnNo )
				{
					continue;
				}

				cmpDisEnemyAndTile = compareTile.GetDistance (enemy.assets.tile);
				
				if( cmpDisEnemyAndTile <= minDisEnemyAndTile )
				{
					minDisEnemyAndTile = cmpDisEnemyAndTile;
				}
			}
			
			minDisTileAndFinder = compareTile.GetDistance(finder.assets.tile);

			if (minDisEnemyAndTile < minDisTileAndFinder)
			{
				continue;
			}
				
			if( minDisTileAndFinder <= minDisTileAndEnemy) 
			{
				nearestTile = compareTile;
				minDisTileAndEnemy = minDisTileAndFinder;
				
				// A tile at distance 1 or less ends the search at once, skipping the remaining
				// tiles.
				if( minDisTileAndEnemy <= 1 )
				{
					return nearestTile;
				}
			}
		}
		
		return nearestTile;
	}

	/// <summary>
	/// Infinity variant: it skips occupied tiles via HasCharacterIgnoreItem instead of testing
	/// IsEnableToMove, and applies no camp-member test, since minDisEnemyAndTile stays
	/// int.MaxValue. The nearest tile to the finder wins, with the same tie and early-exit rules.
	/// </summary>
	protected GameMapTile SearchNearestOccupyTileForInfinity( Character finder )
	{
		int minDisTileAndFinder = 0;

		int nTileIndex = 0;
		int minDisTileAndEnemy = int.MaxValue;

		int minDisEnemyAndTile = int.MaxValue;
		int findYPos = finder.assets.tile.indexY;
		int turnCount = finder.turnNo;

		GameMap map = GameStage.currentMap;
		Camp meTeam = finder.camp;
		GameCampType findType = meTeam.campType;
		GameMapTile nearestTile = null;
		GameMapTile compareTile = null;

		for (nTileIndex = 0; nTileIndex < map.occupyTiles[findYPos].Count; ++nTileIndex) 
		{
			compareTile = map.occupyTiles[findYPos][nTileIndex];

			if( compareTile.occupyType == findType )
				continue;

			if (compareTile.HasCharacterIgnoreItem)
				continue;

			minDisEnemyAndTile = int.MaxValue;

			minDisTileAndFinder = compareTile.GetDistance(finder.assets.tile);
			
			if (minDisEnemyAndTile < minDisTileAndFinder)
			{
				continue;
			}
				
			if( minDisTileAndFinder <= minDisTileAndEnemy) 
			{
				nearestTile = compareTile;
				minDisTileAndEnemy = minDisTileAndFinder;
				
				if( minDisTileAndEnemy <= 1 )
				{
					return nearestTile;
				}
			}
		}
		
		return nearestTile;
	}
}
