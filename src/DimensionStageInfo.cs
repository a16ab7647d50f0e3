/// <summary>
/// Holds one stage of a dimension run (stage number, dungeon id, continue and clear flags) and the
/// opponent team for that stage. SetData replaces all three parts and clears the new-stage flag.
/// UpdateClearInfo then records the battle result.
/// </summary>
public class DimensionStageInfo
{
	public bool isNeedToNewStageDirection;
	private Data _internalData = new Data();
	public Data internalData
	{
		get { return this._internalData; }
	}
	public int stageNo
	{
		get { return this._internalData.stageNo; }
	}
	public int dungeonId
	{
		get { return this._internalData.dungeonId; }
	}
	public bool isContinue
	{
		get { return this._internalData.isContinue; }
	}
	public bool isClear
	{
		get { return this._internalData.isClear; }
	}
	public bool isFinalStage
	{
		// Only stage 10 counts as final: stageNo 10 gives true, while 9 or 11 give false.
		get { return this._internalData.stageNo == 10; }
	}

	public DungeonData dungeonData
	{
		// The lookup runs on every read and is not cached.
		get { return DungeonDataManager.GetData(this._internalData.dungeonId); }
	}

	private DimensionMonsterManager _oppDimensionTeam = new DimensionMonsterManager();
	public DimensionMonsterManager oppDimensionTeam
	{
		get { return this._oppDimensionTeam; }
	}

	public void SetData(Data data, PVPMonsterManager.Data dimensionTeamData, DimensionMonsterManager.StatData dimensionTeamStatData)
	{
		this._internalData = data;
		this._oppDimensionTeam.SetData(dimensionTeamData);
		// This must follow SetData, because stat records are matched against creatures that are
		// already loaded.
		this._oppDimensionTeam.SetStatData(dimensionTeamStatData);

		isNeedToNewStageDirection = false;
	}
	public void UpdateClearInfo(bool isWin)
	{
		// isContinue is left as it is.
		this._internalData.isClear = isWin;
	}

	public class Data
	{
		public int stageNo;
		public int dungeonId;
		public bool isContinue;
		public bool isClear; 
	}
}
