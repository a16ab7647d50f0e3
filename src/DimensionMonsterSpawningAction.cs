/*
 * Spawns one creature from the opposing team of the current dimension stage after the delay.
 * DoSpawn picks a tile: the start tile when both corners are the same tile, otherwise a random
 * spawnable tile in the rectangle on the start tile's Y layer. It then chooses a direction and
 * uses GameStage's opponentSequence to pick the creature. EditorSpawn can handle the spawn itself.
 * Otherwise the creature is skipped if it is missing or has zero dimension HP, or is spawned as a
 * PVPMonster with both gear LOD flags on, after which the camera may move.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DimensionMonsterSpawningAction : SpawningAction
{
	[UnityEngine.SerializeField]
	protected int _spawinsequence;
	public InventoryCreatureData spawnCharacterItem;

	public int spawinsequence { get { return _spawinsequence; } set { _spawinsequence = value; } }
	
	//---------------------------------- EventAction function override area begin ------------------------------
	public override void Start()
	{
		base.Start();
			
		// Set after base.Start, so every spawn from this action uses PVPMonster whatever the base
		// assigned.
		this._objectType = StageObjectType.PVPMonster;
	}
	
	protected override void UpdateAction()
	{
		currentAccumTime += Time.deltaTime;
	}
	
	protected override bool IsCompletable()
	{
		return currentAccumTime >= delay;
	}
	
	protected override void DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
	{
		if (areaStartPoint == null || areaEndPoint == null)
		{
			return;
		}
		
        // Cleared so that a tile from an earlier spawn is not reused; it stays null if no tile in
        // the area can spawn.
        actualSpawnPoint = null;
		if (areaStartPoint == areaEndPoint)
		{
			actualSpawnPoint = GameStage.currentMap[areaStartPoint.indexY, areaStartPoint.indexZ, areaStartPoint.indexX];
		}
		else
		{
			// Only the start tile's Y layer is scanned. Min and Max let the corners come in any
			// order, e.g. start z5 x2 and end z3 x4 scan z 3 to 5 and x 2 to 4, nine tiles.
			int beginY = areaStartPoint.indexY;
			int beginZ = Math.Min(areaStartPoint.indexZ, areaEndPoint.indexZ);
			int endZ = Math.Max(areaStartPoint.indexZ, areaEndPoint.indexZ);
			int beginX = Math.Min(areaStartPoint.indexX, areaEndPoint.indexX);
			int endX = Math.Max(areaStartPoint.indexX, areaEndPoint.indexX);
			List<GameMapTile> tiles = new List<GameMapTile>();
			for (int z = beginZ; z <= endZ; z++)
			{
                for (int x = beginX; x <= endX; x++)
				{
					if (GameStage.currentMap[beginY, z, x].IsEnableToSpawn())
					{
						tiles.Add(GameStage.currentMap[beginY, z, x]);
					}
				}			
			}
			if (tiles.Count > 0)
			{
				int randomFlagIndex = UnityEngine.Random.Range(0, tiles.Count - 1);
				actualSpawnPoint = tiles[randomFlagIndex];
			}
			
		}

	    //spawn되는 direction을 임의로 지정한다.
	    DirectionType dir = (direction == 8) ? (DirectionType)UnityEngine.Random.Range(0, 7) : (DirectionType)direction;

	    // The default tag is built from the parsed sequence before the next lines overwrite it, so
	    // the tag keeps the script's value.
	    if (tagname == string.Empty)
		{
			tagname = _spawinsequence.ToString();
		}
		
		// When a stage exists, its live opponentSequence replaces the parsed value for both
		// EditorSpawn and the team lookup.
		if( GameStage.instance != null)
			_spawinsequence = GameStage.instance.opponentSequence;
		
		//	Editor에 Direct Spawn 설정시.
		if( EditorSpawn(dir, _spawinsequence) == true )
		{
			return ;
		}
		
		InventoryCreatureData currentInventoryCreatureData = DimensionBreakManager.instance.currentDimensionStageInfo.oppDimensionTeam.GetCreatureDataAt(_spawinsequence);
		if ( currentInventoryCreatureData == null)
		{
			return;
			
		}
		
		// A creature with zero dimension HP is not spawned.
		if (currentInventoryCreatureData.dimensionHp == 0)
		{
			return;
		}
		
        
		// Both LOD flags are set to true for every opponent spawn.
		bool [] defendGearLOD = new bool[2];
		for( int i = 0 ; i < defendGearLOD.Length ; i++)
		{
			defendGearLOD[i] = true;
		}
		GameStage.instance.SpawnObject(_objectType, currentInventoryCreatureData.dataId, actualSpawnPoint, dir, spawnScale, tagname, true,  specialSpawnData, currentInventoryCreatureData, false, defendGearLOD);
		
		if (spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject)
		{
			GameCamera.MoveTo(actualSpawnPoint, 0, 0);
		}
		else if (spawningCameraAction == SpawningCameraActionType.MoveToSpecificTile && cameraPosition)
		{
			GameCamera.MoveTo(cameraPosition, 0, 0);
		}
		
	}
	
	//---------------------------------- SpawningAction function override area end ------------------------------
	
	
	//---------------------------------- Event script parsing area begin ------------------------------
	public override string ExtractionSetupDataToStr()
	{
		string buffer = base.ExtractionSetupDataToStr();
		// Appended after the base fields; SelfSetupData reads it at the same position.
		buffer += GameEventParser.StrdataSpliter(_spawinsequence.ToString());
		return buffer;
	}
	
	public override int SelfSetupData(params string[] datas)
	{
		int index = base.SelfSetupData(datas);
		_spawinsequence = GameEventParser.GetStrTypeInt(datas, index++);
		
		return 0;
	}
	//---------------------------------- Event script parsing area end ------------------------------
    
           
}
