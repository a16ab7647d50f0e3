/// <summary>
/// Runs the base SpawningAction spawn only on turn 0 of waves whose number is a multiple of
/// loopStage; for example, loopStage 2 spawns on waves 2, 4 and 6. A loopStage rejected by
/// Global.IsInvalidValue turns spawning off. The field is appended after the base fields and read
/// back in that same position.
/// </summary>
public class WaveSpawningAction : SpawningAction
{
    
    [UnityEngine.SerializeField]
    protected int _loopStage = -1;
    public int loopStage {
        get {
            return _loopStage;
        }
        set {
            _loopStage = value;
        }
    }

    protected override void DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
    {
        // Later turns of a wave do not spawn again.
        if (GameStage.instance.currentTurnNo != 0)
            return;
        if (Global.IsInvalidValue(loopStage))
            return;
        int loop = loopStage;
        if (DungeonDefenseManager.instance.currentWave % loop == 0)
        {
            base.DoSpawn(areaStartPoint, areaEndPoint);
        }
     }

    public override string ExtractionSetupDataToStr()
    {
        string buffer = base.ExtractionSetupDataToStr();
        buffer += GameEventParser.StrdataSpliter(_loopStage.ToString());
        return buffer;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int index = base.SelfSetupData(datas);
        _loopStage = GameEventParser.GetStrTypeInt(datas, index++);
        return 0;
    }
}
