/*
 * Quest AI that walks toward a map item. It finds the nearest living item by straight distance. It
 * then scans the movable tiles in AIManager.enableTileBuffer on the finder's layer and returns the
 * first one that holds an item, or else the one nearest to the chosen item. If no buffered tile
 * can be entered, it falls back to the item's own tile.
 */
using UnityEngine;

/// -------------------------------------
/// aggro up 아이템 QuestAI
/// -------------------------------------
public class AIStatePhaseQuestFindItemTile : AIStatePhaseState {
    
    public AIStatePhaseQuestFindItemTile() {

    }

    public override void InitController(AIStatePhaseController ctrl) {
        base.InitController(ctrl);
    }

    public override void SetState(AIStatePhaseInterface state) {
    }


    public override void Execute(CharactersAI ai) {
        Character finader = ai.owner;
        
        GameMapTile tile = FindNearestItemTile(finader);
        if (tile != null) {
            IsActed = true;
            // A null target with skill index -1 orders a move with no skill.
            ai.SetMoveTileSkillAIState(tile, null, -1);
        }
        else {
			IsActed = false;
        }
    }

    public override bool IsExecuted() {
        return base.IsExecuted();
    }
 
    protected GameMapTile FindNearestItemTile(Character finder) {

        BetterList<TilePoint> enableTilePts = AIManager.instance.enableTileBuffer;
        GameMap gameMap = GameStage.currentMap;

        GameMapTile currentTile = finder.assets.tile;

        GameMapTile cmpTile = null;
        GameMapTile itemMapTile = null;
        GameMapTile nearestMoveTile = null;

        TilePoint actionPt;

        int tempY = finder.assets.tile.indexY;
        int rstDis;
        int tempDis;

        var allList = GameStage.instance.items;
        rstDis = int.MaxValue;
        foreach (MapItem mapItem in allList) {
            // Null entries and dead items are skipped.
            if (mapItem == null || mapItem.stats.IsDead()) {
                continue;
            }
            cmpTile = mapItem.assets.tile;
            tempDis = currentTile.GetDistance(cmpTile);

            // The comparison is >=, so on equal distance the item later in the list wins.
            if (rstDis >= tempDis) {
                rstDis = tempDis;
                itemMapTile = cmpTile;
            }
        }

        if (itemMapTile == null) {
            return null;
        }


        tempDis = int.MaxValue;
        rstDis = int.MaxValue;
        for (int i = enableTilePts.size - 1; i >= 0; i--) {
            actionPt = enableTilePts[i];
            cmpTile = GameStage.currentMap.GetMapTileOnTheMap(tempY, actionPt.ptA, actionPt.ptB);

            if (cmpTile == null) {
                continue;
            }
            if (!cmpTile.IsEnableToMove()) {
                continue;
            }
            // Returns at once on any tile holding an item, not only the chosen nearest item.
            if (cmpTile.mapItem) {
                return cmpTile;
            }

            tempDis = cmpTile.GetDistance(itemMapTile);
            // Ties go to the later-visited tile; because the scan runs downward, that is the lower
            // buffer index.
            if (rstDis >= tempDis) {
                rstDis = tempDis;
                nearestMoveTile = cmpTile;
            }
        }

        if (nearestMoveTile != null) {
            return nearestMoveTile;
        }

        // The fallback tile may lie outside the buffered move range.
        return itemMapTile;
    }
}
