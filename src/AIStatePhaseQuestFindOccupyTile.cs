/*
 * Quest AI for occupation maps. It picks the nearest occupation tile on the finder's layer that
 * its camp does not own. If any movable buffered tile is such a tile, it moves straight there.
 * Otherwise it collects the buffered tiles nearest to the chosen tile, along with every (tile,
 * enemy, skill) option that reaches an opposing unit, and issues the attack option closest to
 * those tiles, or a plain move when there is none. Execute reads success from the AI's
 * moveableTile.
 */
using UnityEngine;

/// <summary>
///  점령지역을 찾아가서 공격한다.
/// 자신과 가장 가까운 지역을 찾아간다.
/// </summary>
public class AIStatePhaseQuestFindOccupyTile : AIStatePhaseState {
    private Character owner;
    private CharactersAI ownerAi;

    private int reserveSkillIdx;

    public AIStatePhaseQuestFindOccupyTile() {
    }

    public override void InitController(AIStatePhaseController ctrl) {
        base.InitController(ctrl);
    }

    public override void SetState(AIStatePhaseInterface state) {
    }


    public override void Execute(CharactersAI ai) {
        ownerAi = ai;
        owner = ai.owner;

        FindNearestOccupyTileMoveRange(owner);

        // This method does not clear moveableTile, so an early return leaves whatever value it
        // already held.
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

    protected void FindNearestOccupyTileMoveRange(Character finder) {

        GameMap gamemap = GameStage.currentMap;
        // Stops early when the finder's layer has no occupation tiles.
        if (gamemap.occupyTiles[finder.assets.tile.indexY].Count == 0) {
            return;
        }

        BetterList<TilePoint> enableTilePts = AIManager.instance.enableTileBuffer;

        GameMapTile rstTile = null;
        GameMapTile cmpTile = null;
        TilePoint actionPt;
        GameMapTile takenTile = SearchNearestOccupyTile(finder);

        if (takenTile == null) {
            return;
        }

        BetterList<GameMapTile> prevCheckTiles = new BetterList<GameMapTile>();
        BetterList<SetFindTarget> attackTargets = new BetterList<SetFindTarget>();
        int rstDis = int.MaxValue;
        int cmpDis = int.MaxValue;
        bool prevSkipTiles = false;
        int tempY = finder.assets.tile.indexY;
        SetFindTarget stfTemp;
        for (int i = enableTilePts.size - 1; i >= 0; i--) {
            actionPt = enableTilePts[i];            
            cmpTile = gamemap.GetMapTileOnTheMap(tempY, actionPt.ptA, actionPt.ptB);

            if (cmpTile == null) {
                continue;
            }
            if (!cmpTile.IsEnableToMove()) {
                continue;
            }   
            //적 진영 occupy 
            if (cmpTile.forOccupation) {
                // Tiles the finder's camp already owns are skipped. The first movable occupation
                // tile of another camp ends the scan.
                if (cmpTile.occupyType == finder.camp.campType) {
                    continue;
                }
                prevSkipTiles = true;
                break;
            }

            if (takenTile != null) {
               
                cmpDis = takenTile.GetDistance(cmpTile);

                // Only tile sets at distance 1 build up. Example: A at 3 is added, then B at 3
                // clears the list to [B], then C at 1 gives [B, C], and D at 1 gives [B, C, D].
                if (cmpDis <= rstDis) {
                    rstDis = cmpDis;     
                    if(rstDis != 1) {
                        prevCheckTiles.Clear();
                    }
                    prevCheckTiles.Add(cmpTile);
                }
            }
            
            // Opponent0 looks for targets in the player camp and Player looks in the opponent
            // camp; other camps collect no attack options.
            if(finder.camp.campType == GameCampType.Opponent0) {     //몬스터 영역 아군 = opponent0  
                Camp pCamp = GameStage.instance.playerCamp;
                foreach (Character member in pCamp) {
                    if (FindTargetNoCoditionWithSkill(finder, member, cmpTile)) {
                        // stfTemp is filled field by field before any assignment, so it is a
                        // struct, and each Add stores a copy.
                        stfTemp.moveToTile = cmpTile;
                        stfTemp.targetCreature = member;
                        stfTemp.skillIdx = reserveSkillIdx;
                        attackTargets.Add(stfTemp);
                        continue;
                    }
                }
            }
            else if (finder.camp.campType == GameCampType.Player) {
                Camp oCamp = GameStage.instance.opponentCamp;
                foreach (Character member in oCamp) {
                    if (FindTargetNoCoditionWithSkill(finder, member, cmpTile)) {
                        stfTemp.moveToTile = cmpTile;
                        stfTemp.targetCreature = member;
                        stfTemp.skillIdx = reserveSkillIdx;
                        attackTargets.Add(stfTemp);
                        continue;
                    }
                }
            }
        }

        // The break left cmpTile on the occupation tile that was found, so the move goes there
        // directly.
        if (prevSkipTiles) {
            prevCheckTiles.Release();
            attackTargets.Release();
            prevCheckTiles = null;
            attackTargets = null;
            ownerAi.SetMoveTileSkillAIState(cmpTile, null, -1);
            return;
        }

        stfTemp = new SetFindTarget();
        int minDis = 0;
        rstDis = int.MaxValue;
        bool isDirectMoveToSkillCastTile = false;
        // With no attack options, the move goes to the last near tile, with target null and skill
        // index 0 from the fresh struct. Otherwise, an option replaces the stored one when its
        // cast tile is no farther from a near tile than the best distance so far. Once that
        // distance is 1 or less, the scan stops after the current near tile.
        for (int i = 0; i < prevCheckTiles.size; ++i) {
            if (attackTargets.size == 0) {
				stfTemp.moveToTile = prevCheckTiles[i];
                continue;
            }

            for (int j = 0; j < attackTargets.size; ++j) {
                minDis = attackTargets[j].moveToTile.GetDistance(prevCheckTiles[i]);
                if(rstDis < minDis) {
                    continue;
                }
                rstDis = minDis;
                if (rstDis <= 1) {
                    isDirectMoveToSkillCastTile = true;
                }
                stfTemp.skillIdx = attackTargets[j].skillIdx;
                stfTemp.moveToTile = attackTargets[j].moveToTile;
                stfTemp.targetCreature = attackTargets[j].targetCreature;
            }

            if (isDirectMoveToSkillCastTile) {
                break;
            }
        }

        prevCheckTiles.Release();
        attackTargets.Release();
        prevCheckTiles = null;
        attackTargets = null;
        // This final order overwrites the orders FindTargetNoCoditionWithSkill issued during the
        // scan.
        ownerAi.SetMoveTileSkillAIState(stfTemp.moveToTile, stfTemp.targetCreature, stfTemp.skillIdx);
    }

    protected bool FindTargetNoCoditionWithSkill(Character finder, Character opponent, GameMapTile casterTile) {
        Skill executeSkill = null;
        // Slots are tried from the top down and inactive skills are skipped. The first one that
        // reaches the opponent issues an order immediately and leaves reserveSkillIdx on that
        // slot.
        for (int j = finder.activeSkillCount - 1; j >= 0; --j) {
            reserveSkillIdx = j;
            finder.skills.SelectSkill(j);
            executeSkill = finder.skills.currentSkill;
            if (!executeSkill.IsActive()) {
                continue;
            }

            if (executeSkill.IsCastableTo(finder, casterTile, opponent.assets.tile)) {
                ownerAi.SetMoveTileSkillAIState(casterTile, opponent, reserveSkillIdx);
                return true;
            }
        }

        return false;
    }

    protected GameMapTile SearchNearestOccupyTile(Character finder) {
        int tempDis = 0;
        int minDis = int.MaxValue;
        int minCmpDis = int.MaxValue;

        GameMap currentMap = GameStage.currentMap;

        Camp ourCamp = finder.camp;
        GameCampType campType = ourCamp.campType;

        GameMapTile minTile = null;
        GameMapTile cmpTile = null;

        for (int i = 0; i < currentMap.occupyTiles[ finder.assets.tile.indexY].Count ; i++) {
            cmpTile = currentMap.occupyTiles[ finder.assets.tile.indexY][i];
            // Tiles the finder's camp owns, and tiles that cannot be entered, are skipped. A tile
            // at distance 1 or less is returned at once.
            if (cmpTile.occupyType == campType) {
                continue;
            }
            if (!cmpTile.IsEnableToMove()) {
                continue;
            }
            minCmpDis = int.MaxValue;
            tempDis = cmpTile.GetDistance(finder.assets.tile);
            if (minCmpDis < tempDis) {
                continue;
            }
            if (tempDis < minDis) {

                minTile = cmpTile;
                minDis = tempDis;

                if(minDis <= 1) {
                    return minTile;
                }
            }
        }
        return minTile;
    }
}
