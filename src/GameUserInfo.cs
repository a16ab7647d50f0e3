/// <summary>
/// Holds the ID, nickname, lord level and first creature shared by user entries; FriendInfo fills
/// these protected fields.
/// </summary>
public class GameUserInfo
{
    protected long _userId = Global.INVALID_VALUE_LONG;
    protected string _nickName;
    protected int _lordLevel;
    protected InventoryCreatureData _firstCreatureData;

    private static long fakeInstanceID = 0;
    
    public long userId { get { return _userId; } }
    public string nickName { get { return _nickName; } }
    public int lordLevel { get { return _lordLevel; } }
    public InventoryCreatureData firstCreatureData { get { return _firstCreatureData; } }
}
