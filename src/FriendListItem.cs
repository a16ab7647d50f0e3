/*
 * One row of a friend list, reused in three modes: game friend (visit, remove, send point), search
 * result (add) and friend request (accept, refuse). SetListItemType shows that mode's buttons.
 * SetUserInfo then fills the labels and portrait from the given FriendInfo or, when none is given,
 * from FriendManager at the row index. Button handlers act on the stored friendInfo through
 * NetworkManager or FriendManager. OnFriend events for this row's user refresh the state of the
 * add and send-point buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendListItem : MonoBehaviour {
  public enum ListItemType {
    GameFriend,
    SearchFriend,
    MakeFriend,
  }

  [SerializeField]
  private GameObject portraitParent;
  /// <summary>
  /// Created once per row in Awake and reused for every friend the row later shows.
  /// </summary>
  private PortraitIconAsPlayer uiCreatureIcon;

  [SerializeField]
  private UILabel uiLevel;
  [SerializeField]
  private UILabel uiNickName;
  [SerializeField]
  private UILabel uiLastPlayTime;
  [SerializeField]
  private UILabel uiUserComment;

  [SerializeField]
  private GameObject newMark;

  [SerializeField]
  private UIButton uiVisitButton;
  [SerializeField]
  private UIButton uiRemoveButton;
  [SerializeField]
  private SpriteOnOff sendPointButton;

  [SerializeField]
  private SpriteOnOff addButton;

  [SerializeField]
  private UIButton uiAcceptButton;
  [SerializeField]
  private UIButton uiRefuseButton;

  private ListItemType _listItemType;
  public ListItemType listItemType {
    get{ return _listItemType; }
    set{ _listItemType = value; }
  }
  /// <summary>
  /// The user this row shows. Every click handler and event check reads it, and it stays null until
  /// SetUserInfo finds a friend.
  /// </summary>
  private FriendInfo friendInfo;

  void Awake() {
    uiVisitButton.titleText = StringTableManager.GetString(UIText.FriendVisitButton);
    uiRemoveButton.titleText = StringTableManager.GetString(UIText.FriendRemoveButton);

    // The on and off labels share one text, so only the sprite changes with the button's state.
    string GiftPointString = StringTableManager.GetString(UIText.FriendGiftPointButton);
    sendPointButton.SetOnLabel(GiftPointString);
    sendPointButton.SetOffLabel(GiftPointString);

    string addString = StringTableManager.GetString(UIText.FriendAddButton);
    addButton.SetOnLabel(addString);
    addButton.SetOffLabel(addString);

    uiAcceptButton.titleText = StringTableManager.GetString(UIText.FriendAcceptButton);
    uiRefuseButton.titleText = StringTableManager.GetString(UIText.FriendRefuseButton);

    WidgetGUIPrefabs guiPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
    // The portrait is cloned from the shared prefab, placed under portraitParent with the prefab's
    // transform, then centred.
    uiCreatureIcon = Instantiate(guiPrefabs.playerIconPrefab) as PortraitIconAsPlayer;
    UtilFunc.SetTransform(uiCreatureIcon.gameObject, 
                          portraitParent.transform, 
                          guiPrefabs.playerIconPrefab.transform);
    uiCreatureIcon.transform.localPosition = Vector3.zero;

    // These subscriptions last from Awake to OnDestroy, while click handlers are tied to enable. A
    // disabled, recycled row therefore still receives OnFriend events.
    EventGenerator.instance.OnFriend += this.UpdateFriend;
    EventGenerator.instance.OnUpdateDailyData += this.OnUpdateDailyData;
  }

  void OnEnable() {
    UIEventListener.Get(uiVisitButton.gameObject).onClick += this.OnClickVisit;
    UIEventListener.Get(uiRemoveButton.gameObject).onClick += this.OnClickRemove;
    UIEventListener.Get(sendPointButton.gameObject).onClick += this.OnClickSendPoint;
    UIEventListener.Get(addButton.gameObject).onClick += this.OnClickAdd;
    UIEventListener.Get(uiAcceptButton.gameObject).onClick += this.OnClickAccept;
    UIEventListener.Get(uiRefuseButton.gameObject).onClick += this.OnClickRefuse;
  }

  /// <summary>
  /// Each button is null-checked because during teardown it may already be destroyed.
  /// </summary>
  void OnDisable() {
    if (uiVisitButton != null) {
      UIEventListener.Get(uiVisitButton.gameObject).onClick -= this.OnClickVisit;
    }
    if (uiRemoveButton != null) {
      UIEventListener.Get(uiRemoveButton.gameObject).onClick -= this.OnClickRemove;;
    }
    if (sendPointButton != null) {
      UIEventListener.Get(sendPointButton.gameObject).onClick -= this.OnClickSendPoint;;
    }
    if (addButton != null) {
      UIEventListener.Get(addButton.gameObject).onClick -= this.OnClickAdd;
    }
    if (uiAcceptButton != null) {
      UIEventListener.Get(uiAcceptButton.gameObject).onClick -= this.OnClickAccept;
    }
    if (uiRefuseButton != null) {
      UIEventListener.Get(uiRefuseButton.gameObject).onClick -= this.OnClickRefuse;
    }
  }

  void OnDestroy() {
    EventGenerator.instance.OnFriend -= this.UpdateFriend;
    EventGenerator.instance.OnUpdateDailyData -= this.OnUpdateDailyData;
  }

  public void SetListItemType(ListItemType type, int index, FriendInfo friendItem = null) {
    _listItemType = type;

    // Every mode sets all six buttons, so a recycled row that changes mode keeps no button from
    // its earlier mode.
    switch (_listItemType) {
      case ListItemType.GameFriend: {
        uiVisitButton.gameObject.SetActive(true);
        uiRemoveButton.gameObject.SetActive(true);
        sendPointButton.gameObject.SetActive(true);

        addButton.gameObject.SetActive(false);

        uiAcceptButton.gameObject.SetActive(false);
        uiRefuseButton.gameObject.SetActive(false);
      }
      break;

      case ListItemType.SearchFriend: {
        uiVisitButton.gameObject.SetActive(false);
        uiRemoveButton.gameObject.SetActive(false);
        sendPointButton.gameObject.SetActive(false);

        addButton.gameObject.SetActive(true);

        uiAcceptButton.gameObject.SetActive(false);
        uiRefuseButton.gameObject.SetActive(false);
      }
      break;

      case ListItemType.MakeFriend: {
        uiVisitButton.gameObject.SetActive(false);
        uiRemoveButton.gameObject.SetActive(false);
        sendPointButton.gameObject.SetActive(false);

        addButton.gameObject.SetActive(false);

        uiAcceptButton.gameObject.SetActive(true);
        uiRefuseButton.gameObject.SetActive(true);
      }
      break;
    }

    // Runs after _listItemType is set, because the button-state updates inside SetUserInfo check
    // the mode.
    SetUserInfo(index, friendItem);
  }

  void SetUserInfo(int index, FriendInfo friendItem = null) {
    friendInfo = friendItem;

    // With no FriendInfo passed in, the row looks up its friend by index in the manager's list for
    // this mode. FriendMakeGUI relies on this path.
    if (friendInfo == null) {
      friendInfo = FriendManager.instance.GetFriendAtIndex(ConvertToFriendType(_listItemType), index);
    }

    // With no friend found, the labels are blanked and the portrait is updated with no data. The
    // new mark and the button states keep their earlier values.
    if (friendInfo == null) {
      uiLevel.text = string.Empty;
      uiNickName.text = string.Empty;
      uiLastPlayTime.text = string.Empty;
      uiUserComment.text = string.Empty;

      uiCreatureIcon.UpdateDisplay();

      return;
    }

    // The new mark is set only in game-friend mode, from FriendManager's new-friend list.
    if (_listItemType == ListItemType.GameFriend) {
      if (FriendManager.instance.IsNewFriend(friendInfo.userId)) {
        if (newMark.activeSelf == false) {
          newMark.SetActive(true);
        }
      } else {
        if (newMark.activeSelf) {
          newMark.SetActive(false);
        }
      }
    }

    uiLevel.text = friendInfo.lordLevel.ToString();
    uiNickName.text = friendInfo.nickName;
    uiLastPlayTime.text = GameRule.instance.GetElapsedTimeString(friendInfo.lastPlayTime);
    uiUserComment.text = friendInfo.comment;

    uiCreatureIcon.UpdateDisplay(friendInfo);

    UpdateAddFriendInfo();
    UpdateSendFriendPointInfo();
  }

  void UpdateAddFriendInfo() {
    if (_listItemType != ListItemType.SearchFriend) {
      return;
    }

    if (friendInfo == null) {
      return;
    }

    // The add button goes Off if the user is already a game friend or has already been asked;
    // otherwise it is On. The check applies only to search rows.
    if (FriendManager.instance.GetFriend(FriendType.Game, friendInfo.userId) != null) {
      addButton.state = ButtonState.Off;
      return;
    }

    if (FriendManager.instance.IsHaveAskBeFriendUser(friendInfo.userId)) {
      addButton.state = ButtonState.Off;
      return;
    }

    addButton.state = ButtonState.On;
  }

  void UpdateSendFriendPointInfo() {
    if (_listItemType != ListItemType.GameFriend) {
      return;
    }

    if (friendInfo == null) {
      return;
    }

    // Off once a point has been sent, On otherwise; the check applies only to game-friend rows.
    if (friendInfo.isSendFriendshipPoint == true) {
      sendPointButton.state = ButtonState.Off;
    } else {
      sendPointButton.state = ButtonState.On;
    }
  }

  FriendType ConvertToFriendType(ListItemType itemType) {
    switch (itemType) {
      case ListItemType.GameFriend: {
        return FriendType.Game;
      }

      case ListItemType.SearchFriend: {
        return FriendType.Search;
      }

      case ListItemType.MakeFriend: {
        return FriendType.MakeFriend;
      }

      // Any other mode looks up the game list.
      default: {
        return FriendType.Game;
      }
    }
  }

  void OnClickVisit(GameObject go) {
    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

    VisitManager.instance.VisitUnknownUser(WindowType.FriendInfo, VisitMode.Friend, friendInfo.userId);
  }

  void OnClickRemove(GameObject go) {
    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

    // The confirmation names the friend using the nickname label's current text.
    string text = string.Format(StringTableManager.GetString(ClientMessage.RemoveFriend), uiNickName.text);

    MessageBoxData data = new MessageBoxData();
    data.SetMessageBoxData(text, OnConfirmRemoveFriend, MessageBoxShowType.OK_CANCEL);
    MessageBoxManager.instance.RequestOpen(ref data);
  }

  void OnConfirmRemoveFriend(MessageBoxResult result) {
    if (result.resultType != MessageBoxResultType.OK) {
      return;
    }

    // When LimitCountManager's removal count is at or above 5, an error alarm is shown instead of
    // sending the request.
    if (LimitCountManager.instance.GetLimitCount(LimitCountType.RemoveFriendCount) >= 5) {
      AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_FRIEND_DELETE_MAX);
      return;
    }

    // The request carries both the friend's list index and user id.
    NetworkManager.instance.SendRemoveFriend(friendInfo.listIndex, friendInfo.userId);
  }

  void OnClickSendPoint(GameObject go) {
    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

    // If a point was already sent, only the touch sound plays.
    if (friendInfo.isSendFriendshipPoint == true) {
      return;
    }

    List<long> userIdList = new List<long>();
    userIdList.Add(friendInfo.userId);
    NetworkManager.instance.SendPointToFriend(userIdList);
  }

  void OnClickAdd(GameObject go) {
    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

    // While the button is Off, the sound plays but no request is made.
    if (addButton.state == ButtonState.Off) {
      return;
    }

    FriendManager.instance.RequestAddFriend(friendInfo.userId, friendInfo.nickName);
  }

  void OnClickAccept(GameObject go) {
    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

    // Accepting sends true at once, while refusing asks first and sends false.
    NetworkManager.instance.SendAcceptFriend(friendInfo.listIndex, friendInfo.userId, true);
  }

  void OnClickRefuse(GameObject go) {
    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

    string text = string.Format(StringTableManager.GetString(ClientMessage.RefuseFriend), uiNickName.text);

    MessageBoxData data = new MessageBoxData();
    // Builds the same OK/Cancel box as OnClickRemove, setting its fields directly.
    data.messageText = text;
    data.OnResultHandler += OnConfirmRefuse;
    data.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
    MessageBoxManager.instance.RequestOpen(ref data);
  }

  void OnConfirmRefuse(MessageBoxResult result) {
    if (result.resultType != MessageBoxResultType.OK) {
      return;
    }

    NetworkManager.instance.SendAcceptFriend(friendInfo.listIndex, friendInfo.userId, false);
  }

  /// <summary>
  /// For RequestBeFriend and SendFriendshipPoint, instanceID carries a user id, so only the
  /// matching row refreshes. SendFriendshipPointAll refreshes every row that holds a friend.
  /// </summary>
  void UpdateFriend(FriendEventType friendEventType, long instanceID = -1) {
    if (friendInfo == null) {
      return;
    }

    if (friendEventType == FriendEventType.RequestBeFriend) {
      if (friendInfo.userId != instanceID) {
        return;
      }

      UpdateAddFriendInfo();
    }

    else if (friendEventType == FriendEventType.SendFriendshipPoint) {
      if (instanceID != friendInfo.userId) {
        return;
      }

      UpdateSendFriendPointInfo();
    }

    else if (friendEventType == FriendEventType.SendFriendshipPointAll) {
      UpdateSendFriendPointInfo();
    }
  }

  /// <summary>
  /// Runs the add-button check only for a friend of game type; UpdateAddFriendInfo itself acts only
  /// in search mode.
  /// </summary>
  void OnUpdateDailyData() {
    if (friendInfo == null) {
      return;
    }

    if (friendInfo.friendType != FriendType.Game) {
      return;
    }

    UpdateAddFriendInfo();
  }
}
