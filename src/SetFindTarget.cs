/// <summary>
/// Groups a skill index with a tile to move to and a target character.
/// </summary>
public struct SetFindTarget
{
    public int skillIdx;
    public GameMapTile moveToTile;
    public Character targetCreature;
}
