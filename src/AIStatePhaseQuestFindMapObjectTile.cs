using UnityEngine;

/// <summary>
/// Quest AI that approaches the nearest attackable map object. It picks the object, then scans the
/// movable tiles in AIManager.enableTileBuffer. For each tile it places the asset there, faces the
/// object and tries the skill slots from the top down. The first tile from which any skill reaches
/// the object ends the scan and keeps the object as the target. Otherwise the tile closest to the
/// object is used. Execute then issues either a skill order or a plain move with the
/// EnableToMoveWithAttack phase.
/// </summary>
public class AIStatePhaseQuestFindMapObjectTile : AIStatePhaseState {
    private Character owner;
    private CharactersAI ownerAi;

    private Character takenTarget;
    private GameMapTile moveToTile;
    /// <summary>
    /// Holds the last slot tested; it is meaningful only when takenTarget is kept.
    /// </summary>
    private int reserveSkillIdx;

    public AIStatePhaseQuestFindMapObjectTile() {
    }

    public override void InitController(AIStatePhaseController ctrl) {
        base.InitController(ctrl);
    }

    public override void SetState(AIStatePhaseInterface state) {
    }


    /// <summary>
    /// The attack branch runs when a target is kept; otherwise moveToTile alone is used. A null result keeps IsActed false.
    /// </summary>
    public override void Execute(CharactersAI ai) {
        ownerAi = ai;
        owner = ai.owner;

        FindNearestMapObjTileMoveRange(owner);

        if (moveToTile != null && takenTarget != null) {
			IsActed = true;
            // The object was found to be in skill range, so the move carries that target and slot.
            ai.SetMoveTileSkillAIState(moveToTile, takenTarget, reserveSkillIdx);
        }
        else if (moveToTile != null) {
			IsActed = true;
            ai.SetMoveTileSkillAIState(moveToTile, null, -1);
            // No skill reaches the object from any buffered tile, so this is a plain approach with
            // the attack phase set for afterwards.
            ai.SetActionPhase(AIActionPhase.EnableToMoveWithAttack);
        }
        else {
            //mapObj 가 모두 죽었으면
            IsActed = false;
        }
    }

    public override bool IsExecuted() {
        return base.IsExecuted();
    }
    /// <summary>
    ///  방어적 미션은 자신의 위치와 관련하여 보호대상을 지킨다. 해당 맵오브젝트의  공격범위에 들어와 있는 오브젝트를 찾아서 타겟팅 한다.
    /// </summary>
    protected void FindNearestMapObjTileMoveRange(Character finder) {
        // Both results are cleared first, so an early return leaves the phase with no action.
        moveToTile = null;
        this.takenTarget = null;

        if (GameStage.instance.mapobjCamp.Count <= 0) {
            return;
        }

        // This local holds the object; the field of the same name is set from it only at the end,
        // and only when it is in range.
        MapObject takenTarget = SearchNearestMapObj(finder);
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
        bool findInRangeMapObjTargetInRange = false;

        int rstDis = int.MaxValue;
        int cmpDis = int.MaxValue;
        int tempY = finder.assets.tile.indexY;
        // ChangeAssetTile and LookAssetTarget move the asset, so the asset tile is saved here and
        // restored at the end.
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

            //몬스터와 맵오브젝트가 위치한 곳에 타일을 잡아서 비교한다.  Defend방식

            //공격 스킬이라고 가정되었다.
            ownerAi.ChangeAssetTile(cmpTile);
            ownerAi.LookAssetTarget(takenTargetTile);
            // Starts at activeSkillCount - 1 and counts down to 0.
            for (int j = owner.activeSkillCount - 1; j >= 0; --j) {
                reserveSkillIdx = j;
                owner.skills.SelectSkill(j);
                Skill executeSkill = owner.skills.currentSkill;

                if (!executeSkill.IsCastableTo(owner, cmpTile, takenTargetTile)) {
                    continue;
                }
                findInRangeMapObjTargetInRange = true;
                break;
            }

            if (findInRangeMapObjTargetInRange) {
                rstTile = cmpTile;
                break;
            }

            cmpDis = cmpTile.GetDistance(takenTargetTile);
            // Ties go to the later-visited tile, which is the lower buffer index.
            if (cmpDis <= rstDis) {
                rstDis = cmpDis;
                rstTile = cmpTile;
            }                
        }

        if (findInRangeMapObjTargetInRange) {
            // The target is kept only when it is in skill range. Fields are cleared at the
            // start of each run.
            this.takenTarget = takenTarget;
        }

        moveToTile = rstTile;
        ownerAi.RollBackAssetTile();
    }

    protected MapObject SearchNearestMapObj(Character finder) {
        int minDis = 0;
        int minCmpDis = int.MaxValue;
        GameMapTile minTile = null;
        GameMapTile cmpTile = null;

        Camp mapobjCamp = GameStage.instance.mapobjCamp;
        GameMapTile finderTile = finder.assets.tile;
        MapObject targetMapObj = null;

        MapObjectPropertyType mopt = MapObjectPropertyType.NoneTarget;
        foreach (MapObject member in mapobjCamp) {
            mopt = (MapObjectPropertyType)member.odata.attacked;

            // The raw attacked value is cast to MapObjectPropertyType. Dead objects and objects
            // typed Monster or NoneTarget are not approached.
            if (member.stats.IsDead() || mopt == MapObjectPropertyType.Monster ||
                mopt == MapObjectPropertyType.NoneTarget) {
                continue;
            }
            cmpTile = member.assets.tile;
            minDis = finderTile.GetDistance(cmpTile);//preSearchingAIUpdateFunc 모든 캐릭터들의 manhanton 가 갱신되었어야한다.
            // The comparison is <=, so on equal distance the object later in the camp wins.
            if (minDis <= minCmpDis) {
                minCmpDis = minDis;
                minTile = cmpTile;
                targetMapObj = member;
            }            
        }

        return targetMapObj;
    }
}
