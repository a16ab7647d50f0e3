// (주의) 200bytes 이상의 가비지 메모리 생성을 하지 않도록 한다.

using UnityEngine;
using System;
using System.Collections.Generic;

public class AIManager
{
    /// <summary>
    /// Created once by the static initializer. Every caller of instance gets this same object, and
    /// its buffers stay null until Init runs.
    /// </summary>
    private static readonly AIManager _instance = new AIManager();
    public static AIManager instance
    {
        get { return AIManager._instance; }
    }

    //이동 가능한 타일 버퍼
    private BetterList<TilePoint> _enableTileBuffer;
    /// <summary>
    /// Returns the live buffer that SetMoveableTile appends to and ClearTileBuffer empties, so a
    /// held reference sees those changes. It is null before Init and after ClearAIManager.
    /// </summary>
    public BetterList<TilePoint> enableTileBuffer
    {
        get { return _enableTileBuffer; }
    }

    /// <summary>
    /// Filled by FindTargetAroundTiles with the free tiles in the three rings around a target tile.
    /// </summary>
    private BetterList<TilePoint> enableTileAroundBuffer;
    /// <summary>
    /// Tiles closed through InputBoudaryTile or InputDenialPropertytile. LockReleaseBoundarayTile
    /// walks this list to close or reopen the same tiles again.
    /// </summary>
    private BetterList<TilePoint> boundarayTileBuffer;
    /// <summary>
    /// Tiles under opposing characters and map objects, recorded by SetPasslessTiles through
    /// InputOpponentTile and revisited by LockReleaseOpponentTile.
    /// </summary>
    private BetterList<TilePoint> opponentPositionBuffer;
    /// <summary>
    /// Tiles that IsInTile found closed to the compared character's moving type.
    /// ReleaseDisEnableTile writes them back as open.
    /// </summary>
    private BetterList<TilePoint> disEnableTileBuffer;

    //적대관계 캐릭터
    private BetterList<Character> _targetAgroMembers;
    /// <summary>
    /// The getter returns the same list object that Init creates and ClearAIManager releases, or
    /// null outside that window.
    /// </summary>
    public BetterList<Character> targetAgroMembers
    {
        get { return _targetAgroMembers; }
    }

    //HP가 낮은 캐릭터
    private BetterList<Character> _targetLowHpMembers;
    /// <summary>
    /// Same lifetime as the other target lists: created by Init, released and nulled by
    /// ClearAIManager.
    /// </summary>
    public BetterList<Character> targetLowHpMembers
    {
        get { return _targetLowHpMembers; }
    }

    private BetterList<Character> _targetNearDisMembers;
    /// <summary>
    /// Same lifetime as the other target lists: created by Init, released and nulled by
    /// ClearAIManager.
    /// </summary>
    public BetterList<Character> targetNearDisMembers
    {
        get { return _targetNearDisMembers; }
    }

    /// <summary>
    /// Creates each buffer only while it is still null, so a repeated call keeps existing contents.
    /// It must run before methods such as ClearTileBuffer, GetTilesWithType or InputOpponentTile,
    /// which use the buffers without null checks, and again after ClearAIManager.
    /// </summary>
    public void Init()
    {
        if (this._enableTileBuffer == null)
        {
            this._enableTileBuffer = new BetterList<TilePoint>();
        }

        if (this.enableTileAroundBuffer == null)
        {
            this.enableTileAroundBuffer = new BetterList<TilePoint>();
        }

        if (this.opponentPositionBuffer == null)
        {
            this.opponentPositionBuffer = new BetterList<TilePoint>();
        }

        if (this._targetAgroMembers == null)
        {
            this._targetAgroMembers = new BetterList<Character>();
        }

        if (this._targetLowHpMembers == null)
        {
            this._targetLowHpMembers = new BetterList<Character>();
        }

        if (this._targetNearDisMembers == null)
        {
            this._targetNearDisMembers = new BetterList<Character>();
        }

        if (this.boundarayTileBuffer == null)
        {
            this.boundarayTileBuffer = new BetterList<TilePoint>();
        }

        if (this.disEnableTileBuffer == null)
        {
            this.disEnableTileBuffer = new BetterList<TilePoint>();
        }

        if (this.mainTileList == null)
        {
            this.mainTileList = new BetterList<PathPoint>();
        }

        if (this.skilleffectTiles == null)
        {
            this.skilleffectTiles = new BetterList<PathPoint>();
        }

        if (this.collectTragetTiles == null)
        {
            this.collectTragetTiles = new BetterList<PathPoint>();
        }

        if (this.updateTilesList == null)
        {
            this.updateTilesList = new BetterList<PathPoint>();
        }

        if (this.randomTileList == null)
        {
            this.randomTileList = new BetterList<PathPoint>();
        }
    }

    //QuitGame하기 전에 이장소에서 정리
    public void ClearAIManager()
    {
        // Releases every buffer that Init creates and sets each to null. The null checks let it
        // run twice or before Init. The effectedMembers list is not touched and keeps working.
        if (_targetLowHpMembers != null)
        {
            _targetLowHpMembers.Release();
            _targetLowHpMembers = null;
        }

        if (_targetAgroMembers != null)
        {
            _targetAgroMembers.Release();
            _targetAgroMembers = null;
        }

        if (_targetNearDisMembers != null)
        {
            _targetNearDisMembers.Release();
            _targetNearDisMembers = null;
        }

        if (boundarayTileBuffer != null)
        {
            boundarayTileBuffer.Release();
            boundarayTileBuffer = null;
        }

        if (disEnableTileBuffer != null)
        {
            disEnableTileBuffer.Release();
            disEnableTileBuffer = null;
        }

        if (opponentPositionBuffer != null)
        {
            opponentPositionBuffer.Release();
            opponentPositionBuffer = null;
        }

        if (_enableTileBuffer != null)
        {
            _enableTileBuffer.Release();
            _enableTileBuffer = null;
        }

        if (mainTileList != null)
        {
            mainTileList.Release();
            mainTileList = null;
        }

        if (skilleffectTiles != null)
        {
            skilleffectTiles.Release();
            skilleffectTiles = null;
        }

        if (collectTragetTiles != null)
        {
            collectTragetTiles.Release();
            collectTragetTiles = null;
        }

        if (updateTilesList != null)
        {
            updateTilesList.Release();
            updateTilesList = null;
        }

        if (randomTileList != null)
        {
            randomTileList.Release();
            randomTileList = null;
        }

    }

    /// <summary>
    /// finder 기준으로 가장 가까운 적군을 찾는다.
    /// </summary>
    public Character FindNearestCharacter(Character finder, MapObjectPropertyType enemyType)
    {
        // Scans every allowed camp for the character whose tile GetDistance rates lowest from the
        // finder's tile. Returns null when no other character is found.
        GameMapTile myTile = finder.assets.tile;
        Character target = null;
        // Starting at Int32.MaxValue lets the first candidate win. The strict comparison below
        // keeps the earlier character on ties.
        int minDist = Int32.MaxValue;

        for (int i = 0; i < GameStage.instance.allCamps.Count; i++)
        {
            var camp = GameStage.instance.allCamps[i];

            // None searches all camps, Monster keeps only the Opponent0 camp, and Player keeps
            // only the Player0 camp. Any other enemy type passes both tests, so every camp is
            // searched.
            if (enemyType != MapObjectPropertyType.None)
            {
                //몬스터 캐릭터만 찾는다.
                if (enemyType == MapObjectPropertyType.Monster && camp.campType != GameCampType.Opponent0)
                    continue;

                //플레이어 캐릭터만 찾는다.
                if (enemyType == MapObjectPropertyType.Player && camp.campType != GameCampType.Player0)
                    continue;
            }

            for (int j = 0; j < camp.Count; j++)
            {
                var character = camp[j];
                // The finder is skipped so its own distance to itself never wins.
                if (character == finder)
                    continue;
                int dist = myTile.GetDistance(character.assets.tile);
                if (dist < minDist)
                {
                    target = character;
                    minDist = dist;
                }
            }
        }

        //최단거리의 캐릭터를 찾았다.
        return target;
    }

    /// <summary>
    /// One list reused by every FindMembersInSkillEffectRange call. The returned reference is this
    /// same object, so a caller holding it sees it cleared and refilled by the next call.
    /// </summary>
    List<Character> effectedMembers = new List<Character>();

    /// <summary>
    /// Collects the characters a skill affects: the target first when allowed, then every
    /// qualifying member in range. The list is trimmed to the skill's target count and finally
    /// ordered by distance from the caster. A null or destroyed caster or target yields the empty
    /// shared list.
    /// </summary>
    public List<Character> FindMembersInSkillEffectRange(Character caster, GameMapTile casterTile, Skill castSkill,
        Character target, bool includeTarget = true, bool isSortByNearest = true)
    {
        effectedMembers.Clear();

        if (caster == null)
            return effectedMembers;

        if (caster.Destroyed)
            return effectedMembers;

        if (target == null)
            return effectedMembers;

        if (target.Destroyed)
            return effectedMembers;

        //타게팅 캐릭터 리스트에 추가
        if (includeTarget && castSkill.IsProperSkillTargetType(caster, target))
        {
            // With targetNo 1, a target that passes the type check is the whole result and the
            // range scan is skipped. A target that fails the check is left out, and the range scan
            // still runs.
            effectedMembers.Add(target);

            //타겟단일대상
            if (castSkill.data.targetNo == 1)
                return effectedMembers;
        }

        RangeType rangeType = (RangeType)castSkill.data.skillEffectRangeType;

        //판정 기준은 캐릭터 타일에서 범위가 계산된다.
        GameMapTile rangeCenterTile = casterTile;

        // Range is measured from casterTile unless the skill is not cast from its owner, in which
        // case the target's tile is the centre that IsAffectableRange compares each member's tile
        // against.
        if (castSkill.IsCastFromOwner() == false)
        {
            rangeCenterTile = target.assets.tile;
        }

        //범위 안의 대상 찾기
        for (int i = 0; i < GameStage.instance.allCamps.Count; i++)
        {
            // Members of System0 camps never take part.
            if (GameStage.instance.allCamps[i].campType == GameCampType.System0)
                continue;

            foreach (Character curMember in GameStage.instance.allCamps[i])
            {
                var member = curMember;

                //보스 캐릭터에게는 광역 범위 데미지를 입지 않도록 조치.
                if (member as LordPlayer)
                    continue;

                if (member == null)
                    continue;

                if (member.Destroyed)
                    continue;

                // LordPlayer members were already skipped above, whatever their position. Every
                // other live member must lie inside the skill range from the chosen centre.
                if (castSkill.IsAffectableRange(caster, rangeCenterTile, member.assets.tile) == false)
                    continue;

                // A member must also be an allowed target type for this caster. The Find test that
                // follows stops the target, which may already be first in the list, from being
                // added twice.
                if (castSkill.IsProperSkillTargetType(caster, member) == false)
                    continue;

                
                //멤버 추가
                if (effectedMembers.Find(o =>o ==  member) == null)
                    effectedMembers.Add(member);
            }
        }

        //타겟수 초과 체크
        if (castSkill.data.targetNo > 0 &&
                effectedMembers.Count > castSkill.data.targetNo)
        {
            //타겟수 초과. 타겟타일에 가까운 캐릭터 순으로 타겟 리스트에 넣기
            //피봇 캐릭터(펫 힐일 경우 주인캐릭터)에 가까운 것 순으로 정렬
            if (effectedMembers.Count >= 3)
            {
                // Runs only when the list exceeds a positive targetNo and holds at least three
                // members. It orders by distance to the target's tile so RemoveRange keeps the
                // nearest; for example, targetNo 2 with five members sorts, then drops the last
                // three. With two members and targetNo 1 no sort happens and the first added
                // stays.
                effectedMembers.Sort(delegate(Character lhs, Character rhs)
                {
                    int lhsDist = target.assets.tile.GetDistance(lhs.assets.tile);
                    int rhsDist = target.assets.tile.GetDistance(rhs.assets.tile);

                    // Three-way compare: distances 2 and 5 give -1. When isSortByNearest is false,
                    // -1 and 1 swap, so 2 versus 5 gives 1 and farther characters come first.
                    // List.Sort is not stable, so equal distances may come out in any order.
                    int result = (lhsDist < rhsDist) ? -1 : (lhsDist > rhsDist) ? 1 : 0;
                    if (isSortByNearest == false)
                        result = (result == 0) ? 0 : (result == -1) ? 1 : -1;

                    return result;
                });
            }


            //타겟 수보다 많으므로 제한된 타겟수 이후의 캐릭터는 모두 무시된다.
            effectedMembers.RemoveRange((int)castSkill.data.targetNo, effectedMembers.Count - castSkill.data.targetNo);
        }

        //피봇 캐릭터(펫 힐일 경우 주인캐릭터: 주인 근처의 적이 힐됨)에 가까운 것 순으로 정렬
        effectedMembers.Sort(delegate(Character lhs, Character rhs)
        {
            // The final order uses the caster's current tile, not the casterTile argument. The
            // members kept by nearness to the target are reordered by distance from the caster,
            // inverted the same way when isSortByNearest is false.
            var centerChar = caster;
            int lhsDist = centerChar.assets.tile.GetDistance(lhs.assets.tile);
            int rhsDist = centerChar.assets.tile.GetDistance(rhs.assets.tile);

            int result = (lhsDist < rhsDist) ? -1 : (lhsDist > rhsDist) ? 1 : 0;
            if (isSortByNearest == false)
                result = (result == 0) ? 0 : (result == -1) ? 1 : -1;

            return result;
        });


        // The result is the shared effectedMembers field, not a copy.
        return effectedMembers;
    }

    /// <summary>
    /// 포탈을 이용하는 최단거리를 체크해서 포탈 중간 경로를 반환한다. 포탈 타일까지 포함된 경로 노드이다.
    /// </summary>
    public List<PathFinderFloor> FindPathWithPortal(Character finder, GameMapTile start, GameMapTile target)
    {
        // Returns null at once when the start tile's floor (its indexY) has no portals, even if a
        // direct path would exist.
        if (GameStage.currentMap.portals[start.indexY].Count <= 0)
        {
            return null;
        }

        List<PathFinderFloor> floors = new List<PathFinderFloor>();

        GameMapTile curTile = start;
        bool isFinderPlayer = finder != null ? finder.characterType == CharacterType.Player : false;

        // A direct path wins outright: the result is then a single floor entry holding that path.
        List<PathFinderNode> path = GameStage.currentMap.FindPath(curTile, target, isFinderPlayer);
        if (path != null)
        {
            floors.Add(new PathFinderFloor(curTile.indexY, path));
            return floors;
        }

        List<PathFinderNode> curFloorShortestPath = null;
        GameMapPortal curFloorShortestPortal = null;

        GameMap map = GameStage.currentMap;

        //맵의 층을 transfer를 통해 이동할 때 오름차순과 내림차순 정렬 방식이 다르다.
        //오름차순으로 순회해서는 다음층으로의 이동이 불가할 수도 있다는 문제가 있다.
        //따라서 start층과 end층 중에서 낮은 위치의 층 index를 시작 index로 삼는다.
        int startFloor = 0;
        int endFloor = 0;

        // Floors are walked from the lower index to the higher one, whichever end start lies on,
        // so a downward trip is also scanned upward.
        if (start.indexY > target.indexY)
        {
            startFloor = target.indexY;
            endFloor = start.indexY;
        }
        else
        {
            startFloor = start.indexY;
            endFloor = target.indexY;
        }

        // On each floor, keeps the portal with the shortest path from curTile. Null portals,
        // portals without a link, closed links and links whose exit tile holds a character are
        // skipped. A floor with no reachable portal adds nothing and leaves curTile unchanged.
        for(int i = startFloor; i <= endFloor; i++)
        {
            curFloorShortestPath = null;
            curFloorShortestPortal = null;
            for (int j = 0; j < map.portals[i].Count; j++)
            {
                if (map.portals[i][j] == null || map.portals[i][j].linkedPortal == null ||
                    map.portals[i][j].IsClosedLink || map.portals[i][j].linkedPortal.tile.HasCharacterIgnoreItem)
                {
                    continue;
                }

                // Searches from curTile, wherever the previous floor's exit left it, to each
                // portal tile on floor i.
                path = GameStage.currentMap.FindPath(curTile, map.portals[i][j].tile, isFinderPlayer);
                if (path == null)
                {
                    continue;
                }

                // Keeps the shortest path to a usable portal on this floor. Each floor starts
                // its search afresh.
                if (curFloorShortestPath == null || path.Count < curFloorShortestPath.Count)
                {
                    if (curFloorShortestPath != null)
                        curFloorShortestPath.Clear();
                    // Stores a new list with the same nodes, separate from the list object
                    // FindPath returned.
                    curFloorShortestPath = new List<PathFinderNode>(path);
                    curFloorShortestPortal = map.portals[i][j];
                }
            }

            if (curFloorShortestPath != null && curFloorShortestPortal != null)
            {
                // Each appended entry is tagged with floor i and ends on that floor's chosen
                // portal tile.
                floors.Add(new PathFinderFloor(i, curFloorShortestPath));
                curTile = curFloorShortestPortal.linkedPortal.tile; //포탈이 연결된 출구가 다음 경로의 시작점
            }
        }

        // Can be empty when no floor yields a path to a usable portal.
        return floors;
    }
    /// <summary>
    /// Rates enableMoveTile as a step toward targetTile. The cost is either the direct path length
    /// or the cheapest approach-to-portal length plus exit-to-target length. setTileToMove is
    /// enableMoveTile in either case, or null when neither route exists.
    /// </summary>
    public GameMapTileWithDistance FindPathPortalWithDistance(GameMapTile enableMoveTile, GameMapTile targetTile, Character owner, bool isUsePath, bool IsUsePortal = true)
    {
        List<PathFinderNode> path = null;
        List<PathFinderNode> pathB = null;
        GameMapTile pathPortalTile = null;
        GameMapTile pathTile = null;
        int minPathPortal = Int32.MaxValue;
        int minPathCharacter = Int32.MaxValue;
        int minPath = Int32.MaxValue;

        GameMapTileWithDistance tileWithDis = new GameMapTileWithDistance();

        //기타 비교 정보 참조를 위해 캐릭터 정보를 같이 넘김
        GameMapTile ownerTile = owner.assets.tile;
        GameMap gameMap = GameStage.currentMap;
        int movingRange = owner.stats.movingRange;
        bool isFinderPlayer = owner != null ? owner.characterType == CharacterType.Player : false;

        // Max is kept when no stage instance exists. Only the Defense type changes how the portal
        // loop below prunes.
        GameStageType type = GameStageType.Max;
        if (GameStage.instance != null)
        {
            type = GameStage.instance.stageType;
        }

        //포탈이 없거나 포탈계산을 하지 않는 경우는 앞에꺼를 계산한 경우이다.
        if (gameMap.portals[enableMoveTile.indexY].Count <= 0 || IsUsePortal == false)
        {
            //포탈 계산을 하지 않는 경우는 보통 지형을 고려치 않는 몇몇의 경우이다. (마법 스킬등) 
            //하지만 예외로 따라가는 경우도 있다.
            if (isUsePath)
                tileWithDis.totalDistance = enableMoveTile.GetDistanceWithPath(targetTile);
            else
                tileWithDis.totalDistance = enableMoveTile.GetDistance(targetTile);

            // Without portals on that floor, or with IsUsePortal false, no portal routing runs.
            // The distance comes from GetDistanceWithPath when isUsePath is set, and from
            // GetDistance otherwise.
            tileWithDis.setTileToMove = enableMoveTile;

            return tileWithDis;
        }

        //층 인덱스 정렬
        int startFloor = 0;
        int endFloor = 0;

        // Same low-to-high floor ordering as FindPathWithPortal, so the portal loop covers every
        // floor between the two tiles.
        if (enableMoveTile.indexY > targetTile.indexY)
        {
            startFloor = targetTile.indexY;
            endFloor = enableMoveTile.indexY;
        }
        else
        {
            startFloor = enableMoveTile.indexY;
            endFloor = targetTile.indexY;
        }

        List<PathFinderNode> pathCharacter = null;

        //해당 타일에 포탈이 있고 연결된 포탈이 캐릭터가 위치한 경우라면 pathCharacter를 null로 둔다.
        if (enableMoveTile.linkedPortal != null && enableMoveTile.linkedPortal.tile.HasCharacterIgnoreItem)
        {
            // When enableMoveTile is a portal whose exit is occupied, no direct path is searched
            // and only portal routes can count.
            pathCharacter = null;
        }
        else
        {
            pathCharacter = gameMap.FindPath(enableMoveTile, targetTile, isFinderPlayer);
        }

        //pathCharacter에 대한 유효성 검사
        if (pathCharacter != null)
        {
            // The direct length becomes the bar that portal routes must beat. Without a direct
            // path it stays Int32.MaxValue and pathTile stays null.
            minPathCharacter = pathCharacter.Count;
            pathTile = enableMoveTile;
        }

        //포탈이 있으니 비교해서 검사
        for (int i = startFloor; i <= endFloor; i++)
        {
            for (int j = 0; j < gameMap.portals[i].Count; j++)
            {
                // Portals are filtered the same way as in FindPathWithPortal before any path
                // search is spent on them.
                GameMapPortal portal = gameMap.portals[i][j];
                if (portal == null || portal.linkedPortal == null)
                    continue;

                //닫혀있는 포탈은? PS: 갑자기 생긴 포탈이라 패쓰~
                if (portal.IsClosedLink)
                    continue;

                bool isCharacterOnLinkedPortalTile = portal.linkedPortal.tile.HasCharacterIgnoreItem;
                if (isCharacterOnLinkedPortalTile)
                {
                    //연결된 포탈 타일에 캐릭터가 존재하면 패스
                    continue;
                }

                if(enableMoveTile.IsEqualTile(portal))
                {
                    if(isCharacterOnLinkedPortalTile)
                    {
                        continue;
                    }

                    // Standing on this portal means reaching it costs nothing.
                    minPathPortal = 0;
                }
                else
                {
                    path = gameMap.FindPath(enableMoveTile, portal.tile, isFinderPlayer);

                    if (path != null)
                    {
                        //pathCharacter의 비교 체크
                        //우선 기존 포탈비교를 통한 연산부분의 스피드를 올린다.
                        if (type == GameStageType.Defense && minPathCharacter <= path.Count)
                        {
                            // In Defense stages a portal is dropped when the direct route is
                            // already no longer than the walk to it, which skips the exit-side
                            // search.
                            continue;
                        }

                        // A portal is tried only if its approach path is shorter than the best
                        // total route found so far.
                        if (minPath <= path.Count)
                        {
                            continue;
                        }

                        //막혀있으면 패쓰~
                        if (path.Count <= 1 && isCharacterOnLinkedPortalTile)
                        {
                            continue;
                        }

                        minPathPortal = path.Count;
                    }
                    else
                    {
                        //없으니 패쓰~
                        continue;
                    }
                }

                // Second leg, from the portal's exit tile to the target. Its node count is added
                // to the approach length.
                pathB = gameMap.FindPath(portal.linkedPortal.tile, targetTile, isFinderPlayer);

                if (pathB == null)
                {
                    //없으니 패쓰~
                    continue;
                }

                // For example, approach 2 and exit leg 3 give 5. That replaces minPath only when
                // strictly lower than the best route so far.
                int totalCount = minPathPortal + pathB.Count;
                if (totalCount < minPath)
                {
                    minPath = totalCount;
                    // The recorded tile is enableMoveTile itself, not the portal, so the caller
                    // gets back the tile it passed in.
                    pathPortalTile = enableMoveTile;
                }
            }
        }

        //PathCharacter의 경로거리가 짧은 경우의 경우
        if (minPathCharacter <= minPath)
        {
            // Ties go to the direct route. Direct 7 against portal 5 takes the portal branch with
            // totalDistance 5. With no route at all both are Int32.MaxValue, so this branch
            // returns a null tile with distance Int32.MaxValue.
            tileWithDis.setTileToMove = pathTile;
            tileWithDis.totalDistance = minPathCharacter;
            return tileWithDis;
        }

        //포탈을 이용하는 경우
        tileWithDis.setTileToMove = pathPortalTile;
        tileWithDis.totalDistance = minPath;
        return tileWithDis;

    }

    //get축성 주변타일(반지름 3)
    private void FindTargetAroundTiles(Character finder, GameMapTile target)
    {
        // Reuses or creates enableTileAroundBuffer, then walks square rings at distances 3, 2 and
        // 1 around target. It keeps each existing tile the finder can move onto that has no upper
        // tile and no character. The target tile itself is never added.
        if (this.enableTileAroundBuffer == null)
            this.enableTileAroundBuffer = new BetterList<TilePoint>();
        else
            this.enableTileAroundBuffer.Clear();



        //범위
        int range = 3;
        //최대 넓이  8방향 범위<3 *2 * 4>
        int maxRange = range * 2 * 4;

        // Side length of the current ring; the walk turns after that many steps.
        int calculated = 0;

        //진행 방향
        FindDirType directionType = FindDirType.None;

        PathPoint pathPoint;
        PathPoint centerPoint;
        TilePoint tilePoint;

        pathPoint.Y = centerPoint.Y = target.indexY;
        pathPoint.X = centerPoint.X = target.indexX;
        pathPoint.Z = centerPoint.Z = target.indexZ;

        //시작 좌표 ( 0 = left-up) 이동 방향 right
        for (int i = 0; i < maxRange; i++)
        {
            //시작좌표
            if (i == 0)
            {
                // Each ring starts at its left-up corner, which for range 3 is X-3, Z+3. The walk
                // heads Right (Z decreasing) for 6 steps, then Down, Left and Up for 6 each: 24
                // tiles in all.
                pathPoint = FindDirectionTile(FindDirType.LeftUp, centerPoint, range);
                directionType = FindDirType.Right;
                calculated = range * 2;
                // The following rings hold 16 tiles for range 2 and 8 for range 1. When range
                // reaches 0 the break ends the walk before the centre is visited.
                maxRange = range * 2 * 4;
                range--;

                if (range < 0)
                    break;
            }
            else
            {
                //진행방향타일을 계산
                pathPoint = FindDirectionTile(directionType, pathPoint);

                // In the first ring, turns happen at i = 6, 12 and 18. Up has no case because the
                // ring ends during that leg.
                if ((i % calculated) == 0)
                {
                    switch (directionType)
                    {
                        case FindDirType.Right:
                            directionType = FindDirType.Down;
                            break;
                        case FindDirType.Down:
                            directionType = FindDirType.Left;
                            break;
                        case FindDirType.Left:
                            directionType = FindDirType.Up;
                            break;
                    }
                }
            }

            //타일에 대한 계산
            if (i == maxRange - 1)
                i = -1;

            // The ring restart just above sits before the continue statements, so a skipped tile
            // cannot stop the move to the next inner ring. The map is indexed [Y, Z, X].
            GameMapTile addTile = GameStage.currentMap[pathPoint.Y, pathPoint.Z, pathPoint.X];

            if (addTile == null)
                continue;

            if (addTile.IsMovableTile(finder, false) == false ||
                GameStage.currentMap.HasUpperTile(addTile) ||
                addTile.HasCharacterIgnoreItem)
                continue;

            // ptA holds Z and ptB holds X. Every reader of these buffers indexes the map as [ptY,
            // ptA, ptB].
            tilePoint.ptA = addTile.indexZ;
            tilePoint.ptB = addTile.indexX;
            tilePoint.ptY = addTile.indexY;
            this.enableTileAroundBuffer.Add(tilePoint);
        }
    }

    //타일에대한 enable체크 ===> 이동가능 <path:1>타일 체크
    public bool IsEnableMoveTile(GameMapTile tile)
    {
        // Reads the path grid for the tile. Only value 1, which EnableResetGrid writes, or 0xFE
        // counts as movable; null or out-of-range tiles do not.
        if (tile == null)
            return false;

        if (!GameStage.currentMap.IsTileIndexCheck(tile))
            return false;

        var value = GameStage.currentMap.GetPathTileValue(tile);
        if (value == 1 || value == 0xFE)
            return true;

        return false;
    }
    public void EnableResetGrid(GameMapTile tile)
    {
        if (tile == null)
            return;

        if (!GameStage.currentMap.IsTileIndexCheck(tile))
            return;

        // Writes 1 into the path grid, the value IsEnableMoveTile accepts. Null or out-of-index
        // tiles are ignored.
        GameStage.currentMap.SetPathGridTile(tile, 1);
    }

    public void DisEnableResetGrid(GameMapTile tile)
    {
        if (tile == null)
            return;

        if (!GameStage.currentMap.IsTileIndexCheck(tile))
            return;

        // Writes 0, closing the tile to path searches. Same guards as EnableResetGrid.
        GameStage.currentMap.SetPathGridTile(tile, 0);
    }

    public void SetEqualCampToEnableMoveTiles(Camp camp, bool IsMovable)
    {

        // Opens or closes the grid cell under every non-null member of the camp, as IsMovable
        // says.
        foreach (Character character in camp)
        {

            if (character == null)
                continue;

            GameMapTile tile = character.assets.tile;

            if (IsMovable == true)
                EnableResetGrid(tile);
            else
                DisEnableResetGrid(tile);
        }
    }

    /// <summary>
    /// 이제 더이상 이동할수 없는 타일을 등록할 수 있다.
    /// </summary>
    public void LockReleaseBoundarayTile(TileLockBuffer IsLock)
    {


        // Replays every recorded boundary tile: Lock writes 0 to each, and UnLock writes 1. Any
        // other TileLockBuffer value does nothing. The list itself is kept.
        if (boundarayTileBuffer == null)
            return;

        GameMapTile tile;
        if (IsLock == TileLockBuffer.Lock)
        {
            for (int i = 0; i < boundarayTileBuffer.size; i++)
            {
                tile = GameStage.currentMap[boundarayTileBuffer[i].ptY, boundarayTileBuffer[i].ptA, boundarayTileBuffer[i].ptB];
                DisEnableResetGrid(tile);
            }
        }
        else if (IsLock == TileLockBuffer.UnLock)
        {
            for (int i = 0; i < boundarayTileBuffer.size; i++)
            {
                tile = GameStage.currentMap[boundarayTileBuffer[i].ptY, boundarayTileBuffer[i].ptA, boundarayTileBuffer[i].ptB];
                EnableResetGrid(tile);
            }
        }

    }

    public void InputDenialPropertytile(GameMapTile targettile)
    {
        // Closes the tile and records it so an UnLock can reopen it. targettile must not be null,
        // because its indices are read after the closing call.
        DisEnableResetGrid(targettile);

        TilePoint tilepoint;
        tilepoint.ptY = targettile.indexY;
        tilepoint.ptA = targettile.indexZ;
        tilepoint.ptB = targettile.indexX;
        boundarayTileBuffer.Add(tilepoint);
    }

    public void InputBoudaryTile(CharacterType chartype, GameMapTile targettile)
    {
        // A player does not close a tile that holds a monster, and a monster does not close one
        // holding a player. All other cases, including other character types, close and record the
        // tile.
        switch (chartype)
        {
            case CharacterType.Player:
                if (targettile.monster)
                    return;
                break;
            case CharacterType.Monster:
                if (targettile.player)
                    return;
                break;
        }

        DisEnableResetGrid(targettile);

        TilePoint tilepoint;
        tilepoint.ptY = targettile.indexY;
        tilepoint.ptA = targettile.indexZ;
        tilepoint.ptB = targettile.indexX;
        boundarayTileBuffer.Add(tilepoint);
    }

    //광역적중을 위한 상대포지션 체크, 상대편에도 이용됨
    private void InputOpponentTile(GameMapTile mpatile)
    {
        // Records the tile, then closes it. The record lets LockReleaseOpponentTile revisit the
        // tile later.
        TilePoint tilepoint;
        tilepoint.ptA = mpatile.indexZ;
        tilepoint.ptB = mpatile.indexX;
        tilepoint.ptY = mpatile.indexY;
        DisEnableResetGrid(mpatile);

        opponentPositionBuffer.Add(tilepoint);
    }

    /// <summary>
    /// Recorded so that ReleaseDisEnableTile can later write 1 back to this tile.
    /// </summary>
    private void SetDisEnableMoveTypeTile(GameMapTile tile)
    {
        TilePoint tilepoint;
        tilepoint.ptA = tile.indexZ;
        tilepoint.ptB = tile.indexX;
        tilepoint.ptY = tile.indexY;
        disEnableTileBuffer.Add(tilepoint);
        DisEnableResetGrid(tile);
    }

    //맵상 타일이 캐릭터에 의해 계산되는 타일구분을 마춤
    public void SetMoveableTile(Character owner, GameMapTile targetTile)
    {

        // SuddenDeath tiles are never offered as move targets. Only the buffer changes; the path
        // grid is left alone.
        if (targetTile.movingType == MovingType.SuddenDeath)
            return;

        TilePoint tempMT;
        tempMT.ptA = targetTile.indexZ;
        tempMT.ptB = targetTile.indexX;
        tempMT.ptY = targetTile.indexY;
        enableTileBuffer.Add(tempMT);
    }

    public void SetPasslessTiles()
    {
        // Closes the tiles under the side opposite the acting camp: opponents on the player camp's
        // turn, players on the opponent camp's turn, none for other camp types. Non-null map
        // objects are closed in every case.
        GameCampType campType = GameStage.instance.currentCamp.campType;
        switch (campType)
        {
            case GameCampType.Player0:
                for (int i = 0; i < GameStage.instance.opponentCamp.Count; i++)
                {
                    InputOpponentTile(GameStage.instance.opponentCamp[i].assets.tile);
                }
                break;
            case GameCampType.Opponent0:
                for (int i = 0; i < GameStage.instance.playerCamp.Count; i++)
                {
                    InputOpponentTile(GameStage.instance.playerCamp[i].assets.tile);
                }
                break;
        }

        for (int i = 0; i < GameStage.instance.mapobjCamp.Count; i++)
        {
            if (GameStage.instance.mapobjCamp[i] != null)
            {
                InputOpponentTile(GameStage.instance.mapobjCamp[i].assets.tile);
            }
        }

    }

    public void LockReleaseOpponentTile(TileLockBuffer IsLock)
    {


        // For each recorded tile, Lock keeps it closed only while a living character stands on it,
        // and reopens it when the occupant is dead or gone. UnLock reopens all of them.
        if (opponentPositionBuffer == null)
            return;

        TilePoint tilepoint;
        for (int i = 0; i < opponentPositionBuffer.size; i++)
        {
            tilepoint = opponentPositionBuffer[i];


            var mpatile = GameStage.currentMap[tilepoint.ptY, tilepoint.ptA, tilepoint.ptB];

            if (mpatile.HasCharacterIgnoreItem && IsLock == TileLockBuffer.Lock)
            {
                if (mpatile.character.stats.IsDead())
                    EnableResetGrid(mpatile);
                else
                    DisEnableResetGrid(mpatile);
            }
            else
            {
                EnableResetGrid(mpatile);
            }

        }
    }

    private void ReleaseDisEnableTile()
    {
        if (disEnableTileBuffer == null)
            return;

        TilePoint tilepoint;
        // Writes 1 back to every tile IsInTile closed. The list is left for ClearTileBuffer to
        // empty.
        for (int i = 0; i < disEnableTileBuffer.size; i++)
        {
            tilepoint = disEnableTileBuffer[i];
            var tile = GameStage.currentMap[tilepoint.ptY, tilepoint.ptA, tilepoint.ptB];
            EnableResetGrid(tile);

        }
    }

    /// <summary>
    /// Order matters. UnLockWholeTiles reads the boundary and opponent buffers to reopen their
    /// tiles, and ReleaseDisEnableTile reads disEnableTileBuffer, so each runs before the matching
    /// Clear. Clearing first would leave those tiles closed in the grid. Needs Init.
    /// </summary>
    public void ClearTileBuffer()
    {
        _enableTileBuffer.Clear();
        UnLockWholeTiles();
        boundarayTileBuffer.Clear();
        opponentPositionBuffer.Clear();
        ReleaseDisEnableTile();
        disEnableTileBuffer.Clear();
    }

    public void LockWholeTiles()
    {
        // Boundary tiles are closed first, then the opponent tiles. Opponent tiles whose occupant
        // is dead or absent are reopened here rather than closed.
        LockReleaseBoundarayTile(TileLockBuffer.Lock);
        LockReleaseOpponentTile(TileLockBuffer.Lock);
    }

    public void UnLockWholeTiles()
    {
        // Reopens every tile in both buffers without emptying either list.
        LockReleaseBoundarayTile(TileLockBuffer.UnLock);
        LockReleaseOpponentTile(TileLockBuffer.UnLock);
    }

    /// <summary>
    /// <para> 스킬정보에 따른 중앙 좌표 타입 반환  </para>
    /// </summary>
    public CenterAttackType GetCenterAttackType(RangeType rangeType)
    {
        // The self variants, Sector, the piercing types and Piercing5 centre on the caster. Every
        // other range type, including Normal, Square, Cross, XCross, Bearing and All, centres on
        // the target.
        switch (rangeType)
        {
            case RangeType.Sector:
            case RangeType.Piercing1:
            case RangeType.Piercing3:

            case RangeType.Normal_Self:
            case RangeType.Square_Self:
            case RangeType.Cross_Self:
            case RangeType.Bearing_Self:
            case RangeType.XCross_Self:
            case RangeType.Piercing1_Self:
            case RangeType.Piercing3_Self:
            case RangeType.Piercing5:
            case RangeType.Piercing1_Cross_Self:
                return CenterAttackType.Caster;
        }

        return CenterAttackType.Taget;
    }

    //PathPoint버퍼 공간을 global로 하나만 사용함
    private BetterList<PathPoint> mainTileList;
    /// <summary>
    /// mainTileList, skilleffectTiles, collectTragetTiles and updateTilesList each back one
    /// findTileOptions value in GetTilesWithType, so results of different kinds stay valid side by
    /// side. randomTileList serves GetRandomEmptyMapTile.
    /// </summary>
    private BetterList<PathPoint> skilleffectTiles;
    private BetterList<PathPoint> collectTragetTiles;
    private BetterList<PathPoint> updateTilesList;
    private BetterList<PathPoint> randomTileList;
    /// <summary>
    /// When set, IsInTile tests each tile against this character and closes and records the ones it
    /// cannot enter.
    /// </summary>
    private Character cmpCharacter;

    public BetterList<PathPoint> GetTypeTiles(RangeType RangeType, int range, PathPoint tile, Character owner)
    {
        // Sets the comparison character only for this call, with the default option, then clears
        // it. During the call, IsInTile closes and records unreachable tiles in the path grid as a
        // side effect.
        cmpCharacter = owner;
        BetterList<PathPoint> result = GetTypeTiles(RangeType, range, tile, default(findTileOptions));
        cmpCharacter = null;
        return result;
    }

    //필요 이동타일에 대한 결과활용은 mainTileList한곳을 이용한다.
    //하지만 회전,공격범위처럼 타일이 다중으로 동시사용되는 경우도 있어서 오류가 생길수 있다.
    //이동타일을 따로 분할한다.
    public BetterList<PathPoint> GetTypeTiles(RangeType RangeType, int range, PathPoint tile, findTileOptions opt = default(findTileOptions))
    {

        BetterList<PathPoint> resultTile = null;

        // Range types without a case return null. Sector widens the square by one ring, Piercing3
        // maps to WideCross3 (a plain square), and Bearing combines the diagonal and straight
        // crosses.
        switch (RangeType)
        {
            case RangeType.Normal:
            case RangeType.Normal_Self:
                resultTile = GetTilesWithType(range, FindShapeType.Diamond, tile, opt);
                break;
            case RangeType.Sector:
                resultTile = GetTilesWithType(range + 1, FindShapeType.Square, tile, opt);
                break;
            case RangeType.Square:
            case RangeType.Square_Self:
                resultTile = GetTilesWithType(range, FindShapeType.Square, tile, opt);
                break;
            case RangeType.Piercing3:
            case RangeType.Piercing3_Self:
                resultTile = GetTilesWithType(range, FindShapeType.WideCross3, tile, opt);
                break;
            case RangeType.Piercing5:
                resultTile = GetTilesWithType(range, FindShapeType.WideCross5, tile, opt);
                break;
            case RangeType.Vertical:
            case RangeType.Horizontal:
            case RangeType.Cross:
            case RangeType.Piercing1:
            case RangeType.Cross_Self:
            case RangeType.Piercing1_Self:
                resultTile = GetTilesWithType(range, FindShapeType.Cross, tile, opt);
                break;
            case RangeType.XCross:
            case RangeType.XCross_Self:
                resultTile = GetTilesWithType(range, FindShapeType.XCross, tile, opt);
                break;
            case RangeType.Bearing:
            case RangeType.Bearing_Self:
            case RangeType.Piercing1_Cross_Self:
                resultTile = GetTilesWithType(range, FindShapeType.Bearing, tile, opt);
                break;
            case RangeType.All:
                resultTile = GetTilesWithType(range, FindShapeType.All, tile, opt);
                break;
        }

        return resultTile;
    }


    private BetterList<PathPoint> GetTilesWithType(int range, FindShapeType type, PathPoint tile, findTileOptions opt = default(findTileOptions))
    {
        BetterList<PathPoint> rangeInfo = null;


        // Each option clears and hands out its own buffer. The returned list is that buffer, so a
        // later call with the same option empties what an earlier caller still holds. Only these
        // four options select a buffer.
        switch (opt)
        {
            case findTileOptions.moveRangeTiles:
                this.mainTileList.Clear();
                rangeInfo = this.mainTileList;
                break;
            case findTileOptions.skillEffectRangeTiles:
                this.skilleffectTiles.Clear();
                rangeInfo = this.skilleffectTiles;
                break;
            case findTileOptions.collectTargetTiles:
                this.collectTragetTiles.Clear();
                rangeInfo = this.collectTragetTiles;
                break;
            case findTileOptions.updateRangeTiles:
                this.updateTilesList.Clear();
                rangeInfo = this.updateTilesList;
                break;
        }


        switch (type)
        {
            case FindShapeType.Diamond:
                DiamondTiles(range, tile, rangeInfo);
                break;
            case FindShapeType.XCross:
                XCrossTiles(range, tile, rangeInfo);
                break;
            case FindShapeType.Cross:
                CrossTiles(range, tile, rangeInfo);
                break;
            case FindShapeType.Square:
                SquareTiles(range, tile, rangeInfo);
                break;
            case FindShapeType.WideCross3:
                WideCrossTilesType(range, tile, rangeInfo);
                break;
            case FindShapeType.WideCross5:
                WideCrossTilesType2(range, tile, rangeInfo);
                break;
            case FindShapeType.Bearing:
                {
                    // Both crosses are appended to one list. The centre lies on all four lines.
                    XCrossTiles(range, tile, rangeInfo);
                    CrossTiles(range, tile, rangeInfo);
                    break;
                }
            // FindShapeType.All has no case, so RangeType.All returns the cleared, empty buffer.
            default:
                break;
        }
        return rangeInfo;
    }


    /// <summary>
    /// Checks range tiles, starting at tile itself and stepping in one direction. Tiles that fail
    /// IsInTile are skipped but still count toward range.
    /// </summary>
    private BetterList<PathPoint> OneSideTiles(int range, PathPoint tile, FindDirType type, BetterList<PathPoint> tilelist)
    {
        for (int count = 0; count < range; count++)
        {
            if (IsInTile(tile))
            {
                tilelist.Add(tile);
            }
            tile = FindDirectionTile(type, tile);
        }
        return tilelist;
    }

    private bool IsEqualTile(PathPoint orgin, PathPoint target)
    {
        // All three coordinates must match, floor included.
        if (orgin.X == target.X && target.Y == orgin.Y && orgin.Z == target.Z)
        {
            return true;
        }

        return false;
    }

    private bool IsInTile(PathPoint tile)
    {
        // A null map entry means the point lies outside the map.
        GameMapTile temp = GameStage.currentMap[tile.Y, tile.Z, tile.X];
        if (temp == null)
            return false;


        // With a comparison character, a tile it cannot move onto is closed in the path grid. It
        // goes into disEnableTileBuffer when its moving type is not allowed, otherwise into
        // boundarayTileBuffer, and either way it is excluded. Without one, any existing tile
        // passes.
        if (cmpCharacter != null && temp.IsMovableTile(cmpCharacter) == false)
        {
            if (!temp.IsEnableMovingType(cmpCharacter))
            {
                SetDisEnableMoveTypeTile(temp);
            }
            else
            {
                InputDenialPropertytile(temp);
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// A tile qualifies for spawning only when it exists, holds no character and IsEnableToSpawn
    /// accepts it.
    /// </summary>
    private bool IsInTileEmptyTile(PathPoint tile)
    {
        GameMapTile temp = GameStage.currentMap[tile.Y, tile.Z, tile.X];
        if (temp == null)
            return false;

        if (temp.character != null)
            return false;

        if (temp.IsEnableToSpawn() == false)
            return false;

        return true;
    }

    /// <summary>
    /// <para> FindDircetionTile을 이용한 상하좌우, 대각선 계산 </para>
    /// <para> 사용법 : 위,아래= Y값          좌,우= X값  </para>
    /// <para> 대각선 = X값 마스터 대각선 참고 </para>
    /// </summary>
    private PathPoint FindDirectionTile(FindDirType type, PathPoint tile)
    {
        // PathPoint is a value type, so the parameter is a copy; callers see the move only by
        // assigning the result. Up and Down change X by one, Left and Right change Z, and the
        // diagonals change both.
        switch (type)
        {
            case FindDirType.Down:
                tile.X += 1;
                break;
            case FindDirType.Up:
                tile.X -= 1;
                break;
            case FindDirType.Left:
                tile.Z += 1;
                break;
            case FindDirType.Right:
                tile.Z -= 1;
                break;
            case FindDirType.LeftUp:
                tile.X -= 1;
                tile.Z += 1;
                break;
            case FindDirType.RightUp:
                tile.X -= 1;
                tile.Z -= 1;
                break;
            case FindDirType.LeftDown:
                tile.X += 1;
                tile.Z += 1;
                break;
            case FindDirType.RightDown:
                tile.X += 1;
                tile.Z -= 1;
                break;
        }
        return tile;
    }

    private PathPoint FindDirectionTile(FindDirType type, PathPoint tile, int range)
    {
        // Same axes, moved range steps at once: LeftUp with range 3 from X 5, Z 5 gives X 2, Z 8.
        switch (type)
        {
            case FindDirType.Down:
                tile.X += range;
                break;
            case FindDirType.Up:
                tile.X -= range;
                break;
            case FindDirType.Left:
                tile.Z += range;
                break;
            case FindDirType.Right:
                tile.Z -= range;
                break;
            case FindDirType.LeftUp:
                tile.X -= range;
                tile.Z += range;
                break;
            case FindDirType.RightUp:
                tile.X -= range;
                tile.Z -= range;
                break;
            case FindDirType.LeftDown:
                tile.X += range;
                tile.Z += range;
                break;
            case FindDirType.RightDown:
                tile.X += range;
                tile.Z -= range;
                break;
        }
        return tile;
    }

    /// <summary>
    /// 입력한 타일을 기준으로 주변을 4줄 계산하여 넣는다.  2범위일 경우에는 <para/> +를 제일 밖으로 2칸 layer형태로 계산하도록 한다.
    /// </summary>
    private BetterList<PathPoint> SquareTiles(int range, PathPoint tile, BetterList<PathPoint> tilelist)
    {
        //최대 넓이  8방향 범위<3 *2 * 4>
        int maxRange = range * 2 * 4;

        //margin을 계산할 수 있도록
        int calculated = 0;

        //탐색 방향
        FindDirType direcionType = FindDirType.None;

        PathPoint pathTile;

        pathTile = tile;
        // The centre is added without an IsInTile check. Rings then follow from distance range
        // inward to 1, each starting at its left-up corner, so range 2 yields 1 + 16 + 8 = 25
        // tiles, a 5 by 5 block. Range 0 yields only the centre.
        tilelist.Add(pathTile);


        for (int i = 0; i < maxRange; i++)
        {
            if (i == 0)
            {
                pathTile = FindDirectionTile(FindDirType.LeftUp, tile, range);
                direcionType = FindDirType.Right;
                calculated = range * 2;
                maxRange = range * 2 * 4;
                range--;

                // When range has fallen to 0, the break ends the walk before the centre is checked
                // a second time.
                if (range < 0)
                    break;
            }
            else
            {
                pathTile = FindDirectionTile(direcionType, pathTile);

                // calculated is at least 2 here, because this branch only runs inside a ring that
                // started with range of 1 or more.
                if ((i % calculated) == 0)
                {
                    switch (direcionType)
                    {
                        case FindDirType.Right:
                            direcionType = FindDirType.Down;
                            break;
                        case FindDirType.Down:
                            direcionType = FindDirType.Left;
                            break;
                        case FindDirType.Left:
                            direcionType = FindDirType.Up;
                            break;
                    }
                }
            }

            if (IsInTile(pathTile))
            {
                tilelist.Add(pathTile);
            }


            // Setting i to -1 makes the next pass run with i at 0, which starts the next smaller
            // ring.
            if (i == maxRange - 1)
                i = -1;
        }
        return tilelist;

    }

    /// <summary>
    /// range 1   =>   'ㄷ' 한 방향을 외부둘레로 제한된 지역에 속하도록 설정
    /// </summary>
    private BetterList<PathPoint> CrossTiles(int range, PathPoint tile, BetterList<PathPoint> tilelist)
    {
        // Checks two lines of 2*range+1 tiles through the centre: one along X from X-range to
        // X+range, and one along Z from Z+range down to Z-range. The centre is on both, so each
        // loop can add it. Range 1 checks 3 + 3 tiles.
        PathPoint pathT = tile;
        PathPoint pathL = tile;
        int allRange = range * 2;

        //Queen대신 left대각선 시작점에서 _|모양으로 움직이며 계산해줘야 한다.
        pathT.Z = tile.Z;
        pathT.X = tile.X - range;
        pathL.Z = tile.Z + range;
        pathL.X = tile.X;
        //level1 

        for (int i = 0; i <= allRange; i++)
        {
            if (IsInTile(pathT))
            {
                tilelist.Add(pathT);
            }
            pathT = FindDirectionTile(FindDirType.Down, pathT);
        }

        for (int i = 0; i <= allRange; i++)
        {
            if (IsInTile(pathL))
            {
                tilelist.Add(pathL);
            }
            pathL = FindDirectionTile(FindDirType.Right, pathL);
        }

        return tilelist;
    }

    /// <summary>
    /// 대각선 X간격 though a middle point
    /// </summary>
    private BetterList<PathPoint> XCrossTiles(int range, PathPoint tile, BetterList<PathPoint> tilelist)
    {
        // Two diagonals of 2*range+1 tiles each: from X-range, Z+range toward X+range, Z-range,
        // and from X-range, Z-range toward X+range, Z+range. Both pass through the centre.
        PathPoint pathT = tile;
        PathPoint pathL = tile;
        int allRange = range * 2;

        //Queen대신 left대각선 시작점에서 _|모양으로 움직이며 계산해줘야 한다.
        pathT.Z = tile.Z + range;
        pathT.X = tile.X - range;
        pathL.Z = tile.Z - range;
        pathL.X = tile.X - range;
        //level1 

        for (int i = 0; i <= allRange; i++)
        {
            if (IsInTile(pathT))
            {
                tilelist.Add(pathT);
            }
            pathT = FindDirectionTile(FindDirType.RightDown, pathT);
        }

        for (int i = 0; i <= allRange; i++)
        {
            if (IsInTile(pathL))
            {
                tilelist.Add(pathL);
            }
            pathL = FindDirectionTile(FindDirType.LeftDown, pathL);
        }
        return tilelist;
    }

    /// <summary>
    /// 제자리 + range 1
    /// </summary>
    private BetterList<PathPoint> WideCrossTilesType(int range, PathPoint tile, BetterList<PathPoint> tilelist)
    {
        // Produces exactly the SquareTiles block for the same range.
        return SquareTiles(range, tile, tilelist);
    }

    private void CombineTiles(PathPoint pathPoint, FindDirType findfisrtType, FindDirType findsecType, int findRange,
                            BetterList<PathPoint> tilelist)
    {

        // IsInTile runs before the findRange test, so its side effects happen even when findRange
        // is 2. The point itself is added only in the findRange 1 call, which keeps repeated calls
        // on the same point from adding it twice.
        if (IsInTile(pathPoint) && findRange == 1)
        {
            tilelist.Add(pathPoint);
        }

        PathPoint firstPoint = FindDirectionTile(findfisrtType, pathPoint, findRange);
        if (IsInTile(firstPoint))
        {
            tilelist.Add(firstPoint);
        }

        PathPoint secondPoint = FindDirectionTile(findsecType, pathPoint, findRange);
        if (IsInTile(secondPoint))
        {
            tilelist.Add(secondPoint);
        }
    }

    private BetterList<PathPoint> WideCrossTilesType2(int range, PathPoint tile, BetterList<PathPoint> tilelist)
    {

        // Always starts with the 5 by 5 square, whatever range is. For range 2 or less that square
        // is the whole result.
        BetterList<PathPoint> currentList = SquareTiles(2, tile, tilelist);
        if (range <= 2)
        {
            return currentList;
        }

        var leftside = tile;
        var rightside = tile;
        var upside = tile;
        var downside = tile;
        // For each distance i from range down to 3, four axis points (X-i, X+i, Z-i, Z+i) each get
        // a five-tile band across them: the point plus offsets 1 and 2 on either side. Range 4
        // checks 25 square tiles plus 2 × 4 × 5 = 40 more.
        for (int i = range; i > 2; i--)
        {
            leftside.X = tile.X - i;
            rightside.X = tile.X + i;
            upside.Z = tile.Z - i;
            downside.Z = tile.Z + i;
            CombineTiles(leftside, FindDirType.Right, FindDirType.Left, 1, tilelist);
            CombineTiles(leftside, FindDirType.Right, FindDirType.Left, 2, tilelist);
            CombineTiles(upside, FindDirType.Up, FindDirType.Down, 1, tilelist);
            CombineTiles(upside, FindDirType.Up, FindDirType.Down, 2, tilelist);
            CombineTiles(rightside, FindDirType.Right, FindDirType.Left, 1, tilelist);
            CombineTiles(rightside, FindDirType.Right, FindDirType.Left, 2, tilelist);
            CombineTiles(downside, FindDirType.Up, FindDirType.Down, 1, tilelist);
            CombineTiles(downside, FindDirType.Up, FindDirType.Down, 2, tilelist);
        }
        return currentList;
    }

    /// <summary>
    /// 입력한 지점을 기준으로 다이아몬드 모양으로 구성
    /// </summary>
    private BetterList<PathPoint> DiamondTiles(int range, PathPoint tile, BetterList<PathPoint> tilelist)
    {
        //전체범위
        int maxRange = range * 4;
        //시작지점
        PathPoint pathPoint = tile;
        //이동 방향
        FindDirType direction = FindDirType.None;

        // The centre is added without a check. Rings at distance range down to 1 follow, holding
        // the tiles with |ΔX|+|ΔZ| equal to that distance. Range 2 gives 1 + 8 + 4 = 13 tiles;
        // range 0 leaves maxRange at 0, so only the centre.
        tilelist.Add(tile);
        for (int i = 0; i < maxRange; i++)
        {
            if (i == 0)
            {
                // Each ring restarts at X+r, Z heading LeftUp. range is lowered here so the
                // following ring is one smaller.
                direction = FindDirType.LeftUp;
                pathPoint = tile;
                pathPoint.X += range;
                range--;
            }

            if (IsInTile(pathPoint))
            {
                tilelist.Add(pathPoint);
            }

            if (i == maxRange - 1)
            {
                i = -1;
                // A ring at distance r has 4r tiles, so maxRange drops by 4 per ring, and reaching
                // 0 ends the walk after ring 1.
                maxRange -= 4;

                if (maxRange <= 0)
                {
                    break;
                }
            }
            else
            {
                pathPoint = FindDirectionTile(direction, pathPoint);

                switch (direction)
                {

                    case FindDirType.LeftUp:
                        // The walk turns where it crosses an axis: RightUp at Z+r, RightDown at
                        // X-r, LeftDown at Z-r. The counter ends each ring before the LeftDown
                        // case could turn it back.
                        if (pathPoint.Z != tile.Z && pathPoint.X == tile.X)
                        {
                            direction = FindDirType.RightUp;
                        }
                        break;
                    case FindDirType.RightUp:
                        if (pathPoint.Z == tile.Z && pathPoint.X != tile.X)
                        {
                            direction = FindDirType.RightDown;
                        }
                        break;
                    case FindDirType.RightDown:
                        if (pathPoint.Z != tile.Z && pathPoint.X == tile.X)
                        {
                            direction = FindDirType.LeftDown;
                        }
                        break;
                    case FindDirType.LeftDown:
                        if (pathPoint.Z == tile.Z && pathPoint.X == tile.X)
                        {
                            direction = FindDirType.LeftUp;
                        }
                        break;
                }
            }



        }

        return tilelist;
    }

    /// <summary>
    /// 범위 제한을 두어서 루핑을 제한 횟수까지만 실행하도록 한다.
    /// 현재 캠프 캐릭터 주변을 나선형으로 돌며 캐릭터가 없는 가장 가까운 타일을 찾는다.
    /// </summary>
    /// <returns>The tile from player.</returns>
    public GameMapTile FindTileFromPlayer()
    {
        // Searches around the current camp's current member for the nearest empty, spawnable tile.
        // Returns null when there is no current member or when nothing qualifies.
        Character cmpTarget = GameStage.instance.currentCamp.currentMember;
        if (cmpTarget == null)
            return null;


        PathPoint tileStart;

        tileStart.X = cmpTarget.assets.tile.indexX;
        tileStart.Y = cmpTarget.assets.tile.indexY;
        tileStart.Z = cmpTarget.assets.tile.indexZ;

        int iLimitRange = 16; // FIX 범위 제한 부여   ===> INPUT VALUE
        int iCalRange = 1;  //배율 계산
        int iTotalRange = iLimitRange * 2 * 4;
        int iCalculated = 2;
        int iCurrentGroup = 0;
        FindDirType findDirection = FindDirType.Down;

        //바로앞 검사하도록 하자.
        PathPoint calculateTile = FindDirectionTile(FindDirType.RightUp, tileStart);
        // The first tile tested is the RightUp neighbour, X-1, Z-1, which is also the corner where
        // ring 1 starts.
        if (IsInTileEmptyTile(calculateTile))
        {
            return GameStage.currentMap[calculateTile.Y, calculateTile.Z, calculateTile.X];
        }

        // Each ring k takes 8k steps (Down, Left, Up and Right legs of 2k) and ends back on its
        // starting corner. The 128 iterations cover rings 1 to 5 fully and the first 8 steps of
        // ring 6. The member's own tile is never tested.
        for (int i = 0; i < iTotalRange; i++)
        {


            if (iCurrentGroup == iCalculated)
            {

                switch (findDirection)
                {
                    case FindDirType.Down:
                        findDirection = FindDirType.Left;
                        break;
                    case FindDirType.Left:
                        findDirection = FindDirType.Up;
                        break;
                    case FindDirType.Up:
                        findDirection = FindDirType.Right;
                        break;
                    case FindDirType.Right:
                        findDirection = FindDirType.Down;
                        break;
                }

                // A completed ring turns back to Down. The side length grows by 2 and the walk
                // jumps to the next ring's corner, X-k, Z-k, testing that corner first.
                if (findDirection == FindDirType.Down)
                {

                    iCalculated += 2;
                    iCalRange += 1;

                    calculateTile = FindDirectionTile(FindDirType.RightUp, tileStart, iCalRange);
                    if (IsInTileEmptyTile(calculateTile))
                    {
                        return GameStage.currentMap[calculateTile.Y, calculateTile.Z, calculateTile.X];
                    }
                }
                iCurrentGroup = 0;
            }

            ++iCurrentGroup;

            calculateTile = FindDirectionTile(findDirection, calculateTile);
            if (IsInTileEmptyTile(calculateTile))
            {
                return GameStage.currentMap[calculateTile.Y, calculateTile.Z, calculateTile.X];
            }
        }

        // No tile within the searched rings was empty and spawnable.
        return null;
    }

    /// <summary>
    /// ===> 입력 Range 순차 검색
    /// 입력한 타일을 기준으로 Range내 비어있는 타일에 respawn 할 수 있도록 신호 전달
    /// 리젠이 원하는 타일에 되지 않고, 주변에 생성될 수 있도록 계산
    /// </summary>
    public GameMapTile GetRandomEmptyMapTile(int range, FindShapeType shapetype, GameMapTile tile)
    {

        //주체로 주어진 타일이 이동가능한지 체크한다. - 이동가능하다면 주어진 타일에 생성한다.
        if (tile.IsEnableToMove())
        {
            // A tile that IsEnableToMove accepts is returned as it is, before any ring search.
            return tile;
        }
        else
        {
            //해당 타일이 이동이 불가능하다면 타일 계산에 들어간다.

            randomTileList.Clear();

            PathPoint cmpPoint;
            cmpPoint.X = tile.indexX;
            cmpPoint.Y = tile.indexY;
            cmpPoint.Z = tile.indexZ;

            // Only Square collects candidates. With All the list stays empty and the result is
            // null.
            switch (shapetype)
            {
                case FindShapeType.Square:
                    randomTileList = SquareTiles(range, cmpPoint, randomTileList);
                    break;
                case FindShapeType.All:
                    break;
            }

            GameMapTile gameTile = null;

            // SquareTiles stores the centre first, then the rings from outermost inward. Scanning
            // from the end therefore tries distance 1 first and the centre last, and the first
            // empty spawnable tile wins.
            for (int i = randomTileList.size - 1; i >= 0; i--)
            {
                if (IsInTileEmptyTile(randomTileList[i]))
                {
                    gameTile = GameStage.currentMap[randomTileList[i].Y, randomTileList[i].Z, randomTileList[i].X];
                    if (gameTile != null)
                    {
                        break;
                    }
                }
            }

            // Emptied again so the shared buffer holds no candidates between calls.
            randomTileList.Clear();

            //없을수도 있다. ==> tileNull문제가 발생할 수도 있는 부분.
            return gameTile;
        }
    }

    /// <summary>
    /// 주어진 캐릭터 기준으로 캐릭터를 주어진 타일에 생성시킨다. - 주어진 타일은 몬스터 생성 타일일 수도 있음
    /// spawnTile이 생성되어야 할 타일이 된다. 
    /// </summary>
    public GameMapTile FindAvailableMaTile(GameMapTile spawnTile, CreatureData creatureData, bool isPlayer = false)
    {
        //spawnTile이 이동 가능하며, 캐릭터가 존재하지 않는다면 해당 타일을 리턴함
        if (spawnTile.IsMovableTileWithData(creatureData, isPlayer) && spawnTile.character == null)
        {
            return spawnTile;
        }

        bool bFind = false;

        //최대 반경 타일수는 "맵의 Length(<row>x? <column>y?)" 으로 설정
        int loopRange = 5;
        int iTileRange = GameStage.currentMap.mapLength;

        // Up to two passes: a square of range 5, then one as wide as mapLength when that is larger
        // (otherwise range 5 again). The first listed tile with no character that creatureData can
        // move onto is returned. If none is found, the original spawnTile comes back unchanged.
        for (int k = 0; k < 2; k++)
        {
            // Index 0 of this array is always spawnTile itself, which already failed the test
            // above.
            GameMapTile[] tileList = instance.GetEnableSpawnMaptiles(loopRange, spawnTile);
            for (int i = 0; i < tileList.Length; i++)
            {
                //캐릭터가 있는 타일은 건너뛴다.
                if (tileList[i].character != null)
                    continue;

                if (tileList[i].IsMovableTileWithData(creatureData, isPlayer))
                {
                    spawnTile = tileList[i];
                    bFind = true;
                    break;
                }
            }

            if (bFind)
                break;

            if (loopRange < iTileRange)
            {
                loopRange = iTileRange;
            }
        }

        return spawnTile;
    }


    /// <summary>
    /// 입력한 방향, 파라미터 값 확인. ( 내 주변 )
    /// </summary>
    public GameMapTile[] GetEnableSpawnMaptiles(int range, GameMapTile currentTile)
    {
        // Fresh lists are allocated on each call, so the shared buffers are not disturbed. Both
        // are released before returning.
        BetterList<PathPoint> pathPoints = new BetterList<PathPoint>();
        BetterList<GameMapTile> gameTiles = new BetterList<GameMapTile>();

        PathPoint cmpPoint;
        GameMapTile c_tile = null;
        //mapDivide Square필터
        cmpPoint.X = currentTile.indexX;
        cmpPoint.Y = currentTile.indexY;
        cmpPoint.Z = currentTile.indexZ;
        pathPoints = SquareTiles(range, cmpPoint, pathPoints);

        // Backward scan: the nearest ring comes first and the centre, stored first by SquareTiles,
        // comes last.
        for (int i = pathPoints.size - 1; i >= 0; i--)
        {
            c_tile = GameStage.currentMap[pathPoints[i].Y, pathPoints[i].Z, pathPoints[i].X];

            if (c_tile == null)
                continue;

            if (IsInTileEmptyTile(pathPoints[i]) == false)
                continue;

            gameTiles.Add(c_tile);
        }

        GameMapTile[] enableTiles = null;

        // The result always holds currentTile at index 0, followed by the qualifying tiles. With
        // none found it has length 1. When the centre is itself empty it can also appear at the
        // end.
        if (gameTiles.size <= 0)
        {
            enableTiles = new GameMapTile[1];
            enableTiles[0] = currentTile;
        }
        else
        {
            enableTiles = new GameMapTile[gameTiles.size + 1];
            enableTiles[0] = currentTile;

            for (int i = 1; i < enableTiles.Length; i++)
            {
                enableTiles[i] = gameTiles[i - 1];
            }
        }

        pathPoints.Release();
        pathPoints = null;
        gameTiles.Release();
        gameTiles = null;

        return enableTiles;
    }


    /// <summary>
    /// 현재 경로내에 포착가능한 캐릭터 리턴
    /// </summary>
    public void HasCasterToTargetSkillScope(Character caster, GameMapTile targetTile, Skill skill, ref List<Character> InnerCharacter)
    {
        PathPoint myPoint;

        // Appends to InnerCharacter, without clearing it, every character in the skill's effect
        // shape around the caster that passes the filters below.
        GameMapTile oriTile = caster.assets.tile;

        myPoint.X = oriTile.indexX;
        myPoint.Y = oriTile.indexY;
        myPoint.Z = oriTile.indexZ;

        int skillRange = skill.data.skillEffectRange;
        var type = (RangeType)skill.data.skillEffectRangeType;

        // Uses the default option buffer with no comparison character, so the path grid is not
        // changed. The shared list is overwritten by the next call with the same option.
        var arriveTiles = GetTypeTiles(type, skillRange, myPoint);

        // targetTile { }  oriTile - - - - - - - - - - - - - - -효과범위
        int targetDis = oriTile.GetDistance(targetTile);

        // A character counts only when strictly closer to the caster than targetTile: with
        // targetDis 3, only tiles GetDistance rates 0 to 2 qualify. The caster and the target's
        // occupant are excluded.
        for (int i = 0; i < arriveTiles.size; i++)
        {
            var arriveTile = GameStage.currentMap[arriveTiles[i].Y, arriveTiles[i].Z, arriveTiles[i].X];

            var arriveCharacter = arriveTile.character;

            if (arriveCharacter == null)
                continue;

            //효과범위가 targetTile보다 멀거나 같은 거리에 있는 경우. ==> 해당 타일 패스
            if (targetDis <= oriTile.GetDistance(arriveTile))
            {
                continue;
            }
            //원거리 스킬시 캐스터 끼리 충돌....  방어 코드 추가
            if (arriveCharacter == oriTile.character || arriveCharacter == targetTile.character)
            {
                continue;
            }
            //마법스킬의 경우 전방타일에 대한 조건이 발생한다....
            //이 예외조건은 전방 타일이 아니면 건너뛴다.
            if (type == RangeType.Piercing1 || type == RangeType.Cross)
            {
                // For Piercing1 and Cross, only tiles at front angle 0 relative to the caster
                // count.
                if (arriveTile.GetAngleFromFront(caster) != 0)
                {
                    continue;
                }
            }
            //결국 스킬효과 범위에 존재하는 캐릭터나 자신을 제외한 캐릭터만이 해당
            InnerCharacter.Add(arriveCharacter);
        }
    }

}
