/*
 * Keeps the friend lists as a singleton, one list per FriendType, together with per-type refresh
 * flags. It also holds IDs of users with pending friend requests and of newly accepted friends,
 * which drive the menu notification marks. Removal updates the daily removal limit count and turns
 * notification marks off when their lists empty. Game friend IDs can be saved to an ES2 cache file
 * named by the current lord ID.
 */
using System.Collections.Generic;

public class FriendManager
{
    private int _maxGameFriend;
    private bool _isTutorialDungeonList;
    private string _askBeFriendName = null;
    private bool _isShowNewMarkGameFriend = false;
    private bool _isShowNewMarkAskFriend = false;

    /// <summary>
    /// One refresh flag per FriendType, indexed the same way as _friendContainer.
    /// </summary>
    private bool[] isNeedUpdateGameFriendList = new bool[(int)FriendType.COUNT_MAX];
    private List<FriendInfo>[] _friendContainer = new List<FriendInfo>[(int)FriendType.COUNT_MAX];
    private List<long> askBeFriendUserList = new List<long>();
    private List<long> newFriendList = new List<long>();   // 수락을 해서 신규로 받은 친구 정보

    public readonly string CacheFriendListPrefix = "FriendList";

    /// <summary>
    /// Only ever raised by SetFriendSlotExtendShopID. It is reset to the invalid value by Clear,
    /// which makes GetFriendSlotExtendShopID return its fallback ID.
    /// </summary>
    private int firendSlotExpandShopID = Global.INVALID_VALUE;

    /// <summary>
    /// Every FriendType gets an empty list up front, so the per-type methods can index the array
    /// without null checks.
    /// </summary>
    private FriendManager()
    {
        for (int i = 0; i < (int)FriendType.COUNT_MAX; ++i)
        {
            _friendContainer[(int)i] = new List<FriendInfo>();
        }
    }

    private static readonly FriendManager _instance = new FriendManager();

    public int maxGameFriend { get { return _maxGameFriend; } }
    public bool isTutorialDungeonList { get { return _isTutorialDungeonList; } set { _isTutorialDungeonList = value; } }
    public string askBeFriendName { get { return _askBeFriendName; } set { _askBeFriendName = value; } }
    public bool isShowNewMarkGameFriend { get { return _isShowNewMarkGameFriend; } set { _isShowNewMarkGameFriend = value; } }
    public bool isShowNewMarkAskFriend { get { return _isShowNewMarkAskFriend; } set { _isShowNewMarkAskFriend = value; } }
    public static FriendManager instance { get { return _instance; } }

    /// <summary>
    /// Empties every list and flag but keeps the same list objects, so references returned by
    /// GetFriendList stay valid and become empty.
    /// </summary>
    public void Clear()
    {
        _maxGameFriend = 0;
        _isTutorialDungeonList = false;
        _askBeFriendName = null;

        firendSlotExpandShopID = Global.INVALID_VALUE;
        _isShowNewMarkGameFriend = false;
        _isShowNewMarkAskFriend = false;

        for (int i = 0; i < (int)FriendType.COUNT_MAX; ++i)
        {
            Clear((FriendType)i);
            isNeedUpdateGameFriendList[i] = false;
        }

        askBeFriendUserList.Clear();
        newFriendList.Clear();
    }

    public void Clear(FriendType friendType)
    {
        _friendContainer[(int)friendType].Clear();
    }

    /// <summary>
    /// Gives "&lt;data path&gt;/FriendList&lt;lordID&gt;", which is one file per lord.
    /// </summary>
    public string GetFriendCacheFileName()
    {
        return string.Format("{0}/{1}{2}", Global.defaultDataPath, CacheFriendListPrefix, LordUserManager.instance.lordData.lordID);
    }

    /// <summary>
    /// Gives "FriendList&lt;lordID&gt;?tag=&lt;friendID&gt;", an ES2 tag path.
    /// UpdateGameFriendListCache uses it for the lord's own ID and for each friend ID.
    /// </summary>
    public string GetFriendListCacheTag(long friendID)
    {
        return string.Format("{0}{1}?tag={2}", CacheFriendListPrefix, LordUserManager.instance.lordData.lordID, friendID);
    }

    /// <summary>
    /// A friend_max of zero or less leaves the stored maximum unchanged and sends no event.
    /// </summary>
    public void UpdateServerData(LordInfo lordInfo)
    {
        if (lordInfo.friend_max > 0)
        {
            _maxGameFriend = lordInfo.friend_max;
            EventGenerator.instance.UpdateFriend(FriendEventType.UpdateMaxGameFriendCount, Global.INVALID_VALUE);
        }
    }

    /// <summary>
    /// Game friends are inserted at the front, so the newest appears first; other types are
    /// appended.
    /// </summary>
    public void AddFriend(FriendType friendType, FriendInfo friendInfo)
    {
        if (friendType == FriendType.Game)
        {
            _friendContainer[(int)friendType].Insert(0, friendInfo);
        }
        else
        {
            _friendContainer[(int)friendType].Add(friendInfo);
        }
    }

    public FriendInfo GetFriend(FriendType friendType, long friendID)
    {
        if (Global.IsInvalidValue(friendID))
        {
            return null;
        }

        foreach (FriendInfo item in _friendContainer[(int)friendType])
        {
            if (item.userId == friendID)
            {
                return item;
            }
        }

        return null;
    }

    public FriendInfo GetFriendAtIndex(FriendType friendType, int index)
    {
        if (index < 0)
        {
            return null;
        }

        if (index >= _friendContainer[(int)friendType].Count)
        {
            return null;
        }

        return _friendContainer[(int)friendType][index];
    }

    /// <summary>
    /// Friends without a hired creature are skipped, and the first friend whose creature instance
    /// ID matches is returned.
    /// </summary>
    public FriendInfo GetFriendFromMercenary(FriendType friendType, long mercenaryID)
    {
        if (Global.IsInvalidValue(mercenaryID))
        {
            return null;
        }

        foreach (FriendInfo item in _friendContainer[(int)friendType])
        {
            if (item.firstCreatureData == null)
            {
                continue;
            }
            if (item.firstCreatureData.instanceId == mercenaryID)
            {
                return item;
            }
        }

        return null;
    }

    public List<FriendInfo> GetFriendList(FriendType friendType)
    {
        return _friendContainer[(int)friendType];
    }

    public int GetCount(FriendType friendType)
    {
        return _friendContainer[(int)friendType].Count;
    }
    
    /// <summary>
    /// Removing a Game friend adds one to today's removal count and drops the friend's new mark.
    /// The notification updates after the loop run even if no friend matched.
    /// </summary>
    public FriendInfo RemoveFriend(FriendType friendType, long friendID)
    {
        int index = 0;
        int beforeCount = _friendContainer[(int)friendType].Count;
        FriendInfo resultFriendInfo = null;
        foreach (FriendInfo item in _friendContainer[(int)friendType])
        {
            if (item.userId == friendID)
            {
                // The loop exits right after RemoveAt, because continuing a foreach over a changed
                // List throws.
                _friendContainer[(int)friendType].RemoveAt(index);

                if (friendType == FriendType.Game)
                {
                    LimitCountInfo limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.RemoveFriendCount, Global.INVALID_VALUE);
                    if (limitCountInfo == null)
                    {
                        limitCountInfo = new LimitCountInfo(LimitCountType.RemoveFriendCount, LimitCountPeriodType.Daily, Global.INVALID_VALUE);
                        LimitCountManager.instance.AddLimitCount(limitCountInfo);
                    }
                    limitCountInfo.usedCount++;
                    RemoveNewFriend(friendID);
                }

                resultFriendInfo = item;
                break;
            }

            ++index;
        }

        if (friendType == FriendType.Game)
        {
            if (newFriendList.Count <= 0)
            {
                EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.FriendNewGet, false);
            }
        }
        else if (friendType == FriendType.MakeFriend)
        {
            // The MakeFriend mark is turned off only when this call takes the list from non-empty
            // to empty.
            if (beforeCount > 0 && _friendContainer[(int)friendType].Count <= 0)
            {
                EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.FriendMadeNewGet, false);
            }
        }

        return resultFriendInfo;
    }

    /// <summary>
    /// Does the same bookkeeping as RemoveFriend, but by position. The new mark is dropped before
    /// RemoveAt, while the index still points at the friend.
    /// </summary>
    public void RemoveFriendAt(FriendType friendType, int index)
    {
        if (index >= _friendContainer[(int)friendType].Count)
        {
            return;
        }

        int beforeCount = _friendContainer[(int)friendType].Count;
        FriendInfo removeFriend = _friendContainer[(int)friendType][index];
        if (friendType == FriendType.Game)
        {
            LimitCountInfo limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.RemoveFriendCount, Global.INVALID_VALUE);
            if (limitCountInfo == null)
            {
                limitCountInfo = new LimitCountInfo(LimitCountType.RemoveFriendCount, LimitCountPeriodType.Daily, Global.INVALID_VALUE);
                LimitCountManager.instance.AddLimitCount(limitCountInfo);
            }
            limitCountInfo.usedCount++;
            RemoveNewFriend(_friendContainer[(int)friendType][index].userId);
        }
        _friendContainer[(int)friendType].RemoveAt(index);

        if (friendType == FriendType.Game)
        {
            if (newFriendList.Count <= 0)
            {
                EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.FriendNewGet, false);
            }
        }
        else if (friendType == FriendType.MakeFriend)
        {
            if (beforeCount > 0 && _friendContainer[(int)friendType].Count <= 0)
            {
                EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.FriendMadeNewGet, false);
            }
        }
    }

    public void SetNeedUpdateList(FriendType friendType, bool isNeed)
    {
        isNeedUpdateGameFriendList[(int)friendType] = isNeed;
    }

    public bool IsNeedUpdateList(FriendType friendType)
    {
        return isNeedUpdateGameFriendList[(int)friendType];
    }

    /// <summary>
    /// Clears the sent flag for friends of every type. Because the setter only changes the field on
    /// false, the limit records are left alone.
    /// </summary>
    public void ResetDaliyData()
    {
        for (int i = 0; i < (int)FriendType.COUNT_MAX; ++i)
        {
            List<FriendInfo> friendList = _friendContainer[i];
            for (int j = 0; j < friendList.Count; ++j)
            {
                FriendInfo friendInfo = friendList[j];
                friendInfo.isSendFriendshipPoint = false;
            }
        }
    }

    public void Sort(FriendType friendType)
    {
        _friendContainer[(int)friendType].Sort(new FriendInfoComparer());
    }

    /// <summary>
    /// Checks in order: list full, the user is the player, already a Game friend. It returns false
    /// at the first failure. maxGameFriend is 0 until UpdateServerData sets it, so every check
    /// fails before that (0 ≥ 0).
    /// </summary>
    public bool IsEnableAddFriend(long userID, bool isShowAlarmMessage = true)
    {
        if (instance.GetCount(FriendType.Game) >= instance.maxGameFriend) // 게임 상대가 추가 허용 갯수 이상
        {
            if (isShowAlarmMessage)
            {
                AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_FRIEND_OVER_COUNT, null, false);
            }

            return false;
        }
        else if (userID == LordUserManager.instance.myLordData.lordID) // 자기 자신이면,
        {
            if (isShowAlarmMessage)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.CannotMakeFriendMySelf, null, false);
            }

            return false;
        }
        else // 이미 친구 목록에 있는가.
        {
            FriendInfo friendInfo = GetFriend(FriendType.Game, userID);
            if (friendInfo != null)
            {
                if (isShowAlarmMessage)
                {
                    string errorMessage = string.Format(StringTableManager.GetString(ErrorCodes.ERROR_FRIEND_ALREADY_HAS), friendInfo.nickName);
                    AlarmManager.instance.AlarmClientMessage(errorMessage, null, false);
                }

                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The name is stored in askBeFriendName before the request is sent, so it is available when
    /// the reply is handled.
    /// </summary>
    public void RequestAddFriend(long userID, string userName)
    {
        if (!IsEnableAddFriend(userID))
        {
            return;
        }

        askBeFriendName = userName;
        NetworkManager.instance.SendReqAddFriend(userID);
    }

    /// <summary>
    /// Adds the user only once; RemoveAskBeFriendshipUser is called from the FriendInfo constructor
    /// when a Game friend is created.
    /// </summary>
    public void AddAskBeFriendshipUser(long userID)
    {
        if (IsHaveAskBeFriendUser(userID))
        {
            return;
        }

        askBeFriendUserList.Add(userID);
    }

    public void RemoveAskBeFriendshipUser(long userID)
    {
        askBeFriendUserList.Remove(userID);
    }

    public bool IsHaveAskBeFriendUser(long userID)
    {
        for (int i = 0; i < askBeFriendUserList.Count; ++i)
        {
            if (askBeFriendUserList[i] == userID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only raises the stored ID; any ID not larger than the current one is ignored.
    /// </summary>
    public void SetFriendSlotExtendShopID(int shopID)
    {
        if (firendSlotExpandShopID < shopID)
        {
            firendSlotExpandShopID = shopID;
        }
    }

    /// <summary>
    /// Returns the fallback ID when nothing is stored or when a parse fails. The hex text is parsed
    /// as a decimal number, then increased by one. For example, 0x160003 gives "160003", which
    /// becomes 160004, and "160004" is passed to ConvertHexU32. Text with hex letters, such as
    /// "16000A", fails the parse and gives the fallback.
    /// </summary>
    public int GetFriendSlotExtendShopID()
    {
        if (Global.IsInvalidValue(firendSlotExpandShopID))
        {
            return 0x160001;
        }

        string hexString = firendSlotExpandShopID.ToString("X");
        string partialHexString = hexString.Substring(4);
        int firendSlotCount = 0;
        int resultValue = 0;
        if (!int.TryParse(partialHexString, out firendSlotCount))
        {
            return 0x160001;
        }

        if (!int.TryParse(hexString, out resultValue))
        {
            return 0x160001;
        }
        ++resultValue;
        resultValue = DataFunc.ConvertHexU32(resultValue.ToString());

        return resultValue;
    }

    public void AddNewFriend(long userID)
    {
        if (IsNewFriend(userID))
        {
            return;
        }

        newFriendList.Add(userID);
    }

    public void RemoveNewFriend(long userID)
    {
        newFriendList.Remove(userID);
    }

    public bool IsNewFriend(long userID)
    {
        for (int i = 0; i < newFriendList.Count; ++i)
        {
            if (newFriendList[i] == userID)
            {
                return true;
            }
        }

        return false;
    }

    public void ClearNewFriendList()
    {
        newFriendList.Clear();
    }

    /// <summary>
    /// Deletes the whole cache file first, so friends no longer in the list leave no tags behind.
    /// Then it saves the lord's own ID and each Game friend's ID under their tags.
    /// </summary>
    public void UpdateGameFriendListCache()
    {
        ES2.Delete(GetFriendCacheFileName());

        long lordID = LordUserManager.instance.lordData.lordID;
        string cacheTag = GetFriendListCacheTag(lordID);
        ES2.Save(lordID, cacheTag);

        foreach (FriendInfo friendData in _friendContainer[(int)FriendType.Game])
        {
            long friendID = friendData.userId;
            string cachekey = instance.GetFriendListCacheTag(friendID);
            ES2.Save(friendID, cachekey);
        }
    }

    /// <summary>
    /// Friends with a hired creature come before those without, ordered by creature level from high
    /// to low. Two friends without creatures compare as equal.
    /// </summary>
    class FriendInfoComparer : IComparer<FriendInfo>
    {
        public int Compare(FriendInfo lhs, FriendInfo rhs)
        {
            if (lhs.firstCreatureData == null && rhs.firstCreatureData == null)
            {
                return 0;
            }

            if (lhs.firstCreatureData == null)
            {
                return 1;
            }

            if (rhs.firstCreatureData == null)
            {
                return -1;
            }

            // rhs minus lhs sorts high levels first. For example, lhs at 30 and rhs at 20 gives
            // -10, so lhs goes first.
            return rhs.firstCreatureData.level - lhs.firstCreatureData.level;
        }
    }
}
