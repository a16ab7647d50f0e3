/*
 * Shows the player's game friends in a sortable, recycled scroll view, along with a friend-count
 * label, a button to buy more friend slots and a button to send friendship points to every friend
 * who has not yet been sent one. Each open clears the cached game friends, draws the empty list
 * and requests the list from the network. The reply and later changes arrive as OnFriend events,
 * which rebuild friendsForGUI from FriendManager, sort it by the popup's choice and pass the new
 * count to the scroll view. The scroll view then calls UpdateItemsAsDraggable for each visible
 * row.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendGameGUI : WindowGUI {
  [SerializeField]
  private UILabel uiFriendCount;
  [SerializeField]
  private UIScrollView2 uiFriendScroll;
  [SerializeField]
  private UIButton uiAddSlotButton;
  [SerializeField]
  private SpriteOnOff sendFriendPointAllButton;
  [SerializeField]
  private ComboBox sortPopup;

  /// <summary>
  /// Popup order: popup index i stands for friendSortType[i]. GetSortType and GetSortIndex convert
  /// between the two, so the array must be filled before either is called.
  /// </summary>
  FriendSortType[] friendSortType;
  FriendSortType sortType;
  List<UIListItem> scrollItems = new List<UIListItem>();
  /// <summary>
  /// A sorted copy of FriendManager's game list. Row indexes coming from the scroll view point into
  /// this list, not into the manager's list.
  /// </summary>
  List<FriendInfo> friendsForGUI = new List<FriendInfo>();

  protected override void Awake() {
    // List count.
    UpdateFriendCount();

    // Friend list.
    WidgetGUIPrefabs parent = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
    // The scroll view starts with the manager's current count and uses UpdateItemsAsDraggable as
    // its per-row callback. It clones the friend-list row prefab for its rows.
    uiFriendScroll.Init(FriendManager.instance.GetCount(FriendType.Game), UpdateItemsAsDraggable, parent.friendListItem.gameObject);
    uiFriendScroll.UpdateItemCallback();

    // Sort popup.
    friendSortType = new FriendSortType[]{
      FriendSortType.Add, 
      FriendSortType.DecreaseGrade, 
      FriendSortType.IncreaseGrade, 
      FriendSortType.LastLoginTime, 
      FriendSortType.Name
    };

    for (int i = 0; i < friendSortType.Length; ++i) {
      sortPopup.SetPopupButtonName(i, StringTableManager.GetString(friendSortType[i]));
    }

    // Restores the saved sort into the popup before OnSelectSortPopup is attached, so setting the
    // index here cannot reach that handler.
    sortType = GameConfig.instance.friendSortType;
    sortPopup.SetSelectIndex(GetSortIndex(sortType));
    sortPopup.OnSelectPopupButtonEvent += this.OnSelectSortPopup;
    
    EventGenerator.instance.OnFriend += this.UpdateFriend;
  }

  protected override void OnEnable() {
    // Clearing the cached game friends first makes the list show empty until the reply to
    // SendGetFriendList raises UpdateGameList, instead of showing the previous contents.
    FriendManager.instance.Clear(FriendType.Game);
    friendsForGUI.Clear();

    sortPopup.SetSelectIndex(GetSortIndex(sortType));
    UpdateList(false);

    NetworkManager.instance.SendGetFriendList();

    // Click handlers are added on every enable and removed in OnDisable, so each button holds one
    // subscription while open. The null checks there cover teardown after the buttons are gone.
    UIEventListener.Get(uiAddSlotButton.gameObject).onClick += this.OnClickAddFriendSlot;
    UIEventListener.Get(sendFriendPointAllButton.gameObject).onClick += this.OnClickSendFriendPointAllButton;
  }

  protected override void OnDisable() {
    EventGenerator.instance.UpdateMenuNotify(
      MenuNotifyType.FriendNewGet, 
      false
    );

    // Closing drops the menu notification and FriendManager's new-friend list; that list decides
    // whether each row shows its new mark.
    FriendManager.instance.ClearNewFriendList();

    FriendManager.instance.UpdateGameFriendListCache();

    if (uiAddSlotButton != null) {
      UIEventListener.Get(uiAddSlotButton.gameObject).onClick -= this.OnClickAddFriendSlot;
    }

    if (sendFriendPointAllButton != null) {
      UIEventListener.Get(sendFriendPointAllButton.gameObject).onClick -= this.OnClickSendFriendPointAllButton;
    }
  }

  protected override void OnDestroy() {
    if (sortPopup != null) {
      sortPopup.OnSelectPopupButtonEvent -= this.OnSelectSortPopup;
    }

    EventGenerator.instance.OnFriend -= this.UpdateFriend;
  }

  void UpdateFriendCount() {
    uiFriendCount.text = string.Format(
      "{0}/{1}",
      friendsForGUI.Count.ToString(),
      FriendManager.instance.maxGameFriend.ToString()
    );
  }

  void UpdateList(bool isKeepScrollPosition) {
    // Does nothing while the window is closed. Events arriving then are covered by the rebuild in
    // the next OnEnable.
    if (isOpened == false) {
      return;
    }

    scrollItems.Clear();

    // Sorting a copy leaves the order of the manager's own list unchanged.
    friendsForGUI.Clear();
    List<FriendInfo> friendList = FriendManager.instance.GetFriendList(FriendType.Game);
    foreach (FriendInfo info in friendList) {
      friendsForGUI.Add(info);
    }

    // Reads the popup on every rebuild so a new choice takes effect. GetSortType clamps the index:
    // for example, -1 gives Add and 7 gives Name.
    FriendSortType type = GetSortType(sortPopup.GetSelectIndex());
    Sort(type);

    uiFriendScroll.UpdateTotalCount(friendsForGUI.Count);
    // A removal keeps the current scroll position so the view does not jump to the top. Whenever
    // the reset call returns false, the rows are redrawn through UpdateItemCallback.
    if (isKeepScrollPosition) {
      if (!uiFriendScroll.ResetPositionAtCurrent()) {
        uiFriendScroll.UpdateItemCallback();
      }
    } else {
      if (!uiFriendScroll.ResetPosition()) {
        uiFriendScroll.UpdateItemCallback();
      }
    }

    UpdateFriendCount();
  }

  void Sort(FriendSortType type) {
    // Each sort also writes the type to GameConfig, which Awake reads to restore the choice.
    sortType = type;
    GameConfig.instance.friendSortType = type;

    // A type with no case here leaves the list in the manager's order.
    switch (sortType) {
      case FriendSortType.Add: {
        friendsForGUI.Sort(new FriendSort.AddTypes());
      }
      break;

      case FriendSortType.DecreaseGrade: {
        friendsForGUI.Sort(new FriendSort.DecreaseGradeTypes());
      }
      break;

      case FriendSortType.IncreaseGrade: {
        friendsForGUI.Sort(new FriendSort.IncreaseGradeTypes());
      }
      break;

      case FriendSortType.LastLoginTime: {
        friendsForGUI.Sort(new FriendSort.LastLoginTimeDecreaseTypes());
      }
      break;

      case FriendSortType.Name: {
        friendsForGUI.Sort(new FriendSort.NameTypes());
      }
      break;
    }
  }

  void UpdateSendFriendPointAllButton() {
    // The button turns On as soon as one friend is found without a sent point. It goes Off only
    // when no such friend exists, including when the list is empty.
    bool isAllSended = true;
    foreach (FriendInfo info in friendsForGUI) {
      if (info.isSendFriendshipPoint == false) {
        isAllSended = false;
        sendFriendPointAllButton.state = ButtonState.On;
        break;
      }
    }

    if (isAllSended) {
      sendFriendPointAllButton.state = ButtonState.Off;
    }
  }

  FriendSortType GetSortType(int index) {
    if (index < 0) {
      return friendSortType[0];
    }

    if (index >= friendSortType.Length) {
      return friendSortType[friendSortType.Length - 1];
    }

    return friendSortType[index];
  }

  int GetSortIndex(FriendSortType type) {
    for (int i = 0; i < friendSortType.Length; ++i) {
      if (friendSortType[i] == type) {
        return i;
      }
    }

    // A type that is not in the array maps to index 0, which is Add.
    return 0;
  }

  public void OnClickAddFriendSlot(GameObject go) {
    if (go != null) {
      SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    }

    // A cap of 100 slots: at or above it, a message is shown and no purchase starts.
    if (FriendManager.instance.maxGameFriend >= 100) {
      AlarmManager.instance.AlarmClientMessage(ClientMessage.MaxGameFriendSlot);
      return;
    }

    int shopID = FriendManager.instance.GetFriendSlotExtendShopID();
    ShopData data = ShopDataManager.GetData(shopID);

    // The shop entry's count and the player's cash fill the confirmation text that
    // PurchaseShopData shows.
    string countString = string.Format(StringTableManager.GetString(UIText.StatInteger), data.count);
    string message = string.Format(StringTableManager.GetString(ClientMessage.AskExpandFriendSlot), countString, LordUserManager.instance.lordUser.cash);
    ShopManager.instance.PurchaseShopData(shopID, message);
  }

  public void OnClickSendFriendPointAllButton(GameObject go) {
    // In the Off state only the cancel sound plays and nothing is sent.
    if (sendFriendPointAllButton.state != ButtonState.On) {
      SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
      return;
    }

    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

    // Collects only the friends not yet sent a point. The SendFriendshipPointAll event later turns
    // the button Off.
    List<long> friendList = new List<long>();
    foreach (FriendInfo info in friendsForGUI) {
      if (info.isSendFriendshipPoint == false) {
        friendList.Add(info.userId);
      }
    }

    NetworkManager.instance.SendPointToAllFriend(friendList);
  }

  void UpdateItemsAsDraggable(UIListItem item, int index) {
    FriendListItem uiItem = item.Target.GetComponent<FriendListItem>();

    // Rows are hidden rather than removed, because the scroll view reuses a fixed set of row
    // objects. Hidden rows include those past the end of the list and those with an index that
    // Global.IsInvalidValue flags.
    if (Global.IsInvalidValue(index) == true) {
      uiItem.gameObject.SetActive(false);
      return;
    }

    if (index >= friendsForGUI.Count) {
      uiItem.gameObject.SetActive(false);
      return;
    }

    if (friendsForGUI.Count > 0) {
      uiItem.SetListItemType(FriendListItem.ListItemType.GameFriend, index, friendsForGUI[index]);
    } else {
      uiItem.SetListItemType(FriendListItem.ListItemType.GameFriend, index, null);
    }
    uiItem.gameObject.SetActive(true);

    // Records each row shown since the last rebuild, without duplicates; UpdateList empties it.
    if (scrollItems.Contains(item) == false) {
      scrollItems.Add(item);
    }
  }

  void OnSelectSortPopup(int index) {
    UpdateList(false);
  }

  /// <summary>
  /// UpdateGameList resets the scroll view to the top, while RemoveFriend keeps the position. The
  /// two send-point events only change the send-all button.
  /// </summary>
  void UpdateFriend(FriendEventType friendEventType, long instanceID = -1) {
    if (friendEventType == FriendEventType.UpdateGameList) {
      UpdateList(false);
      UpdateSendFriendPointAllButton();
    }

    else if (friendEventType == FriendEventType.RemoveFriend) {
      UpdateList(true);
      UpdateSendFriendPointAllButton();
    }

    else if (friendEventType == FriendEventType.UpdateMaxGameFriendCount) {
      UpdateFriendCount();
    }

    else if (friendEventType == FriendEventType.SendFriendshipPoint) {
      UpdateSendFriendPointAllButton();
    }

    else if (friendEventType == FriendEventType.SendFriendshipPointAll) {
      sendFriendPointAllButton.state = ButtonState.Off;
    }
  }
}
