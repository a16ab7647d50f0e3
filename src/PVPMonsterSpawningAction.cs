/*
 * Spawns an opponent creature for a PVP stage at a tile chosen from a rectangular map area, then
 * can move the camera to it. DoSpawn picks the tile, resolves the spawn direction and tag, and
 * replaces the serialized sequence with the stage's opponentSequence. It then looks up that
 * creature in the opponent's PVP team and passes it to GameStage.instance.SpawnObject.
 * UpdateAction and IsCompletable act as a plain timer that finishes once delay has elapsed. The
 * sequence is written after the base setup fields and read back from the same position.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPMonsterSpawningAction : SpawningAction
{
	[SerializeField]
	protected int	_spawinsequence;
	public int		spawinsequence { get { return _spawinsequence; } set { _spawinsequence = value; } }

	public InventoryCreatureData		spawnCharacterItem;

	public override void Start()
	{
		base.Start();
		_objectType = StageObjectType.PVPMonster;
	}

	protected	override void	UpdateAction()
	{
		currentAccumTime   += Time.deltaTime;
	}

	protected	override bool	IsCompletable()
	{
		return	currentAccumTime >= delay;
	}

	protected	override void	DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
	{
		if (areaStartPoint  == null ||
			areaEndPoint	== null)
			return;
	
		// Cleared first so a tile from an earlier spawn is not reused; if no tile in the area
		// qualifies below, it stays null.
		actualSpawnPoint    = null;
	
		if (areaStartPoint  == areaEndPoint)
		{
			actualSpawnPoint = GameStage.currentMap[areaStartPoint.indexY, areaStartPoint.indexZ, areaStartPoint.indexX];
		}
		else
		{
			// Only the start tile's layer is searched. Example: start (z 2, x 1) and end (z 0, x
			// 3) give z 0 to 2 and x 1 to 3, so nine tiles are scanned, and those passing
			// IsEnableToSpawn become candidates.
			int			y		= areaStartPoint.indexY;
			int			zMin	= Mathf.Min(areaStartPoint.indexZ,	areaEndPoint.indexZ);	// order by low-high for consistency
			int			zMax	= Mathf.Max(areaStartPoint.indexZ,	areaEndPoint.indexZ);	// order by low-high for consistency
			int			xMin	= Mathf.Min(areaStartPoint.indexX,	areaEndPoint.indexX);	// order by low-high for consistency
			int			xMax	= Mathf.Max(areaStartPoint.indexX,	areaEndPoint.indexX);	// order by low-high for consistency
			List<GameMapTile>	candidates		= new List<GameMapTile>();

			for (int z = zMin; z <= zMax; ++z)
			{
				for (int x = xMin; x <= xMax; ++x)
				{
					if (GameStage.currentMap[y,z,x].IsEnableToSpawn() == true)
					{
						candidates.Add(GameStage.currentMap[y, z, x]);
					}
				}
			}
				
			if (candidates.Count > 0)
			{
				int	select	= Random.Range(0, candidates.Count);

				GameMapTile temp = candidates[select];

				actualSpawnPoint = temp;
			}
		}
				
		// A direction of 8 draws Random.Range(0, 7), an integer from 0 through 6; any other value
		// is cast as given.
		DirectionType 			spawnDirection = (DirectionType)(direction == 8 ? Random.Range(0, 7) : direction);
	
		// The default tag uses the sequence as serialized, before the next step overwrites it with
		// the stage's opponentSequence.
		if (tagname == string.Empty)
			tagname = _spawinsequence.ToString();

		if (GameStage.instance != null)
			this._spawinsequence = GameStage.instance.opponentSequence;
		
		// When EditorSpawn reports that it handled the spawn, the team lookup and the real spawn
		// are skipped.
		if (EditorSpawn(spawnDirection, this._spawinsequence))
			return;

		InventoryCreatureData sender_opp_own = PVPManager.instance.oppPVPTeam.GetCreatureDataAt(this._spawinsequence);

		if (sender_opp_own == null)
			return;

		// Both flags are set to true and passed to SpawnObject.
		bool[] showSkill	= new bool[2];

		for ( int i = 0; i < showSkill.Length; ++i)
			showSkill[i]	= true;

		GameStage.instance.SpawnObject(this._objectType, sender_opp_own.dataId, actualSpawnPoint, spawnDirection, spawnScale, tagname, true, specialSpawnData, sender_opp_own, false, showSkill, true);

		if (spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject)
			GameCamera.MoveTo(actualSpawnPoint);
		else if (spawningCameraAction ==SpawningCameraActionType.MoveToSpecificTile && cameraPosition) 
			GameCamera.MoveTo(cameraPosition);
	}

//////////////////////////////////	< Data Setting >	//////////////////////////////////

	public override string ExtractionSetupDataToStr() 
	{
		string resultData = base.ExtractionSetupDataToStr();

		resultData += GameEventParser.StrdataSpliter(this._spawinsequence.ToString());

		return resultData;
	}

	public override int SelfSetupData(params string[] datas)
	{
		int dataIndex = base.SelfSetupData(datas);
		this._spawinsequence = GameEventParser.GetStrTypeInt(datas, dataIndex++);

		return 0;
	}

}
