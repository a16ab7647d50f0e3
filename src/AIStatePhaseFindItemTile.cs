/// <summary>
/// Sends a qualifying character onto a reachable tile that holds a map item. FindNearestItemTile
/// refuses characters under restrict-action, mad or mind-control effects, or whose
/// stats.isHpHalfless is false. It then walks AIManager's reachable-tile buffer from its last entry
/// and returns the first movable, non-SuddenDeath tile with an item. A Player character takes any
/// item, an Opponent0 character only items whose getitem is ItemAquireType.Both, and other camps
/// none. Execute turns a found tile into a plain move with action phase EnableToMoveWithAttack.
/// </summary>
public class AIStatePhaseFindItemTile : AIStatePhaseState {

    public AIStatePhaseFindItemTile() {}
	public override void InitController (AIStatePhaseController ctrl) {
		base.InitController (ctrl);
	}

	public override void SetState (AIStatePhaseInterface state) {}

	public override void Execute( CharactersAI ai ) 
	{
		Character owner = ai.owner;

		GameMapTile itemTile = FindNearestItemTile (owner);

		if (itemTile != null) 
		{
			// A null target and skill index -1 make this a move with no attack chosen.
			ai.SetMoveTileSkillAIState(itemTile, null, -1);
			ai.SetActionPhase (AIActionPhase.EnableToMoveWithAttack);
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

	protected GameMapTile FindNearestItemTile( Character finder )
	{
		if (finder.effects.HasTakableEffect (SkillEffectType._43_Summon_Restrict_Action	, StatusEffectContainerType.All) ||
			finder.effects.HasTakableEffect (SkillEffectType.Mad_102, StatusEffectContainerType.All) ||
			finder.effects.HasTakableEffect (SkillEffectType._143_Mind_Control, StatusEffectContainerType.All) )
		{
			return null;
		}

		if (!finder.stats.isHpHalfless)
			return null;

		BetterList<TilePoint> moveableTilePoints = AIManager.instance.enableTileBuffer;
		GameMap map = GameStage.currentMap;

		GameCampType finderCampType = finder.camp.campType;
		// Tiles are looked up on the finder's own Y layer.
		int findYPos = finder.assets.tile.indexY;

		// get item by player camp
		if (finderCampType == GameCampType.Player)
		{
			for(int index = moveableTilePoints.size-1; index >= 0; --index)
			{
				TilePoint cord = moveableTilePoints[index];
				GameMapTile tile = GameStage.currentMap.GetMapTileOnTheMap (findYPos, cord.ptA, cord.ptB);

				if( tile.IsEnableToMove() == false )
				{
					continue;
				}

				if (tile.movingType == MovingType.SuddenDeath)
				{
					continue;
				}

				MapItem mapItem = tile.mapItem;

				if( mapItem != null )
				{
					return tile;
				}
			}
		}
		else if( finderCampType == GameCampType.Opponent0 )
		{
			for( int index = moveableTilePoints.size-1; index >= 0; --index )
			{
				TilePoint cord = moveableTilePoints[index];
				GameMapTile tile = GameStage.currentMap.GetMapTileOnTheMap (findYPos, cord.ptA, cord.ptB);

				if( tile == null )
				{
					continue;
				}

				if( tile.IsEnableToMove() == false )
				{
					continue;
				}
				
				if (tile.movingType == MovingType.SuddenDeath)
				{
					continue;
				}

				MapItem mapItem = tile.mapItem;

				if( mapItem == null )
				{
					continue;
				}

				ItemAquireType itemType = (ItemAquireType)mapItem.odata.getitem;

				if( itemType == ItemAquireType.Both )
				{
					return tile;
				}
			}
		}
		// Reached by other camps and when no tile qualifies; Execute then reports IsActed false.
		return null;
	}
}
