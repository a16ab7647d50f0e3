/// <summary>
/// Tile enums for the map: tile attributes, height kinds, lock state, the reason a move is allowed
/// or blocked, line and property kinds, component and panel kinds, and a point made of three ints.
/// </summary>
public enum TileAttribute : byte
{
    /// <summary>
    /// None sits at 255, outside the 0 to 12 run, so a zeroed TileAttribute reads as MovableTile,
    /// not None.
    /// </summary>
    None = 255,

    MovableTile = 0,
    NonMovableTile = 1,

    CastableTile = 2,
    CastableTileWithAlly = 3,
    CastableTileWithEnemy = 4,

    AffectedTile = 5,
    AffectedTileWithAlly = 6,
    AffectedTileWithEnemy = 7,

    SelectedObject = 8,
    LockonObject = 9,

    TransparentTile = 10,

    MaxNum = 11,
 
    /// <summary>
    /// This value is 12, after MaxNum at 11, so it lies outside the range MaxNum bounds.
    /// </summary>
    NonMovableTileInMovingRange = 12,
}

public enum TileHeightType : byte
{
    Normal = 0,
    Up = 1,
    Down = 2,
}

public enum TileLockBuffer : byte
{
    None = 0,
    Lock = 1,
    UnLock = 2,
}

public enum TileMoveableType : byte
{
    /// <summary>
    /// None is 0 here, so a default TileMoveableType means no tile, not moveable.
    /// </summary>
    None = 0,   //타일 없음

    Moveable = 1,       //이동 가능 
    HasOtherCharacter = 2, //다른 캐릭터가 존재하거나 오브젝트가 있으므로 이동 불가
    DiffHeight = 3,     //높이가 다름
    HasUpperTile = 4,   //rgh위에 다른 타일이 존재함
    FarWay = 5,         //이동거리가 멈
    BoudaryTile = 6,    //경계에 있는 타일
    NotLand = 7,        //해상
}

public enum TileLineType : byte
{
    MovableTile = 0,
    CastableTile = 1,
    AffectableTile = 2,
    /// <summary>
    /// MaxNum is 3, the count of the three line types before it.
    /// </summary>
    MaxNum
}
public enum TileProperty : byte
{
    Movable = 0,
    MapObjcetMovable = 1,
    UnableToSpawn = 2,
    TileTagPlace = 3,
    PlayerNotMoveable = 4,
    MaxNum
}
public enum TilePropertyEvent : byte
{
    None = 0,
    HasItem,
    HasSwitch,
    MaxNum
}
public enum TileComponentType : int
{
    Tile = 0,
    Ground = 1,
    Decoration = 2,
}
public enum TileComponentPanelType : byte
{
    Tile = 0,
    Decoration = 1,
    GameObject = 2,
    Ground = 3,
    MaxNum
}
public struct TilePoint
{
    public int ptA;
    public int ptB;
    public int ptY;
}
