using UnityEngine;

/// <summary>
/// Quest AI that guards the map object with the lowest hp. It picks the living, targetable object
/// with the least hp, then orders a plain move to the movable buffered tile closest to that object
/// by straight distance. Execute reads success from the AI's moveableTile, which this phase does
/// not clear when it returns early.
/// </summary>
public class AIStatePhaseQuestFindProtectMapObjTile : AIStatePhaseState {
    private Character owner;
    private CharactersAI ownerAi;

    public AIStatePhaseQuestFindProtectMapObjTile() {
    }

    public override void InitController(AIStatePhaseController ctrl) {
        base.InitController(ctrl);
    }

    public override void SetState(AIStatePhaseInterface state) {
    }


    public override void Execute(CharactersAI ai) {
        ownerAi = ai;
        owner = ai.owner;

        FindNearestMapObjTileMoveRange(owner);

        if (ownerAi.moveableTile != null) {
            IsActed = true;
        }
        else {
            IsActed = false;
        }
    }

    public override bool IsExecuted() {
        return base.IsExecuted();
    }
    /// <summary>
    /// 공격적 미션은 보호 대상물에 맞춰서 이동하는 것이다.
    /// smallest max 에서 Sort를 하지 않고. for 문 돌면서 작은 최대값을 찾아낸다. 보조스킬 최대값 찾는 것과 동일
    /// </summary>
    protected void FindNearestMapObjTileMoveRange(Character finder) {
        //시설물 전용 Camp : GameStage.instance.mapobjCamp
        if (GameStage.instance.mapobjCamp.Count <= 0) {
            return;
        }

        // The object is chosen by lowest hp, not by distance.
        MapObject takenTarget = SearchLowHpMapObj(finder);
        if (takenTarget == null) {
            return;
        }

        BetterList<TilePoint> enableTilePts = AIManager.instance.enableTileBuffer;
        GameMap gamemap = GameStage.currentMap;

        GameMapTile currentTile = finder.assets.tile;

        GameMapTile rstTile = null;
        GameMapTile cmpTile = null;
        TilePoint actionPt;

        GameMapTile takenTargetTile = takenTarget.assets.tile;

        int rstDis = int.MaxValue;
        int cmpDis = int.MaxValue;
        int tempY = finder.assets.tile.indexY;
        ownerAi.BackUpAssetTile();
        for (int i = enableTilePts.size - 1; i >= 0; i--) {
            actionPt = enableTilePts[i];
            cmpTile = GameStage.currentMap.GetMapTileOnTheMap(tempY, actionPt.ptA, actionPt.ptB);

            if (cmpTile == null) {
                continue;
            }
            if (!cmpTile.IsEnableToMove()) {
                continue;
            }

            cmpDis = cmpTile.GetDistance(takenTargetTile);
            // Ties go to the later-visited tile, which is the lower buffer index.
            if (cmpDis <= rstDis) {
                rstDis = cmpDis;
                rstTile = cmpTile;
            }
        }

        // rstTile is null when no buffered tile can be entered, and that null is passed in the
        // order.
        ownerAi.SetMoveTileSkillAIState(rstTile, null, -1);

        ownerAi.RollBackAssetTile();
    }

    protected MapObject SearchLowHpMapObj(Character finder) {
        int minDis = 0;
        int minCmpDis = int.MaxValue;
        MapObject targetMapObj = null;

        Camp mapobjCamp = GameStage.instance.mapobjCamp;
        MapObjectPropertyType mopt = MapObjectPropertyType.NoneTarget;
        foreach (MapObject mapObj in mapobjCamp) {
            mopt = (MapObjectPropertyType)mapObj.odata.attacked;

            // The raw attacked value is cast to MapObjectPropertyType. Dead objects and objects
            // typed Monster or NoneTarget are not chosen.
            if (mapObj.stats.IsDead() || mopt == MapObjectPropertyType.Monster ||
                mopt == MapObjectPropertyType.NoneTarget) {
                continue;
            }
            minDis = mapObj.stats.hp;
            // minDis holds the object's hp here. The comparison is >=, so on equal hp the object
            // later in the camp wins.
            if (minCmpDis >= minDis) {
                minCmpDis = minDis;
                targetMapObj = mapObj;
            }
        }
        return targetMapObj;
    }
}
