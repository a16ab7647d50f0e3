/*
 * Moves the character toward one fixed map tile, given by name or as a tile object. Execute
 * unlocks all tiles for the search and locks them again afterwards. On a hit it orders a plain
 * move and sets the phase to EnableToMoveWithAttack. If the target is within the moving range by
 * path, only the target tile itself is accepted; otherwise the movable buffered tile that gets
 * closest to the target by path is chosen.
 */
using UnityEngine;

/// <summary>
/// 특정 명시 된 타일 위치로 이동
/// 현재 게임 내 이동 가능성 점검
/// 이미 이동했다면 또 다시 이동하지 않음(??)
/// 도달 할 수 없다면 인접한 가장 가까운 타일
/// </summary>
public class AIStatePhaseFindTargetTile : AIStatePhaseState {

    private Character owner;
    private CharactersAI ai;

    private GameMapTile targetTile;

    public AIStatePhaseFindTargetTile(string tileString) {        
        // The tile is looked up once, on the map that is current when the phase is built.
        targetTile = GameStage.currentMap.GetMapTileOnTheMap(tileString);     
    }

    public AIStatePhaseFindTargetTile(GameMapTile tile) {
        targetTile = tile;
    }

    public override void Execute(CharactersAI ai) {
        owner = ai.owner;
        this.ai = ai;

        GameMapTile enableTile = null;

        // The lookup runs between the unlock and the lock, so the search sees every tile as
        // unlocked.
        AIManager.instance.UnLockWholeTiles();
        enableTile = FindTargetTile();
        AIManager.instance.LockWholeTiles();

        if (enableTile != null) {
            // A null target with skill index -1 orders a move with no skill.
            ai.SetMoveTileSkillAIState(enableTile, null, -1);

            ai.SetActionPhase(AIActionPhase.EnableToMoveWithAttack);
			IsActed = true;
        }
        else {
            IsActed = false;
        }
    }

    //원본에서. 최댜 무빙 레인지 안에 있는 코랩으로 타겟 지형 변화 경로 -2 방법 사용
    protected GameMapTile FindTargetTile() {
        if (targetTile == null) {
            return null;
        }

        BetterList<TilePoint> tilePts = AIManager.instance.enableTileBuffer;
        // Either branch yields the tile the owner currently stands on.
        GameMapTile currentTile = (owner.orgPositionTile.IsEqualTile(owner.assets.tile)) ? owner.orgPositionTile : owner.assets.tile;

        ai.BackUpAssetTile();

        GameMap gamemap = GameStage.currentMap;
        GameMapTile rstTile = null;

        int rstLast = currentTile.GetDistanceWithPath(targetTile);
        // Example: with movingRange 4, a path distance of 3 means only the target tile is
        // accepted, while a path distance of 6 means the scan looks for the nearest approach tile.
        bool isTargetEnablePath = rstLast <= owner.data.movingRange;

        for (int i = tilePts.size - 1; i >= 0; i--) {
            // Buffered points are read on the target tile's layer, indexY.
            GameMapTile selectTile = gamemap.GetMapTileOnTheMap(targetTile.indexY, tilePts[i].ptA, tilePts[i].ptB);

            if (ai.IsSkipTile(selectTile)) {
                continue;
            }

            if (isTargetEnablePath) {
                // If the target tile is missing from the buffer or cannot be entered, rstTile
                // stays null and the phase reports no action.
                if (!selectTile.IsEqualTile(targetTile)) {
                    continue;
                }
                if (!selectTile.IsEnableToMove()) {
                    continue;
                }
                rstTile = selectTile;
                break;
            }
            else {
                if (currentTile.IsEqualTile(selectTile)) {
                    continue;
                }
                if (!selectTile.IsEnableToMove()) {
                    continue;
                }
                int temp = targetTile.GetDistanceWithPath(selectTile);
                // rstLast starts as the current tile's path distance, so a chosen tile is always
                // strictly closer than standing still. On a tie, the tile found first (the higher
                // buffer index) is kept.
                if (temp >= rstLast) {
                    continue;
                }
                rstTile = selectTile;
                rstLast = temp;
            }
        }

        ai.RollBackAssetTile();
        return rstTile;
    }
}
