/// <summary>
/// Value type pairing a data id, stage object type and mercenary flag; assignment copies all three.
/// </summary>
public struct preserveSpawnData {
	public int dataid;
	public StageObjectType stageObjType;
	public bool isMercenary ;
}
