using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Event action that puts a stage object on the map when it starts: on a tile picked at random
/// among the spawnable tiles of the area between two corner tiles. Subclasses choose what is
/// spawned (PVP teams, dimension teams, waves) by overriding DoSpawn.
/// </summary>
public class SpawningAction : EventAction
{
	#region Variable

	/// <summary>
	/// Kind of object spawned; subclasses set it in Start.
	/// </summary>
	[SerializeField]
	protected StageObjectType _objectType = StageObjectType.Monster;

	/// <summary>
	/// Data id of the object that the base DoSpawn spawns.
	/// </summary>
	[SerializeField]
	protected int objectId = 0;

	[SerializeField]
	protected GameMapTile areaStartPoint = null;
	[SerializeField]
	protected GameMapTile areaEndPoint = null;

	/// <summary>
	/// DirectionType value; 8 means a random direction.
	/// </summary>
	[SerializeField]
	protected int direction = 0;

	[SerializeField]
	protected float spawnScale = 1f;

	[SerializeField]
	protected string tagname = string.Empty;

	[SerializeField]
	protected SpawningCameraActionType spawningCameraAction = SpawningCameraActionType.None;

	[SerializeField]
	protected GameMapTile cameraPosition = null;

	/// <summary>
	/// When set, the object named by objectId is spawned in place of the team member of the
	/// subclass (map tests without game data).
	/// </summary>
	[SerializeField]
	protected bool isEditorSpawn = false;

	protected SpawnContainerAdditionalData specialSpawnData = null;

	/// <summary>
	/// The tile the object was put on; null when the area had no spawnable tile.
	/// </summary>
	protected GameMapTile actualSpawnPoint = null;

	// 스크립트에서 읽은 타일 텍스트
	private string areaStartPointData = string.Empty;
	private string areaEndPointData = string.Empty;
	private string cameraPositionData = string.Empty;

	#endregion // Variable

	#region Property

	public StageObjectType objectType { get { return _objectType; } }

	public GameMapTile spawnedTile { get { return actualSpawnPoint; } }

	#endregion // Property

	#region Action

	public override void Start()
	{
		base.Start();
	}

	public override void ExecuteAction()
	{
		base.ExecuteAction();

		ResolveTiles();
		DoSpawn(areaStartPoint, areaEndPoint);
	}

	/// <summary>
	/// Spawns objectId of _objectType on a random spawnable tile of the area.
	/// </summary>
	protected virtual void DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
	{
		if (areaStartPoint == null || areaEndPoint == null)
			return;

		actualSpawnPoint = PickSpawnTile(areaStartPoint, areaEndPoint);
		if (actualSpawnPoint == null)
			return;

		DirectionType spawnDirection = GetSpawnDirection();

		if (GameStage.instance == null)
			return;

		GameStage.instance.SpawnObject(_objectType, objectId, actualSpawnPoint, spawnDirection, spawnScale, tagname, true, specialSpawnData);

		MoveCamera();
	}

	/// <summary>
	/// With isEditorSpawn set, spawns objectId in place of the member at sequence and returns
	/// true; otherwise returns false and the subclass spawns its own object.
	/// </summary>
	protected bool EditorSpawn(DirectionType spawnDirection, int sequence)
	{
		if (isEditorSpawn == false)
			return false;

		if (GameStage.instance == null || actualSpawnPoint == null || Global.IsInvalidValue(objectId))
			return true;

		string tag = string.IsNullOrEmpty(tagname) ? sequence.ToString() : tagname;
		GameStage.instance.SpawnObject(_objectType, objectId, actualSpawnPoint, spawnDirection, spawnScale, tag, true, specialSpawnData);

		MoveCamera();
		return true;
	}

	/// <summary>
	/// A one-tile area gives that tile; a larger area a random spawnable tile of the start
	/// tile's layer, or null when there is none.
	/// </summary>
	protected GameMapTile PickSpawnTile(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
	{
		if (areaStartPoint == areaEndPoint)
			return GameStage.currentMap[areaStartPoint.indexY, areaStartPoint.indexZ, areaStartPoint.indexX];

		int y = areaStartPoint.indexY;
		int zMin = Mathf.Min(areaStartPoint.indexZ, areaEndPoint.indexZ);
		int zMax = Mathf.Max(areaStartPoint.indexZ, areaEndPoint.indexZ);
		int xMin = Mathf.Min(areaStartPoint.indexX, areaEndPoint.indexX);
		int xMax = Mathf.Max(areaStartPoint.indexX, areaEndPoint.indexX);
		List<GameMapTile> candidates = new List<GameMapTile>();

		for (int z = zMin; z <= zMax; ++z)
		{
			for (int x = xMin; x <= xMax; ++x)
			{
				if (GameStage.currentMap[y, z, x].IsEnableToSpawn() == true)
					candidates.Add(GameStage.currentMap[y, z, x]);
			}
		}

		if (candidates.Count == 0)
			return null;

		return candidates[Random.Range(0, candidates.Count)];
	}

	protected DirectionType GetSpawnDirection()
	{
		return (DirectionType)(direction == 8 ? Random.Range(0, 7) : direction);
	}

	protected void MoveCamera()
	{
		if (spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject && actualSpawnPoint != null)
			GameCamera.MoveTo(actualSpawnPoint);
		else if (spawningCameraAction == SpawningCameraActionType.MoveToSpecificTile && cameraPosition != null)
			GameCamera.MoveTo(cameraPosition);
	}

	#endregion // Action

	#region Event script parsing

	/// <summary>
	/// Base fields after those of EventAction: object type, object id, area start, area end
	/// (tiles as the map's tile text), direction, scale, tag, camera action, camera tile.
	/// </summary>
	public override string ExtractionSetupDataToStr()
	{
		string buffer = base.ExtractionSetupDataToStr();

		buffer += GameEventParser.StrdataSpliter(_objectType.ToString());
		buffer += GameEventParser.StrdataSpliter(objectId.ToString());
		buffer += GameEventParser.StrdataSpliter(TileToStr(areaStartPoint, areaStartPointData));
		buffer += GameEventParser.StrdataSpliter(TileToStr(areaEndPoint, areaEndPointData));
		buffer += GameEventParser.StrdataSpliter(direction.ToString());
		buffer += GameEventParser.StrdataSpliter(spawnScale.ToString(CultureInfo.InvariantCulture));
		buffer += GameEventParser.StrdataSpliter(tagname);
		buffer += GameEventParser.StrdataSpliter(((int)spawningCameraAction).ToString());
		buffer += GameEventParser.StrdataSpliter(TileToStr(cameraPosition, cameraPositionData));

		return buffer;
	}

	/// <summary>
	/// Reads the fields in the order ExtractionSetupDataToStr writes them and returns the index
	/// of the first field of the subclass.
	/// </summary>
	public override int SelfSetupData(params string[] datas)
	{
		int index = base.SelfSetupData(datas);

		string typeValue = GameEventParser.GetStrDataCheck(datas, index++);
		if (typeValue != null)
			_objectType = GameEventParser.GetStageObjectType(typeValue);

		objectId = GameEventParser.GetStrTypeInt(datas, index++);
		areaStartPointData = GameEventParser.GetStrDataCheckWithEmpty(datas, index++);
		areaEndPointData = GameEventParser.GetStrDataCheckWithEmpty(datas, index++);
		direction = GameEventParser.GetStrTypeInt(datas, index++);

		float scale;
		string scaleValue = GameEventParser.GetStrDataCheck(datas, index++);
		spawnScale = (scaleValue != null && float.TryParse(scaleValue, NumberStyles.Float, CultureInfo.InvariantCulture, out scale)) ? scale : 1f;

		tagname = GameEventParser.GetStrDataCheckWithEmpty(datas, index++);
		spawningCameraAction = (SpawningCameraActionType)GameEventParser.GetStrTypeInt(datas, index++);
		cameraPositionData = GameEventParser.GetStrDataCheckWithEmpty(datas, index++);

		return index;
	}

	/// <summary>
	/// Tiles read from a script are found on the current map when the action starts.
	/// </summary>
	private void ResolveTiles()
	{
		if (areaStartPoint == null)
			areaStartPoint = StrToTile(areaStartPointData);
		if (areaEndPoint == null)
			areaEndPoint = StrToTile(areaEndPointData);
		if (cameraPosition == null)
			cameraPosition = StrToTile(cameraPositionData);
	}

	private static string TileToStr(GameMapTile tile, string text)
	{
		if (string.IsNullOrEmpty(text) == false || tile == null)
			return text ?? string.Empty;

		return tile.name;
	}

	private static GameMapTile StrToTile(string text)
	{
		if (string.IsNullOrEmpty(text) || GameStage.currentMap == null)
			return null;

		return GameStage.currentMap.FindTileWithText(text);
	}

	#endregion // Event script parsing
}
