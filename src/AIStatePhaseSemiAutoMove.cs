/// <summary>
/// Moves a character toward a requested tile by choosing, from AIManager's shared candidate buffer,
/// a free tile it can move onto that equals the requested tile or is nearest to it. It hands that
/// tile to the AI as a move with no target and no skill, and sets the action phase to
/// EnableToMoveWithAttack.
/// </summary>
public class AIStatePhaseSemiAutoMove : AIStatePhaseState
{
	Character			owner;
	CharactersAI		mai;
	/// <summary>
	/// Used only for comparison; the character reaches it only when it appears among the candidate
	/// tiles.
	/// </summary>
	GameMapTile			targetMoveToTile;

	public AIStatePhaseSemiAutoMove ( GameMapTile maptile )
	{
		targetMoveToTile	= maptile;
	}


	#region AIStatePhaseController
	public override void InitController ( AIStatePhaseController ctrl )
	{
		base.InitController( ctrl );
	}
	public override void SetState ( AIStatePhaseInterface state ){}
	#endregion


	public override void Execute ( CharactersAI getAi )
	{
		IsActed = false;

		mai						= getAi;
		owner					= mai.owner;

		GameMap gmap			= GameStage.currentMap;
		BetterList<TilePoint> tilelist = AIManager.instance.enableTileBuffer;

		if( FindMoveToTile( gmap, tilelist ) )
			IsActed				= true;
	}

	public override bool IsExecuted ()
	{
		return base.IsExecuted ();
	}


	// 지정 타일로 이동하는 판단
	private bool FindMoveToTile ( GameMap map, BetterList<TilePoint> tilelist )
	{
		int y				= owner.assets.tile.indexY;

		GameMapTile findtile = null;
		int mindist			= int.MaxValue;

		// Scans backward, and ties use >=, so a lower index replaces an equal distance. Example:
		// indices 5 and 2 both at distance 3, and index 2 wins.
		for( int i = tilelist.size - 1; i >= 0; --i )
		{
			// Every candidate is looked up on the owner's current row y.
			GameMapTile curtargettile = map.GetMapTileOnTheMap( y, tilelist[i].ptA, tilelist[i].ptB );
			// Skipped tiles, tiles holding a character, and tiles the owner can't move onto are
			// never chosen.
			if( mai.IsSkipTile( curtargettile ) )
				continue;

			if( curtargettile.HasCharacterIgnoreItem )
				continue;

			if( ! curtargettile.IsEnableMovingType( owner ) )
				continue;

			// An exact match ends the scan at once.
			if( targetMoveToTile.IsEqualTile( curtargettile ) )
			{
				findtile		= curtargettile;
				break;
			}

			int dist			= targetMoveToTile.GetDistance( curtargettile, false );
			if( mindist >= dist )
			{
				findtile		= curtargettile;
				mindist			= dist;
			}
		}

		if( findtile != null )
		{
			// A null target with skill index -1 makes this a pure move.
			mai.SetMoveTileSkillAIState( findtile, null, -1 );
			mai.SetActionPhase( AIActionPhase.EnableToMoveWithAttack );
			return true;
		}


		// False when the buffer is empty or every candidate was filtered out.
		return false;
	}
}
