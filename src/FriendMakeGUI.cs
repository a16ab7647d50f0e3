/*
 * Lists incoming friend requests in a recycled scroll view, with a waiting-count label. Each open
 * clears the cached requests and asks the network for them. The reply, and later accept or refuse
 * results, arrive as OnFriend events that resize the scroll view. Its rows then read each request
 * from FriendManager by index in MakeFriend mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendMakeGUI : WindowGUI {
  [SerializeField]
  private UILabel waitingAcceptLabel;

  [SerializeField]
  private UILabel uiWaitingPersonCount;
  [SerializeField]
  private UIScrollView2 uiFriendScroll;

  List<UIListItem> scrollItems = new List<UIListItem>();

  protected override void Awake() {
    waitingAcceptLabel.text = StringTableManager.GetString(UIText.WaitingAccept);

    WidgetGUIPrefabs parent = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
    uiFriendScroll.Init(FriendManager.instance.GetCount(FriendType.MakeFriend), UpdateItemsAsDraggable, parent.friendListItem.gameObject);
    uiFriendScroll.UpdateItemCallback();

    UpdateWaitingPersonCount();

    EventGenerator.instance.OnFriend += this.UpdateFriend;
  }

  protected override void OnEnable() {
    FriendManager.instance.Clear(FriendType.MakeFriend);
    UpdateList();

    NetworkManager.instance.SendGetFriendReqList();
  }

  protected override void OnDisable() {
    EventGenerator.instance.UpdateMenuNotify(
      MenuNotifyType.FriendMadeNewGet, 
      false
    );
  }

  protected override void OnDestroy() {
    EventGenerator.instance.OnFriend -= this.UpdateFriend;
  }

  /// <summary>
  /// Shows the request count against a fixed 30.
  /// </summary>
  void UpdateWaitingPersonCount() {
    uiWaitingPersonCount.text = string.Format(
      "{0}/{1}",
      FriendManager.instance.GetCount(FriendType.MakeFriend),
      30.ToString()
    );
  }

  void UpdateList() {
    if (isOpened == false) {
      return;
    }

    scrollItems.Clear();

    // Unlike the game-friend list, no copy is kept: the count and the rows come straight from
    // FriendManager.
    uiFriendScroll.UpdateTotalCount(FriendManager.instance.GetCount(FriendType.MakeFriend));
    if (!uiFriendScroll.ResetPosition()) {
      uiFriendScroll.UpdateItemCallback();
    }

    UpdateWaitingPersonCount();
  }

  void UpdateItemsAsDraggable(UIListItem item, int index) {
    FriendListItem uiItem = item.Target.GetComponent<FriendListItem>();

    // Rows past the manager's count are hidden so reused row objects show no old data.
    if (index >= FriendManager.instance.GetCount(FriendType.MakeFriend)) {
      uiItem.gameObject.SetActive(false);
      return;
    }

    // No FriendInfo is passed in, so the row fetches the request at this index itself.
    uiItem.SetListItemType(FriendListItem.ListItemType.MakeFriend, index);
    uiItem.gameObject.SetActive(true);

    if (scrollItems.Contains(item) == false) {
      scrollItems.Add(item);
    }
  }

  void UpdateFriend(FriendEventType friendEventType, long instanceID = -1) {
    if (friendEventType != FriendEventType.AcceptFriend &&
        friendEventType != FriendEventType.RefuseFriend &&
        friendEventType != FriendEventType.UpdateMakeFriendList) {
      return;
    }

    if (isOpened == false) {
      return;
    }

    scrollItems.Clear();
    uiFriendScroll.UpdateTotalCount(FriendManager.instance.GetCount(FriendType.MakeFriend));
    // A freshly loaded list starts at the top, while an accept or refuse keeps the position near
    // the handled row.
    if (friendEventType == FriendEventType.UpdateMakeFriendList) {
      if (!uiFriendScroll.ResetPosition()) {
        uiFriendScroll.UpdateItemCallback();
      }
    } else {
      if (!uiFriendScroll.ResetPositionAtCurrent()) {
        uiFriendScroll.UpdateItemCallback();
      }
    }

    UpdateWaitingPersonCount();
  }
}
