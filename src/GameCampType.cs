/// <summary>
/// Game camp type.
/// </summary>
public enum GameCampType : byte
{
    /// <summary>
    /// Camp order; MaxNum stays last so it equals the camp count.
    /// </summary>
    Player0,    
    Opponent0,     
    MapObject,     
    System0,       
    /// <summary>
    /// Count sentinel, usable for sizing per-camp arrays.
    /// </summary>
    MaxNum,

    Player = Player0,
    Enemy = Opponent0,
    AllyNormal = Player0,
}
