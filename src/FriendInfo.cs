/*
 * Represents one friend-list entry built from the server's LordFriend record, and converts it
 * back. Creating an entry drops that user from FriendManager's pending requests when the type is
 * Game. It also reads the daily "friend point sent" limit count to set the sent flag; setting the
 * flag to true updates that limit count.
 */
using System;

public class FriendInfo : GameUserInfo
{
    private FriendType _friendType;
    protected long _listIndex;
    protected string _comment;
    protected DateTime _lastPlayTime;
    private bool _isSendFriendshipPoint;

    public FriendInfo(LordFriend lordFriend, FriendType type)
    {
        _userId = lordFriend.friend_idx;

        _friendType = type;
        if (type == FriendType.Game)
        {
            FriendManager.instance.RemoveAskBeFriendshipUser(_userId);
        }
        UpdateFriend(lordFriend);

        // The flag is true when today's SentFriendPoint limit count for this user is above zero.
        _isSendFriendshipPoint = LimitCountManager.instance.GetLimitCount(LimitCountType.SentFriendPoint, _userId) > 0 ? true : false;
    }

    public FriendType friendType { get { return _friendType; } }
    public long listIndex { get { return _listIndex; } }
    public string comment { get { return _comment; } }
    public DateTime lastPlayTime { get { return _lastPlayTime; } }
    /// <summary>
    /// When set to true, the daily limit record for this user is created if missing and its
    /// usedCount is set to 1. Setting it to false only changes this field.
    /// </summary>
    public bool isSendFriendshipPoint { get { return _isSendFriendshipPoint; } set {
                                                                                        _isSendFriendshipPoint = value;
                                                                                        if (_isSendFriendshipPoint)
                                                                                        {
                                                                                            LimitCountInfo limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.SentFriendPoint, _userId);
                                                                                            if(limitCountInfo == null)
                                                                                            {
                                                                                                limitCountInfo = new LimitCountInfo(LimitCountType.SentFriendPoint,LimitCountPeriodType.Daily,_userId);
                                                                                                LimitCountManager.instance.AddLimitCount(limitCountInfo);
                                                                                            }
                                                                                            limitCountInfo.usedCount = 1;
                                                                                        }
                                                                                   } }

    public void UpdateFriend(LordFriend lordFriend)
    {
        _nickName = lordFriend.friend_nick;
        _listIndex = lordFriend.list_idx;
        _lordLevel = lordFriend.lord_level;
        _comment = lordFriend.line;
        // Server time is converted to local time and shifted by serverTimeOffset minutes;
        // ConvertFriendInfo undoes both steps in reverse order.
        _lastPlayTime = lordFriend.last_play_date.ToLocalTime().AddMinutes(UtilFunc.serverTimeOffset);
        if (lordFriend.hired_soldier.crs_code != string.Empty)
        {
            // The hired creature gets a new client-side instance ID, so it can be looked up like a
            // local creature, for example by FriendManager.GetFriendFromMercenary.
            lordFriend.hired_soldier.crs_idx = GameRule.instance.GenerateInstanceID();
            _firstCreatureData = new InventoryCreatureData(lordFriend.hired_soldier,LordType.Game);
        }
    }

    public void SetMecenary(InventoryCreatureData mercenaryCreature)
    {
        _firstCreatureData = mercenaryCreature;
    }

    /// <summary>
    /// Needs firstCreatureData to be set, because its hired creature is converted back into the
    /// record.
    /// </summary>
    public LordFriend ConvertFriendInfo()
    {
        LordFriend lordFriend = new LordFriend();
        lordFriend.list_idx = this.listIndex;
        lordFriend.friend_idx = this.userId;
        lordFriend.friend_nick = this.nickName;
        lordFriend.lord_level = this.lordLevel;
        lordFriend.line = this.comment;
        lordFriend.last_play_date = this.lastPlayTime.AddMinutes(-UtilFunc.serverTimeOffset).ToUniversalTime();
        lordFriend.hired_soldier = this.firstCreatureData.ConvertCreatureData();
        
        return lordFriend;
    }
}
