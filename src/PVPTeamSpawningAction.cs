/*
 * Spawns one of the player's own PVP creatures at a tile chosen from a rectangular map area, then
 * can move the camera to it. DoSpawn picks the tile, resolves direction and tag, and replaces the
 * serialized sequence with the stage's playerSequence. It then looks up that creature in the
 * player's PVP team and passes it, with its option record's soul-gear flag, to
 * GameStage.instance.SpawnObject. UpdateAction and IsCompletable form a timer that ends once delay
 * has elapsed. The sequence is serialized after the base fields and read back from the same index.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPTeamSpawningAction : SpawningAction
{
	[SerializeField]
	protected int	_spawinsequence;
	public int			spawinsequence { get { return _spawinsequence; } set { _spawinsequence = value;} }

	public InventoryCreatureData	spawnCharacterItem;

	public override void Start()
	{
		base.Start();
		_objectType = StageObjectType.Player;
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
	
		// Reset so an earlier spawn's tile is not reused; if no tile below is spawnable, it
		// remains null.
		actualSpawnPoint    = null;
	
		if (areaStartPoint  == areaEndPoint)
		{
			actualSpawnPoint = GameStage.currentMap[areaStartPoint.indexY, areaStartPoint.indexZ, areaStartPoint.indexX];
		}
		else
		{
			// Only the start tile's layer is scanned. Example: start (z 0, x 4) and end (z 1, x 2)
			// give z 0 to 1 and x 2 to 4, six tiles, and each tile passing IsEnableToSpawn is a
			// candidate for the random pick.
			int	              y		= areaStartPoint.indexY;
			int					zMin	= Mathf.Min(areaStartPoint.indexZ,	areaEndPoint.indexZ);	// order by low-high for consistency
			int					zMax	= Mathf.Max(areaStartPoint.indexZ,	areaEndPoint.indexZ);	// order by low-high for consistency
			int					xMin	= Mathf.Min(areaStartPoint.indexX,	areaEndPoint.indexX);	// order by low-high for consistency
			int					xMax	= Mathf.Max(areaStartPoint.indexX,	areaEndPoint.indexX);	// order by low-high for consistency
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
				
		// A direction value of 8 draws Random.Range(0, 7), an integer 0 through 6; other values
		// are cast directly.
		DirectionType 			spawnDirection = (DirectionType)(direction == 8 ? Random.Range(0, 7) : direction);

		// The default tag is built from the serialized sequence, before the stage's playerSequence
		// replaces it on the next step.
		if (tagname == string.Empty)
			tagname = _spawinsequence.ToString();

		if (GameStage.instance != null)
			this._spawinsequence = GameStage.instance.playerSequence;

		// If EditorSpawn handles the spawn, the team lookup and real spawn are skipped.
		if (EditorSpawn(spawnDirection, this._spawinsequence))
			return;

		// your team
		InventoryCreatureData sender_own = PVPManager.instance.myPVPTeam.GetCreatureDataAt(this._spawinsequence);

		if (sender_own == null)
			return;

		// The creature's option record supplies isShowSoulGear, which is passed to SpawnObject.
		CreatureOption	charOpt	= CreatureOptionManager.instance.GetCreatureOption(sender_own.dataId);

		GameStage.instance.SpawnObject(_objectType, sender_own.dataId, actualSpawnPoint, spawnDirection, spawnScale, tagname, true, specialSpawnData, sender_own, false, charOpt.isShowSoulGear, true);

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

		this._spawinsequence = GameEventParser.GetStrTypeInt(datas , dataIndex++);

		return 0;
	}

}
